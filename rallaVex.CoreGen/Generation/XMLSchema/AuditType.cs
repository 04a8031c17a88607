/*
 * Audit levels the model distinguishes: none, simple and history.
 */
namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public enum AuditType
    {
        None,
        Simple,
        History
    }
}
