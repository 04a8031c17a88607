/*
 * Describes a relationship between two generated classes: each side has a class, a required flag
 * and a property name, and the association links itself into both classes when it is built. Both
 * constructors fill the sides through InitBase and then call the abstract Init. A subclass's Init
 * therefore runs from inside the base constructor, where it can read every side field but runs
 * before the subclass constructor body.
 */
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.Text;using rallaVex.CsGen.CS.Templates;

namespace rallaVex.CsGen.CsDescriptors
{
    public abstract class CsAssociation : CsEntity<Schema, CsSchema>
    {
        private CsClass leftCsClass;
        private CsClass rightCsClass;
        private bool leftRequired;
        private bool rightRequired;
        private string leftPropertyName;
        private string rightPropertyName;

        internal CsClass LeftCsClass { get { return leftCsClass; } set { leftCsClass = value; } }
        internal CsClass RightCsClass { get { return rightCsClass; } set { rightCsClass = value; } }
        internal bool LeftRequired { get { return leftRequired; } set { leftRequired = value; } }
        internal bool RightRequired { get { return rightRequired; } set { rightRequired = value; } }
        internal string LeftPropertyName { get { return leftPropertyName; } set { leftPropertyName = value; } }
        internal string RightPropertyName { get { return rightPropertyName; } set { rightPropertyName = value; } }

        internal CsAssociation(rallaVex.CoreGen.Generation.XMLSchema.Association association, CsSchema parent)
            : base(association, parent)
        {
            // The side classes are looked up in the parent schema, which base(association, parent)
            // has already set before this body runs.
            InitBase(GetCsClassFromPart(association.LeftPart), association.LeftPart.Required, association.LeftPart.Property,
                     GetCsClassFromPart(association.RightPart), association.RightPart.Required, association.RightPart.Property);
            Init();
        }

        internal CsAssociation(string name, CsClass leftCsClass, bool leftRequired, string leftPropertyName,
            CsClass rightCsClass, bool rightRequired, string rightPropertyName, CsSchema parent) : base(name, parent)
        {
            InitBase(leftCsClass, leftRequired, leftPropertyName, rightCsClass, rightRequired, rightPropertyName);
            Init();
        }

        private void InitBase(CsClass leftCsClass, bool leftRequired, string leftPropertyName,
            CsClass rightCsClass, bool rightRequired, string rightPropertyName)
        {
            this.leftCsClass = leftCsClass;
            // Registers under this association's Name. When both sides are the same class, the
            // second AddAssociation writes the same key again, so that class holds the association
            // once.
            this.leftCsClass.AddAssociation(this);
            this.leftRequired = leftRequired;
            this.leftPropertyName = leftPropertyName;
            this.rightCsClass = rightCsClass;
            this.rightCsClass.AddAssociation(this);
            this.rightRequired = rightRequired;
            this.rightPropertyName = rightPropertyName;
        }

        private CsClass GetCsClassFromPart(AssociationPart part)
        {
            // The referenced object's name gets an upper-case first letter, the same form
            // CsEntity.Name produces. The class must already be in Parent.Classes before this
            // association is built.
            return Parent.Classes[part.RefBaseObject.Name.MakeUCFirst()];
        }

        internal abstract void Init();
    }
}
