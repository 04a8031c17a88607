/*
 * Describes a many-to-many association for C# generation. It is built either from a schema
 * association or from explicit class, flag and property-name arguments, and both forms are handed
 * to the base class. Init then adds to each side class a public virtual list property of the
 * opposite class.
 */
using System;
using System.Collections.Generic;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsManyManyAssociation : CsAssociation
    {
        internal CsManyManyAssociation(ManyManyAssociation association, CsSchema parent)
            : base(association, parent)
        {}

        internal CsManyManyAssociation(
            String name, 
            CsClass leftClass, Boolean leftRequired, String leftPropertyName, 
            CsClass rightClass, Boolean rightRequired, String rightPropertyName, 
            CsSchema parent)
            : base(
                 name, 
                 leftClass, leftRequired, leftPropertyName, 
                 rightClass, rightRequired, rightPropertyName, 
                 parent)
        {

        }

        internal override void Init()
        {
            // The left class gets an IList typed with the right class and named by
            // LeftPropertyName. For Order and Product, Order would gain an IList of Product.
            CsProperty leftSideProperty = new CsProperty(LeftPropertyName, CsVisibility._public, false, CsPolymorph._virtual,
                    new CsType(RightCsClass, CsCollectionType.IList), LeftCsClass);

            LeftCsClass.AddProperty(leftSideProperty);
            
            // This mirrors the left side with the classes swapped, so the association can be
            // navigated from both ends.
            CsProperty rightSideProperty = new CsProperty(
                RightPropertyName, CsVisibility._public, false, CsPolymorph._virtual,
                new CsType(LeftCsClass, CsCollectionType.IList), RightCsClass);
            
            RightCsClass.AddProperty(rightSideProperty);
        }
    }
}
