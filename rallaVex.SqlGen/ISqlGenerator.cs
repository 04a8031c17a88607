/*
 * Contract for objects that emit create and drop SQL for a chosen dialect.
 */
namespace rallaVex.SqlGen  
{
    internal interface ISqlGenerator {
        string GenerateCreate(Dialect dialect);
        string GenerateDrop(Dialect dialect);
    }
}
