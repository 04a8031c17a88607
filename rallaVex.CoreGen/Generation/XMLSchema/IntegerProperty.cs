/*
 * An Integer-kind property whose size comes from the optional Type attribute, with Default as the
 * fallback.
 */
using System;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class IntegerProperty : Property
    {
        private IntegerType type;

        public IntegerType Type
        {
            get { return type; }
            set { type = value; }
        }

        public IntegerProperty(XmlElement integerPropertyElement, BaseObject parent)
            : base(integerPropertyElement, "Integer", parent)
        {
            // The base constructor has already set Name and Parent. A parse failure is therefore
            // rethrown as an ApplicationException naming the property and its object, with the
            // original kept as the inner exception.
            try
            {
                type = new Attribute(integerPropertyElement, "Type", true).Value.Parse<IntegerType>(IntegerType.Default);
            }
            catch (Exception exception)
            {
                throw new ApplicationException(
                    string.Format("unable to parse IntegerType of property {0} in object {1}", Name, Parent.Name),
                    exception);
            }
        }

        public override void ValidateSub(Project project)
        {
        }
    }
}
