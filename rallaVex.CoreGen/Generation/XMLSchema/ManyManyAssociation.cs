/*
 * A Many-Many association that names each unnamed side after the other side's object plus "List".
 */
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class ManyManyAssociation : Association
    {
        public ManyManyAssociation(XmlElement associationElement, Schema parent)
            : base(associationElement, "Many-Many", parent)
        {
        }

        public ManyManyAssociation(string name, Schema parent) : base(name, "Many-Many", parent)
        {
        }

        /// <summary>
        /// Both parts' RefBaseObject must already be resolved. Example: left refers to Order and
        /// right to Product, neither named, so left gets ProductList and right gets OrderList.
        /// </summary>
        protected override void SetPropertyNames()
        {
            if (string.IsNullOrEmpty(LeftPart.Property))
            {
                LeftPart.Property = RightPart.RefBaseObject.Name + "List";
            }

            if (string.IsNullOrEmpty(RightPart.Property))
            {
                RightPart.Property = LeftPart.RefBaseObject.Name + "List";
            }
        }
    }
}
