/*
 * Describes a table column for a boolean value, built from a boolean property or from a name and
 * required flag, whose SQL type is always Bit.
 */
#region Using directives
using System.Diagnostics;
using rallaVex.CoreGen.Generation.XMLSchema;
#endregion

namespace rallaVex.SqlGen.SqlDescriptors
{
    /// <summary>
    /// Representa una columna booleana en una tabla.
    /// </summary>
    [DebuggerDisplay("SqlBooleanColumn, Name = {Name}")]
    public class SqlBooleanColumn : SqlColumn
    {
        internal SqlBooleanColumn(BooleanProperty property, SqlTable parent)
            : base(property, parent)
        { }

        internal SqlBooleanColumn(string name, bool required, SqlTable parent)
			: base(name, required, parent)
        { }

        public override SqlType SqlType
        {
            // A fresh SqlType is built on every read instead of being stored.
            get { return new SqlType(SqlBasicType.Bit); }
        }
    }
}
