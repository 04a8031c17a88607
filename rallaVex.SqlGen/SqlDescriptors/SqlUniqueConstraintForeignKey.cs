using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
    /// <summary>
    /// this foreign key marks the table of the relation as unique by adding a unique key,
    /// which allows this table to play the 'one'/'aaggregated' role in the relation
    /// </summary>
    public class SqlUniqueConstraintForeignKey : SqlForeignKey
    {
        /// <summary>
        /// The base constructor runs first, so the key exists before the unique index is added to
        /// the referencing table.
        /// </summary>
        internal SqlUniqueConstraintForeignKey(SqlColumn primaryKeyColumn, SqlColumn foreignKeyColumn) : base(primaryKeyColumn, foreignKeyColumn)
        {
            // A unique index on the referencing column allows at most one row per referenced row,
            // which makes the relation one-to-one.
            SqlUniqueConstraint uniqueConstraint = new SqlUniqueConstraint(foreignKeyColumn.Parent);
            uniqueConstraint.AddIndexColumn(foreignKeyColumn, SqlOrdering.ASC);
            foreignKeyColumn.Parent.AddIndex(uniqueConstraint);
        }
    }
}
