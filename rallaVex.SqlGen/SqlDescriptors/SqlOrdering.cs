/*
 * Sort directions; member names are written into SQL as they stand.
 */
namespace rallaVex.SqlGen.SqlDescriptors {
	public enum SqlOrdering {
		ASC,
		DESC
	}
}
