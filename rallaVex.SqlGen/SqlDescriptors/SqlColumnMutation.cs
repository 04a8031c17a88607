/*
 * Base for changes to a column of an existing table: it belongs to a SqlTable and keeps the
 * mutated property's name, passed through MakeUCFirst, as ColumnName.
 */
#region

using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

#endregion

namespace rallaVex.SqlGen.SqlDescriptors
{
    public abstract class SqlColumnMutation : SqlEntity<BaseObject, SqlTable>
    {
        internal string ColumnName
        {
            get;
            set;
        }

        internal SqlColumnMutation(PropertyMutation propertyMutation, SqlTable parent)
            : base(propertyMutation, parent)
        {
            ColumnName = propertyMutation.Name.MakeUCFirst();
        }
    }
}
