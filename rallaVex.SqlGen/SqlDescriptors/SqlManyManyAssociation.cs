#region Using directives
using System;
using System.Diagnostics;

using rallaVex.CoreGen.Generation;
using rallaVex.CoreGen.Generation.XMLSchema;
#endregion

namespace rallaVex.SqlGen.SqlDescriptors
{
	/// <summary>
	/// Representa una asociación Muchos a Muchos
	/// </summary>
	[DebuggerDisplay("SqlManyManyAssociation, Name = {Name}")]
	public class SqlManyManyAssociation : SqlAssociation
	{
        internal SqlManyManyAssociation(ManyManyAssociation association, SqlSchema parent)
			: base(association, parent)
        { }

        internal SqlManyManyAssociation(string name,
			SqlTable leftTable,bool leftRequired, string leftPropertyName,
            SqlTable rightTable, bool rightRequired, string rightPropertyName,
            SqlSchema parent)
			: base(name, leftTable, leftRequired, leftPropertyName, rightTable, rightRequired, rightPropertyName, parent)
        { }
		#region Init
		/// <summary>
		/// Builds the link table with only two ID columns, adds it to the schema, then adds a
		/// foreign key and an index for each column.
		/// </summary>
		internal override void Init()
        {
            //Tabla
            SqlTable table = new SqlStandardTable(Name, Parent);

            // PropertyID de la propiedad en la misma tabla, que apunta a la clave primaria de la otra

            SqlColumn rightIdColumn = new SqlIntegerColumn(RightPropertyName + "ID", IntegerType.Default, null, true, table);
            // The column named after RightPropertyName holds keys of LeftTable, and the one named
            // after LeftPropertyName holds keys of RightTable, as the foreign keys below show.
            table.AddColumn(rightIdColumn);
            
            SqlColumn leftIdColumn = new SqlIntegerColumn(LeftPropertyName + "ID", IntegerType.Default, null, true, table);
            table.AddColumn(leftIdColumn);

            Parent.AddTable(table);

			//siendo RelTable
			//SELECT * FROM MiClave INNER JOIN RelTable ON MiClave.id = RelTable.Clave WHERE RelTable.Clave = @id
			//obtiene los productos asociados a MiClave.id
            Parent.Parent.AddForeignKey(new SqlIndexedForeignKey(LeftTable.PrimaryKey.PrimaryKeyColumn, rightIdColumn));

			//siendo RelTable
			//SELECT * FROM MiProducto INNER JOIN RelTable ON MiProducto.id = RelTable.MiProductoID WHERE RelTable.MiProductoID = @id
			//obtiene las claves asociadas al MiProducto.id
            Parent.Parent.AddForeignKey(new SqlIndexedForeignKey(RightTable.PrimaryKey.PrimaryKeyColumn, leftIdColumn));

            // Each ID column gets its own ascending index, so a lookup from either side filters on
            // an indexed column.
            SqlIndex relTableIndex1 = new SqlIndex(table);
            relTableIndex1.AddIndexColumn(rightIdColumn, SqlOrdering.ASC);
            table.AddIndex(relTableIndex1);

            SqlIndex relTableIndex2 = new SqlIndex(table);
            relTableIndex2.AddIndexColumn(leftIdColumn, SqlOrdering.ASC);
            table.AddIndex(relTableIndex2);
        }
        #endregion
	}
}
