/*
 * Describes one parameter of a generated method and renders it through the parameter template,
 * using its ref/out keyword, its type string and its name.
 */
using rallaVex.CsGen.CS.Templates;
using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsParameter : CsEntity<object, CsMethod>, ICsGenerator
	{
		private CsType csType;
		internal CsType CsType
		{
			get{ return csType;}
			set{ csType = value;}
		}
		private CsRefOut refOut;
		internal CsRefOut RefOut
		{
			get{ return refOut;}
			set{ refOut = value;}
		}
		public CsParameter( string name, CsType csType, CsMethod parent) : base( name, parent)
		{
			this.csType = csType;
			this.refOut = CsRefOut._;
		}

		/// <summary>
		/// The getter applies MakeLCFirst to the stored name on every read, while the setter stores
		/// the value unchanged.
		/// </summary>
		internal override string Name
		{
			get
			{
				return base.Name.MakeLCFirst();
			}
			set
			{
				base.Name = value;
			}
		}
		public void Generate( System.Text.StringBuilder builder)
		{
			TextTemplate t = TemplateFactory.GetParameter();
			
			t["refout"] = refOut.GetKeywordEnum();
			// Passing true asks for the nullable form, so a non-required value type is written
			// with a "?" suffix.
			t["type"] = csType.GetCsTypeString( true);
			t["name"] = Name;

			builder.Append( t.GetFilledInTemplate());
		}
	}
}
