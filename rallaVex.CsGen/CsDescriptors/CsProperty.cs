/*
 * Describes a property of a generated class and writes it through the property template. The
 * private member uses the name as given, while the public property uses the upper-first Name, so
 * lastInsertedID yields lastInsertedID and LastInsertedID. CsClass reads GeneratedType when
 * choosing Insert and Update parameters, where only properties marked Never qualify.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsProperty : CsEntity<StandardObject, CsClass>, ICsGenerator
    {
        public bool Static { get; set; }
        internal CsType CsType { get; set; }
        internal CsVisibility Visibility { get; set; }
        internal CsPolymorph Polymorph { get; set; }
        internal string Default { get; set; }
        internal GeneratedType GeneratedType { get; set; }

        /// <summary>
        /// When the last two arguments are omitted, the default is null and the property counts as
        /// GeneratedType.Never.
        /// </summary>
        internal CsProperty(string name, CsVisibility visibility, bool _static, CsPolymorph polymorph, CsType csType,
                            CsClass parent, string defaultValue = null, GeneratedType generatedType = GeneratedType.Never)
            : base(name, parent)
        {
            InitProperty(visibility, polymorph, csType, _static, defaultValue, generatedType);
        }

        private void InitProperty(CsVisibility visibility, CsPolymorph polymorph, CsType csType, bool _static, string defaultValue, GeneratedType generatedType)
        {
            Visibility = visibility;
            CsType = csType;
            Polymorph = polymorph;
            Static = _static;
            Default = defaultValue;
            GeneratedType = generatedType;
        }

        public virtual void Generate(StringBuilder builder)
        {
            var template = TemplateFactory.GetProperty();
            template["csType"] = CsType.GetCsTypeString(true);
            template["privateMemberName"] = name;
            template["static"] = Static ? "static" : "";
            template["visibility"] = Parsing.GetKeywordEnum(Visibility);
            template["polymorph"] = Parsing.GetKeywordEnum(Polymorph);
            template["propertyName"] = Name;
            // Only IList collections get an initialiser, built from the element type string as " =
            // new List<T>()".
            if (CsType.CollectionType == CsCollectionType.IList) template["initialisation"] = string.Format(" = new List<{0}>()", CsType.GetSimpleTypeString(true));
            builder.Append(template.GetFilledInTemplate());
        }
    }
}
