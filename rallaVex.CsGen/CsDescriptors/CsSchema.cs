/*
 * Turns one database schema into C# classes and generates them into a Name/Entities folder under
 * its root directory. The constructor works in a fixed order: classes from base objects, then
 * associations, then CRUD methods for every class, then object loaders. Each later step therefore
 * runs over the full set of classes.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.CsGen.CS.Templates;
using Utils.IO;
using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsSchema : CsEntity<Database, CsDatabase>, ICsGenerator
    {
        private Dictionary<string, CsClass> classes;
        private Dictionary<string, CsAssociation> associations;

        internal Dictionary<string, CsClass> Classes
        {
            get { return classes; }
            set { classes = value; }
        }

        internal Dictionary<string, CsAssociation> Associations
        {
            get { return associations; }
            set { associations = value; }
        }

        private DirectoryInfo rootCodeDirectory;

        public DirectoryInfo RootCodeDirectory
        {
            get { return rootCodeDirectory; }
            set { rootCodeDirectory = value; }
        }

        internal CsSchema(Schema schema, CsDatabase parent) : base(schema, parent)
        {

            Classes = new Dictionary<string, CsClass>();
            foreach (BaseObject baseObject in schema.BaseObjects.Values)
            {
                ProcessBaseObject(baseObject);
            }
            foreach (Association association in schema.Associations.Values)
            {
                CsEntityFactory.GetCsAssociation(association, this);
            }

            foreach (CsClass csClass in Classes.Values)
            {
                csClass.InitCRUDMethods();
            }

            // Each loader is built for its side effects on this schema: it adds its methods to the
            // loaded class.
            foreach(ObjectLoader objectLoader in schema.ObjectLoaders.Values)
            {
                new CsObjectLoader(objectLoader, this);
            }
        }

        /// <summary>
        /// Recurses up the base chain before creating the class itself. For C deriving from B
        /// deriving from A, the classes come out in the order A, B, C, and each one is given its
        /// base class object.
        /// </summary>
        private CsClass ProcessBaseObject(BaseObject baseObject)
        {
            if (null == baseObject.BaseBaseObject)
            {
                return GetCsClass(baseObject, null);
            }
            else
            {
                CsClass csBaseClass = ProcessBaseObject(baseObject.BaseBaseObject);
                return GetCsClass(baseObject, csBaseClass);
            }
        }

        /// <summary>
        /// If a class with the same name is already registered, that instance is returned. A base
        /// shared by several derived classes is therefore one object.
        /// </summary>
        private CsClass GetCsClass(BaseObject baseObject, CsClass baseClass)
        {
            CsClass csClass = CsEntityFactory.GetCsClass(baseObject, this, baseClass);
            if (!Classes.ContainsKey(csClass.Name))
            {
                AddClass(csClass);

                return csClass;
            }
            else
            {
                return Classes[csClass.Name];
            }
        }

        internal void AddClass(CsClass csClass)
        {
            Classes[csClass.Name] = csClass;
        }

        internal void AddAssociation(CsAssociation csAssociation)
        {
            Associations[csAssociation.Name] = csAssociation;
        }

        /// <summary>
        /// If Parent.Namespace is "Gen.Shop" and Name is "Sales", the result is "Gen.Shop.Sales".
        /// </summary>
        internal string Namespace
        {
            get { return Parent.Namespace + "." + Name; }
        }

        /// <summary>
        /// rootCodeDirectory must be set before this runs. Each class is pointed at the Entities
        /// folder, and the builder argument is not used.
        /// </summary>
        public void Generate(StringBuilder builder)
        {
            DirectoryInfo entityRootDir = IO.CreateSubDirIfNotExists(rootCodeDirectory, Name + "/Entities");

            foreach (CsClass csClass in Classes.Values)
            {
                csClass.RootCodeDirectory = entityRootDir;
                csClass.Generate(null);
            }
        }
    }
}
