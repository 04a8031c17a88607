/*
 * Builds the body of a trigger that records row changes into a separate audit table, taking its
 * SQL from the dialect's HistoryAuditTriggerBodyUpdate template.
 */
using System;
using rallaVex.SqlGen;
using System.Collections.Generic;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlHistoryAuditTrigger : SqlTrigger{
		internal SqlTable AuditTable {
			get;
			set;
		}

		internal SqlHistoryAuditTrigger(string name, DataModificationType dataModificationType, SqlTable parent, SqlTable auditTable): base(name, new List<DataModificationType>{dataModificationType}, parent) {
			AuditTable = auditTable;
		}

		protected override string GetBody(Dialect dialect) {
			// Throws for a DELETE trigger, or if the list does not hold exactly one modification
			// type.
			if(DataModificationTypes.Count!=1||DataModificationTypes[0] == DataModificationType.DELETE){
				throw new Exception ("Illegal DataModificationType for HistoryAuditTrigger");
			}
			TextTemplate template = TemplateFactory.GetHistoryAuditTriggerBodyUpdate(dialect);
			template["auditTableName"] = AuditTable.Name;
			// The code written into the audit row is the enum member name, e.g. UPDATE.
			template["auditOperationTypeCode"] = DataModificationTypes[0].ToString();
			return template.GetFilledInTemplate();
		}
	}
}
