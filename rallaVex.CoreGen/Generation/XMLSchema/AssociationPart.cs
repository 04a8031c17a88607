/*
 * One side of an association, parsed from XML or built in code. It records the referenced object
 * type, the navigation property name, whether the side is required and its cascade mode. The type
 * is resolved to a BaseObject during validation.
 */
using System;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class AssociationPart : Element<Association>
    {
        public BaseObjectReference ReferencedObject { get; set; }

        public string Property { get; set; }

        public bool Required { get; set; }

        public BaseObject RefBaseObject { get; set; }

        public CascadeType CascadeType { get; set; }

        public AssociationPart(XmlElement associationPartElement, string elementName, Association parent)
            : base(associationPartElement, elementName, parent)
        {
            // Parent.Parent is the schema that owns the association, so short type names resolve
            // against that schema and its database.
            ReferencedObject = new BaseObjectReference(new Attribute(associationPartElement, "Type", false).Value,
                                                       Parent.Parent);

            Property = new Attribute(associationPartElement, "Property", true).Value;

            var requiredString = new Attribute(associationPartElement, "Required", true).Value;

            // A missing or empty Required attribute means true. Any other value goes through
            // bool.Parse, which throws unless the text reads true or false.
            if (string.IsNullOrEmpty(requiredString))
            {
                Required = true;
            }
            else
            {
                Required = bool.Parse(requiredString);
            }

            // CascadeType.None is handed to Parse as the fallback cascade mode.
            CascadeType = new Attribute(associationPartElement, "Cascade", true).Value.Parse<CascadeType>(CascadeType.None);
        }

        public AssociationPart(string elementName, BaseObjectReference referencedObject, string property, bool required, CascadeType cascadeType, Association parent)
            : base(elementName, parent)
        {
            ReferencedObject = referencedObject;
            Property = property;
            Required = required;
            CascadeType = cascadeType;
        }

        public override void Validate(Project project)
        {
            // Throws ApplicationException when the referenced database, schema or object does not
            // exist.
            RefBaseObject = ReferencedObject.GetReferenceObject();
        }
    }
}
