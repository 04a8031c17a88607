/*
 * A column for integer properties that maps IntegerType to a basic SQL type: Tiny→TinyInt,
 * Small→SmallInt, Default→Int and Big→BigInt. Columns built from a property get no identity. The
 * name-based constructor can pass an identity, which goes to the base Identity through Init.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;


namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlIntegerColumn: SqlColumn
    {
        IntegerType type;

        internal SqlIntegerColumn(IntegerProperty property, SqlTable parent)
            : base(property, parent)
        {
            // Passing a null identity makes property-built columns render an empty identity
            // clause.
            Init(property.Type, null);
        }

        internal SqlIntegerColumn(string name, IntegerType type, SqlIdentity identity, bool required, SqlTable parent) 
            : base(name, required, parent)
        {
            Init(type, identity);
        }

        private void Init(IntegerType type, SqlIdentity identity)
        {
            this.type = type;
            // Calls SqlColumn.Init(SqlIdentity) to store the identity on the base class.
            Init(identity);
        }

        private SqlBasicType GetSqlBasicType()
        {
            switch (type)
            {
                case IntegerType.Tiny:
                    return SqlBasicType.TinyInt;
                case IntegerType.Small:
                    return SqlBasicType.SmallInt;
                case IntegerType.Default:
                    return SqlBasicType.Int;
                case IntegerType.Big:
                    return SqlBasicType.BigInt;
                default:
                    // An unmapped value throws when SqlType is read, not when the column is
                    // constructed.
                    throw new ApplicationException("unknown integer type detected");
            }
        }

        public override SqlType SqlType
        {
            get { return new SqlType(GetSqlBasicType()); }
        }
    }
}
