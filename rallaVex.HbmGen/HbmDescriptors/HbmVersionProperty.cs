using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	/// <summary>
	/// Version column for optimistic locking, always typed as timestamp and written with the
	/// version template.
	/// </summary>
	internal class HbmVersionProperty : HbmProperty
	{
		internal HbmVersionProperty(string name, HbmClass parent, GeneratedType generatedType) :
												base(name, new CsType("timestamp"), parent, generatedType)
		{}
		
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate temp = TemplateFactory.GetVersion();
			FillBase(temp);
			
			builder.Append(temp.GetFilledInTemplate());
		}
	}
}
