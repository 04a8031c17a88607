/*
 * Builds the source text of an enum nested in a generated class. Each added value renders itself,
 * the results are joined with commas, and the InnerEnum template receives the enum's name and that
 * list.
 */
using System.Collections.Generic;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CS.Templates;
using Utils.Text;
using Utils.IO;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsInnerEnum : CsEntity<StandardObject, CsClass>, ICsGenerator
    {
        private Dictionary<string, CsInnerEnumValue> Values { get; set; }

        private CsVisibility visibility;

        internal CsVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }

        internal CsInnerEnum(string name, CsClass parent) :
            base(name, parent)
        {
            Values = new Dictionary<string, CsInnerEnumValue>();
        }

        /// <summary>
        /// Values are keyed by name, so adding a second value with the same name replaces the
        /// first.
        /// </summary>
        internal void AddValue(CsInnerEnumValue value)
        {
            Values[value.Name] = value;
        }

        /// <summary>
        /// Each value writes into its own StringBuilder so that its text can be collected and
        /// joined separately.
        /// </summary>
        private string GetValues()
        {
            List<string> values = new List<string>();

            foreach (CsInnerEnumValue csInnerEnumValue in Values.Values)
            {
                StringBuilder builder = new StringBuilder();
                csInnerEnumValue.Generate(builder);
                values.Add(builder.ToString());
            }

            return Parsing.Join(values, ",");
        }

        public void Generate(StringBuilder builder)
        {
            TextTemplate template = TemplateFactory.GetInnerEnum();
            template["name"] = Name;
            template["values"] = GetValues();

            builder.Append(template.GetFilledInTemplate());
        }
    }
}
