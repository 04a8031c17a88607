/*
 * Maps a decimal property to a standard property whose C# type is Decimal and which carries the
 * required flag. The first constructor takes name, required flag and generated type from a
 * DecimalProperty. The second constructor takes those values directly.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CsDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmDecimalProperty : HbmStandardProperty
	{
		internal HbmDecimalProperty(DecimalProperty property, HbmClass parent) :
			base(property.Name, new CsType(CsBasicType.Decimal, property.Required), parent, property.GeneratedType)
		{ }

		internal HbmDecimalProperty(string name, bool required, HbmClass parent, GeneratedType generatedType) :
			base(name, new CsType(CsBasicType.Decimal, required), parent, generatedType)
		{ }
	}
}
