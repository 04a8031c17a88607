/*
 * Maps a one-to-one association to a property whose C# type is built from the given type name. It
 * is marked GeneratedType.Never. Generate fills the OneOne.hbm template with the type, property
 * name, referenced name and cascade. It then appends the result to the caller's builder.
 */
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
		/// <summary>
		/// Written to the template's "cascade" value with its first letter lower-cased.
		/// </summary>
		protected HbmCascade Cascade { get; set; }
		/// <summary>
		/// Written to the template's "propertyRefName" value.
		/// </summary>
		protected string RefName { get; set; }

		internal HbmOneOneProperty(string name, string refName, string typeName, HbmClass parent, HbmCascade cascade) :
			base(name, new CsType(typeName), parent, GeneratedType.Never)
		{
			Cascade = cascade;
			RefName = refName;
		}

		/// <summary>
		/// Writes a one-to-one mapping fragment; the cascade value is written as on the many-to-one
		/// side, so Save_update becomes "save-update".
		/// </summary>
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetOneOne();

			template["type"] = CsType.GetCsTypeString(false);
			// These keys must match the placeholders in OneOne.hbm.
			template["propertyName"] = Name;
			template["propertyRefName"] = RefName;
			template["cascade"] = Cascade.GetEnumString().MakeLCFirst();

			builder.Append(template.GetFilledInTemplate());
		}
	}
}
