/*
 * Base for properties owned by a BaseObject, built either from XML attributes or directly in code.
 * Validation checks the name against the resolved inheritance chain, then against sibling
 * properties ignoring case, and only then hands off to the subclass's ValidateSub.
 */
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public abstract class Property : NamedElement<BaseObject>
  {
    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="propertyElement">the element to parse</param>
    /// <param name="elementName">the required name of the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public Property(System.Xml.XmlElement propertyElement, string elementName, BaseObject parent)
      : base(propertyElement, elementName, parent)
    {
      // A missing Required attribute falls back to true, while a missing Unique falls back to
      // false.
      Required = Parsing.ParseBoolean(new Attribute(propertyElement, "Required", true).Value, true);
      Unique = Parsing.ParseBoolean(new Attribute(propertyElement, "Unique", true).Value, false);
      Default = new Attribute(propertyElement, "Default", true).Value;
      string generatedString = new Attribute(propertyElement, "Generated", true).Value;
      if(string.IsNullOrEmpty(generatedString))
      {
        this.GeneratedType = GeneratedType.Never;
      }
      else
      {
        // Enum.Parse is case-sensitive and throws ArgumentException for a name not in
        // GeneratedType; a missing or empty Generated attribute gives Never.
        this.GeneratedType = (GeneratedType)System.Enum.Parse(typeof(GeneratedType), generatedString);
      }
    }

    public Property(string name, string elementName, bool required, bool unique, string defaultValue, GeneratedType generatedType, BaseObject parent)
      : base(name, elementName, parent)
    {
      Required = required;
      Unique = unique;
      Default = defaultValue;
      GeneratedType = generatedType;
    }

    #endregion Constructor

    #region Validation & Preparation
    public override void Validate( Project project )
    {
      // The inheritance check depends on BaseBaseObject, which BaseObject.Validate sets before it
      // calls ValidateSub; that in turn validates each property.
      ValidateNameForInheritance();
      ValidateNameInObject();
      ValidateSub( project );
    }

    private void ValidateNameInObject()
    {
      // Lowercases every key of the owner's Properties and counts the ones equal to this name
      // lowercased. The property itself counts once, so properties named "Code" and "code" in the
      // same object give 2 and throw.
      IEnumerable<string> lcproperties = from c in Parent.Properties.Keys select c.ToLower();
      IEnumerable<string> foundProperties = from foundName in lcproperties 
                                             where (foundName == Name.ToLower())
                                             select foundName;
      if (foundProperties.Count() > 1)
       {
          throw new System.Exception(string.Format("Ignoring casing, property name '{0}' appears more than once in object '{1}'", Name, Parent.Name));
        }
    }

    /// <summary>
    /// Each ancestor is searched with plain ContainsKey, so here only an exact-case name clash with
    /// an inherited property throws.
    /// </summary>
    private void ValidateNameForInheritance()
    {
      // iterate over all base objects
      for (BaseObject o = Parent.BaseBaseObject; o != null; o = o.BaseBaseObject)
      {
        // If any of the inherited objects contains the property name
        if (o.Properties.ContainsKey(Name))
        {
          // Throw an exception
          throw new System.Exception(string.Format("Object '{0}' has property with name '{1}', but this is already used higher up in the inheritance chain in '{2}'",
            Parent.Name, Name, o.Name));
        }
      }
    }
    #endregion Validation & Preparation

    #region Abstract Functions
    public abstract void ValidateSub(Project project);

    #endregion Abstract Functions

    #region Properties

    public bool Required { get; set; }
    public bool Unique { get; set; }
    public string Default { get; set; }
    public GeneratedType GeneratedType { get; set; }

    /// <summary>
    /// Alias for Parent, the object that owns this property.
    /// </summary>
    public BaseObject BaseObject
    {
      get { return Parent; }
    }

    #endregion Properties
 }
}
