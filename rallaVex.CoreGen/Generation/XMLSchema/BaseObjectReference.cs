/*
 * Resolves a dotted reference string from the definition to a BaseObject or to one of its
 * properties, relative to the schema that owns the reference. The leading database and schema
 * segments are optional; when they are absent, the owner schema and its parent database fill them
 * in. Each lookup first runs ValidateNameSpace, which checks every level in turn and throws an
 * ApplicationException naming the first missing one. Because of that check, the dictionary
 * indexing that follows never meets a missing key.
 */
using System;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class BaseObjectReference
    {
        private string _reference;
        /// <summary>
        /// The schema the reference was written in. Its Parent is the database, and Parent.Parent
        /// is the project whose Databases dictionary is searched.
        /// </summary>
        private Schema _owner;

        private BaseObject _refBaseObject;
        private Property refProperty;

        public string Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        public Schema Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public BaseObject RefBaseObject
        {
            get { return _refBaseObject; }
            set { _refBaseObject = value; }
        }

        public Property RefProperty
        {
            get { return refProperty; }
            set { refProperty = value; }
        }

        public BaseObjectReference(string reference, Schema owner)
        {
            _reference = reference;
            _owner = owner;
        }

        /// <summary>
        /// Reads segments from the end: the last is the object, the one before it the schema, the
        /// one before that the database, so segments beyond three are ignored. For owner schema
        /// Sales in database Main, "Customer" resolves to Main.Sales.Customer and "Crm.Customer" to
        /// Main.Crm.Customer.
        /// </summary>
        public BaseObject GetReferenceObject()
        {
            var splitted = _reference.Split('.');

            String databaseName = null;
            String schemaName = null;
            String baseObjectName = null;

            if (splitted.Length >= 3)
            {
                databaseName = splitted[splitted.Length - 3];
            }

            if (splitted.Length >= 2)
            {
                schemaName = splitted[splitted.Length - 2];
            }

            // Split always returns at least one segment, so the object name is always set.
            if (splitted.Length >= 1)
            {
                baseObjectName = splitted[splitted.Length - 1];
            }

            if (databaseName == null)
            {
                databaseName = _owner.Parent.Name;
            }

            if (schemaName == null)
            {
                schemaName = _owner.Name;
            }

            ValidateNameSpace(databaseName, schemaName, baseObjectName, null);

            return _owner.Parent.Parent.Databases[databaseName].Schemas[schemaName].BaseObjects[baseObjectName];
        }

        /// <summary>
        /// Uses the same scheme with one more trailing segment for the property: "Customer.Email"
        /// becomes the owner database, the owner schema, object Customer and property Email. The
        /// referenced object must be a StandardObject, since only that type carries Properties
        /// here.
        /// </summary>
        public Property GetReferenceProperty()
        {
            var splitted = _reference.Split('.');

            String databaseName = null;
            String schemaName = null;
            String baseObjectName = null;
            String propertyName = null;

            if (splitted.Length >= 4)
            {
                databaseName = splitted[splitted.Length - 4];
            }

            if (splitted.Length >= 3)
            {
                schemaName = splitted[splitted.Length - 3];
            }

            if (splitted.Length >= 2)
            {
                baseObjectName = splitted[splitted.Length - 2];
            }

            if (splitted.Length >= 1)
            {
                propertyName = splitted[splitted.Length - 1];
            }

            if (databaseName == null)
            {
                databaseName = _owner.Parent.Name;
            }

            if (schemaName == null)
            {
                schemaName = _owner.Name;
            }

            ValidateNameSpace(databaseName, schemaName, baseObjectName, propertyName);

            return ((StandardObject) _owner.Parent.Parent.Databases[databaseName].Schemas[schemaName].BaseObjects[
                baseObjectName]).Properties[propertyName];
        }

        /// <summary>
        /// propertyName is null for object references, which skips the property check.
        /// </summary>
        private void ValidateNameSpace(string databaseName, string schemaName, string baseObjectName, string propertyName)
        {
            if (!_owner.Parent.Parent.Databases.ContainsKey(databaseName))
            {
                throw new ApplicationException(
                    string.Format(
                        "database '{0}' referenced in objectReference '{1}' of schema '{2}' does not exist in project '{3}'",
                        databaseName, _reference, _owner.Name, _owner.Parent.Parent.Name));
            }

            var database = _owner.Parent.Parent.Databases[databaseName];

            if (!database.Schemas.ContainsKey(schemaName))
            {
                throw new ApplicationException(
                    string.Format(
                        "schema '{0}' referenced in objectReference '{1}' of schema '{2}' does not exist in database '{3}'",
                        schemaName, _reference, _owner.Name, database.Name));
            }

            var schema = database.Schemas[schemaName];

            if (!schema.BaseObjects.ContainsKey(baseObjectName))
            {
                throw new ApplicationException(
                    string.Format(
                        "baseObject '{0}' referenced in objectReference '{1}' of schema '{2}' does not exist in schema '{3}'",
                        baseObjectName, _reference, _owner.Name, schema.Name));
            }

            if (propertyName != null)
            {
                // The cast assumes a StandardObject; any other BaseObject kind throws
                // InvalidCastException before the property check runs.
                var stdObject = ((StandardObject) schema.BaseObjects[baseObjectName]);

                if (!stdObject.Properties.ContainsKey(propertyName))
                {
                    throw new ApplicationException(
                        string.Format(
                            "property '{0}' referenced in objectReference '{1}' of schema '{2}' does not exist in standard object '{3}'",
                            propertyName, _reference, _owner.Name, stdObject.Name));
                }
            }
        }
    }
}
