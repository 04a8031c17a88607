/*
 * The three kinds of data change: insert, update and delete.
 */
namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public enum DataModificationType
    {
        INSERT,
        UPDATE,
        DELETE
    }
}
