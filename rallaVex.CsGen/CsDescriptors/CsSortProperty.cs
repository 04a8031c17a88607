/*
 * Describes one ordering term of a generated loader query: a property plus a direction, rendered
 * as the owner alias, the property name and the direction. The entity name joins the property name
 * and direction with a hyphen.
 */
using System;
using System.Text;
using XMLSchema = rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CS.Templates;
using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsSortProperty : CsEntity<XMLSchema.BaseObject, CsObjectLoader>, ICsGenerator
	{
		private CsProperty property;
		internal CsProperty Property
		{
			get{ return property;}
			set{ property = value;}
		}
		private CsOrdering direction;
		internal CsOrdering Direction
		{
			get{ return direction;}
			set{ direction = value;}
		}
		internal CsSortProperty( CsProperty property, CsOrdering direction, CsObjectLoader loader)
			: base( string.Format("{0}-{1}", property.Name, direction.ToString()), loader)
		{
			this.property = property;
			this.direction = direction;
		}
		/// <summary>
		/// Only the exact strings "Ascending" and "Descending" are accepted; any other text, case
		/// included, throws ApplicationException. The entity name keeps the raw string, so property
		/// Name gives "Name-Ascending" here but "Name-asc" from the enum constructor.
		/// </summary>
		internal CsSortProperty( CsProperty property, string direction, CsObjectLoader loader)
			: base( string.Format("{0}-{1}", property.Name, direction), loader)
		{
			this.property = property;
			switch( direction)
			{
				case "Ascending":
					this.direction = CsOrdering.asc;
					break;
				case "Descending":
					this.direction = CsOrdering.desc;
					break;
				default:
					throw new ApplicationException(string.Format("unknown CsOrdering: '{0}'", direction));
			}
		}
		/// <summary>
		/// The alias is the owning class's name through MakeLCFirst, and the direction prints as
		/// the enum member name, for example asc or desc.
		/// </summary>
		public void Generate( StringBuilder builder)
		{
			builder.Append( string.Format("{0}.{1} {2}", property.Parent.Name.MakeLCFirst(), property.Name, direction));
		}
	}
}
