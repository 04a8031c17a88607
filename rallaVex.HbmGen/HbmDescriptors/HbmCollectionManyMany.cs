/*
 * Renders the many-to-many element of a collection: the shared rightClassName plus the right
 * foreign-key column name.
 */
using System.Text;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.SqlGen;
using rallaVex.SqlGen.SqlDescriptors;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmCollectionManyMany : HbmCollectionElement
	{
		private string rightFkColumnName;
		
		public string RightFkColumnName
		{
			get { return rightFkColumnName; }
			set { rightFkColumnName = value; }
		}

		/// <summary>
		/// The column name is stored raw and passed through SqlSafeObject only in Generate.
		/// </summary>
		internal HbmCollectionManyMany(CsType rightType, string rightFkColumnName) : base(rightType)
		{
			this.rightFkColumnName = rightFkColumnName;
		}
		
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetCollectionManyMany();
			FillBase(template);
			
			// Quoted like the collection's own column names.
			template["rightFkColumnName"] = rightFkColumnName.SqlSafeObject();
			builder.Append(template.GetFilledInTemplate());
		}
	}
}
