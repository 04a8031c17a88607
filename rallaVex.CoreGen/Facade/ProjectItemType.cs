/*
 * Kinds of project entry a ProjectItem can describe.
 */
namespace rallaVex.CoreGen.Facade
{
    public enum ProjectItemType
    {
        Reference,
        AssemblyReference,
        EmbeddedResource,
        Compile,
        Content
    }
}
