/*
 * A Float-kind property whose precision is Single or Double. The precision comes from the optional
 * Type attribute, with Single as the fallback, or is given by code.
 */
using System;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class FloatProperty : Property
    {
        public FloatType Type { get; private set; }

        public FloatProperty(XmlElement floatPropertyElement, BaseObject parent)
            : base(floatPropertyElement, "Float", parent)
        {
            Type = new Attribute(floatPropertyElement, "Type", true).Value.Parse<FloatType>(FloatType.Single);
        }

        /// <summary>
        /// Builds the property from values instead of from XML.
        /// </summary>
        public FloatProperty(string name, bool required, bool unique, string defaultValue, GeneratedType generatedType, FloatType floatType, BaseObject parent)
            : base(name, "Float", required, unique, defaultValue, generatedType, parent)
        {
            Type = floatType;
        }

        public override void ValidateSub(Project project)
        {
        }
    }
}
