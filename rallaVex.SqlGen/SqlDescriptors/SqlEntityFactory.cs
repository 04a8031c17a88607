/*
 * Maps a schema element's ElementName string to the matching SQL descriptor subclass, casting the
 * source object to the property, mutation, table or association type that the name implies. Each
 * method is a plain switch on exact, case-sensitive strings. An unlisted name throws a general
 * Exception, and an object whose runtime type does not match its name fails at the cast with
 * InvalidCastException.
 */
using System;

namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlEntityFactory {
		/// <summary>
		/// Seven column kinds are recognised; for example, ElementName Decimal yields a
		/// SqlDecimalColumn built from the same object cast to DecimalProperty.
		/// </summary>
		internal static SqlColumn GetSqlColumn(CoreGen.Generation.XMLSchema.Property property, SqlTable parent) {
			switch (property.ElementName) {
				case "String":
					return new SqlStringColumn((CoreGen.Generation.XMLSchema.StringProperty)property, parent);
				case "DateTime":
					return new SqlDateTimeColumn((CoreGen.Generation.XMLSchema.DateTimeProperty)property, parent);
				case "Integer":
					return new SqlIntegerColumn((CoreGen.Generation.XMLSchema.IntegerProperty)property, parent);
				case "Boolean":
					return new SqlBooleanColumn((CoreGen.Generation.XMLSchema.BooleanProperty)property, parent);
				case "Decimal":
					return new SqlDecimalColumn((CoreGen.Generation.XMLSchema.DecimalProperty)property, parent);
				case "Float":
					return new SqlFloatColumn((CoreGen.Generation.XMLSchema.FloatProperty)property, parent);
                case "UniqueID":
                    return new SqlUniqueIDColumn((CoreGen.Generation.XMLSchema.UniqueIDProperty)property, parent);
				default:
					throw new Exception("unknown property type detected");
			}				
		}

		/// <summary>
		/// Only rename and delete mutations are supported.
		/// </summary>
		internal static SqlColumnMutation GetSqlColumnMutation(CoreGen.Generation.XMLSchema.PropertyMutation propertyMutation, SqlTable parent) {
		    switch (propertyMutation.ElementName) {
				case ("Rename"):
		            return new SqlColumnRename((CoreGen.Generation.XMLSchema.PropertyRename)propertyMutation, parent);
		        case ("Delete"):
		            return new SqlColumnDelete((CoreGen.Generation.XMLSchema.PropertyDelete)propertyMutation, parent);
		        default:
		            throw new Exception("unknown propertyMutation type detected");
		    }
		}
		
		/// <summary>
		/// baseTable reaches only standard tables; lookup tables are always built with no base
		/// table, whatever is passed.
		/// </summary>
		internal static SqlTable GetSqlTable(CoreGen.Generation.XMLSchema.BaseObject baseObject, SqlSchema parent, SqlTable baseTable) {
			switch (baseObject.ElementName) {
				case ("StandardObject"):
					return new SqlStandardTable((CoreGen.Generation.XMLSchema.StandardObject)baseObject, parent, baseTable);
				case ("LookupTypeObject"):
					return new SqlLookupTable((CoreGen.Generation.XMLSchema.LookupTypeObject)baseObject, parent);
				default:
                    throw new Exception("unknown property type detected");
			}
		}

        /// <summary>
        /// Association names contain hyphens, e.g. Many-One, and must match exactly.
        /// </summary>
        internal static SqlAssociation GetSqlAssociation(CoreGen.Generation.XMLSchema.Association association, SqlSchema parent) {
			switch (association.ElementName) {
				case ("Many-Many"):
					return new SqlManyManyAssociation((CoreGen.Generation.XMLSchema.ManyManyAssociation)association, parent);
				case ("Many-One"):
					return new SqlManyOneAssociation((CoreGen.Generation.XMLSchema.ManyOneAssociation)association, parent);
				case ("One-One"):
					return new SqlOneOneAssociation((CoreGen.Generation.XMLSchema.OneOneAssociation)association, parent);
				default:
                    throw new Exception("unknown association type detected");
			}
		}
	}
}
