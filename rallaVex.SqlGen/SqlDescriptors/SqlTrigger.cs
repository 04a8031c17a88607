/*
 * Base for table triggers. Subclasses supply a body per dialect. Create fills the schema, table
 * and trigger names, the comma-joined modification types and that body. Drop uses only the trigger
 * name and schema.
 */
using System.Collections.Generic;
using System.Linq;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;


namespace rallaVex.SqlGen.SqlDescriptors
{
    public abstract class SqlTrigger : SqlEntity<BaseObject, SqlTable>
    {
        protected abstract string GetBody(Dialect dialect);

        internal List<DataModificationType> DataModificationTypes { get; set; }

        internal SqlTrigger(string name, List<DataModificationType> dataModificationTypes, SqlTable parent)
            : base(name, parent)
        {
            // The caller's list is stored as given, so later changes to it appear in generated
            // output.
            DataModificationTypes = dataModificationTypes;
        }

        public override string GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetCreateTrigger(dialect);

            template["schemaName"] = Parent.Parent.Name;
            template["name"] = Name;
            template["tableName"] = Parent.Name;
            // Joined with "," and no space.
            template["dataModificationTypes"] = DataModificationTypes.Join(",");
            template["body"] = GetBody(dialect);

            return template.GetFilledInTemplate();
        }

        public override string GenerateDrop(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetDropTrigger(dialect);

            template["name"] = Name;
            // The drop names only the trigger and schema, not the table.
            template["schemaName"] = Parent.Parent.Name;

            return template.GetFilledInTemplate(); 
        }
    }
}
