/*
 * Describes renaming one column and renders it as SQL by filling the dialect's rename-column
 * template with the schema, table, old and new column names.
 */
#region

using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

#endregion

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlColumnRename : SqlColumnMutation
    {
        internal String NewName
        {
            get;
            set;
        }

        internal SqlColumnRename(PropertyRename propertyMutation, SqlTable parent)
            : base(propertyMutation, parent)
        {
            // The new name goes through the same MakeUCFirst step that is applied to column names
            // elsewhere.
            NewName = propertyMutation.NewName.MakeUCFirst();
        }

        public override String GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetRenameColumn(dialect);

            // Parent is the table and its Parent is the schema, so this is the schema name.
            template["schemaName"] = Parent.Parent.Name;
            template["tableName"] = Parent.Name;
            template["oldColumnName"] = Name;
            template["newColumnName"] = NewName;

            return template.GetFilledInTemplate();
        }
    }
}
