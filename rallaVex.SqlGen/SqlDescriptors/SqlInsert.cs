/*
 * A single INSERT row for one table, kept as a map from column to raw value. It renders bracketed
 * column names and values passed through SqlSafeValue, each list joined with ", ". The column
 * order follows the dictionary's key order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlInsert : SqlEntity<BaseObject, SqlTable>
    {
        protected Dictionary<SqlColumn, String> ColumnValues { get; set; }

        public SqlInsert(string name, SqlTable parent) : base(name, parent)
        {
            ColumnValues = new Dictionary<SqlColumn, String>();
        }

        public void AddValue(SqlColumn column, String value)
        {
            // Adding a column a second time replaces its earlier value, so each column appears
            // only once.
            ColumnValues[column] = value;
        }

        public override string GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetTableInsert(dialect);

            List<String> columnNames = new List<string>();
            List<String> values = new List<string>();
            // Names and values are appended in the same loop, so their positions match. For
            // example, Id→"1" and Name→"x" give "[Id], [Name]" paired with the two processed
            // values.
            foreach (SqlColumn col in ColumnValues.Keys)
            {
                columnNames.Add(col.Name);
                values.Add(ColumnValues[col].SqlSafeValue());
            }

            template["tableName"] = Parent.Name;
            // Square brackets are added whatever the dialect.
            template["columnNames"] = columnNames.Select(n => string.Format("[{0}]", n)).Join(", ");
            template["values"] = values.Join(", ");

            return template.GetFilledInTemplate();
        }
    }
}
