/*
 * Maps XML element names to model subclasses for associations, base objects and loader sorts. Each
 * method matches the exact, case-sensitive element name and throws an ApplicationException naming
 * any unknown element.
 */
using System;
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class ElementFactory
    {
        /// <summary>
        /// Many-Many, Many-One and One-One become the matching association classes, each parented
        /// by the given schema.
        /// </summary>
        public static Association GetAssociation(XmlElement associationElement, Schema parent)
        {
            switch (associationElement.Name)
            {
                case "Many-Many":
                    return new ManyManyAssociation(associationElement, parent);
                case "Many-One":
                    return new ManyOneAssociation(associationElement, parent);
                case "One-One":
                    return new OneOneAssociation(associationElement, parent);
            }

            throw new ApplicationException(
                string.Format("unknown Association subtype: '{0}'", associationElement.Name));
        }

        /// <summary>
        /// LookupTypeObject and StandardObject are the only base object kinds.
        /// Schema.ParseBaseObjects calls this for each child of Objects, so any other child there
        /// aborts parsing.
        /// </summary>
        public static BaseObject GetObject(XmlElement baseObjectElement, Schema parent)
        {
            switch (baseObjectElement.Name)
            {
                case "LookupTypeObject":
                    return new LookupTypeObject(baseObjectElement, parent);
                case "StandardObject":
                    return new StandardObject(baseObjectElement, parent);
            }

            throw new ApplicationException(
                string.Format("unknown BaseObject subtype: '{0}'", baseObjectElement.Name));
        }

        /// <summary>
        /// Ascending or Descending; the parent is the loader that owns the sort.
        /// </summary>
        public static Sort GetSort(XmlElement sortElement, ObjectLoader parent)
        {
            switch (sortElement.Name)
            {
                case "Ascending":
                    return new AscendingSort(sortElement, parent);
                case "Descending":
                    return new DescendingSort(sortElement, parent);
            }

            throw new ApplicationException(
                string.Format("unknown Sort subtype: '{0}'", sortElement.Name));
        }
    }
}
