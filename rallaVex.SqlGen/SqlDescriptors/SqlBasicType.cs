/*
 * Lists the base SQL type names; callers upper-case the member name for output.
 */
using System;

namespace rallaVex.SqlGen.SqlDescriptors {
	public enum SqlBasicType{
		Bit,
		TinyInt,
		SmallInt,
		Int,
		BigInt,
		NVarChar,
		DateTime,
		UniqueIdentifier,
        Decimal,
        Float,
		Text,
		VarChar
	}
}
