/*
 * A One-One association that adds nothing to the base association; it can be built from XML or by
 * name.
 */
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class OneOneAssociation : Association
    {
        public OneOneAssociation(XmlElement associationElement, Schema parent)
            : base(associationElement, "One-One", parent)
        {
        }

        public OneOneAssociation(string name, Schema parent) : base(name, "One-One", parent)
        {
        }
    }
}
