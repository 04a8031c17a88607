/*
 * A Decimal-kind property with a digit count and a decimal-place count. Both are read from
 * optional XML attributes or passed in by code, and the class adds no checks of its own.
 */
using System;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class DecimalProperty : Property
    {
        public int MaxDigits { get; private set; }

        public int MaxDecimals { get; private set; }

        public DecimalProperty(XmlElement decimalPropertyElement, BaseObject parent)
            : base(decimalPropertyElement, "Decimal", parent)
        {
            // Both attributes are optional, so the result for an absent one depends on how
            // GetInt32 handles the value Attribute returns.
            MaxDigits = new Attribute(decimalPropertyElement, "MaxDigits", true).Value.GetInt32();
            MaxDecimals = new Attribute(decimalPropertyElement, "MaxDecimals", true).Value.GetInt32();
        }

        /// <summary>
        /// Builds the property from values instead of from XML.
        /// </summary>
        public DecimalProperty(string name, bool required, bool unique, string defaultValue, GeneratedType generatedType, int maxDigits, int maxDecimals, BaseObject parent)
            : base(name, "Decimal", required, unique, defaultValue, generatedType, parent)
        {
            MaxDigits = maxDigits;
            MaxDecimals = maxDecimals;
        }

        public override void ValidateSub(Project project)
        {
        }
    }
}
