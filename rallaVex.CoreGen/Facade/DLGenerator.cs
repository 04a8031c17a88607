/*
 * Runs generation from a definition file. Configuration supplies the paths and the target names.
 * Generate loads the definition into a validated Project. Each target is then loaded from an
 * assembly and run on that Project, in the configured order.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.Versioning;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Assemblies;
using Utils.Configuration;

namespace rallaVex.CoreGen.Facade
{
    public class DLGenerator
    {
        [ConfigProperty("DLDefinition")]
        public ConfigProperty<string> DLDefinitionSubPath { get; set; }

        public string DLDefinitionFilePath { get; set; }

        [ConfigProperty("ApplicationLanguage")]
        public ConfigProperty<ApplicationLanguage> AppLanguage { get; set; }

        [ConfigProperty("GenerationTarget-CoreGenSchema")]
        public ConfigProperty<List<string>> GenerationTargets { get; set; }

        [ConfigProperty("AppCode")]
        public ConfigProperty<string> AppCodePath { get; set; }

        public string DbCodePath { get; private set; }

        public DLGenerator()
        {
            // Binds the ConfigProperty members from configuration, so their Value is available
            // when Generate reads it.
            ConfigPropertyInit.InitConfigProperties(this);
        }

        public void Generate()
        {
            // The definition path is taken relative to the AppCode folder, where GetProject also
            // places Definition.xml.
            DLDefinitionFilePath = Path.Combine(AppCodePath.Value, DLDefinitionSubPath.Value);

            var project = Project.GetProject(DLDefinitionFilePath, AppCodePath.Value);

                var allGeneratedProjects = new Dictionary<string, IGeneratorProject>();

                foreach (var generationTarget in GenerationTargets.Value)
                {
                    var targetAsmName = Config.Get("GenerationTargetAsm-" + generationTarget);
                    var targetType = Config.Get("GenerationTargetType-" + generationTarget);

                    var projectGen = AssemblyHelper.InstantiateType<IGeneratorProject>(targetAsmName, targetType);
                    // The generator is registered before it runs, so each one sees itself and
                    // every earlier one: with targets A then B, A sees {A} and B sees {A, B}. A
                    // repeated target name makes Add throw ArgumentException.
                    allGeneratedProjects.Add(generationTarget, projectGen);

                    projectGen.GenerateProject(project, allGeneratedProjects);
                }
            }
    }
}
