/*
 * Converts a CascadeType to an HbmCascade by parsing the CascadeType's name, with HbmCascade.None
 * supplied as the default.
 */
using Utils.Text;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.HbmGen.HbmDescriptors
{
	public static class CascadeTypeExtensions
	{
		public static HbmCascade GetHbmCascade(this CascadeType cascadeType)
		{
			return Parsing.Parse<HbmCascade>(cascadeType.ToString(), HbmCascade.None);
		}
	}
}
