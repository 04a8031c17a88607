/*
 * Maps a boolean property as a standard property whose C# type is CsBasicType.Boolean, with the
 * required flag passed into CsType.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmBooleanProperty : HbmStandardProperty
	{
		internal HbmBooleanProperty(BooleanProperty property, HbmClass parent) : 	base(property.Name, 
			                                                                     		 new CsType(CsBasicType.Boolean, property.Required),
			                                                                     		 parent,
																						 property.GeneratedType)
      	{}
		
		/// <summary>
		/// Builds the same property from explicit values instead of a schema BooleanProperty, so no
		/// schema element is needed.
		/// </summary>
		internal HbmBooleanProperty(string name, bool required, HbmClass parent, GeneratedType generatedType) : 	base(name, 
			                                                                          		 						new CsType(CsBasicType.Boolean, required),
			                                                                          		 						parent, generatedType)
      	{}
	}
}
