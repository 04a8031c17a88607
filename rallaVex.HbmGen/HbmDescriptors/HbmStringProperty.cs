/*
 * Maps a string property as a standard property of CsBasicType.String, built either from a schema
 * StringProperty or from an explicit name and required flag.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmStringProperty : HbmStandardProperty
	{
		internal HbmStringProperty(StringProperty property, HbmClass parent) : 	base(property.Name, 
			                                                                     	 new CsType(CsBasicType.String, property.Required),
			                                                                     	 parent,
																					 property.GeneratedType)
      	{}
		
		/// <summary>
		/// Without a generatedType argument, this overload uses GeneratedType.Never.
		/// </summary>
		internal HbmStringProperty(string name, bool required, HbmClass parent, GeneratedType generatedType = GeneratedType.Never) : 	base(name, 
			                                                                          		 						new CsType(CsBasicType.String, required),
			                                                                          								parent, 
																													generatedType)
      	{}
	}
}
