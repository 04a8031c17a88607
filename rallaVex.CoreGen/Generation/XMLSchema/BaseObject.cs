/*
 * Base for schema objects, built either from an XML element or directly in code. Both constructors
 * end in Init, which creates the property and mutation dictionaries and then adds audit members by
 * audit type. Simple adds two date properties. History registers an audit object, a lookup of
 * operation types and two many-to-one associations in the parent schema. Inheritance is kept as a
 * reference by name and resolved only in Validate, which then hands off to the subclass's
 * ValidateSub. IsBase and the inheritance checks in Property therefore depend on Validate having
 * run.
 */
using System.Collections.Generic;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public abstract class BaseObject : NamedElement<Schema>
  {
    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="baseObjectElement">the element to parse</param>
    /// <param name="elementName">the required name of the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public BaseObject(XmlElement baseObjectElement, string elementName, Schema parent)
      : base(baseObjectElement, elementName, parent)
    {
      // Inherits is optional; when it is missing or empty, no reference is created and the object
      // has no base.
      string objectName = new Attribute(baseObjectElement, "Inherits", true).Value;
      BaseObjectReference inheritsReference = null;
      if (!string.IsNullOrEmpty(objectName))
      {
        inheritsReference = new BaseObjectReference(objectName, parent);
      }

      // The Audit attribute is optional, and AuditType.None is passed to GetEnum as the fallback
      // value.
      Init(inheritsReference, Parsing.GetEnum(new Attribute(baseObjectElement, "Audit", true).Value, AuditType.None));
    }

    public BaseObject(string name, string elementName, BaseObjectReference inherits, AuditType auditType, Schema parent)
      : base(name, elementName, parent)
    {
      Init(inherits, auditType);
    }

    /// <summary>
    /// The order matters: the dictionaries must exist before InitAudit calls AddProperty, and
    /// InheritsReference must be set first because InheritanceSuffix reads it while the audit
    /// properties are being named.
    /// </summary>
    private void Init(BaseObjectReference inherits, AuditType auditType)
    {

      Properties = new Dictionary<string, Property>();
      PropertyMutations = new Dictionary<string, PropertyMutation>();
      AuditType = auditType;
      InheritsReference = inherits;
      InitAudit();
    }

    #endregion Constructor

    #region Validation & Preparation

    public abstract void ValidateSub(Project project);

    /// <summary>
    /// Resolving the inherited object here rather than in the constructor means BaseBaseObject
    /// stays null until validation; ValidateSub runs afterwards, so the property checks can walk
    /// the resolved chain.
    /// </summary>
    public override void Validate(Project project)
    {
      if (InheritsReference != null)
      {
        BaseBaseObject = InheritsReference.GetReferenceObject();
      }
      ValidateSub(project);
    }

    private void InitAudit()
    {
      // create standard audit fields to create/modify
      switch( AuditType )
      {
        case AuditType.Simple:
          // Simple audit: created is required, defaults to GetDate() and is generated on insert,
          // while lastModified is optional and always generated. Both names carry
          // InheritanceSuffix, so an inheriting object gets names distinct from its base's audit
          // fields.
          AddProperty(new DateTimeProperty("created" + InheritanceSuffix, true, false, "GetDate()", GeneratedType.Insert, this));
          AddProperty(new DateTimeProperty("lastModified" + InheritanceSuffix, false, false, null, GeneratedType.Always, this));
          break;
        // History audit builds further objects in the parent schema, so it changes the schema
        // while this object is still being constructed.
        case AuditType.History:

          LookupTypeObject l;
          // The operation-type lookup is shared by every History object in the schema, so it is
          // created and registered only when no object of that name exists yet.
          if (!Parent.BaseObjects.ContainsKey("auditOperationType"))
          {
            l = new LookupTypeObject("auditOperationType", null, AuditType.None, parent);
            l.AddOption("INSERT", "insertion of the record");
            l.AddOption("UPDATE", "update of the record");
            Parent.AddBaseObject(l);
          }

          // The audit object is named "audit" followed by this object's name passed through
          // MakeUCFirst; the association names below derive from it.
          string auditObjectName = "audit" + Name.MakeUCFirst();
          // create standard history fields to record a change history
          StandardObject o = new StandardObject(auditObjectName, null, AuditType.None, Parent);
          o.AddProperty(new DateTimeProperty("timeStamp", true, false, null, GeneratedType.Never, o));
          Parent.AddBaseObject(o);

          // The left part of each association is the audit object and has no property name, so
          // Association.SetPropertyNames later defaults it to the right end's type name.
          ManyOneAssociation o1 = new ManyOneAssociation(auditObjectName + "-auditOperationType", Parent);
          o1.AddLeftPart(new AssociationPart("Left", new BaseObjectReference(auditObjectName, Parent), null, true, CascadeType.None, o1));
          o1.AddRightPart(new AssociationPart("Right", new BaseObjectReference("auditOperationType", Parent), auditObjectName + "Items", true, CascadeType.None, o1));
          Parent.AddAssociation(o1);

          // The second association ties each audit record back to this object itself, found by its
          // own Name.
          ManyOneAssociation o2 = new ManyOneAssociation(auditObjectName + "-auditItems", Parent);
          o2.AddLeftPart(new AssociationPart("Left", new BaseObjectReference(auditObjectName, Parent), null, true, CascadeType.None, o2));
          o2.AddRightPart(new AssociationPart("Right", new BaseObjectReference(Name, Parent), auditObjectName + 
            "AuditItems", true, CascadeType.None, o2));
          Parent.AddAssociation(o2);
          break;
      }
    }

    /// <summary>
    /// Empty when there is no inheritance; otherwise this object's name through MakeUCFirst,
    /// appended to the audit property names.
    /// </summary>
    string InheritanceSuffix
    {
      get
      {
        if (InheritsReference == null)
        {
          return "";
        }
        return this.Name.MakeUCFirst();
      }
    }

    
    /// <summary>
    /// Adds a property to the BaseObject
    /// </summary>
    /// <param name="property">Property to add</param>
    public void AddProperty(Property property)
    {
      // A clash reported by ContainsKeyCi throws, so a later property never silently replaces an
      // earlier one, including the audit properties added during construction.
      if (Properties.ContainsKeyCi(property.Name))
      {
        throw new System.Exception(string.Format("Property name '{0}' in object '{1}' already exists", property.Name, Name));
      }
      Properties[property.Name] = property;
    }

    public void AddPropertyMutation(PropertyMutation propertyMutation)
    {
      if (PropertyMutations.ContainsKeyCi(propertyMutation.Name))
      {
        throw new System.Exception(string.Format("PropertyMutation name '{0}' in object '{1}' already exists", propertyMutation.Name, Name));
      }
      PropertyMutations[propertyMutation.Name] = propertyMutation;
    }

    /// <summary>
    /// True when this object is the given object or one of its bases.
    /// </summary>
    public bool IsBase(BaseObject derived)
    {
      // Walks up from derived through BaseBaseObject, and derived itself counts as a match. Before
      // Validate has run the chain is empty, so only identity matches.
      for (BaseObject o = derived; o != null; o = o.BaseBaseObject)
      {
        if (o == this)
        {
          return true;
        }
      }
      return false;
    }

    #endregion Validation & Preparation

    #region Properties

    //  These fields are only set in case inheritance is being used.
    public BaseObjectReference InheritsReference { get; set; }
    public BaseObject BaseBaseObject { get; set; }

    public AuditType AuditType { get; set; }

    public Dictionary<string, Property> Properties { get; set; }
    public Dictionary<string, PropertyMutation> PropertyMutations { get; set; }

    #endregion Properties

  }
}
