/*
 * Builds the body of an update trigger tied to one column of a table, filling the
 * SimpleAuditTriggerBodyUpdate template with the table and column names.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;
using System.Collections.Generic;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlSimpleAuditTrigger : SqlTrigger{
		internal SqlColumn SqlColumn {
			get;
			set;
		}

		/// <summary>
		/// The trigger's parent table is taken from the column.
		/// </summary>
		internal SqlSimpleAuditTrigger(string name, DataModificationType dataModificationType, SqlColumn column):base(name, new List<DataModificationType>{dataModificationType}, column.Parent) {
			SqlColumn = column;
		}

		protected override string GetBody(Dialect dialect) {
			TextTemplate template;
			// Only UPDATE is accepted; any other type throws when the body is generated, not at
			// construction.
			if (DataModificationTypes.Contains(DataModificationType.UPDATE)) {
				template = TemplateFactory.GetSimpleAuditTriggerBodyUpdate(dialect);
			}
			else {
				throw new System.Exception ("Illegal DataModificationType for SimpleAuditTrigger");
			}
			template["tableName"] = Parent.Name;
			template["columnName"] = SqlColumn.Name;
			return template.GetFilledInTemplate();
		}
	}
}
