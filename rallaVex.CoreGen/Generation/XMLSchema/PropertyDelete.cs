/*
 * A property mutation read from a Delete element of a base object.
 */
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class PropertyDelete : PropertyMutation
    {
        public PropertyDelete(XmlElement propertyElement, BaseObject parent)
            : base(propertyElement, "Delete", parent)
        {
        }
    }
}
