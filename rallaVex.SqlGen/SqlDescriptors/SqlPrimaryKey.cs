/*
 * Describes a table's primary key, named PK_ plus the table name (e.g. table Customer gives
 * PK_Customer), and fills the CreateTablePrimaryKey template.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlPrimaryKey : SqlEntity<BaseObject, SqlTable> {
		//Fields:
		private SqlColumn primaryKeyColumn;

		internal SqlColumn PrimaryKeyColumn {
			get {
				return primaryKeyColumn;
			}
			set {
				primaryKeyColumn = value;
			}
		}

		//Constructors:
		internal SqlPrimaryKey(SqlColumn primaryKeyColumn):base(string.Format("PK_{0}", primaryKeyColumn.Parent.Name), primaryKeyColumn.Parent) {
			this.primaryKeyColumn = primaryKeyColumn;
		}
		//Methods:
		public override string GenerateCreate(Dialect dialect) {
			TextTemplate template = TemplateFactory.GetCreateTablePrimaryKey(dialect);
			// TSQL sets the constraint name and then falls through to the shared step, while MySQL
			// receives no name. Both use the literal column ID, not PrimaryKeyColumn.
			switch (dialect) {
				case Dialect.TSQL:
				    template["primaryKeyName"] = Name;
                    goto case Dialect.MYSQL;
                
				case Dialect.MYSQL:
					template["columnName"] = "ID";
					return template.GetFilledInTemplate();
				default:
					throw new System.Exception("unknown sql dialect: " + dialect);
			}
		}

	}
}
