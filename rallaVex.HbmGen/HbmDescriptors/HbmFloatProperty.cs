/*
 * Maps a floating-point property as a standard property whose C# type comes from CsType.GetCsType
 * for the FloatType and required flag.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmFloatProperty : HbmStandardProperty
	{
		internal HbmFloatProperty(FloatProperty property, HbmClass parent) : base(property.Name, 
																				  CsType.GetCsType(property.Type, property.Required),
																				  parent, 
																				  property.GeneratedType)
		{}
		
		/// <summary>
		/// Builds the same property from explicit values. The float type must be given because
		/// there is no schema element to read it from.
		/// </summary>
		internal HbmFloatProperty(string name, bool required, FloatType floatType, HbmClass parent, GeneratedType generatedType) : base(name,
																				                                                        CsType.GetCsType(floatType, required),
																				                                                        parent, 
																				                                                        generatedType)
		{}
	}
}
