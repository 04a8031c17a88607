/*
 * Builds an index on one table and renders its create and drop SQL from dialect templates. Columns
 * are held in a dictionary keyed by column name. The index name is rebuilt from the prefix,
 * schema, table and column names after every added column. SqlUniqueConstraint reuses all of this
 * and changes only the name prefix and the templates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
	public class SqlIndex : SqlEntity<BaseObject, SqlTable>
	{
		Dictionary<String, SqlIndexColumn> indexColumns;
		internal Dictionary<String, SqlIndexColumn> IndexColumns
		{
			get
			{
				return indexColumns;
			}
			set
			{
				indexColumns = value;
			}
		}

		/// <summary>
		/// The name starts empty and only AddIndexColumn sets it, so columns must be added before
		/// the index is stored by name, as SqlTable.AddIndex does.
		/// </summary>
		internal SqlIndex(SqlTable parent)
			: base("", parent)
		{
			indexColumns = new Dictionary<String, SqlIndexColumn>();
		}

		protected virtual String NamePrefix
		{
			get { return "IX"; }
		}

		/// <summary>
		/// For prefix "IX", schema "dbo", table "Person" and columns Name then Age in enumeration
		/// order, this gives "IX_dbo_Person_NameAge": column names are joined with no separator, in
		/// the dictionary's enumeration order.
		/// </summary>
		static String GetName(Dictionary<String, SqlIndexColumn> indexColumns, String namePrefix, SqlTable parent)
		{
			var sb = new StringBuilder();

			sb.Append(namePrefix).Append("_").Append(parent.Parent.Name).Append("_").Append(parent.Name).Append("_");

			if (indexColumns != null) foreach (SqlIndexColumn indexColumn in indexColumns.Values)
			{
				sb.Append(indexColumn.Name);
			}

			return sb.ToString();
		}

		internal void AddIndexColumn(SqlIndexColumn indexColumn)
		{
			// A column whose name is already present replaces the earlier entry, so it appears
			// once in the index and in its name.
			indexColumns[indexColumn.Name] = indexColumn;
			Name = GetName(indexColumns, NamePrefix, Parent);
		}

		internal void AddIndexColumn(SqlColumn column, SqlOrdering direction)
		{
			AddIndexColumn(new SqlIndexColumn(column, direction, this));

		}

		public override String GenerateCreate(Dialect dialect)
		{
			var indexTemplate = GetCreateTemplate(dialect);

			indexTemplate["indexName"] = Name;

			// T-SQL sets the schema name and then jumps to the MySQL case for the table name and
			// the column list; any other dialect throws.
			switch (dialect)
			{
				case Dialect.TSQL:
					indexTemplate["schemaName"] = Parent.Parent.Name;
					goto case Dialect.MYSQL;

				case Dialect.MYSQL:
					indexTemplate["tableName"] = Parent.Name;

					var indexColumns = new List<String>();
					foreach (SqlIndexColumn indexColumn in IndexColumns.Values)
					{
						indexColumns.Add(indexColumn.GenerateCreate(dialect));
					}

					indexTemplate["indexColumns"] = Parsing.Join(indexColumns, ", ");
					break;
				default:
					throw new Exception("unknown sql dialect: " + dialect);
			}

			return indexTemplate.GetFilledInTemplate();
		}

		public override String GenerateDrop(Dialect dialect)
		{
			var indexTemplate = GetDropTemplate(dialect);

			indexTemplate["indexName"] = Name;

			switch (dialect)
			{
				case Dialect.TSQL:
					indexTemplate["schemaName"] = Parent.Parent.Name;
					goto case Dialect.MYSQL;

				case Dialect.MYSQL:
					indexTemplate["tableName"] = Parent.Name;
					break;
				default:
					throw new Exception("unknown sql dialect: " + dialect);
			}

			return indexTemplate.GetFilledInTemplate();
		}

		protected virtual TextTemplate GetCreateTemplate(Dialect dialect)
		{
			return TemplateFactory.GetCreateIndex(dialect);
		}

		protected virtual TextTemplate GetDropTemplate(Dialect dialect)
		{
			return TemplateFactory.GetDropIndex(dialect);
		}



	}

	/// <summary>
	/// Same columns and naming as SqlIndex, but with prefix "IX_U" and the unique-constraint create
	/// and drop templates.
	/// </summary>
	public class SqlUniqueConstraint : SqlIndex
	{
		internal SqlUniqueConstraint(SqlTable parent)
			: base(parent)
		{
		}

		protected override String NamePrefix
		{
			get { return "IX_U"; }
		}

		protected override TextTemplate GetCreateTemplate(Dialect dialect)
		{
			return TemplateFactory.GetCreateUniqueConstraint(dialect);
		}

		protected override TextTemplate GetDropTemplate(Dialect dialect)
		{
			return TemplateFactory.GetDropUniqueConstraint(dialect);
		}


	}

}
