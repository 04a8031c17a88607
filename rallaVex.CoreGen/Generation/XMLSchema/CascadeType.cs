/*
 * Cascade modes an association side can declare. AssociationPart parses with None as the fallback.
 */
namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public enum CascadeType
    {
        All,
        None,
        Save_update,
        Delete,
        Delete_orphan,
        All_delete_orphan
    }
}
