/*
 * The top-level generator. It builds one SqlDatabase per model database and renders them all into
 * a single script. It writes that script to a new versioned file only when its text differs from
 * the latest existing script for this project. The constructor initializes the config properties,
 * and the paths derive from AppCodePath, DbCodeSubPath and GeneratedDbCodeSubPath. GenerateProject
 * runs Init and then GenerateCreate with TSQL. GetProjectItems reports FinalDbCodePath, so it is
 * meaningful only after generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CoreGen.Facade;
using System.IO;
using Utils;
using System.Resources;
using rallaVex.DBVersioning;
using Utils.Configuration;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlProject : SqlEntity<object, object>, IGeneratorProject
    {
        // sql common properties
        public ConfigProperty<Version> DbMainVersion { get; set; }
        public ConfigProperty<Dialect> SqlDialect { get; set; }
        public ConfigProperty<string> DbCodeSubPath { get; set; }
        public ConfigProperty<string> GeneratedDbCodeSubPath { get; set; }
        public ConfigProperty<string> AppCodePath { get; set; }

        // properties other than the ones from config
        internal Dictionary<string, SqlDatabase> Databases { get; set; }
        private Dictionary<string, IGeneratorProject> AllGeneratedProjects { get; set; }


        /// <summary>
        /// Combines DbCodePath with GeneratedDbCodeSubPath, making a new DirectoryInfo on every
        /// read.
        /// </summary>
        public DirectoryInfo GeneratedDbCodePath
        {
            get
            {
                return new DirectoryInfo(Path.Combine(DbCodePath.FullName, GeneratedDbCodeSubPath.Value));
            }
        }

        public DirectoryInfo DbCodePath
        {
            get
            {
                return new DirectoryInfo(Path.Combine(AppCodePath.Value, DbCodeSubPath.Value));
            }
        }

        /// <summary>
        /// Set only by GenerateCreate, to either the newly written file or the unchanged previous
        /// one.
        /// </summary>
        public string FinalDbCodePath { get; set; }

        public SqlProject()
        {
            // Fills the config properties before any path property reads them.
            ConfigPropertyInit.InitConfigProperties(this);
            Databases = new Dictionary<string, SqlDatabase>();
        }

        public void Init(Project project, Dictionary<string, IGeneratorProject> allGeneratedProjects)
        {
            // The project name comes from the model through MakeUCFirst. The parent is null.
            base.Init(project, null);
            AllGeneratedProjects = allGeneratedProjects;
            foreach (Database db in project.Databases.Values)
            {
                AddDatabase(new SqlDatabase(db, this));
            }
        }

        internal void AddDatabase(SqlDatabase database)
        {
            // Keyed by database Name, so a later database with the same name replaces the earlier
            // one.
            Databases[database.Name] = database;
        }

        

        public override string GenerateCreate(Dialect dialect)
        {
            var template = TemplateFactory.GetProject(dialect);

            StringBuilder sb = new StringBuilder();
            foreach (var database in Databases.Values)
            {
                sb.Append(database.GenerateCreate(dialect));
            }
            template["databases"] = sb.ToString();
            template["projectName"] = Name;

            // Creates the output folder so that the next-version file can be written into it.
            if (!Directory.Exists(GeneratedDbCodePath.FullName))
            {
                Directory.CreateDirectory(GeneratedDbCodePath.FullName);
            }

            String previousVersionPath = GetPreviousVersionPath();
            String nextVersionPath = GetNextVersionPath();
            String newDbCode = template.GetFilledInTemplate();
            String oldDbCode = "";
            // With no earlier script the old text stays "", so any non-empty output is written.
            if (!String.IsNullOrEmpty(previousVersionPath))
            {
                oldDbCode = File.ReadAllText(previousVersionPath);
            }

            // Identical text reuses the previous file instead of creating a new version.
            if (newDbCode != oldDbCode)
            {
                FinalDbCodePath = nextVersionPath;
                // Creates or overwrites the file at the next-version path.
                StreamWriter sw = new StreamWriter(FinalDbCodePath);
                sw.Write(newDbCode);
                sw.Close();
            }
            else
            {
                FinalDbCodePath = previousVersionPath;
            }

            // Returns null rather than the script; the result is reached through FinalDbCodePath.
            return null;
        }

        private String GetPreviousVersionPath()
        {
            // Returns null when the folder is absent, which GenerateCreate handles as having no
            // earlier script.
            if(!Directory.Exists(GeneratedDbCodePath.FullName))
            {
                return null;
            }

            
            Dictionary<Version, DbVersion> allVersions = new Dictionary<Version,DbVersion>();
            DbDeployer.ScanDirectory(allVersions, GeneratedDbCodePath);
            // Takes the first script of each scanned version.
            IEnumerable<VersionScript> allVersionScripts = allVersions.Values.Select(v => v.VersionScripts.First());
            // Keeps scripts whose file name contains this project's Name as a substring.
            List<VersionScript> myScripts = allVersionScripts.Where(vs => Path.GetFileName(vs.FilePath).Contains(Name)).ToList();
            if(myScripts.Count == 0)
            {
                return null;
            }

            // Sorting uses VersionScript's own ordering, and the last element is taken as the
            // latest.
            myScripts.Sort();
            return myScripts.Last().FilePath;
        }

        private String GetNextVersionPath()
        {
            // DbDeployer derives the next version from DbCodePath, and the file goes into the
            // generated folder.
            Version nextVersion = DbDeployer.GetNextVersion(DbCodePath);
            return Path.Combine(GeneratedDbCodePath.FullName, GetDbFileName(nextVersion));
        }

        private String GetDbFileName(Version version)
        {
            return version + " - " + Name + ".sql";
        }

        public void GenerateProject(Project project, Dictionary<string, IGeneratorProject> allGeneratedProjects)
        {
            Init(project, allGeneratedProjects);

            // This entry point always generates TSQL.
            GenerateCreate(Dialect.TSQL);
        }

        public List<ProjectItem> GetProjectItems()
        {
            // Reports a single content item at FinalDbCodePath.
            return new List<ProjectItem>()
                    {   
                        new ProjectItem(FinalDbCodePath, ProjectItemType.Content)
                    };
        }
    }
}
