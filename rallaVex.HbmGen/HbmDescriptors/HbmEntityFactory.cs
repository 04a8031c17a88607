/*
 * Turns schema elements into mapping descriptors by switching on their ElementName string and
 * casting to the matching schema type. Each cast relies on ElementName agreeing with the object's
 * actual type. Any name not listed throws ApplicationException.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmEntityFactory
	{
		internal static HbmProperty GetHbmProperty(Property property, HbmClass parent)
		{
			switch (property.ElementName)
			{
			case "String":
				return new HbmStringProperty((StringProperty) property, parent);
				
			case "DateTime":
				return new HbmDateTimeProperty((DateTimeProperty) property, parent);

			case "Integer":
				return new HbmIntegerProperty((IntegerProperty) property, parent);

			case "Boolean":
				return new HbmBooleanProperty((BooleanProperty) property, parent);
				
			case "Decimal":
				return new HbmDecimalProperty((DecimalProperty) property, parent);
				
			case "Float":
				return new HbmFloatProperty((FloatProperty) property, parent);
				
			case "UniqueID":
				return new HbmUniqueIDProperty((UniqueIDProperty) property, parent);
				
			default:
				throw new ApplicationException("unknown property type detected");
			}
		}
		
		/// <summary>
		/// A StandardObject class is linked to baseClass through its constructor, which also
		/// registers it as a subclass there.
		/// </summary>
		internal static HbmClass GetHbmClass(BaseObject baseObject, HbmSchema parent, HbmClass baseClass)
		{
			switch(baseObject.ElementName)
			{
			case "StandardObject":
				return new HbmStandardClass((StandardObject) baseObject, parent, baseClass);
				
			// A lookup class is always built without a base class: baseClass is not passed on.
			case "LookupTypeObject":
				return new HbmLookupClass((LookupTypeObject) baseObject, parent);
				
			default:
				throw new ApplicationException("unknown property type detected");
			}
		}
		
		internal static HbmAssociation GetHbmAssociation(Association association, HbmSchema parent)
		{
			switch (association.ElementName)
			{
			// Association names use hyphenated forms such as "Many-One"; any other spelling falls
			// to the default and throws.
			case "Many-Many":
				return new HbmManyManyAssociation((ManyManyAssociation) association, parent);
				
			case "Many-One":
				return new HbmManyOneAssociation((ManyOneAssociation) association, parent);

			case "One-One":
				return new HbmOneOneAssociation((OneOneAssociation) association, parent);
				
			default:
				throw new ApplicationException("unknown association type detected");
			}
		}
	}
}
