/*
 * Names the two SQL dialects that the generated output can target.
 */
namespace rallaVex.SqlGen {
	public enum Dialect {
		TSQL,
		MYSQL
	}
}
