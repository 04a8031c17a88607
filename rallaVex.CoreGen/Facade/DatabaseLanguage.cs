/*
 * Database languages a configuration can name, including NONE.
 */
namespace rallaVex.CoreGen.Facade
{
    public enum DatabaseLanguage
    {
        NONE,
        TSQL,
        MYSQL
    }
}
