/*
 * A routine parameter rendered through the dialect's parameter template, with its name, the type
 * text and an optional default clause.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;


namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlParameter : SqlEntity<object, SqlRoutine>
    {
        public SqlType SqlType { get; set; }
        public string DefaultValue { get; set; }

        public SqlParameter(string name, SqlType sqlType, String defaultValue, SqlRoutine parent) : base(name, parent)
        {
            SqlType = sqlType;
            DefaultValue = defaultValue;
        }

        public override string GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetParameter(dialect);

            template["name"] = Name;
            template["type"] = SqlType.GetSqlTypeString(dialect);
            // A null or empty default gives "". Otherwise the value is inserted verbatim after " =
            // ", so "0" becomes " = 0" and any quoting is up to the caller.
            template["default"] = string.IsNullOrEmpty(DefaultValue) ? "" : " = " + DefaultValue;

            return template.GetFilledInTemplate(); 
        }
    }
}
