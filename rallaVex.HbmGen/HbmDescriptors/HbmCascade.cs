/*
 * Cascade options for generated mappings; GetHbmCascade matches these member names against
 * CascadeType names.
 */
namespace rallaVex.HbmGen.HbmDescriptors
{
	public enum HbmCascade
	{
		All,
		None,
		Save_update,
		Delete,
		Delete_orphan,
		All_delete_orphan
	}
}
