/*
 * A string column whose length comes from a StringProperty or from an explicit value; SqlType
 * builds a new SqlStringType from Length on each read.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
	public class SqlStringColumn : SqlColumn
	{

		public int Length { get; set; }

		internal SqlStringColumn(StringProperty property, SqlTable parent)
			: base(property, parent)
		{
			// An empty length gives 450, "MAX" gives 0, and any other value must parse as an
			// integer or int.Parse throws.
			Init(property.Length == "" ? 450 : (property.Length == "MAX" ? 0 : int.Parse(property.Length)));
		}

		internal SqlStringColumn(string name, int length, bool required, SqlTable parent)
			: base(name, required, parent)
		{
			Init(length);
		}

		void Init(int length)
		{
			Length = length;
		}

		public override SqlType SqlType
		{
			get { return new SqlStringType(Length); }
		}
	}
}
