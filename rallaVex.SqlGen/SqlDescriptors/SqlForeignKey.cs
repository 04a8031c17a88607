/*
 * A foreign key from a referencing column to a referenced key column, owned by the database rather
 * than by a table. Its name has the form FK_<fkTable>_<fkColumn>_<pkTable>_<pkColumn>. For
 * example, Order.CustomerId referencing Customer.Id gives "FK_Order_CustomerId_Customer_Id". The
 * parent is reached by walking up three levels from the referencing column. The subclasses in this
 * document add an index or a unique constraint on the referencing column.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlForeignKey : SqlEntity<Database, SqlDatabase>
    {
        private SqlColumn primaryKeyColumn;
        private SqlColumn foreignKeyColumn;

        internal SqlColumn PrimaryKeyColumn
        {
            get
            {
                return primaryKeyColumn;
            }
            set
            {
                primaryKeyColumn = value;
            }
        }

        internal SqlColumn ForeignKeyColumn
        {
            get
            {
                return foreignKeyColumn;
            }
            set
            {
                foreignKeyColumn = value;
            }
        }

        /// <summary>
        /// Both columns must already have parent tables and names, since the name and parent are
        /// computed in the base call before the body runs. The referencing column's
        /// Parent.Parent.Parent must be the SqlDatabase.
        /// </summary>
        internal SqlForeignKey(SqlColumn primaryKeyColumn, SqlColumn foreignKeyColumn)
            : base(String.Format("FK_{0}_{1}_{2}_{3}", foreignKeyColumn.Parent.Name, foreignKeyColumn.Name, primaryKeyColumn.Parent.Name, primaryKeyColumn.Name), foreignKeyColumn.Parent.Parent.Parent)
        {
            this.primaryKeyColumn = primaryKeyColumn;
            this.foreignKeyColumn = foreignKeyColumn;
        }

        public override string GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetCreateForeignKey(dialect);

            template["FKName"] = this.Name;
            switch (dialect)
            {
                case Dialect.TSQL:
                case Dialect.MYSQL:
                    // TSQL and MySQL share the table and column slots. Only TSQL fills the two
                    // schema slots.
                    if (dialect == Dialect.TSQL)
                    {
                        template["FKSchemaName"] = ForeignKeyColumn.Parent.Parent.Name;
                        template["PKSchemaName"] = PrimaryKeyColumn.Parent.Parent.Name;
                    }
                    template["FKTableName"] = ForeignKeyColumn.Parent.Name;
                    template["FKColumnName"] = ForeignKeyColumn.Name;
                    template["PKTableName"] = PrimaryKeyColumn.Parent.Name;
                    template["PKColumnName"] = PrimaryKeyColumn.Name;
                    return template.GetFilledInTemplate();
                default:
                    // Any other dialect throws.
                    throw new Exception("unknown sql dialect: " + dialect);
            }
        }
    }
}
