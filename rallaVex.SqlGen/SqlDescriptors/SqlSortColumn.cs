/*
 * Pairs a column with a sort direction for a SqlObjectLoader and renders it with the same
 * CreateIndexColumns template that index columns use.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlSortColumn : SqlEntity<BaseObject, SqlObjectLoader> {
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
		internal SqlSortColumn(SqlColumn column, SqlOrdering direction, SqlObjectLoader loader):base(string.Format("{0}-{1}", column.Name, direction.ToString()), loader) {
			this.column = column;
			this.direction = direction;
		}

		/// <summary>
		/// Accepts only the exact words Ascending and Descending, case-sensitive; anything else
		/// throws ApplicationException. The entity name keeps the raw word, so column Name with
		/// Ascending gives Name-Ascending here but Name-ASC through the other constructor.
		/// </summary>
		internal SqlSortColumn(SqlColumn column, string direction, SqlObjectLoader loader):base(string.Format("{0}-{1}", column.Name, direction), loader) {
			this.column = column;
			switch (direction) {
				case "Ascending":
					this.direction = SqlOrdering.ASC;
					break;
				case "Descending":
					this.direction = SqlOrdering.DESC;
					break;
				default:
					throw new System.ApplicationException(string.Format("unknown SqlOrdering: '{0}'", direction));
			}
		}

		//Methods:
		public override string GenerateCreate(Dialect dialect) {
			TextTemplate template = TemplateFactory.GetCreateIndexColumns(dialect);
			template["columnName"] = Column.Name;
			// Written as ASC or DESC, whichever constructor was used.
			template["direction"] = Direction.ToString();
			return template.GetFilledInTemplate();
		}
	}
}
