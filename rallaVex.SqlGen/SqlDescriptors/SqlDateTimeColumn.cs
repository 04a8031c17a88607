/*
 * Describes a column whose SQL type is always the basic DateTime type, built from a schema
 * property or explicit values.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlDateTimeColumn : SqlColumn
    {
        internal SqlDateTimeColumn(DateTimeProperty property, SqlTable parent) : base(property, parent) { }

        internal SqlDateTimeColumn(string name, 
            bool required, 
            SqlTable parent) : base(name, required, parent) { }

        public override SqlType SqlType
        {
            // A new SqlType is built on each read and, having no options, renders as the
            // uppercased enum name.
            get { return new SqlType(SqlBasicType.DateTime); }
        }
    }
}
