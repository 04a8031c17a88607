/*
 * Integer sizes from Tiny to Big; Default is the parse fallback.
 */
namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public enum IntegerType
    {
        Tiny,
        Small,
        Default,
        Big
    }
}
