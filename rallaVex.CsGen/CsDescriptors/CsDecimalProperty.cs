/*
 * Describes a generated decimal property. Both constructors fix the C# type to CsBasicType.Decimal
 * and differ only in where the name, required flag, default and generated type come from.
 */
using System;
using XMLSchema = rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsDecimalProperty : CsProperty
	{
		/// <summary>
		/// Built from a schema element: the property is always virtual, and its nullability comes
		/// from property.Required.
		/// </summary>
		internal CsDecimalProperty( XMLSchema.DecimalProperty property, CsVisibility visibility, bool _static, CsClass parent)
			: base( property.Name, visibility, _static, CsPolymorph._virtual, new CsType( CsBasicType.Decimal, property.Required), parent,
			        property.Default, property.GeneratedType)
		{
		}
		internal CsDecimalProperty( string name, CsVisibility visibility, bool _static, CsPolymorph polymorph, 
		                               bool required, CsClass parent, string defaultValue, XMLSchema.GeneratedType generatedType)
			: base( name, visibility, _static, polymorph, new CsType( CsBasicType.Decimal, required), parent, defaultValue, generatedType)
		{
		}
	}
}
