/*
 * Lists the application languages a configuration can select, including NONE.
 */
namespace rallaVex.CoreGen.Facade
{
    public enum ApplicationLanguage
    {
        NONE,
        CS
    }
}
