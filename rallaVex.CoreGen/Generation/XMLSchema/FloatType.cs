/*
 * Floating-point precisions a Float property can use.
 */
namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public enum FloatType
    {
        Single,
        Double
    }
}
