/*
 * Maps an integer property as a standard property whose C# type comes from CsType.GetCsType for
 * the IntegerType and required flag.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmIntegerProperty : HbmStandardProperty
	{
		internal HbmIntegerProperty(IntegerProperty property, HbmClass parent) : 	base(property.Name,
			                                                                            CsType.GetCsType(property.Type, property.Required),
			                                                                            parent,
																					   property.GeneratedType)
		{}
		
		/// <summary>
		/// Builds the same property from explicit values. The integer type must be supplied
		/// directly, as there is no IntegerProperty to supply it.
		/// </summary>
		internal HbmIntegerProperty(string name, bool required, IntegerType integerType, HbmClass parent, GeneratedType generatedType) : 	base(name,
			                                                                                                              					CsType.GetCsType(integerType, required),
  			                                                                                                        						parent, 
																																			generatedType)
		{}
	}
}
