/*
 * Wraps one Database and holds an HbmSchema for each of its schemas, keyed by schema name.
 * Generate creates a subdirectory named after the database under RootCodeDirectory. It gives that
 * directory to each schema and then has the schema generate. RootCodeDirectory must therefore be
 * set before Generate runs, as HbmProject.Generate does.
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
	internal class HbmDatabase : HbmEntity<Project, HbmProject>, IHbmGenerator
	{
		private Dictionary<string, HbmSchema> schemas;
		private DirectoryInfo rootCodeDirectory;

		internal Dictionary<string, HbmSchema> Schemas
		{
			get { return schemas; }
			set { schemas = value; }
		}

		public DirectoryInfo RootCodeDirectory
		{
			get { return rootCodeDirectory; }
			set { rootCodeDirectory = value; }
		}

		internal string Namespace
		{
			// Builds on the project namespace, e.g. project namespace "Base.Proj" and database
			// "Sales" give "Base.Proj.Sales".
			get { return Parent.Namespace + "." + Name; }
 		}

		internal HbmDatabase(Database database, HbmProject parent) : base(database, parent)
		{
			Schemas = new Dictionary<string, HbmSchema>();

			foreach (Schema schema in database.Schemas.Values)
			{
				AddSchema(new HbmSchema(schema, this));
			}
		}

		internal void AddSchema(HbmSchema schema)
		{
			// A schema whose name is already present replaces the earlier entry.
			schemas[schema.Name] = schema;
		}

		public void Generate(StringBuilder builder, Dialect sqlDialect)
		{
			DirectoryInfo hbmDataBaseCodeDir = IO.CreateSubDirIfNotExists(rootCodeDirectory, Name);

			foreach (HbmSchema schema in Schemas.Values)
			{
				// Must be set before the schema's Generate, which builds its own directory from
				// it.
				schema.RootCodeDirectory = hbmDataBaseCodeDir;
				// Schemas write files, not builder text, so null is passed.
				schema.Generate(null, sqlDialect);
			}
		}
	}
}
