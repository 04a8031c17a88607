/*
 * Renders value properties with the property template and also fills the generated and notNull
 * slots.
 */
using System.Text;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmStandardProperty : HbmProperty
	{
		internal HbmStandardProperty(string name, CsType csType, HbmClass parent, GeneratedType generatedType) : base(name, csType, parent, generatedType)
		{
		}
		
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetProperty();
			FillBase(template);
			
			// The GeneratedType enum name is passed through MakeLCFirst.
			template["generated"] = GeneratedType.ToString().MakeLCFirst();
			// notNull comes from CsType.Required, whose bool text is passed through MakeLCFirst.
			template["notNull"] = CsType.Required.ToString().MakeLCFirst();
			builder.Append(template.GetFilledInTemplate());
		}
	}
}
