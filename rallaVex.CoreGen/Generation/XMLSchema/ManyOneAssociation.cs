/*
 * A Many-One association that gives its sides different default names: the left side is named
 * after the single object, the right side after a list.
 */
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class ManyOneAssociation : Association
    {
        public ManyOneAssociation(XmlElement associationElement, Schema parent) : base(associationElement, "Many-One", parent)
        {
        }

        public ManyOneAssociation(string name, Schema parent) : base(name, "Many-One", parent)
        {
        }

        /// <summary>
        /// Example: left refers to Order and right to Customer, both unnamed, so left becomes
        /// Customer and right becomes OrderList.
        /// </summary>
        protected override void SetPropertyNames()
        {
            if (string.IsNullOrEmpty(LeftPart.Property))
            {
                LeftPart.Property = RightPart.RefBaseObject.Name;
            }

            if (string.IsNullOrEmpty(RightPart.Property))
            {
                RightPart.Property = LeftPart.RefBaseObject.Name + "List";
            }
        }
    }
}
