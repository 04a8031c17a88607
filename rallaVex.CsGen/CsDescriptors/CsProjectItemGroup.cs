using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using Utils.Text;
using rallaVex.CsGen.CS.Templates;
using System.Linq;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CoreGen.Facade;

namespace rallaVex.CsGen.CsDescriptors
{
    /// <summary>
    /// Item in a project item group.
    /// A Project item group is a group of items (not c# enum items)
    /// used in a project with a special meaning, found between
    /// ItemGroup tags:
    /// <ItemGroup>
    ///   <None Include=".\libxml2-2.dll">
    ///     <Link>libxml2-2.dll</Link>
    ///   </None>
    ///   <None Include=".\NHibernate.xml">
    ///     <Link>NHibernate.xml</Link>
    ///   </None>
    /// </ItemGroup>
    /// 
    /// And example of ProjectItemGrouoItem is:
    ///   <None Include="libxml2-2.dll">
    /// </summary>
    public class CsProjectItemGroupItem : CsEntity<Project, CsProject>, ICsGenerator
    {
        private ProjectItemType _type;
        internal ProjectItemType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _path;
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public CsProjectItemGroupItem(string path, ProjectItemType type, CsProject parent)
            : base(path, parent)
        {
            _path = path;
            _type = type;
        }

        /// <summary>
        /// Adds this item to the given ItemGroup unless an equal one is already there. The
        /// namespace manager must map the prefix "ns" to the project file's namespace, since every
        /// XPath here uses it.
        /// </summary>
        public virtual bool AddToProject(XmlElement itemGroupElement, XmlNamespaceManager namespaceManager)
        {
            // The node is matched on both the item type and the exact Include path, so an item is
            // added only when no element of that type already has this path.
            // A path holding an apostrophe is quoted with double quotes instead.
            string xpath = string.Format(Path.Contains("'") ? "ns:{0}[@Include=\"{1}\"]" : "ns:{0}[@Include='{1}']", Type, Path);
            XmlNode item = itemGroupElement.SelectSingleNode(xpath, namespaceManager);
            if (item == null)
            {
                StringBuilder generatedCode = new StringBuilder();
                this.Generate(generatedCode);
                // Appending to InnerXml re-parses the whole group; the template output must be
                // well-formed XML that uses the project namespace, or the new element lands in no
                // namespace or the parse fails.
                itemGroupElement.InnerXml += generatedCode.ToString();
                // True tells the caller the project file changed and needs saving; false means it
                // was left untouched.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fills the item template with the item type name and path. The result is a fragment meant
        /// to be appended inside an ItemGroup element.
        /// </summary>
        public virtual void Generate(StringBuilder builder)
        {
            TextTemplate template = TemplateFactory.GetProjectItemGroupItem();
            template["type"] = _type.ToString();
            template["path"] = _path;
            builder.Append(template.GetFilledInTemplate());
        }
    }

    /// <summary>
    /// A Reference item for an assembly. It is matched by simple assembly name, so a reference to
    /// another version of the same assembly is updated in place and not duplicated.
    /// </summary>
    public class CsProjectItemGroupAssemblyReference : CsProjectItemGroupItem
    {
        private bool _specificVersion;
        public bool SpecificVersion
        {
            get { return _specificVersion; }
            set { _specificVersion = value; }
        }

        private string _assemblyName;
        public string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; }
        }

        public CsProjectItemGroupAssemblyReference(string path, bool specificVersion, string assemblyName, CsProject parent)
            : base(path, ProjectItemType.Reference, parent)
        {
            _specificVersion = specificVersion;
            _assemblyName = assemblyName;
        }

        /// <summary>
        /// Path comes from the loaded assembly's file location, and the name comes from its full
        /// display name with version, culture and public key token.
        /// </summary>
        public CsProjectItemGroupAssemblyReference(Assembly assembly, bool specificVersion, CsProject parent)
            : base(assembly.Location, ProjectItemType.Reference, parent)
        {
            _specificVersion = specificVersion;
            _assemblyName = assembly.FullName;
        }

        public override bool AddToProject(XmlElement itemGroupElement, XmlNamespaceManager namespaceManager)
        {
            // The simple name must match whole: a reference to System.Xml is not one to System.
            string xpath = string.Format("ns:{0}[@Include='{1}' or starts-with(@Include,'{1},')]", Type, _assemblyName.Split(',')[0]);
            XmlNode item = itemGroupElement.SelectSingleNode(xpath, namespaceManager);
            if (item == null)
            {
                StringBuilder generatedCode = new StringBuilder();
                this.Generate(generatedCode);
                itemGroupElement.InnerXml += generatedCode.ToString();
                return true;
            }
            else
            { // En caso de estar, comprobar que el include es correcto.
                // If a reference is already there, its Include is rewritten to the full name, and
                // the HintPath too when present. This counts as a change, so the method returns
                // true.
                if (item.Attributes["Include"].Value != _assemblyName)
                {
                    item.Attributes["Include"].Value = _assemblyName;
                    XmlNode hintPath = item.SelectSingleNode("ns:HintPath", namespaceManager);
                    if (hintPath != null)
                        hintPath.InnerText = this.Path; //de CsProjectItemGroupItem
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Writes the reference with its full name, its SpecificVersion flag and its path. The flag
        /// is written as "True" or "False", the form bool.ToString gives.
        /// </summary>
        public override void Generate(StringBuilder builder)
        {
            TextTemplate template = TemplateFactory.GetProjectItemGroupAssemblyReference();
            template["assemblyName"] = _assemblyName;
            template["specificVersion"] = _specificVersion.ToString();
            template["path"] = Path;//de CsProjectItemGroupItem
            builder.Append(template.GetFilledInTemplate());
        }
    }
}
