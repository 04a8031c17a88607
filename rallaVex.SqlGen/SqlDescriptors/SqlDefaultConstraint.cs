/*
 * A named default value on one column, rendered in three forms: inline within a column definition,
 * as a standalone add-constraint statement, or as a drop. The name is built as
 * DF_<table>_<column>, so table Order with column Status gives "DF_Order_Status". The standalone
 * create embeds the inline form.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlDefaultConstraint : SqlEntity<BaseObject, SqlTable>
    {
        internal string Value { get; set; }

        internal SqlColumn Column { get; set; }

        /// <summary>
        /// Both parent.Name and column.Name must already be set, because the name is built before
        /// the body runs.
        /// </summary>
        internal SqlDefaultConstraint(string value, SqlColumn column, SqlTable parent) : base(String.Format("DF_{0}_{1}", parent.Name, column.Name), parent)
        {
            Value = value;
            Column = column;
        }

        public override string GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetCreateDefaultConstraint(dialect);
            template["schemaName"] = Parent.Parent.Name;
            template["tableName"] = Parent.Name;
            template["columnName"] = Column.Name;
            // Reuses the inline fragment, so the value and name appear exactly as GenerateInline
            // renders them.
            template["defaultConstraint"] = GenerateInline(dialect);
            template["name"] = Name;

            return template.GetFilledInTemplate();
        }

        public override string GenerateDrop(Dialect dialect)
        {
            // A drop needs only the schema, table and constraint names; the value is not used.
            TextTemplate template = TemplateFactory.GetDropDefaultConstraint(dialect);
            template["schemaName"] = Parent.Parent.Name;
            template["name"] = Name;
            template["tableName"] = Parent.Name;

            return template.GetFilledInTemplate();
        }

        public  string GenerateInline(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetDefaultConstraint(dialect);
            template["value"] = Value;
            template["name"] = Name;

            return template.GetFilledInTemplate();
        }
    }
}
