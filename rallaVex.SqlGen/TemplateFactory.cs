/*
 * Loads the SQL text templates that generators fill in. Each getter pairs a fixed file name with
 * the requested dialect and passes it to GetTemplate, which reads an embedded resource and parses
 * it into a TextTemplate. GetPlainText reads the same kind of resource but returns the raw text.
 * The resource is read on every call; nothing is cached here.
 */
using Utils.IO;
using Utils.Text;

namespace rallaVex.SqlGen {
	internal class TemplateFactory {
		internal static TextTemplate GetAddAlterColumn(Dialect dialect) {
			return GetTemplate(dialect, "AddAlterColumn.sql");
		}

		internal static TextTemplate GetCreateDefaultConstraint(Dialect dialect) {
			return GetTemplate(dialect, "CreateDefaultConstraint.sql");
		}

		internal static TextTemplate GetCreateForeignKey(Dialect dialect) {
			return GetTemplate(dialect, "CreateForeignKey.sql");
		}

		internal static TextTemplate GetCreateIndex(Dialect dialect) {
			return GetTemplate(dialect, "CreateIndex.sql");
		}

		/// <summary>
		/// Shared by index columns and sort columns, which fill the same columnName and direction
		/// placeholders.
		/// </summary>
		internal static TextTemplate GetCreateIndexColumns(Dialect dialect) {
			return GetTemplate(dialect, "CreateIndexColumns.sql");
		}

		internal static TextTemplate GetCreateRoutine(Dialect dialect) {
			return GetTemplate(dialect, "CreateRoutine.sql");
		}

		internal static TextTemplate GetCreateTable(Dialect dialect) {
			return GetTemplate(dialect, "CreateTable.sql");
		}

		internal static TextTemplate GetCreateTableColumn(Dialect dialect) {
			return GetTemplate(dialect, "CreateTableColumn.sql");
		}

		internal static TextTemplate GetCreateTablePrimaryKey(Dialect dialect) {
			return GetTemplate(dialect, "CreateTablePrimaryKey.sql");
		}

		internal static TextTemplate GetCreateTrigger(Dialect dialect) {
			return GetTemplate(dialect, "CreateTrigger.sql");
		}

		internal static TextTemplate GetCreateUniqueConstraint(Dialect dialect) {
			return GetTemplate(dialect, "CreateUniqueConstraint.sql");
		}

		internal static TextTemplate GetDatabase(Dialect dialect) {
			return GetTemplate(dialect, "Database.sql");
		}

		internal static TextTemplate GetDefaultConstraint(Dialect dialect) {
			return GetTemplate(dialect, "DefaultConstraint.sql");
		}

		internal static TextTemplate GetDropColumn(Dialect dialect) {
			return GetTemplate(dialect, "DropColumn.sql");
		}

		internal static TextTemplate GetDropColumnDependency(Dialect dialect) {
			return GetTemplate(dialect, "DropColumnDependency.sql");
		}

		internal static TextTemplate GetDropDefaultConstraint(Dialect dialect) {
			return GetTemplate(dialect, "DropDefaultConstraint.sql");
		}

		internal static TextTemplate GetDropIndex(Dialect dialect) {
			return GetTemplate(dialect, "DropIndex.sql");
		}

		internal static TextTemplate GetDropRoutine(Dialect dialect) {
			return GetTemplate(dialect, "DropRoutine.sql");
		}

		internal static TextTemplate GetDropTrigger(Dialect dialect) {
			return GetTemplate(dialect, "DropTrigger.sql");
		}

		internal static TextTemplate GetDropUniqueConstraint(Dialect dialect) {
			return GetTemplate(dialect, "DropUniqueConstraint.sql");
		}
		
		/// <summary>
		/// Used for every history audit trigger, whatever its modification type.
		/// </summary>
		internal static TextTemplate GetHistoryAuditTriggerBodyUpdate(Dialect dialect) {
			return GetTemplate(dialect, "HistoryAuditTriggerBodyUpdate.sql");
		}

		internal static TextTemplate GetParameter(Dialect dialect) {
			return GetTemplate(dialect, "Parameter.sql");
		}

		internal static TextTemplate GetProject(Dialect dialect) {
			return GetTemplate(dialect, "Project.sql");
		}

		internal static TextTemplate GetRenameColumn(Dialect dialect) {
			return GetTemplate(dialect, "RenameColumn.sql");
		}

		internal static TextTemplate GetSchema(Dialect dialect) {
			return GetTemplate(dialect, "Schema.sql");
		}

		internal static TextTemplate GetSimpleAuditTriggerBodyUpdate(Dialect dialect) {
			return GetTemplate(dialect, "SimpleAuditTriggerBodyUpdate.sql");
		}

		/// <summary>
		/// The file name starts with upper-case SP_, unlike the sp_ scripts that SqlDatabase reads
		/// through GetPlainText.
		/// </summary>
		internal static TextTemplate GetSpDropColumnDependencies(Dialect dialect) {
			return GetTemplate(dialect, "SP_DropColumnDependencies.sql");
		}

		internal static TextTemplate GetTableInsert(Dialect dialect) {
			return GetTemplate(dialect, "TableInsert.sql");
		}

		/// <summary>
		/// Filled by SqlUniqueInsertUpdate, which sets conditions only for TSQL.
		/// </summary>
		internal static TextTemplate GetTableUniqueInsertUpdate(Dialect dialect) {
			return GetTemplate(dialect, "TableUniqueInsertUpdate.sql");
		}

		/// <summary>
		/// Used by SqlDatabase only when the project has two or more databases.
		/// </summary>
		internal static TextTemplate GetUse(Dialect dialect) {
			return GetTemplate(dialect, "Use.sql");
		}

		/// <summary>
		/// The resource name is Templates, the dialect member name and the file name joined by
		/// dots, e.g. TSQL and Database.sql give Templates.TSQL.Database.sql, so each dialect needs
		/// its own copy of every file.
		/// </summary>
		private static TextTemplate GetTemplate(Dialect dialect, string name) {
			return TextTemplate.GetFromContent(IO.GetEmbedResTextFromCalAsm("Templates." + dialect + "." + name));
		}

		/// <summary>
		/// Uses the same resource naming as GetTemplate but returns the text unparsed; SqlDatabase
		/// uses it for MySQL routine scripts inserted verbatim.
		/// </summary>
		internal static string GetPlainText(Dialect dialect, string name) {
			return IO.GetEmbedResTextFromCalAsm("Templates." + dialect + "." + name);
		}
	}
}
