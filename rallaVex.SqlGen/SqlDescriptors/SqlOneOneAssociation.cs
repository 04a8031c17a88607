/*
 * Models a one-to-one association between two tables. Init adds an integer key column to the left
 * table and registers a foreign key from it to the right table's primary key column. RightTable's
 * primary key must therefore exist before Init runs.
 */
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlOneOneAssociation : SqlAssociation
    {
        internal SqlOneOneAssociation(OneOneAssociation association,
            SqlSchema parent)
            : base(association, parent)
        {
        }

        internal SqlOneOneAssociation(
            string name,
            SqlTable leftTable,
            bool leftRequired,
            string leftPropertyName,
            SqlTable rightTable,
            bool rightRequired,
            string rightPropertyName,
            SqlSchema parent)
            : base(name, leftTable, leftRequired, leftPropertyName, rightTable, rightRequired, rightPropertyName,
                parent)
        {
        }

        internal override void Init()
        {
            // The key column's name is the left property name plus "ID", so "Owner" becomes
            // "OwnerID". Its required flag follows LeftRequired.
            SqlColumn keyColumn = new SqlIntegerColumn(LeftPropertyName + "ID", IntegerType.Default, null,
                LeftRequired,
                LeftTable);
            LeftTable.AddColumn(keyColumn);

            SqlForeignKey foreignKey = null;
            // A required key gets a unique-constraint foreign key, and an optional one gets an
            // indexed foreign key.
            if (keyColumn.Required)
            {
                foreignKey = new SqlUniqueConstraintForeignKey(RightTable.PrimaryKey.PrimaryKeyColumn, keyColumn);
            }
            else
            {
                foreignKey = new SqlIndexedForeignKey(RightTable.PrimaryKey.PrimaryKeyColumn, keyColumn);
            }
            // The foreign key is registered on the schema's own parent, not on either table.
            this.Parent.Parent.AddForeignKey(foreignKey);
        }
    }
}
