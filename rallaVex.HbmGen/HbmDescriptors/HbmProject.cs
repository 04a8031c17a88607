/*
 * Root of HBM generation for a project. GenerateProject calls Init, which builds an HbmDatabase
 * per Database, and each database in turn builds its schemas and classes. Generate then points
 * every database at AppCodePath and has it write its files. GetProjectItems walks the same tree
 * and lists each class's created files as embedded resources. The config properties are set up in
 * the constructor through ConfigPropertyInit.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using rallaVex.CoreGen.Facade;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Configuration;
using Utils.IO;
using rallaVex.SqlGen;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmProject : HbmEntity<object, object>, IHbmGenerator, IGeneratorProject
	{
		internal Dictionary<string, HbmDatabase> Databases { get; set; }
		Dictionary<string, IGeneratorProject> AllGeneratedProjects { get; set; }

		internal string Namespace
		{
			get
			{
				string baseNamespace = Config.Get("BaseNamespace");
				// A dot is added only when a base value exists: "Base" and "Shop" give
				// "Base.Shop", while an empty base gives "Shop".
				baseNamespace += (string.IsNullOrEmpty(baseNamespace) ? "" : ".");
				return baseNamespace + Name;
			}
		}

		internal string AssemblyName
		{
			get
			{
				string baseAssemblyName = Config.Get("BaseAssemblyName");
				// Same joining rule as Namespace, using BaseAssemblyName.
				baseAssemblyName += (string.IsNullOrEmpty(baseAssemblyName) ? "" : ".");
				return baseAssemblyName + Name;
			}
		}

		public DirectoryInfo RootCodeDirectory { get; set; }
		public ConfigProperty<string> AppCodePath { get; set; }
		public ConfigProperty<Dialect> SqlDialect { get; set; }
	
		public HbmProject()
		{
			ConfigPropertyInit.InitConfigProperties(this);

			Databases = new Dictionary<string, HbmDatabase>();
		}

		public void Init(Project project, Dictionary<string, IGeneratorProject> allGeneratedProjects)
		{
			// The project is the tree's root, so no parent is passed.
			base.Init(project, null);
			AllGeneratedProjects = allGeneratedProjects;
			foreach (Database database in project.Databases.Values)
			{
				AddDatabase(new HbmDatabase(database, this));
			}
		}

		internal void AddDatabase(HbmDatabase database)
		{
			Databases[database.Name] = database;
		}

		public void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			foreach (HbmDatabase database in Databases.Values)
			{
				// Each database gets a DirectoryInfo built from the configured AppCodePath, which
				// must hold a value by now.
				database.RootCodeDirectory = new DirectoryInfo(AppCodePath.Value);
				database.Generate(null, sqlDialect);
			}
		}

		public void GenerateProject(Project project, Dictionary<string, IGeneratorProject> allGeneratedProjects)
		{
			// Init stores null here, so the next line assigns the real collection.
			Init(project, null);
			AllGeneratedProjects = allGeneratedProjects;
			Generate(null, SqlDialect.Value);
		}

		/// <summary>
		/// Returns nothing useful until generation has run and classes have recorded their
		/// CreatedFiles.
		/// </summary>
		public List<ProjectItem> GetProjectItems()
		{
			List<ProjectItem> projectItems = new List<ProjectItem>();

			foreach (HbmDatabase database in Databases.Values)
			{
				foreach (HbmSchema schema in database.Schemas.Values)
				{
					// Classes holds subclasses as well as root classes, so their files are listed
					// too.
					foreach (HbmClass hbmClass in schema.Classes.Values)
					{
						foreach (System.IO.FileInfo file in hbmClass.CreatedFiles)
						{
							projectItems.Add(new ProjectItem(file.FullName, ProjectItemType.EmbeddedResource));
						}
					}
				}
			}
			return projectItems;
		}
	}
}
