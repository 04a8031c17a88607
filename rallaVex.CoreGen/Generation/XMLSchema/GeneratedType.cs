/*
 * When a value is generated: never, on insert, or always.
 */
namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public enum GeneratedType
    {
        Never,
        Insert,
        Always
    }
}
