/*
 * Contract for anything that returns its generated output as a string.
 */
namespace rallaVex.CoreGen.Generation
{
    public interface IGenerator
    {
        string Generate();
    }
}
