/*
 * An object type named by a loader, resolved to its BaseObject during validation.
 */
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class LoadedObject : Element<ObjectLoader>
    {
        private BaseObjectReference referencedObject;
        private BaseObject refBaseObject;

        public BaseObject RefBaseObject
        {
            get { return refBaseObject; }
            set { refBaseObject = value; }
        }

        public LoadedObject(XmlElement loadedObjectElement, string elementName, ObjectLoader parent)
            : base(loadedObjectElement, elementName, parent)
        {
            // Parent.Parent is the schema holding the loader, so short type names resolve within
            // that schema.
            referencedObject = new BaseObjectReference(new Attribute(loadedObjectElement, "Type", false).Value,
                                                       Parent.Parent);
        }

        public override void Validate(Project project)
        {
            // Throws ApplicationException when the named type does not exist.
            refBaseObject = referencedObject.GetReferenceObject();
        }
    }
}
