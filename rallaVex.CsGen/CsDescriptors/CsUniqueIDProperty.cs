/*
 * Describes a generated unique-identifier property, always typed as CsBasicType.Guid. One
 * constructor reads the name, required flag, default and generated type from the schema element;
 * the other takes them directly together with an explicit polymorph.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsUniqueIDProperty : CsProperty
	{
		/// <summary>
		/// The schema-based form always makes the property virtual.
		/// </summary>
		internal CsUniqueIDProperty( UniqueIDProperty property, CsVisibility visibility, bool _static, CsClass parent)
			: base( property.Name, visibility, _static, CsPolymorph._virtual, new CsType( CsBasicType.Guid, property.Required), parent,
			        property.Default, property.GeneratedType)
		{
		}
		internal CsUniqueIDProperty( string name, CsVisibility visibility, bool _static, CsPolymorph polymorph, 
		                               bool required, CsClass parent, string defaultValue, GeneratedType generatedType)
			: base( name, visibility, _static, polymorph, new CsType( CsBasicType.Guid, required), parent, defaultValue, generatedType)
		{
		}
	}
}
