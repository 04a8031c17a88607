/*
 * Maps a unique-ID property to a standard property whose C# type is Int64 and which carries the
 * required flag. The two constructors take their values either from a UniqueIDProperty or
 * directly.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmUniqueIDProperty : HbmStandardProperty
	{
		internal HbmUniqueIDProperty(UniqueIDProperty property, HbmClass parent) :
			base(property.Name, new CsType(CsBasicType.Int64, property.Required), parent, property.GeneratedType)
		{ }

		internal HbmUniqueIDProperty(string name, bool required, HbmClass parent, GeneratedType generatedType) :
			base(name, new CsType(CsBasicType.Int64, required), parent, generatedType)
		{ }
	}
}
