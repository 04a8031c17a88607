/*
 * Base mapping descriptor for one class member: holds its C# type and generated type, and renders
 * the plain property template. FillBase fills the type, property and column slots. Subclasses
 * override Generate to pick their own template, call FillBase, then add their own slots.
 */
using System.Text;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmProperty : HbmEntity<StandardObject, HbmClass>, IHbmGenerator
	{
		internal CsType CsType { get; set; }
		internal GeneratedType GeneratedType { get; set; }

		internal HbmProperty(string name, CsType csType, HbmClass parent, GeneratedType generatedType) : base(name, parent)
		{
			InitProperty(csType, generatedType);
		}
		
		private void InitProperty(CsType csType, GeneratedType generatedType)
		{
			this.CsType = csType;
			this.GeneratedType = generatedType;
		}
		
		public virtual void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetProperty();
			FillBase(template);
			builder.Append(template.GetFilledInTemplate());
		}
		
		protected void FillBase(TextTemplate template)
		{
			template["type"] = CsType.GetCsTypeString(false);
			template["propertyName"] = Name;
			// Property name and column name are both Name.
			template["columnName"] = Name; // no separate column name for now.
		}
	}
}
