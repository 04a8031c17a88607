/*
 * Describes the ID property that CsClass adds beside a single reference property. It is written
 * with the reference-ID template instead of the plain property one, filling in the referenced
 * property's name and type string.
 */
using System.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsPropertyRefClass : CsProperty
    {
        /// <summary>
        /// The reference property this one mirrors; its Name and type string fill
        /// refClassPropertyName and refClassName.
        /// </summary>
        private CsProperty refProperty;

        /// <summary>
        /// Always non-static, without a default, and GeneratedType.Never.
        /// </summary>
        internal CsPropertyRefClass(string name, CsVisibility visibility, CsPolymorph polymorph, CsType csType,
                            CsClass parent, CsProperty refProperty)
            : base(name, visibility, false, polymorph, csType, parent, null, GeneratedType.Never)
        {
            this.refProperty = refProperty;
        }

        public override void Generate(StringBuilder builder)
        {
            var template = TemplateFactory.GetPropertyRefClassID();
            template["refClassIDType"] = CsType.GetCsTypeString(true);
            template["refClassPropertyName"] = refProperty.Name;
            template["refClassName"] = refProperty.CsType.GetCsTypeString(false);
            template["visibility"] = Parsing.GetKeywordEnum(Visibility);
            template["polymorph"] = Parsing.GetKeywordEnum(Polymorph);
            template["propertyName"] = Name;
            builder.Append(template.GetFilledInTemplate());
        }
    }
}
