#region Using directives
using System.Diagnostics;

using rallaVex.CoreGen.Generation.XMLSchema;
#endregion

namespace rallaVex.SqlGen.SqlDescriptors
{
    /// <summary>
    /// Representa una tabla Estándar
    /// </summary>
    [DebuggerDisplay("SqlStandardTable, Name = {Name}")]
    public class SqlStandardTable : SqlTable
    {
        internal SqlStandardTable(StandardObject standardObject, SqlSchema parent, SqlTable baseTable)
            : base(standardObject, parent, baseTable)
        { }

        internal SqlStandardTable(string name, SqlSchema parent, SqlTable baseTable)
			: base(name, parent, baseTable)
        { }

        internal SqlStandardTable(string name, SqlSchema parent)
			: base(name, parent, null)
        { }

        #region Init

        /// <summary>
        /// Only tables built from an XML object get columns here; tables made from a name alone,
        /// such as many-to-many link tables, are filled by their creator.
        /// </summary>
        internal override void Init()
        {
            //solo complete los campos que vienen desde el XML
            if (BaseObject != null)
            {
                // Changes to inherited properties are added before this object's own properties,
                // and the assert requires each changed property to come from an ancestor of the
                // object.
                foreach (PropertyMutation propertyMutation in BaseObject.PropertyMutations.Values)
                {
                    //Si estoy recibiendo la mutacion de una propiedad que hereda
                    //es obvio que el objeto actual tiene que también descender de dicho objeto
                    Debug.Assert(propertyMutation.BaseProperty.BaseObject.IsBase(BaseObject.BaseBaseObject));

                    SqlColumnMutation columnMutation = SqlEntityFactory.GetSqlColumnMutation(propertyMutation, this);
                    AddColumnMutation(columnMutation);
                }

                foreach (Property property in BaseObject.Properties.Values)
                {
                    SqlColumn column = SqlEntityFactory.GetSqlColumn(property, this);
                    AddColumn(column);
                }
            }
        }
        #endregion
    }
}
