/*
 * Builds a code-generation descriptor for one database and writes its output. The constructor
 * wraps each schema of the source database in a CsSchema, keyed by schema name. Generate creates a
 * subdirectory named after the database under RootCodeDirectory, so that property must be set
 * before the call. It then has every schema generate into that subdirectory and finally writes two
 * helper source files from templates. Only the helper files are recorded in CreatedFiles.
 */
using System.Collections.Generic;
using rallaVex.CoreGen.Facade;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;
using System.IO;
using Utils.IO;
using System.Text;
using rallaVex.CoreGen;
using rallaVex.CsGen.CS.Templates;


namespace rallaVex.CsGen.CsDescriptors
{
    public class CsDatabase : CsEntity<Project, CsProject>, ICsGenerator
    {
        /// <summary>
        /// Keyed by schema name; AddSchema assigns by key, so a second schema with the same name
        /// replaces the first.
        /// </summary>
        private Dictionary<string, CsSchema> schemas;
        private DirectoryInfo rootCodeDirectory;
        private List<FileInfo> createdFiles;

        internal Dictionary<string, CsSchema> Schemas
        {
            get { return schemas; }
            set { schemas = value; }
        }

        public DirectoryInfo RootCodeDirectory
        {
            get { return rootCodeDirectory; }
            set { rootCodeDirectory = value; }
        }

        public List<FileInfo> CreatedFiles
        {
            get { return createdFiles; }
            set { createdFiles = value; }
        }

        internal string Namespace
        {
            // For example, a parent namespace "Acme.Data" and database name "Sales" give
            // "Acme.Data.Sales"; both helper templates are filled with this value.
            get { return Parent.Namespace + "." + Name; }
        }

        internal CsDatabase(Database database, CsProject parent)
            : base(database, parent)
        {
            schemas = new Dictionary<string,CsSchema>();
            createdFiles = new List<FileInfo>();
            foreach (Schema schema in database.Schemas.Values)
            {
                AddSchema(new CsSchema(schema, this));
            }
        }

        internal void AddSchema(CsSchema schema)
        {
            schemas[schema.Name] = schema;
        }

        /// <summary>
        /// Each template gets the database namespace, is written into rootDir under a fixed file
        /// name, and the returned FileInfo is appended to createdFiles.
        /// </summary>
        private void CreateAuxFiles(DirectoryInfo rootDir)
        {
            TextTemplate template = TemplateFactory.GetHbmSessionHelper();
            template["namespace"] = this.Namespace;
            createdFiles.Add(IO.CreateTextFile(rootDir, "HbmSessionHelper.generated.cs", template.GetFilledInTemplate(), true, true));

            template = TemplateFactory.GetHttpRequestModule();
            template["namespace"] = this.Namespace;
            createdFiles.Add(IO.CreateTextFile(rootDir, "HttpRequestModule.generated.cs", template.GetFilledInTemplate(), true, true));
        }

        #region ICsGenerator Members

        public void Generate(StringBuilder builder)
        {
            // Created only when absent, so a repeated run writes into the existing directory.
            DirectoryInfo rootDir = IO.CreateSubDirIfNotExists(rootCodeDirectory, Name);
            foreach (CsSchema schema in Schemas.Values)
            {
                // Each schema is redirected to the database subdirectory before generating; the
                // builder passed to this method is not forwarded, and the schemas receive null.
                schema.RootCodeDirectory = rootDir;
                schema.Generate(null);
            }
            CreateAuxFiles(rootDir);            
        }

        #endregion
    }
}
