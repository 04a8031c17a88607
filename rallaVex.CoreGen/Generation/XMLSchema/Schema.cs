/*
 * Parses one schema element into three name-keyed collections: base objects, associations and
 * object loaders. Objects and associations are built through ElementFactory and rejected when
 * their name is already present; loaders are stored without that check. Validation walks objects,
 * then associations, then loaders, and each one resolves its references against the whole project.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class Schema : NamedElement<Database>
    {
        private Dictionary<string, BaseObject> baseObjects;
        private Dictionary<string, Association> associations;
        private Dictionary<string, ObjectLoader> objectLoaders;

        public Dictionary<string, BaseObject> BaseObjects
        {
            get { return baseObjects; }
        }

        public Dictionary<string, Association> Associations
        {
            get { return associations; }
        }

        public Dictionary<string, ObjectLoader> ObjectLoaders
        {
            get { return objectLoaders; }
        }

        public Schema(XmlElement schemaElement, Database parent)
            : base(schemaElement, "Schema", parent)
        {
            baseObjects = new Dictionary<string, BaseObject>();
            objectLoaders = new Dictionary<string, ObjectLoader>();
            associations = new Dictionary<string, Association>();

            // Only Objects, Associations and Loaders children are read; any other child element is
            // skipped without error.
            foreach (XmlElement childElement in schemaElement.SelectNodes("*"))
            {
                switch (childElement.Name)
                {
                    case "Objects":
                        ParseBaseObjects(childElement);
                        break;
                    case "Associations":
                        ParseAssociations(childElement);
                        break;
                    case "Loaders":
                        ParseObjectLoaders(childElement);
                        break;
                }
            }
        }

        /// <summary>
        /// Each child of Objects must be a LookupTypeObject or a StandardObject, or ElementFactory
        /// throws.
        /// </summary>
        private void ParseBaseObjects(XmlElement baseObjectsElement)
        {
            foreach (XmlElement baseObjectElement in baseObjectsElement.SelectNodes("*"))
            {
                BaseObject baseObject = ElementFactory.GetObject(baseObjectElement, this);
                AddBaseObject(baseObject);
            }
        }

        /// <summary>
        /// Can also be called from code. A name already found by ContainsKeyCi throws, so the first
        /// object keeps the name.
        /// </summary>
        public void AddBaseObject(BaseObject baseObject)
        {
            if (BaseObjects.ContainsKeyCi(baseObject.Name))
            {
                throw new Exception(string.Format("Object name '{0}' in schema '{1}' already exists", baseObject.Name, Name));
            }

            baseObjects[baseObject.Name] = baseObject;
        }

        private void ParseObjectLoaders(XmlElement objectLoadersElement)
        {
            // GetElementsByTagName finds Loader elements at any depth under Loaders.
            // SelectNodes("*"), used elsewhere, takes direct children only.
            foreach (XmlElement objectLoaderElement in objectLoadersElement.GetElementsByTagName("Loader"))
            {
                var objectLoader = new ObjectLoader(objectLoaderElement, "Loader", this);
                // A repeated loader name silently replaces the earlier loader.
                objectLoaders[objectLoader.Name] = objectLoader;
            }
        }

        private void ParseAssociations(XmlElement associationsElement)
        {
            foreach (XmlElement associationElement in associationsElement.SelectNodes("*"))
            {
                Association association = ElementFactory.GetAssociation(associationElement, this);
                AddAssociation(association);
            }
        }

        /// <summary>
        /// Applies the same duplicate rule as AddBaseObject, but to association names.
        /// </summary>
        public void AddAssociation(Association association)
        {
            if (Associations.ContainsKeyCi(association.Name))
            {
                throw new Exception(string.Format("Association name '{0}' in schema '{1}' already exists", association.Name, Name));
            }

            associations[association.Name] = association;
        }

        /// <summary>
        /// When reached through Project.GetProject, this runs only after the whole tree is parsed,
        /// so references into other schemas can resolve.
        /// </summary>
        public override void Validate(Project project)
        {
            foreach (BaseObject baseObject in baseObjects.Values)
            {
                baseObject.Validate(project);
            }

            foreach (Association association in associations.Values)
            {
                association.Validate(project);
            }

            foreach (ObjectLoader objectLoader in objectLoaders.Values)
            {
                objectLoader.Validate(project);
            }
        }
    }
}
