/*
 * Drives generation of one C# project. It wraps each database of the input project and generates
 * their code under the configured code directory. It then collects every file, reference and
 * config file that belongs in the project and writes the .csproj. When the project file already
 * exists, only its items, root namespace and assembly name are merged in. ProjectItems is shared
 * with other generated projects through GetProjectItems, and this project copies their items in,
 * so the order in which projects are generated decides what each one sees.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Utils.Text;
using Utils.Configuration;
using System.Reflection;
using Utils.IO;
using System.Xml;
using rallaVex.CoreGen.Facade;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CS.Templates;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsProject : CsEntity<object, object>, ICsGenerator, IGeneratorProject
    {
        /// <summary>
        /// The member name goes into the outputType placeholder through ToString; the constructor
        /// defaults to Library.
        /// </summary>
        internal enum OutputType
        {
            Library,
            Exe
        }

        /// <summary>
        /// AbsolutePath wait for the generated C# files
        /// </summary>
        [ConfigProperty(Required = true, ConfigName = "AppCodePath")]
        public ConfigProperty<string> AppCodePath { get; set; }
        [ConfigProperty(Required = true, ConfigName = "UtilsDllPath")]
        public ConfigProperty<string> UtilsDllPath { get; set; }
        /// <summary>
        /// A directory, not a file: NHibernate.dll and three more assemblies are combined with it
        /// in SetReferenceItems.
        /// </summary>
        [ConfigProperty(Required = true, ConfigName = "NHibernateDllPath")]
        public ConfigProperty<string> NHibernateDllPath { get; set; }

        internal string DefinitionFilePath { get; set; }
        internal OutputType ProjectOutputType { get; set; }
        internal Dictionary<string, CsDatabase> Databases { get; set; }

        /// <summary>
        /// The definition file added by Init comes first, then whatever SetProjectItems collects;
        /// GetProjectItems hands out this same list.
        /// </summary>
        private List<ProjectItem> ProjectItems { get; set; }
        private List<CsProjectItemGroupItem> CsProjectItemGroupItems { get; set; }
        /// <summary>
        /// Supplied by Init and includes this project itself, which SetExternalProjectItems skips
        /// by reference.
        /// </summary>
        private Dictionary<string, IGeneratorProject> AllGeneratedProjects { get; set; }

        public DirectoryInfo RootCodeDirectory
        {
            get { return new DirectoryInfo(AppCodePath.Value); }
        }

        /// <summary>
        /// ConfigPropertyInit runs before anything else so the config-backed properties are set up
        /// before use.
        /// </summary>
        public CsProject()
        {
            ConfigPropertyInit.InitConfigProperties(this);
            Databases = new Dictionary<string, CsDatabase>();
            ProjectOutputType = OutputType.Library;
            ProjectItems = new List<ProjectItem>();
            CsProjectItemGroupItems = new List<CsProjectItemGroupItem>();
            AllGeneratedProjects = new Dictionary<string, IGeneratorProject>();
        }

        /// <summary>
        /// Must run before Generate. A later database with the same name replaces an earlier one,
        /// and the definition file is added to ProjectItems as Content.
        /// </summary>
        public void Init(Project project, Dictionary<string, IGeneratorProject> allGeneratedProjects)
        {
            base.Init(project, null);
            AllGeneratedProjects = allGeneratedProjects;
            foreach (Database database in project.Databases.Values)
            {
                CsDatabase csDatabase = new CsDatabase(database, this);
                AddDatabase(csDatabase);
            }

            SetDefinitionFileItem(project);
        }

        internal void AddDatabase(CsDatabase database)
        {
            Databases[database.Name] = database;
        }

        /// <summary>
        /// The step order fixes the order of items in the project file: other projects' items,
        /// Hbm.config, generated sources, then references. Nothing is cleared first, so a second
        /// call appends everything again.
        /// </summary>
        private void SetProjectItems()
        {
            SetExternalProjectItems();
            SetConfigFileItem();
            SetCompileItems();
            SetReferenceItems();

            foreach (ProjectItem projectItem in ProjectItems)
            {
                CsProjectItemGroupItems.Add(GetProjectItemGroupItem(projectItem));
            }
        }

        private void SetDefinitionFileItem(Project project)
        {
            ProjectItems.Add(new ProjectItem(project.DefinitionFilePath, ProjectItemType.Content));
        }

        /// <summary>
        /// Copies other projects' items as they stand right now; a CsProject that has not generated
        /// yet holds at most its definition file.
        /// </summary>
        private void SetExternalProjectItems()
        {
            foreach (IGeneratorProject externalProject in AllGeneratedProjects.Values)
            {
                if (externalProject != this)
                {
                    foreach (ProjectItem projectItem in externalProject.GetProjectItems())
                    {
                        ProjectItems.Add(projectItem);
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites Hbm.config in the code root on every run. The directory must already exist,
        /// or File.WriteAllText throws.
        /// </summary>
        private void SetConfigFileItem()
        {
            TextTemplate configTemplate = TemplateFactory.GetHbmConfig();
            configTemplate["assemblyName"] = this.AssemblyName;

            String configPath = Path.Combine(RootCodeDirectory.FullName, "Hbm.config");
            File.WriteAllText(configPath, configTemplate.GetFilledInTemplate());

            ProjectItems.Add(new ProjectItem(configPath, ProjectItemType.Content));
        }

        /// <summary>
        /// Reads CreatedFiles of each database and of each class in each schema. Generate therefore
        /// runs the databases before calling this.
        /// </summary>
        private void SetCompileItems()
        {
            foreach (CsDatabase csDatabase in this.Databases.Values)
            {
                foreach (FileInfo createdFile in csDatabase.CreatedFiles)
                {
                    ProjectItems.Add(new ProjectItem(createdFile.FullName, ProjectItemType.Compile));
                }

                foreach (CsSchema csSchema in csDatabase.Schemas.Values)
                {
                    foreach (CsClass csClass in csSchema.Classes.Values)
                    {
                        foreach (FileInfo createdFile in csClass.CreatedFiles)
                        {
                            ProjectItems.Add(new ProjectItem(createdFile.FullName, ProjectItemType.Compile));
                        }
                    }
                }
            }
        }

        private void SetReferenceItems()
        {
            ProjectItems.Add(new ProjectItem("System", ProjectItemType.Reference));
            ProjectItems.Add(new ProjectItem("System.Data", ProjectItemType.Reference));
            ProjectItems.Add(new ProjectItem("System.Xml", ProjectItemType.Reference));
            ProjectItems.Add(new ProjectItem("System.Web", ProjectItemType.Reference));
            ProjectItems.Add(new ProjectItem("System.Core", ProjectItemType.Reference));
            ProjectItems.Add(new ProjectItem("System.Xml.Linq", ProjectItemType.Reference));
            ProjectItems.Add(new ProjectItem(UtilsDllPath.Value, ProjectItemType.AssemblyReference, false));
            ProjectItems.Add(new ProjectItem(Path.Combine(NHibernateDllPath.Value, "NHibernate.dll"), ProjectItemType.AssemblyReference, false));
            ProjectItems.Add(new ProjectItem(Path.Combine(NHibernateDllPath.Value, "Iesi.Collections.dll"), ProjectItemType.AssemblyReference, false));
            ProjectItems.Add(new ProjectItem(Path.Combine(NHibernateDllPath.Value, "Castle.DynamicProxy.dll"), ProjectItemType.AssemblyReference, false));
            ProjectItems.Add(new ProjectItem(Path.Combine(NHibernateDllPath.Value, "log4net.dll"), ProjectItemType.AssemblyReference, false));
        }

        /// <summary>
        /// Builds a fresh group item for every ProjectItem and concatenates their generated text
        /// for the itemGroupItems placeholder.
        /// </summary>
        internal string GetItemGroupItemsString()
        {
            StringBuilder builder = new StringBuilder();

            foreach (ProjectItem item in ProjectItems)
            {
                CsProjectItemGroupItem csProjectItemGroupItem = GetProjectItemGroupItem(item);
                csProjectItemGroupItem.Generate(builder);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Assembly references are loaded with Assembly.LoadFile, which needs an absolute path; any
        /// failure is rethrown with the path in the message and the original as inner exception.
        /// Reference items keep their bare name, while every other type becomes a path relative to
        /// RootCodeDirectory.
        /// </summary>
        public CsProjectItemGroupItem GetProjectItemGroupItem(ProjectItem projectItem)
        {
            CsProjectItemGroupItem item;

            if (projectItem.ItemType == ProjectItemType.AssemblyReference)
            {
                try
                {
                    Assembly assembly = Assembly.LoadFile(projectItem.Path);
                    item = new CsProjectItemGroupAssemblyReference(assembly, projectItem.SpecificVersion, this);
                }
                catch (Exception e)
                {
                    throw new Exception(String.Format("exception loading assembly reference '{0}'", projectItem.Path), e);
                }
            }
            else
            {
                String path = projectItem.Path;
                if (projectItem.ItemType != ProjectItemType.Reference)
                {
                    path = new FileInfo(path).GetRelativePathTo(RootCodeDirectory);
                }
                item = new CsProjectItemGroupItem(path, projectItem.ItemType, this);
            }

            return item;
        }

        /// <summary>
        /// Joins the BaseNamespace setting and Name with a dot. With "Gen" and "Shop" the result is
        /// "Gen.Shop"; when the setting is null or empty, the result is just "Shop".
        /// </summary>
        internal string Namespace
        {
            get
            {
                String _namespace = Config.Get("BaseNamespace");
                if (!String.IsNullOrEmpty(_namespace)) { _namespace += "."; }

                return _namespace + this.Name;
            }
        }

        /// <summary>
        /// Same rule with BaseAssemblyName; the value goes into both the project file and
        /// Hbm.config.
        /// </summary>
        internal string AssemblyName
        {
            get
            {
                String assemblyName = Config.Get("BaseAssemblyName");
                if (!String.IsNullOrEmpty(assemblyName)) { assemblyName += "."; }

                return assemblyName + this.Name;
            }
        }

        public void Generate(StringBuilder builder)
        {
            foreach (CsDatabase csDatabase in Databases.Values)
            {
                // Databases get the code root here before they generate, and generation runs
                // before SetProjectItems so the compile items include the created files.
                csDatabase.RootCodeDirectory = this.RootCodeDirectory;
                csDatabase.Generate(null);
            }

            SetProjectItems();

            String projectFile = GetProjectFileName();

            TextTemplate template = TemplateFactory.GetProject();
            template["outputType"] = ProjectOutputType.ToString();
            template["rootNameSpace"] = this.Namespace;
            template["assemblyName"] = this.AssemblyName;
            template["itemGroupItems"] = GetItemGroupItemsString();
            template["projectFile"] = projectFile;
            template["generatorPath"] = GetGeneratorPath();

            String projectFilePath = Path.Combine(RootCodeDirectory.FullName, projectFile);
            if (File.Exists(projectFilePath))
            {
                XmlDocument projectDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities the file
                // refers to.
                projectDoc.XmlResolver = null;
                projectDoc.Load(projectFilePath);

                // MSBuild elements live in this default namespace, so XPath needs a prefix bound
                // to it; unprefixed queries would match nothing.
                String XMLNS = "http://schemas.microsoft.com/developer/msbuild/2003";
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(projectDoc.NameTable);
                nsmgr.AddNamespace("ns", XMLNS);

                XmlElement itemGroupElem = (XmlElement)projectDoc.SelectSingleNode("ns:Project/ns:ItemGroup", nsmgr);
                bool changed = false;

                foreach (CsProjectItemGroupItem item in CsProjectItemGroupItems)
                {
                    // Because |= is used, every AddToProject call still runs after an earlier one
                    // reports a change; changed ends true if any item did.
                    changed |= item.AddToProject(itemGroupElem, nsmgr);
                }

                // The existing file must have RootNamespace and AssemblyName under a
                // PropertyGroup. The file is saved only if one of these values or the items
                // changed.
                XmlElement rootNameSpaceElem = (XmlElement)projectDoc.SelectSingleNode("ns:Project/ns:PropertyGroup/ns:RootNamespace", nsmgr);
                if (rootNameSpaceElem.InnerText != this.Namespace)
                {
                    rootNameSpaceElem.InnerText = this.Namespace;
                    changed = true;
                }

                XmlElement assemblyNameElem = (XmlElement)projectDoc.SelectSingleNode("ns:Project/ns:PropertyGroup/ns:AssemblyName", nsmgr);
                if (assemblyNameElem.InnerText != this.AssemblyName)
                {
                    assemblyNameElem.InnerText = this.AssemblyName;
                    changed = true;
                }

                if(changed)
                {
                    projectDoc.Save(projectFilePath);
                }
            }
            else
            {
                IO.CreateTextFile(RootCodeDirectory, projectFile, template.GetFilledInTemplate(), true, true);
            }
        }

        /// <summary>
        /// Without a GeneratorPath setting, the literal text &lt;GeneratorPath&gt; is written into
        /// the project.
        /// </summary>
        private string GetGeneratorPath()
        {
            if (!Config.HasValue("GeneratorPath"))
                return "<GeneratorPath>";
            return Config.Get("GeneratorPath");
        }

        /// <summary>
        /// The ProjectFile setting wins; otherwise the name is MakeUCFirst of Name followed by
        /// DAL.csproj. This same name decides whether Generate merges or creates.
        /// </summary>
        private string GetProjectFileName()
        {
            if (!Config.HasValue("ProjectFile"))
                return this.Name.MakeUCFirst() + "DAL.csproj";
            return Config.Get("ProjectFile");
        }

        public void GenerateProject(Project project, Dictionary<string, IGeneratorProject> allGeneratedProjects)
        {
            Init(project, allGeneratedProjects);
            Generate(null);
        }

        /// <summary>
        /// Returns the live list, not a copy, so readers see later additions and any change they
        /// make lands here.
        /// </summary>
        public List<ProjectItem> GetProjectItems()
        {
            return this.ProjectItems;
        }
    }
}
