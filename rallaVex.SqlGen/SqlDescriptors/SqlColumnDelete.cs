/*
 * Emits dialect-specific drop-column SQL for a deleted property by filling a template with schema,
 * table and column names.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
	public class SqlColumnDelete : SqlColumnMutation
	{
		internal SqlColumnDelete(PropertyDelete propertyMutation, SqlTable parent)
			: base(propertyMutation, parent)
		{ }

		public override string GenerateCreate(Dialect dialect)
        {
            Utils.Text.TextTemplate dropColumn = TemplateFactory.GetDropColumn(dialect);
            
            // The table's own parent supplies the schema name.
            dropColumn["schemaName"] = Parent.Parent.Name;
            dropColumn["tableName"] = Parent.Name;
            dropColumn["columnName"] = Name;

            return dropColumn.GetFilledInTemplate();
        }
        
	}
}
