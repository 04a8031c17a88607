using System.Text;
using Utils.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.SqlGen;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmOneOneProperty : HbmProperty
	{
		protected HbmCascade Cascade { get; set; }
		protected string RefName { get; set; }

		internal HbmOneOneProperty(string name, string refName, string typeName, HbmClass parent, HbmCascade cascade) :
			base(name, new CsType(typeName), parent, GeneratedType.Never)
		{
			Cascade = cascade;
			RefName = refName;
		}

		/// <summary>
		/// Writes a one-to-one mapping fragment; the cascade value is lower-cased at its first
		/// letter, so Save_update becomes "save_update".
		/// </summary>
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetOneOne();

			template["type"] = CsType.GetCsTypeString(false);
			template["propertyName"] = Name;
			template["propertyRefName"] = RefName;
			// The cast is redundant because Cascade is already an HbmCascade.
			template["cascade"] = ((HbmCascade)Cascade).ToString().MakeLCFirst();

			builder.Append(template.GetFilledInTemplate());
		}
	}
}
