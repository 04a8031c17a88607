/*
 * Represents one column of an index together with its sort direction, and renders it through the
 * CreateIndexColumns template as the column name plus ASC or DESC.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlIndexColumn : SqlEntity<BaseObject, SqlIndex> {
		//Fields:
		private SqlColumn column;

		internal SqlColumn Column {
			get {
				return column;
			}
			set {
				column = value;
			}
		}
		private SqlOrdering direction;

		internal SqlOrdering Direction {
			get {
				return direction;
			}
			set {
				direction = value;
			}
		}

		//Constructors:
		internal SqlIndexColumn(SqlColumn column, SqlOrdering direction, SqlIndex index):base(string.Format("{0}-{1}", column.Name, direction.ToString()), index) {
			this.column = column;
			this.direction = direction;
		}

		//Methods:
		public override string GenerateCreate(Dialect dialect) {
			TextTemplate template = TemplateFactory.GetCreateIndexColumns(dialect);
			template["columnName"] = Column.Name;
			// The enum member name goes into the SQL verbatim.
			template["direction"] = Direction.ToString();
			return template.GetFilledInTemplate();
		}
	}
}
