/*
 * A decimal column whose MaxDigits and MaxDecimals come either from a schema DecimalProperty or
 * from explicit values, with both paths storing them through Init.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
	public class SqlDecimalColumn : SqlColumn
	{

		int MaxDigits { get; set; }

		int MaxDecimals { get; set; }

		internal SqlDecimalColumn(DecimalProperty property, SqlTable parent)
			: base(property, parent)
		{
			Init(property.MaxDigits, property.MaxDecimals);
		}

		internal SqlDecimalColumn(string name, int maxDigits, int maxDecimals, bool required, SqlTable parent)
			: base(name, required, parent)
		{
			Init(maxDigits, maxDecimals);
		}

		void Init(int maxDigits, int maxDecimals)
		{
			MaxDigits = maxDigits;
			MaxDecimals = maxDecimals;
		}

		public override SqlType SqlType
		{
			// A new SqlDecimalType is built on every read, so a later change to MaxDigits or
			// MaxDecimals shows in the next type returned.
			get { return new SqlDecimalType(MaxDigits, MaxDecimals); }
		}
	}
}
