/*
 * Maps the version member with C# type "timestamp" and the version template. It fills only the
 * base slots, so its column name equals its property name.
 */
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmVersionProperty : HbmProperty
	{
		internal HbmVersionProperty(string name, HbmClass parent, GeneratedType generatedType) :
												base(name, new CsType("timestamp"), parent, generatedType)
		{}
		
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetVersion();
			FillBase(template);
			
			builder.Append(template.GetFilledInTemplate());
		}
	}
}
