/*
 * Collection kinds whose lower-case member names give lower-case text when written out as strings.
 */
namespace rallaVex.HbmGen.HbmDescriptors
{
	internal enum HbmCollectionType
	{
		bag,
		set,
		array,
		map
	}
}
