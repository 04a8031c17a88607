using System.Xml.XPath;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// A property that holds a unique identifier. There is nothing to validate beyond the base
  /// checks.
  /// </summary>
  public class UniqueIDProperty: Property
  {
    #region Constructor

    /// <summary>
    /// Initialzes a UniqueIDProperty object's value of properties that are specified in an xml schema.
    /// </summary>
    /// <param name="uniqueIDPropertyElement">the element to parse</param>
    /// <param name="parent">The entity/struct in which this attribute is defined</param>
    public UniqueIDProperty(System.Xml.XmlElement uniqueIDPropertyElement, BaseObject parent)
      : base(uniqueIDPropertyElement, "UniqueID", parent)
    {
    }

    /// <summary>
    /// Initializes all required fields when invoked by a parent parser
    /// </summary>
    /// <param name="name">name of the property</param>
    /// <param name="required">whether this property is required</param>
    /// <param name="unique">whether this property must be unique</param>
    /// <param name="defaultValue">a specified default value</param>
    /// <param name="parent">The entity/struct in which this attribute is defined</param>
    public UniqueIDProperty(string name, bool required, bool unique, string defaultValue, GeneratedType generatedType, BaseObject parent)
      : base(name, "UniqueID", required, unique, defaultValue, generatedType, parent)
    {
    }

    #endregion Constructors

    #region Validation & Preparation

    public override void ValidateSub( Project project )
    {
    }

    #endregion Validation & Preparation

  }
}
