/*
 * The unique identifier type mapped per dialect. TSQL uses the upper-cased enum name, and MySQL
 * uses a CHAR(36) column.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlUniqueIDType : SqlType
    {
        public SqlUniqueIDType()
            : base(SqlBasicType.UniqueIdentifier)
        {

        }

        public override string GetType(Dialect dialect)
        {
            switch (dialect)
            {
                case Dialect.TSQL:
                    // "UniqueIdentifier" upper-cased gives "UNIQUEIDENTIFIER".
                    return SqlBasicType.UniqueIdentifier.ToString().ToUpper();
                case Dialect.MYSQL:
                    return "CHAR(36)";
                default:
                    // Any other dialect throws.
                    throw new Exception("unknown sql dialect: " + dialect);
            }
        }
    }
}
