/*
 * Renders the one-to-many element of a collection. It needs only the rightClassName slot filled by
 * FillBase, so the constructor just passes the item type on.
 */
using System.Text;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmCollectionOneMany : HbmCollectionElement
	{
		internal HbmCollectionOneMany(CsType rightType) : base(rightType)
		{}
		
		public override void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template = TemplateFactory.GetCollectionOneMany();
			FillBase(template);
			builder.Append(template.GetFilledInTemplate());
		}
	}
}
