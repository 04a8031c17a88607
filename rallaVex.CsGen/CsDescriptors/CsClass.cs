/*
 * Describes one entity class to generate and keeps its members in dictionaries of properties,
 * methods, usings, inner enums and associations. The constructor gives a root class its ID and
 * LastInsertedID properties and lets a derived class share the root's LastInsertedID. It then adds
 * standard usings and calls the subclass's Init. InitCRUDMethods is a separate step the caller
 * runs afterwards; it adds reference ID properties, loaders, and the Count, Save, Insert, Update
 * and Delete methods, whose parameters come from this class and its base chain. Generate then
 * writes a user file holding only the class shell and a generated file holding every member.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.IO;using Utils.Text;using rallaVex.CsGen.CS.Templates;

namespace rallaVex.CsGen.CsDescriptors
{
    public abstract class CsClass : CsEntity<Schema, CsSchema>, ICsGenerator
    {
        /// <summary>
        /// Keyed by enum name; adding an enum with the same name replaces the earlier one.
        /// </summary>
        internal Dictionary<string, CsInnerEnum> InnerEnums;

        internal Dictionary<string, CsProperty> Properties { get; set; }
        internal Dictionary<string, CsMethod> Methods { get; set; }
        internal Dictionary<string, CsUsing> Usings { get; set; }
        /// <summary>
        /// Filled by CsAssociation's constructor and keyed by association name.
        /// </summary>
        internal Dictionary<string, CsAssociation> Associations { get; set; }
        /// <summary>
        /// Null when the class was built from a name instead of a schema object.
        /// </summary>
        protected BaseObject BaseObject { get; private set; }
        internal CsClass BaseClass { get; set; }
        internal CsVisibility Visibility { get; set; }
        public DirectoryInfo RootCodeDirectory { get; set; }
        public List<FileInfo> CreatedFiles { get; set; }
        public bool Partial { get; set; }

        public CsProperty IDProperty { get; set; }
        public CsProperty LastInsertedIDProperty { get; set; }

        internal CsClass(BaseObject baseObject, CsSchema parent, CsClass baseClass)
            : base(baseObject, parent)
        {
            BaseObject = baseObject;
            BaseClass = baseClass;
            InitBase();
        }

        internal CsClass(string name, CsSchema parent, CsClass baseClass)
            : base(name, parent)
        {
            BaseObject = null;
            BaseClass = baseClass;
            InitBase();
        }

        private void InitBase()
        {
            InnerEnums = new Dictionary<string, CsInnerEnum>();
            Properties = new Dictionary<string,CsProperty>();
            Usings = new Dictionary<string, CsUsing>();
            Methods = new Dictionary<string, CsMethod>();
            CreatedFiles = new List<FileInfo>();
            Associations = new Dictionary<string, CsAssociation>();
            // Every class gets an ID property object, which loadByID, Update and DeleteById use.
            // Only a root class lists it in Properties. Its GeneratedType.Insert keeps it out of
            // GetInsertUpdateParameters.
            IDProperty = new CsIntegerProperty( "iD", CsVisibility._public, false, CsPolymorph._virtual, true, IntegerType.Big, this, null, GeneratedType.Insert);
            if (BaseClass == null) AddProperty(IDProperty);
            if (BaseClass == null)
            {
                // Exists only on the root. Derived classes reuse this same object below, so every
                // Insert body in the hierarchy names one property.
                LastInsertedIDProperty = new CsIntegerProperty("lastInsertedID", CsVisibility._public, true, CsPolymorph.@_, true, IntegerType.Big, this, null, GeneratedType.Never);
                AddProperty(LastInsertedIDProperty);
            }
            else
            {
                LastInsertedIDProperty = BaseClass.LastInsertedIDProperty;
            }
            AddUsing("System");
            AddUsing("System.Collections.Generic");
            AddUsing("System.Text");
            AddUsing("NHibernate");
            AddUsing("Utils.Text");
            // Both written files declare the class, which C# allows only when it is partial.
            Partial = true;
            // Runs last, so a subclass's Init sees the dictionaries, ID properties and usings
            // already in place.
            Init();
        }

        internal abstract void Init();

        /// <summary>
        /// Must run after the class's own properties are added, because later steps read
        /// Properties. Reference ID properties are created first so they are already in Properties
        /// when the Insert and Update parameter lists are built.
        /// </summary>
        public void InitCRUDMethods()
        {
            InitRefClassProperties();
            InitLoadMethods();
            InitCountMethod();
            InitSaveMethod();
            InitInsertMethod();
            InitUpdateMethod();
            InitDeleteMethods();
        }

        private void InitSaveMethod()
        {
            // Instance Save taking transaction and flush flags, with its body taken from the save
            // template.
            var methodBody = new CsMethodBody( TemplateFactory.GetMethodBody_SaveEntity().GetFilledInTemplate());
            var csMethod = new CsMethod("Save"+InheritanceSuffix, CsVisibility._public, CsPolymorph._virtual, false, new CsType(this), methodBody, this, new Dictionary<string, CsParameter>());
            csMethod.AddParameter( new CsParameter("transaction", new CsType(CsBasicType.Boolean, true), csMethod));
            csMethod.AddParameter( new CsParameter("flush", new CsType(CsBasicType.Boolean, true), csMethod));
            // AddMethod keys by Signature, which is computed from the parameters present at that
            // moment, so the parameters must be added before this call.
            AddMethod(csMethod);
            // Parameterless overload forwarding to Save(false, false). For a derived class named
            // Car the suffix turns both into SaveCar. The two overloads differ in parameter types,
            // so their Signature keys do not collide.
            methodBody = new CsMethodBody(("return Save" + InheritanceSuffix + "(false, false);").Indent(4 * 4));
            csMethod = new CsMethod("Save" + InheritanceSuffix, CsVisibility._public, CsPolymorph._virtual, false, new CsType(this), methodBody, this, new Dictionary<string, CsParameter>());
            AddMethod(csMethod);
        }

        private void InitLoadMethods()
        {
            // loadAll has no filter; loadByID filters on this class's ID property. Each loader is
            // configured fully before its Init is called.
            var csObjectLoader = new CsObjectLoader("loadAll", Parent);
            csObjectLoader.AddLoadedClass(this);
            csObjectLoader.MaxResults = -1;
            csObjectLoader.Init();
            var loadByIdMethod = new CsObjectLoader("loadByID", Parent);
            loadByIdMethod.AddLoadedClass(this);
            loadByIdMethod.MaxResults = 1;
            var filter = new CsFilter("idFilter", null, loadByIdMethod);
            filter.AddRefClass(this);
            filter.AddRefProperty(IDProperty);
            loadByIdMethod.AddFilter(filter);
            loadByIdMethod.Init();
        }

        private void InitCountMethod()
        {
            var template = TemplateFactory.GetMethodBody_Count();
            template["className"] = Name;
            var methodBody = new CsMethodBody( template.GetFilledInTemplate());
            // Static, returning a required Int64, with the class name filled into the count body
            // template.
            var csMethod = new CsMethod("Count", CsVisibility._public, CsPolymorph._, true, new CsType(CsBasicType.Int64, true), methodBody, this, new Dictionary<string, CsParameter>());
            AddMethod( csMethod );
        }

        private void InitRefClassProperties()
        {
            // Candidates go into a separate list, because adding to Properties while enumerating
            // its Values would make the Dictionary enumerator throw.
            var refClassIDProperties = new List<CsProperty>();
            foreach (var csProperty in Properties.Values)
            {
                // Only single references get an ID property, not collections. A property Owner of
                // a referenced class type gains OwnerID, a non-required Int64 that keeps a link to
                // Owner.
                if (csProperty.CsType.TypeType == TypeType.RefClass && csProperty.CsType.CollectionType==CsCollectionType.None)
                    refClassIDProperties.Add(new CsPropertyRefClass(csProperty.Name + "ID", CsVisibility._public, CsPolymorph._virtual, new CsType(CsBasicType.Int64, false), this, csProperty));
            }
            foreach (var prop in refClassIDProperties) AddProperty(prop);
        }

        private void InitInsertMethod()
        {
            // Static method returning this class type. Its body is built from the parameter list
            // before the parameters are attached, and AddMethod comes last so the Signature key
            // includes them.
            var insertMethod = new CsMethod("Insert", CsVisibility._public, CsPolymorph._, true, new CsType(this), this);
            var methodBody = TemplateFactory.GetMethodBody_InsertEntity();
            var parameterInitialiserTemplate = TemplateFactory.GetMethodBody_InsertEntity_Initialiser();
            var parameterRefClassInitialiserTemplate = TemplateFactory.GetMethodBody_InsertEntity_InitialiserRefClass();
            List<CsParameter> parameters = GetInsertUpdateParameters(insertMethod);
var initialisers = new List<string>();
            // Each parameter yields one initialiser from the shared template. With parameters name
            // and age, the two filled initialisers are joined by a comma into the initialisers
            // slot.
            foreach (var parameter in parameters)
            {
                parameterInitialiserTemplate.AddValue("propertyName", parameter.Name.MakeUCFirst());
                parameterInitialiserTemplate.AddValue("parameterName", parameter.Name);
                initialisers.Add(parameterInitialiserTemplate.GetFilledInTemplate());
             }
            methodBody.AddValue("className",Name);
            // Uses the root's LastInsertedID name even in a derived class, since that property
            // object is shared.
            methodBody.AddValue("lastInsertedIdPropertyName",LastInsertedIDProperty.Name);
            methodBody.AddValue("entityIdPropertyName",IDProperty.Name);
            methodBody.AddValue("initialisers",initialisers.Join(","));
            insertMethod.Body = new CsMethodBody( methodBody.GetFilledInTemplate());
            foreach (var parameter in parameters) insertMethod.AddParameter(parameter);
            AddMethod(insertMethod);
        }

        private void InitUpdateMethod()
        {
            var updateMethod = new CsMethod("Update", CsVisibility._public, CsPolymorph._, true, new CsType(this), this);
            var methodBody = TemplateFactory.GetMethodBody_UpdateEntity();
            var parameterInitialiserTemplate = TemplateFactory.GetMethodBody_UpdateEntity_PropertySetter();
            var parameterRefClassInitialiserTemplate = TemplateFactory.GetMethodBody_UpdateEntity_PropertySetterRefClass();
            List<CsParameter> parameters = GetInsertUpdateParameters(updateMethod);
var initialisers = new List<string>();
            foreach (var parameter in parameters)
            {
                parameterInitialiserTemplate.AddValue("propertyName", parameter.Name.MakeUCFirst());
                parameterInitialiserTemplate.AddValue("parameterName", parameter.Name);
                initialisers.Add(parameterInitialiserTemplate.GetFilledInTemplate());
             }
            // Setters are concatenated with no separator, unlike Insert's comma-joined
            // initialisers.
            methodBody.AddValue("propertySetters", initialisers.Join(""));
            updateMethod.Body = new CsMethodBody( methodBody.GetFilledInTemplate());
            // ID is added first so it leads both the parameter list and the Signature. Every
            // class's IDProperty is built the same way, so its type is the same throughout a
            // hierarchy.
            updateMethod.AddParameter(new CsParameter(IDProperty.Name, IDProperty.CsType, updateMethod));
            foreach (var parameter in parameters) updateMethod.AddParameter(parameter);
            AddMethod(updateMethod);
        }

        private void InitDeleteMethods()
        {
            // DeleteById is static and takes ID. The two instance Delete overloads follow the Save
            // pattern, with the parameterless one forwarding to Delete(false, false).
            var methodBody = new CsMethodBody( TemplateFactory.GetMethodBody_DeleteEntityById().GetFilledInTemplate());
            var csMethod = new CsMethod("DeleteById", CsVisibility._public, CsPolymorph._, true, new CsType(this), methodBody, this, new Dictionary<string, CsParameter>());
            var csParameter = new CsParameter("ID", IDProperty.CsType, csMethod);
            csMethod.AddParameter(csParameter);
            AddMethod(csMethod);
            methodBody = new CsMethodBody( ("return Delete" + InheritanceSuffix + "(false, false);").Indent(4 * 4));
            csMethod = new CsMethod("Delete"+InheritanceSuffix, CsVisibility._public, CsPolymorph._virtual, false, new CsType(this), methodBody, this, new Dictionary<string, CsParameter>());
            AddMethod(csMethod);
            methodBody = new CsMethodBody( TemplateFactory.GetMethodBody_DeleteEntity().GetFilledInTemplate());
            csMethod = new CsMethod("Delete" + InheritanceSuffix, CsVisibility._public, CsPolymorph._virtual, false, new CsType(this), methodBody, this, new Dictionary<string, CsParameter>());
            csParameter = new CsParameter("transaction", new CsType(CsBasicType.Boolean, true), csMethod);
            csMethod.AddParameter(csParameter);
            csParameter = new CsParameter("flush", new CsType(CsBasicType.Boolean, true), csMethod);
            csMethod.AddParameter(csParameter);
            AddMethod(csMethod);
        }

        /// <summary>
        /// Builds the list base-first: the base class's parameters come first, recursively up to
        /// the root, then this class's basic-typed properties marked GeneratedType.Never. Each name
        /// gets a lower-case first letter, so a property Name becomes the parameter name.
        /// </summary>
        private List<CsParameter> GetInsertUpdateParameters(CsMethod method)
        {
            var parameters = new List<CsParameter>();
            // The base call receives the same method, so base parameters also name this method as
            // their parent.
            if (BaseClass != null) parameters = BaseClass.GetInsertUpdateParameters(method);
            foreach (var csProperty in Properties.Values)
            {
                // LastInsertedID is marked GeneratedType.Never like an ordinary column, so it is
                // dropped here by name; ID is already excluded by its Insert generated type.
                if (new List<string>{ "LastInsertedID"}.Contains(csProperty.Name)) continue;
                var typeType = csProperty.CsType.TypeType;
                if (typeType == TypeType.Basic && csProperty.GeneratedType == GeneratedType.Never)
                {
                    parameters.Add(new CsParameter(csProperty.Name.MakeLCFirst(), csProperty.CsType, method));
                }
            }
            return parameters;
        }

        internal void AddInnerEnum(CsInnerEnum innerEnum)
        {
            InnerEnums[innerEnum.Name] = innerEnum;
        }

        internal void AddProperty(CsProperty property)
        {
            // A property with the same Name replaces the earlier one. Name has an upper-case first
            // letter, so properties given as iD and ID share a key.
            Properties[property.Name] = property;
        }

        internal void AddMethod(CsMethod method)
        {
            // Keyed by Signature, so overloads with different parameter types coexist, while a
            // second method with the same name and types replaces the first.
            Methods[method.Signature] = method;
        }

        internal void AddUsing(CsUsing csUsing)
        {
            Usings[csUsing.Name] = csUsing; 
        }

        /// <summary>
        /// Adding the same namespace twice keeps one entry.
        /// </summary>
        internal void AddUsing(string _namespace)
        {
            var csUsing = new CsUsing(_namespace, this);
            Usings[csUsing.Name] = csUsing;
        }

        internal void AddAssociation(CsAssociation association)
        {
            Associations[association.Name] = association;
        }

        private string GetInnerEnums()
        {
            var innerEnums = new StringBuilder();
            // Each element appends its own text to the shared builder; the property, method and
            // using builders below work the same way.
            foreach (var innerEnum in InnerEnums.Values) innerEnum.Generate(innerEnums);
            return innerEnums.ToString();
        }

        private string GetProperties()
        {
            var properties = new StringBuilder();
            foreach (var property in Properties.Values) property.Generate(properties);
            return properties.ToString();
        }

        private string GetMethods()
        {
            var methods = new StringBuilder();
            foreach (var method in Methods.Values) method.Generate(methods);
            return methods.ToString();
        }

        private string GetUsings()
        {
            var usings = new StringBuilder();
            foreach (var us in Usings.Values) us.Generate(usings);
            return usings.ToString();
        }

        private string InheritanceSuffix
        {
            get
            {
                // Empty for a root class. For a derived class named car it is Car, giving SaveCar
                // and DeleteCar.
                return BaseClass == null ? "" : Name.MakeUCFirst();
            }
        }

        public void Generate(StringBuilder builder)
        {
            var template = TemplateFactory.GetClass();
            // Entities go in a sub-namespace of the schema namespace. baseClassName is only set
            // for a derived class.
            template["namespace"] = Parent.Namespace + ".Entities";
            template["visibility"] = Parsing.GetKeywordEnum(Visibility);
            template["partial"] = Partial ? "partial" : "";
            template["className"] = Name;
            if (BaseClass != null) template["baseClassName"] = ": "+BaseClass.Name;
            // Written before usings, properties, inner enums and methods are filled in, so the
            // user file holds only the class shell. The two CreateTextFile calls differ only in
            // their first flag.
            CreatedFiles.Add(IO.CreateTextFile(RootCodeDirectory, Name+".user.cs", template.GetFilledInTemplate(),false,true));
            template["usings"] = GetUsings();
            template["properties"] = GetProperties();
            template["innerEnums"] = GetInnerEnums();
            template["methods"] = GetMethods();
            // The same template, now complete, becomes the generated file, and both created files
            // are recorded in CreatedFiles.
            CreatedFiles.Add(IO.CreateTextFile(RootCodeDirectory, Name+".generated.cs", template.GetFilledInTemplate(), true, true));
        }
    }
}
