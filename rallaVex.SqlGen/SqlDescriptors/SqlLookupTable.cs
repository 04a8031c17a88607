/*
 * Models a code/description lookup table. Init adds a Code column, a Description column and a
 * unique constraint on Code, and each option becomes a unique insert-or-update row keyed on its
 * code.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlLookupTable : SqlTable {
		private SqlColumn codeColumn;
		private SqlColumn descriptionColumn;

		internal SqlLookupTable(LookupTypeObject lookupTypeObject, SqlSchema parent):base(lookupTypeObject, parent, null) {
			foreach (LookupTypeOption option in lookupTypeObject.Options.Values) {
				AddOption(option);
			}
		}

		internal SqlLookupTable(string name, SqlSchema parent):base(name, parent, null) {
		}

		internal void AddOption(LookupTypeOption option) {
			AddOption(option.Code, option.Description);
		}

		/// <summary>
		/// Needs codeColumn and descriptionColumn, which only Init assigns. The option code serves
		/// both as the insert's name and as its match value.
		/// </summary>
		internal void AddOption(string code, string description) {
			SqlUniqueInsertUpdate insert = new SqlUniqueInsertUpdate(code, this);
			insert.AddUniqueValue(codeColumn, code);
			insert.AddValue(descriptionColumn, description);
			AddInsert(insert);
		}

		internal override void Init() {
            codeColumn = new SqlStringColumn("Code", 50, true, this);
            AddColumn(codeColumn);
            descriptionColumn = new SqlStringColumn("Description", 0, false, this);
            AddColumn(descriptionColumn);
            SqlUniqueConstraint uc = new SqlUniqueConstraint(this);
            uc.AddIndexColumn(codeColumn, SqlOrdering.ASC);
            AddIndex(uc);
		}
	}
}
