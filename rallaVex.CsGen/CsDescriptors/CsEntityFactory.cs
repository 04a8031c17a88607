/*
 * Maps schema elements to descriptor objects by their ElementName string. Properties become typed
 * CsProperty subclasses, objects become standard or lookup classes, and associations become the
 * descriptor for their cardinality. A name without a case throws ApplicationException, so each new
 * schema element kind needs a case here.
 */
using XMLSchema = rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
	public class CsEntityFactory
	{
		/// <summary>
		/// The `as` casts rely on ElementName agreeing with the element's runtime type; when they
		/// disagree, the constructor receives null instead of the element.
		/// </summary>
		internal static CsProperty GetCsProperty( XMLSchema.Property property, CsVisibility visibility, bool _static, CsClass parent)
		{
			switch( property.ElementName)
			{
				case "String":
					return new CsStringProperty( property as XMLSchema.StringProperty, visibility, _static, parent);
				case "DateTime":
					return new CsDateTimeProperty( property as XMLSchema.DateTimeProperty, visibility, _static, parent);
				case "Integer":
					return new CsIntegerProperty( property as XMLSchema.IntegerProperty, visibility, _static, parent);
				case "Boolean":
					return new CsBooleanProperty( property as XMLSchema.BooleanProperty, visibility, _static, parent);
				case "Decimal":
					return new CsDecimalProperty(property as XMLSchema.DecimalProperty, visibility, _static, parent);
				case "Float":
					return new CsFloatProperty(property as XMLSchema.FloatProperty, visibility, _static, parent);
				case "UniqueID":
					return new CsUniqueIDProperty(property as XMLSchema.UniqueIDProperty, visibility, _static, parent);
				default:
					throw new System.ApplicationException("unknown property type detected");
			}
		}
		/// <summary>
		/// Only standard classes receive baseClass; lookup classes are built from the element and
		/// schema alone.
		/// </summary>
		internal static CsClass GetCsClass( XMLSchema.BaseObject baseObject, CsSchema parent, CsClass baseClass)
		{
			switch( baseObject.ElementName)
			{
				case "StandardObject":
					return new CsStandardClass( baseObject as XMLSchema.StandardObject, parent, baseClass);
				case "LookupTypeObject":
					return new CsLookupClass( baseObject as XMLSchema.LookupTypeObject, parent);
				default:
					throw new System.ApplicationException("unknown property type detected");
			}
		}
		/// <summary>
		/// Names are matched exactly, hyphen and case included: "Many-One" is accepted, while
		/// "ManyOne" or "many-one" reach the exception.
		/// </summary>
		internal static CsAssociation GetCsAssociation( XMLSchema.Association association, CsSchema parent)
		{
			switch( association.ElementName)
			{
				case "Many-Many":
					return new CsManyManyAssociation( association as XMLSchema.ManyManyAssociation, parent);
				case "Many-One":
					return new CsManyOneAssociation( association as XMLSchema.ManyOneAssociation, parent);
				case "One-One":
					return new CsOneOneAssociation( association as XMLSchema.OneOneAssociation, parent);
				default:
					throw new System.ApplicationException("unknown association type detected");
			}
		}
	}
}
