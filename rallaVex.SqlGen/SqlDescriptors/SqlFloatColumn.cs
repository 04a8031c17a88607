/*
 * A column built from a float property or from an explicit FloatType. It stores that FloatType,
 * and its SqlType is SqlBasicType.Float in each case.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;


namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlFloatColumn : SqlColumn
    {
        private FloatType FloatType { get; set; }

        internal SqlFloatColumn(FloatProperty property, SqlTable parent)
            : base(property, parent)
        {
            Init(property.Type);
        }

        internal SqlFloatColumn(string name, FloatType floatType, bool required, SqlTable parent)
            : base(name, required, parent)
        {
            Init(floatType);
        }

        private void Init(FloatType floatType)
        {
            FloatType = floatType;
        }

        public override SqlType SqlType
        {
            // Builds a new SqlType on every read.
            get { return new SqlType(SqlBasicType.Float); }
        }

    }
}
