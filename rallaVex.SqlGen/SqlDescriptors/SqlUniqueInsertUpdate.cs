/*
 * Generates an insert-or-update statement for one row. Ordinary column values feed the insert list
 * and the SET clause, while unique column values feed the insert list and the match conditions.
 */
using System.Collections.Generic;
using System.Linq;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlUniqueInsertUpdate : SqlInsert {

		protected Dictionary<SqlColumn, string> UniqueColumnValues {
			get;
			set;
		}

		public SqlUniqueInsertUpdate(string name, SqlTable parent):base(name, parent) {
			UniqueColumnValues = new Dictionary<SqlColumn, string>();
		}

		/// <summary>
		/// Assigning a value to the same column again replaces the earlier value.
		/// </summary>
		public void AddUniqueValue(SqlColumn column, string value) {
			UniqueColumnValues[column] = value;
		}

		public override string GenerateCreate(Dialect dialect) {
			TextTemplate template = TemplateFactory.GetTableUniqueInsertUpdate(dialect);
			List<string> insertColumnNames = new List<string>();
			List<string> insertColumnValues = new List<string>();
			List<string> whereConditions = new List<string>();
			List<string> setValues = new List<string>();
			foreach (SqlColumn column in ColumnValues.Keys) {
				insertColumnNames.Add(column.Name);
				insertColumnValues.Add(Parsing.SqlSafeValue(ColumnValues[column]));
				setValues.Add(string.Format("{0} = {1}", column.Name, Parsing.SqlSafeValue(ColumnValues[column])));
			}
			// Unique columns are appended after ordinary ones, so for a lookup option the insert
			// column list reads Description, Code.
			foreach (SqlColumn uniqueColumn in UniqueColumnValues.Keys) {
				insertColumnNames.Add(uniqueColumn.Name);
				insertColumnValues.Add(Parsing.SqlSafeValue(UniqueColumnValues[uniqueColumn]));
				whereConditions.Add(string.Format("{0} = {1}", uniqueColumn.Name, Parsing.SqlSafeValue(UniqueColumnValues[uniqueColumn])));
			}
			// The schema name comes from the table's parent.
			template["schemaName"] = Parent.Parent.Name;
			template["tableName"] = Parent.Name;
			template["columnNames"] = string.Join(", ", insertColumnNames.ToArray());
			template["values"] = string.Join(", ", insertColumnValues.ToArray());
			// Only TSQL receives the AND-joined conditions, e.g. Code = value; with no unique
			// values the joined text is an empty string.
			if(dialect == Dialect.TSQL) {
			    template["conditions"] = string.Join(" AND ", whereConditions.ToArray());
			}
			template["setValues"] = string.Join(", ", setValues.ToArray());
			return template.GetFilledInTemplate();
		}
	}
}
