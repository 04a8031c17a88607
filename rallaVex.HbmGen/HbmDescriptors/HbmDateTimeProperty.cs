/*
 * Maps a date-time property as a standard property of CsBasicType.DateTime, built either from a
 * schema DateTimeProperty or from an explicit name, required flag and generated type.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmDateTimeProperty : HbmStandardProperty
	{
		internal HbmDateTimeProperty(DateTimeProperty property, HbmClass parent) : 	base(property.Name, new CsType(CsBasicType.DateTime, property.Required), parent, property.GeneratedType) {}
		internal HbmDateTimeProperty(string name, bool required, HbmClass parent, GeneratedType generatedType) : 	base(name, new CsType(CsBasicType.DateTime, required), parent, generatedType) {}
	}
}
