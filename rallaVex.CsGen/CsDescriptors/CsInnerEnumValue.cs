/*
 * Describes one named value of an inner enum and writes it into the enum value template. The name
 * gets an upper-case first letter and the long value is written as its ToString text.
 */
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.Text;using rallaVex.CsGen.CS.Templates;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsInnerEnumValue : CsEntity<StandardObject, CsInnerEnum>, ICsGenerator
    {
        internal long Value { get; set; }

        internal CsInnerEnumValue(string name, long value, CsInnerEnum parent) : base(name, parent)
        {
            Value = value;
        }

        public void Generate(System.Text.StringBuilder builder)
        {
            var template = TemplateFactory.GetInnerEnumValue();
            template["name"] = Name;
            template["value"] = Value.ToString();
            builder.Append(template.GetFilledInTemplate());
        }
    }
}
