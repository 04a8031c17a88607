/*
 * Turns one Schema into HbmClass objects keyed by class name. Base classes are created before
 * their derived classes, so each derived class receives its base HbmClass. Associations are
 * handled after all classes exist. Generate writes only root classes, into a Name/Hbm subdirectory
 * of RootCodeDirectory. GetSchemaName qualifies the schema with its database name when the project
 * has more than one database.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Utils.IO;
using Utils.Text;
using rallaVex.SqlGen;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmSchema : HbmEntity<Database, HbmDatabase>, IHbmGenerator
	{
		private Dictionary<string, HbmClass> classes;
		private DirectoryInfo rootCodeDirectory;

		internal Dictionary<string, HbmClass> Classes
		{
			get { return classes; }
			set { classes = value; }
		}

		public DirectoryInfo RootCodeDirectory
		{
			get { return rootCodeDirectory; }
			set { rootCodeDirectory = value; }
		}

		internal string Namespace
		{
			get { return Parent.Namespace + "." + Name; }
		}

		internal HbmSchema(Schema schema, HbmDatabase parent)
			: base(schema, parent)
		{
			Classes = new Dictionary<string, HbmClass>();

			foreach (BaseObject baseObject in schema.BaseObjects.Values)
			{
				ProcessBaseObject(baseObject);
			}

			// Runs after every base object is processed, so all classes of the schema are already
			// in Classes.
			foreach (Association association in schema.Associations.Values)
			{
				HbmEntityFactory.GetHbmAssociation(association, this);
			}
		}

		/// <summary>
		/// Recurses up the inheritance chain first: for C derived from B derived from A, it builds
		/// A, then B with A as base, then C with B. A class already in Classes is reused, so shared
		/// bases are kept once.
		/// </summary>
		private HbmClass ProcessBaseObject(BaseObject baseObject)
		{
			if (baseObject.BaseBaseObject == null)
			{
				return GetHbmClass(baseObject, null);
			}

			HbmClass baseClass = ProcessBaseObject(baseObject.BaseBaseObject);
			return GetHbmClass(baseObject, baseClass);
		}

		private HbmClass GetHbmClass(BaseObject baseObject, HbmClass baseClass)
		{
			// A new HbmClass is built on each call, but only the first one with a given name is
			// stored and returned.
			HbmClass hbmClass = HbmEntityFactory.GetHbmClass(baseObject, this, baseClass);

			if ((!Classes.ContainsKey(hbmClass.Name)))
			{
				AddClass(hbmClass);
				return hbmClass;
			}

			return Classes[hbmClass.Name];
		}

		internal void AddClass(HbmClass hbmClass)
		{
			classes[hbmClass.Name] = hbmClass;
		}

		public void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			// Subdirectory under the database directory, e.g. "Sales/Hbm" for schema "Sales".
			DirectoryInfo hbmSchemaCodeDir = IO.CreateSubDirIfNotExists(rootCodeDirectory, Name + @"/Hbm");

			foreach (HbmClass curClass in Classes.Values)
			{
				// Classes with a BaseClass are not generated directly here.
				if (curClass.BaseClass == null)
				{
					curClass.RootCodeDirectory = hbmSchemaCodeDir;
					curClass.Generate(null, sqlDialect);
				}
			}
		}

		public string GetSchemaName()
		{
			string schemaName = Name.SqlSafeObject();

			// Parent.Parent is the project; with two or more databases, schema "dbo" in database
			// "Sales" becomes "Sales.dbo", with each part passed through SqlSafeObject.
			if (Parent.Parent.Databases.Count > 1)
			{
				schemaName = Parent.Name.SqlSafeObject() + "." + schemaName;
			}
			return schemaName;
		}
	}
}
