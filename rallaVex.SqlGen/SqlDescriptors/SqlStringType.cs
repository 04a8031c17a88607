/*
 * Describes a string column type whose SQL spelling depends on the dialect and on whether Length
 * is positive.
 */
using System;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlStringType : SqlType {
		//Fields:
		public int Length {
			get;
			set;
		}

		//Constructors:
		public SqlStringType(int length):base(SqlBasicType.NVarChar) {
			this.Length = length;
		}
		
		//Methods:
		public override string GetType(Dialect dialect) {
			// TSQL is always NVARCHAR; MySQL uses VARCHAR for a positive Length and TEXT
			// otherwise, including zero or negative values.
			switch (dialect) {
               case Dialect.TSQL:
                       return SqlBasicType.NVarChar.ToString().ToUpper();
               case Dialect.MYSQL:
				   if (Length > 0) {
					   return SqlBasicType.VarChar.ToString().ToUpper();
				   }
				   else {
					   return SqlBasicType.Text.ToString().ToUpper();
				   }
               default:
                       throw new Exception("unknown sql dialect: " + dialect);
          }
		}

		public override string GetOptions(Dialect dialect) {
			// With Length 0, TSQL gets options (max) and MySQL gets none after TEXT; with length
			// 50, both give (50) after NVARCHAR or VARCHAR.
			switch (dialect) {
				case Dialect.TSQL:
					return string.Format("({0})", Length > 0 ? Length.ToString() : "max");
				case Dialect.MYSQL:
				    if (Length > 0) {
				        return string.Format("({0})", Length);
				    }
					else {
						return "";
					}
				default:
                    throw new Exception("unknown sql dialect: " + dialect);
			}			
		}
	}
}
