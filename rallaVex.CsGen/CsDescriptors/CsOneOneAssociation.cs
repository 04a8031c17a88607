/*
 * Describes a one-to-one association for C# generation. It is built from a schema association or
 * from explicit sides, and Init adds to each class a public virtual property holding a single
 * instance of the other class.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsOneOneAssociation : CsAssociation
    {
        internal CsOneOneAssociation(OneOneAssociation association, CsSchema parent)
            : base(association, parent)
        {}

        internal CsOneOneAssociation(
            String name, 
            CsClass leftClass, Boolean leftRequired, String leftPropertyName, 
            CsClass rightClass, Boolean rightRequired, String rightPropertyName,
            CsSchema parent)
            : base(
                name,
                leftClass, leftRequired, leftPropertyName, 
                rightClass, rightRequired, rightPropertyName, 
                parent)
        {}

        internal override void Init()
        {
            // Unlike the many-to-many case, the CsType has no collection type, so the property
            // holds one right-class reference rather than a list.
            CsProperty leftSideProperty = new CsProperty(LeftPropertyName, CsVisibility._public, false, CsPolymorph._virtual, new CsType(RightCsClass), LeftCsClass);

            LeftCsClass.AddProperty(leftSideProperty);

            // This is the mirror property on the right class, typed with the left class, so each
            // end can reach the other.
            CsProperty rightSideProperty = new CsProperty(RightPropertyName, CsVisibility._public, false, CsPolymorph._virtual, new CsType(LeftCsClass), RightCsClass);

            RightCsClass.AddProperty(rightSideProperty);
        }
    }
}
