/*
 * Renders a SQL column type as text: the uppercased basic type name followed by whatever options a
 * subclass supplies for the dialect.
 */
using System;
using System.Collections.Generic;

using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlType
    {
        public SqlBasicType BasicType { get; set; }

        public virtual string GetOptions(Dialect dialect)
        {
            return "";
        }

        public virtual string GetType(Dialect dialect)
        {
            return BasicType.ToString().ToUpper();
        }

        public SqlType() { }

        public SqlType(SqlBasicType basicType)
        {
            Init(basicType);
        }

        private void Init(SqlBasicType basicType)
        {
            BasicType = basicType;
        }

        public virtual string GetSqlTypeString(Dialect dialect)
        {
            // NVarChar and Decimal are rejected when their options are empty, so those types must
            // come from a subclass that overrides GetOptions.
            if (new List<SqlBasicType> { SqlBasicType.NVarChar, SqlBasicType.Decimal }.Contains(BasicType) &&
                GetOptions(dialect) == "")
                throw new Exception(string.Format("Cannot instantiate '{0}' without options, choose subtype",
                    BasicType));
            // Type and options are joined with no separator, so any brackets or spacing must come
            // from GetOptions.
            return string.Format("{0}{1}", GetType(dialect), GetOptions(dialect));
        }
    }
}
