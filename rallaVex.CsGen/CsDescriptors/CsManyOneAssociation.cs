/*
 * Builds a many-to-one association for C# generation by adding two public virtual navigation
 * properties: the left class gets a single reference to the right class, and the right class gets
 * a list of left instances.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsManyOneAssociation : CsAssociation
    {
        /// <summary>
        /// Builds the association from a schema association, with the base class handling all
        /// setup.
        /// </summary>
        internal CsManyOneAssociation(ManyOneAssociation association, CsSchema parent)
            : base(association, parent) { }

        internal CsManyOneAssociation(
            string name,
            CsClass leftClass,
            bool leftRequired,
            string leftPropertyName,
            CsClass rightClass,
            bool rightRequired,
            string rightPropertyName,
            CsSchema parent
        )
            : base(
                name,
                leftClass,
                leftRequired,
                leftPropertyName,
                rightClass,
                rightRequired,
                rightPropertyName,
                parent
            ) { }

        internal override void Init()
        {
            // The left side is the "many" end, so its property is typed as a single RightCsClass
            // with no collection type.
            CsProperty leftSideProperty = new CsProperty(
                LeftPropertyName,
                CsVisibility._public,
                false,
                CsPolymorph._virtual,
                new CsType(RightCsClass),
                LeftCsClass
            );
            LeftCsClass.AddProperty(leftSideProperty);
            // The "one" end exposes its many related left objects as IList<LeftCsClass>.
            CsProperty rightSideProperty = new CsProperty(
                RightPropertyName,
                CsVisibility._public,
                false,
                CsPolymorph._virtual,
                new CsType(LeftCsClass, CsCollectionType.IList),
                RightCsClass
            );
            RightCsClass.AddProperty(rightSideProperty);
        }
    }
}
