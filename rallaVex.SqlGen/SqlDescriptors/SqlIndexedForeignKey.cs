using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
    /// <summary>
    /// this foreign key adds a (non-unique) index on the foreign key column
    /// of the table of the relation
    /// </summary>
    public class SqlIndexedForeignKey : SqlForeignKey
    {
        /// <summary>
        /// The base constructor runs first. A plain index on the referencing column leaves the
        /// relation one-to-many.
        /// </summary>
        internal SqlIndexedForeignKey(SqlColumn primaryKeyColumn, SqlColumn foreignKeyColumn) : base(primaryKeyColumn, foreignKeyColumn)
        {
            SqlIndex index = new SqlIndex(foreignKeyColumn.Parent);
            index.AddIndexColumn(foreignKeyColumn, SqlOrdering.ASC);
            foreignKeyColumn.Parent.AddIndex(index);
        }
    }
}
