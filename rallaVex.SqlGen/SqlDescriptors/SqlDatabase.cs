/*
 * Turns a database definition into one creation script. The constructor wraps every schema of the
 * source database in a SqlSchema, while foreign keys are registered later through AddForeignKey.
 * GenerateCreate collects each schema's SQL and each foreign key's SQL. It fills the dialect's
 * Database template with both blocks, the name and an optional USE statement, and for MySQL it
 * also adds four helper routine scripts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.SqlGen;
using Utils.Text;
using Utils.IO;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlDatabase : SqlEntity<Project, SqlProject> {
		private Dictionary<string,SqlSchema> schemas;
		
		internal Dictionary<string,SqlSchema> Schemas {
			get {
				return schemas;
			}
			set {
				schemas = value;
			}
		}
			  
		private Dictionary<string,SqlForeignKey> foreignKeys;
		
		internal Dictionary<string,SqlForeignKey> ForeignKeys {
			get {
				return foreignKeys;
			}
			set {
				foreignKeys = value;
			}
		}

		internal SqlDatabase(Database database, SqlProject parent) : base(database, parent) {
			schemas = new Dictionary<string,SqlSchema>();
			foreignKeys = new Dictionary<string, SqlForeignKey>();
			foreach (Schema schema in database.Schemas.Values) {
				AddSchema(new SqlSchema(schema, this));
			}
		}

		/// <summary>
		/// Keyed by Name, so a second schema with the same name replaces the first rather than
		/// failing.
		/// </summary>
		internal void AddSchema(SqlSchema schema) {
			Schemas[schema.Name] = schema;
		}
		
		/// <summary>
		/// Follows the same replace-on-duplicate rule as AddSchema, keyed by foreign key name.
		/// </summary>
		internal void AddForeignKey(SqlForeignKey foreignKey) {
			ForeignKeys[foreignKey.Name] = foreignKey;
		}

		public override string GenerateCreate(Dialect dialect) {
			TextTemplate template = TemplateFactory.GetDatabase(dialect);
			StringBuilder schemaCode = new StringBuilder();
			foreach (SqlSchema schema in Schemas.Values) {
				schemaCode.Append(schema.GenerateCreate(dialect));
			}
			StringBuilder foreignKeyCode = new StringBuilder();
			foreach (SqlForeignKey foreignKey in ForeignKeys.Values) {
				foreignKeyCode.Append(foreignKey.GenerateCreate(dialect));
			}
			// Only the MySQL template receives deployRoutines; for TSQL this key is never set.
			if (dialect == Dialect.MYSQL) {
                template["deployRoutines"] = GetDeployRoutines(dialect);
			}
			template["schemas"] = schemaCode.ToString();
			template["foreignKeys"] = foreignKeyCode.ToString();
			template["databaseName"] = Name;
			template["use"] = GetUse(dialect);
			return template.GetFilledInTemplate();
		}

		private string GetUse(Dialect dialect){
			// A USE statement is emitted only when the owning project holds two or more databases;
			// with one or none, the placeholder is filled with an empty string.
			if (Parent.Databases.Count < 2) {
				return "";
			}
			TextTemplate template = TemplateFactory.GetUse(dialect);
			template["databaseName"] = Name;
			return template.GetFilledInTemplate();
		}

		private string GetDeployRoutines(Dialect dialect)
		{
			StringBuilder deployRoutines = new StringBuilder();
            // The dialect argument is ignored: all four scripts are read as plain text from the
            // MYSQL resource folder and concatenated in this fixed order.
            deployRoutines.Append(TemplateFactory.GetPlainText(Dialect.MYSQL,"sp_AddAlterColumn.sql"));
            deployRoutines.Append(TemplateFactory.GetPlainText(Dialect.MYSQL, "sp_AddAlterIndex.sql"));
            deployRoutines.Append(TemplateFactory.GetPlainText(Dialect.MYSQL, "sp_AddUniqueIndex.sql"));
            deployRoutines.Append(TemplateFactory.GetPlainText(Dialect.MYSQL, "sp_TableUniqueInsertUpdate.sql"));
			return deployRoutines.ToString();
		}
	}
}
