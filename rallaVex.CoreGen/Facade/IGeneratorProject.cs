/*
 * Contract for generation targets: generate from a parsed Project while seeing the other targets,
 * and list their project items.
 */
using System.Collections.Generic;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CoreGen.Facade
{
    public interface IGeneratorProject
    {
        void GenerateProject(Project project, Dictionary<string, IGeneratorProject> allGeneratedProjects);
        List<ProjectItem> GetProjectItems();
    }
}
