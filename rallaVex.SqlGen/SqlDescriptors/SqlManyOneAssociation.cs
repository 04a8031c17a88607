/*
 * Models a many-to-one association whose Init adds an integer column to the left table, then a
 * foreign key from it to the right table's primary key column.
 */
using Utils;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.SqlGen.SqlDescriptors
{
	public class SqlManyOneAssociation : SqlAssociation
	{
		internal SqlManyOneAssociation(ManyOneAssociation association, SqlSchema parent)
			:base(association, parent)
		{}
		
		internal SqlManyOneAssociation(string name, SqlTable leftTable, bool leftRequired, string leftPropertyName, SqlTable rightTable, bool rightRequired, string rightPropertyName, SqlSchema parent)
			:base(name,  leftTable, leftRequired, leftPropertyName, rightTable, rightRequired, rightPropertyName, parent)
		{}
		

		internal override void Init()
		{
			// The column name is the left property name plus "ID", so "Owner" gives "OwnerID".
			SqlColumn newColumn = new SqlIntegerColumn(LeftPropertyName + "ID", IntegerType.Default, null, LeftRequired, LeftTable);
			
			LeftTable.AddColumn(newColumn);
			// The foreign key is registered on the schema's parent rather than on the schema.
			Parent.Parent.AddForeignKey(new SqlIndexedForeignKey(RightTable.PrimaryKey.PrimaryKeyColumn, newColumn));
		}

	}
}
