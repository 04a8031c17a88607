/*
 * Base for the inner element of a collection mapping. It holds the C# type of the items on the far
 * side and fills the shared rightClassName slot. Each subclass picks its own template in Generate,
 * calls FillBase, and adds any further slots.
 */
using System.Text;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal abstract class HbmCollectionElement : IHbmGenerator
	{
		private CsType rightType;
		
		public abstract void Generate(StringBuilder builder, Dialect sqlDialect);
		
		internal CsType RightType
		{
			get { return rightType; }
			set { rightType = value; }
		}

		internal HbmCollectionElement(CsType rightType)
		{
			this.rightType = rightType;
		}
		
		protected void FillBase(TextTemplate template)
		{
			template["rightClassName"] = rightType.GetCsTypeString(false);
		}
	}
}
