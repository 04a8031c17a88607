/*
 * Identifier property of a mapped class: an integer property that is always required and uses
 * IntegerType.Default. Generate fills the Id.hbm template through the inherited FillBase and
 * appends the filled-in text to the builder.
 */
using System.Text;
using Utils.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.SqlGen;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmIdProperty : HbmIntegerProperty
	{
		internal HbmIdProperty(string name, HbmClass parent, GeneratedType generatedType) : base(name, true, IntegerType.Default, parent, generatedType)
		{ }

		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetId();
			// FillBase sets the template values before the text is produced; skipping it leaves
			// the placeholders unfilled.
			FillBase(template);
			builder.Append(template.GetFilledInTemplate());
		}
	}
}
