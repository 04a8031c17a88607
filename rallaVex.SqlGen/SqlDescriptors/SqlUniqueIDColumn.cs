/*
 * A column whose type is always a fresh SqlUniqueIDType; both constructors finish by calling the
 * base Init with null.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors {
    public class SqlUniqueIDColumn : SqlColumn {
        internal SqlUniqueIDColumn(UniqueIDProperty property, SqlTable parent) : base(property, parent) {
            Init();
        }

        internal SqlUniqueIDColumn(string name, bool required, SqlTable parent) : base(name, required, parent) {
            Init();
        }

        private void Init() {
            base.Init(null);
        }

        /// <summary>
        /// A new instance is created on every read.
        /// </summary>
        public override SqlType SqlType  {
            get {
                return new SqlUniqueIDType();
            }
        }
    }
}
