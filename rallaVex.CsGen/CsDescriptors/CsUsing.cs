/*
 * Describes a using directive of a generated class and renders it through the using template with
 * its namespace.
 */
using rallaVex.CsGen.CS.Templates;
using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsUsing : CsEntity<object, CsClass>, ICsGenerator
	{
		private string _namespace;
		internal string Namespace
		{
			get{ return _namespace;}
			set{ _namespace = value;}
		}
		public CsUsing( string name, string _namespace, CsClass parent) : base( name, parent)
		{
			this._namespace = _namespace;
		}
		/// <summary>
		/// With only a namespace given, the namespace also serves as the entity name.
		/// </summary>
		public CsUsing( string _namespace, CsClass parent) : base( _namespace, parent)
		{
			this._namespace = _namespace;
		}
		public void Generate( System.Text.StringBuilder builder)
		{
			TextTemplate t = TemplateFactory.GetUsing();
			
			t["namespace"] = _namespace;
			
			builder.Append( t.GetFilledInTemplate());
		}
	}
}
