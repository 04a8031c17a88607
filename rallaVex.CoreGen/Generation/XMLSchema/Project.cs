/*
 * Loads the definition file into a tree of databases and schemas. The tree is checked against an
 * embedded XSD first, then by the model's own validation. GetProject is the only way to build one:
 * it validates the XML, parses the single Project element, and validates the finished tree so that
 * references across schemas and databases resolve. It then records a copy of the definition in the
 * application code folder.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using Utils.IO;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class Project : NamedElement<object>
    {
        private Dictionary<string, Database> databases;

        public Dictionary<string, Database> Databases
        {
            get { return databases; }
        }

        public string DefinitionFilePath { get; set; }

        private Project(XmlElement projectElement, object parent)
            : base(projectElement, "Project", parent)
        {
            databases = new Dictionary<string, Database>();

            foreach (XmlElement databaseElement in projectElement.SelectNodes("*"))
            {
                var database = new Database(databaseElement, this);
                // A later database with the same name replaces the earlier one.
                databases[database.Name] = database;
            }
        }

        /// <summary>
        /// Throws on the first schema event reported, whether it is an error or a warning.
        /// </summary>
        public static void ValidationEvent(object source, ValidationEventArgs args)
        {
            throw new ApplicationException(
                string.Format("Xml Schema validation of DL definition file failed with message '{0}'", args.Message));
        }

        public static Project GetProject(string path, string appCodePath)
        {
            XmlSchema schema;
            using (Stream schemaStream = IO.GetEmbedResStreamCalAsm("Generation.XMLSchema.PERML.xsd"))
                schema = XmlSchema.Read(schemaStream, ValidationEvent);

            var document = new XmlDocument();
            document.Schemas.Add(schema);
            document.Load(path);
            // Validating before parsing means the model constructors only ever see documents that
            // match the XSD.
            document.Validate(ValidationEvent);

            var projects = document.GetElementsByTagName("Project");

            if (projects.Count != 1)
            {
                throw new ApplicationException(
                    string.Format("There has to be one and only one element named '{0}'", "Project"));
            }

            var project = new Project((XmlElement) projects[0], null);
            // The project is its own root, so it passes itself to Validate.
            project.Validate(project);

            CopyDefinition(project, path, appCodePath);

            return project;
        }

        /// <summary>
        /// An existing Definition.xml in the application folder is kept as it is; the source is
        /// copied only when none exists. In both cases DefinitionFilePath points at that copy.
        /// </summary>
        private static void CopyDefinition(Project project, string path, string appCodePath)
        {
            string defnPathFull = Path.GetFullPath(path);
            string definitionPath = Path.GetFullPath(Path.Combine(appCodePath, "Definition.xml"));
            if (!File.Exists(definitionPath))
            {
                if (!Directory.Exists(appCodePath))
                {
                    Directory.CreateDirectory(appCodePath);
                }

                File.Copy(defnPathFull, definitionPath, true);
            }
            project.DefinitionFilePath = definitionPath;
        }

        public override void Validate(Project project)
        {
            foreach (Database database in databases.Values)
            {
                database.Validate(project);
            }
        }
    }
}
