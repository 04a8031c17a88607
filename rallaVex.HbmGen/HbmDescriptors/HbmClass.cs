/*
 * Builds the mapping file for a class hierarchy. Each class keeps its properties, collections and
 * subclasses by name. When a root class generates, it fills the class template and writes one
 * file. Each subclass fills a joined-subclass template, and that text is placed in its parent's
 * subClasses slot. Linking to a base class in the constructor records the subclass on its base and
 * sets the nesting depth used to indent it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.HBM.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.SqlGen;
using rallaVex.SqlGen.SqlDescriptors;
using Utils.IO;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal abstract class HbmClass : HbmEntity<Schema, HbmSchema>, IHbmGenerator
	{
		private Dictionary<string, HbmProperty> properties;
		private Dictionary<string, HbmCollection> collections;
		
		private HbmIdProperty idProperty;
		
		private BaseObject baseObject;
		private HbmClass baseClass;
		private Dictionary<string, HbmClass> subClasses;

		private DirectoryInfo rootCodeDirectory;

		private List<FileInfo> createdFiles;

		/// <summary>
		/// Depth below the root class: 0 for a root, and one more than its base class otherwise.
		/// </summary>
		private int nestingLevel;
		
		internal Dictionary<string, HbmProperty> Properties
		{
			get { return properties; }
			set { properties = value; }
		}
		
		internal Dictionary<string, HbmCollection> Collections
		{
			get { return collections; }
			set { collections = value; }
		}
		
		internal HbmIdProperty IdProperty
		{
			get { return idProperty; }
			set { idProperty = value; }
		}
		
		protected BaseObject BaseObject
		{
			get { return baseObject; }
		}

		internal HbmClass BaseClass
		{
			get { return baseClass; }
			set { baseClass = value; }
		}
		
		internal Dictionary<string, HbmClass> SubClasses
		{
			get { return subClasses; }
			set { subClasses = value; }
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

		public int NestingLevel
		{
			get { return nestingLevel; }
			set { nestingLevel = value; }
		}
		
		/// <summary>
		/// The base HbmEntity constructor sets Name first, which LinkBaseClass needs because the
		/// base class stores this subclass under that Name.
		/// </summary>
		internal HbmClass(BaseObject baseObject, HbmSchema parent, HbmClass baseClass = null) : base(baseObject, parent)
		{
			this.baseObject = baseObject;
			LinkBaseClass(baseClass);
			InitBase();
		}
		
		internal HbmClass(string name, HbmSchema parent, HbmClass baseClass) : base(name, parent)
		{
			this.baseObject = null;
			LinkBaseClass(baseClass);
			InitBase();
		}
		
		/// <summary>
		/// Called last by InitBase, after the dictionaries and id property exist, so a derived
		/// class can add properties and collections; it runs before any derived constructor body.
		/// </summary>
		internal abstract void Init();

		/// <summary>
		/// For example, a root has level 0, its subclass 1, and that subclass's own subclass 2.
		/// </summary>
		private void LinkBaseClass(HbmClass baseClass)
		{
			if (baseClass != null)
			{
				this.baseClass = baseClass;
				baseClass.AddSubClass(this);
				this.nestingLevel = baseClass.NestingLevel + 1;
			}
			else
				this.nestingLevel = 0;
		}

		private void InitBase()
		{
			properties = new Dictionary<string, HbmProperty>();
			collections = new Dictionary<string, HbmCollection>();
			subClasses = new Dictionary<string, HbmClass>();
			createdFiles = new List<FileInfo>();
			// Every class gets an id property built with the name "iD", but only a root adds it to
			// Properties. A joined subclass uses its name as the key column instead.
			idProperty = new HbmIdProperty("iD", this, GeneratedType.Insert);
			if (baseClass == null)
				AddProperty(idProperty);
			Init();
		}
		
		/// <summary>
		/// Keyed by Name, so a second property with the same name replaces the first; AddCollection
		/// and AddSubClass follow the same rule.
		/// </summary>
		internal void AddProperty(HbmProperty property)
		{
			properties[property.Name] = property;
		}
		
		internal void AddCollection(HbmCollection collection)
		{
			collections[collection.Name] = collection;
		}
		
		internal void AddSubClass(HbmClass hbmClass)
		{
			subClasses[hbmClass.Name] = hbmClass;
		}
		
		private string GetProperties(Dialect sqlDialect)
		{
			StringBuilder builder = new StringBuilder();
			
			foreach (HbmProperty property in Properties.Values)
			{
				property.Generate(builder, sqlDialect);
			}
			return builder.ToString();
		}

		private string GetCollections(Dialect sqlDialect)
		{
			StringBuilder builder = new StringBuilder();
			
			foreach (HbmCollection collection in Collections.Values)
			{
				collection.Generate(builder, sqlDialect);
			}
			return builder.ToString();
		}

		private string GetSubClasses(Dialect sqlDialect)
		{
			StringBuilder builder = new StringBuilder();
			
			foreach (HbmClass subClass in subClasses.Values)
			{
				// Each subclass gets this class's directory before generating, because only the
				// root writes a file.
				subClass.RootCodeDirectory = rootCodeDirectory;
				subClass.Generate(builder, sqlDialect);
			}
			return builder.ToString();
		}

		/// <summary>
		/// A root fills the class template and writes it to Name.generated.hbm.xml, recording the
		/// file in CreatedFiles. A subclass appends its filled template to the caller's builder,
		/// indented with NestingLevel * 4, e.g. 8 for a subclass of a subclass.
		/// </summary>
		public void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			TextTemplate template;
			
			// first check if we have to generate a root or subclass hbm file.
			if (baseClass != null)
			{
				template = TemplateFactory.GetJoinedSubclass();
				template["keyColumnName"] = idProperty.Name;
				template["properties"] = GetProperties(sqlDialect);
			}
			else
			{
				template = TemplateFactory.GetClass();
				switch (sqlDialect)
				{
				// TSQL also sets schemaName, then jumps to the MYSQL case for the shared values;
				// any other dialect throws.
				case Dialect.TSQL:
					template["schemaName"] = Parent.GetSchemaName();
					goto case Dialect.MYSQL;
				
				default:
					throw new Exception("unknown sql dialect: " + sqlDialect);
					
				case Dialect.MYSQL:
					template["namespace"] = Parent.Namespace + ".Entities";
					template["assemblyName"] = Parent.Parent.Parent.AssemblyName;
					template["properties"] = GetProperties(sqlDialect);
					break;
				}
			}
			
			template["className"] = Name;
			template["tableName"] = Name;
			template["collections"] = GetCollections(sqlDialect);
			template["subClasses"] = GetSubClasses(sqlDialect);
			
			// RootCodeDirectory must be set on a root before Generate is called.
			if (baseClass == null)
				createdFiles.Add(rootCodeDirectory.CreateTextFile(Name + ".generated.hbm.xml", template.GetFilledInTemplate(), true, true));
			else
				builder.Append(template.GetFilledInTemplate().Indent(NestingLevel * 4));
		}
	}
}
