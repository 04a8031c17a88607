/*
 * Maps a one-to-one association onto its two classes. Both constructors only pass their arguments
 * to the base association. Init then splits the link into two properties: a many-to-one on the
 * left class and a one-to-one on the right class that points back to it.
 */
using rallaVex.CoreGen.Generation;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.HbmGen.HbmDescriptors;
using Utils;

namespace rallaVex.HbmGen.HbmDescriptors
{
    class HbmOneOneAssociation : HbmAssociation
    {
        internal HbmOneOneAssociation(OneOneAssociation association, HbmSchema parent)
            : base(association, parent)
        {

        }
        internal HbmOneOneAssociation(string name, HbmClass leftClass, bool leftRequired, string leftPropertyName, HbmCascade leftCascadeType,
           HbmClass rightClass, bool rightRequired, string rightPropertyName, HbmCascade rightCascadeType, HbmSchema parent) :
            base(name, leftClass, leftRequired, leftPropertyName, leftCascadeType, rightClass, rightRequired, rightPropertyName, rightCascadeType, parent)
        {
        }

        internal override void Init()
        {
            // The third argument is LeftPropertyName with "ID" appended, so a left property named
            // Owner gives OwnerID. The flag is set to true regardless of the association's
            // required settings.
            HbmManyOneProperty manyOneLeftToRight = new HbmManyOneProperty(LeftPropertyName, RightHbmClass.Name, LeftPropertyName + "ID", true, LeftCascade, LeftHbmClass);
            LeftHbmClass.AddProperty(manyOneLeftToRight);

            // The back-reference is keyed by LeftPropertyName, so both sides of the pair name the
            // same left-side property.
            HbmOneOneProperty oneToOneRightToLeft = new HbmOneOneProperty(RightPropertyName, LeftPropertyName, LeftHbmClass.Name, RightHbmClass, RightCascade);
            RightHbmClass.AddProperty(oneToOneRightToLeft);
        }
    }
}
