using csredref = rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
	/// <summary>
	/// Maps XML schema elements to C# descriptors by element name; the name decides the cast, so a
	/// name and element type that do not match give a null argument to the constructor.
	/// </summary>
	public class CsEntityFactory
	{
		internal static CsProperty GetCsProperty( csredref.Property property, CsVisibility visibility, bool _static, CsClass parent)
		{
			switch( property.ElementName)
			{
				case "String":
					return new CsStringProperty( property as csredref.StringProperty, visibility, _static, parent);
				case "DateTime":
					return new CsDateTimeProperty( property as csredref.DateTimeProperty, visibility, _static, parent);
				case "Integer":
					return new CsIntegerProperty( property as csredref.IntegerProperty, visibility, _static, parent);
				case "Boolean":
					return new CsBooleanProperty( property as csredref.BooleanProperty, visibility, _static, parent);
				case "Decimal":
					return new CsDecimalProperty(property as csredref.DecimalProperty, visibility, _static, parent);
				case "Float":
					return new CsFloatProperty(property as csredref.FloatProperty, visibility, _static, parent);
				case "UniqueID":
					return new CsUniqueIDProperty(property as csredref.UniqueIDProperty, visibility, _static, parent);
				default:
					// Every property element name not listed here stops generation.
					throw new System.ApplicationException("unknown property type detected");
			}
		}
		internal static CsClass GetCsClass( csredref.BaseObject baseObject, CsSchema parent, CsClass baseClass)
		{
			switch( baseObject.ElementName)
			{
				case "StandardObject":
					// Only standard objects receive the base class; lookup objects ignore it.
					return new CsStandardClass( baseObject as csredref.StandardObject, parent, baseClass);
				case "LookupTypeObject":
					return new CsLookupClass( baseObject as csredref.LookupTypeObject, parent);
				default:
					// The message says property although this switch handles objects.
					throw new System.ApplicationException("unknown property type detected");
			}
		}
		internal static CsAssociation GetCsAssociation( csredref.Association association, CsSchema parent)
		{
			switch( association.ElementName)
			{
				case "Many-Many":
					return new CsManyManyAssociation( association as csredref.ManyManyAssociation, parent);
				case "Many-One":
					return new CsManyOneAssociation( association as csredref.ManyOneAssociation, parent);
				case "One-One":
					return new CsOneOneAssociation( association as csredref.OneOneAssociation, parent);
				default:
					// Association names must match the schema exactly, including the hyphen and
					// case.
					throw new System.ApplicationException("unknown association type detected");
			}
		}
	}
}
