using System;
using System.Xml.XPath;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// A date/time column. It is also used to create the automatic audit timestamps.
  /// </summary>
  public class DateTimeProperty: Property
  {
    #region Constructor
    /// <summary>
    /// Constructs a DateTimeProperty object with values taken from the XML definition.
    /// </summary>
    /// <param name="dateTimePropertyElement">the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public DateTimeProperty(System.Xml.XmlElement dateTimePropertyElement, BaseObject parent)
      : base(dateTimePropertyElement, "DateTime", parent)
    { }

    /// <summary>
    /// Initializes all required fields when invoked by a parent parser
    /// </summary>
    /// <param name="name">name of the property</param>
    /// <param name="required">whether this property is required</param>
    /// <param name="unique">whether this property must be unique</param>
    /// <param name="parent">The element to which this object belongs</param>
    public DateTimeProperty(string name, bool required, bool unique, string defaultValue, GeneratedType generatedType, BaseObject parent)
      : base(name, "DateTime", required, unique, defaultValue, generatedType, parent)
    { }

    #endregion Constructors

    #region Validation & Preparation

    public override void ValidateSub( Project project )
    {
    }

    #endregion Validation & Preparation
  }
}
