/*
 * Describes a DECIMAL column type with precision and scale; its option text is the same for every
 * dialect, e.g. 18 and 2 give (18,2).
 */
using System;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlDecimalType : SqlType {
		//Fields:
		public int MaxDigits {
			get;
			set;
		}

		public int MaxDecimals {
			get;
			set;
		}

		//Constructors:
		public SqlDecimalType(int maxDigits, int maxDecimals):base(SqlBasicType.Decimal) {
			this.MaxDigits = maxDigits;
			this.MaxDecimals = maxDecimals;
		}
		
		//Methods:
		public override string GetOptions(Dialect dialect) {
			return string.Format("({0},{1})", MaxDigits, MaxDecimals);
		}
	}
}
