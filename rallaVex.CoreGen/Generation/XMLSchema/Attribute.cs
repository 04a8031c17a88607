using System;
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// Reads one XML attribute. A required attribute that is missing throws, and an optional one that
  /// is missing gives a null Value.
  /// </summary>
  public class Attribute
  {
    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="parentElement">the required parent element of the element to parse</param>
    /// <param name="name">the name of the element to parse</param>
    /// <param name="optional">indicates whether the attribute is optional : true if yes</param>
    public Attribute(XmlElement parentElement, string name, bool optional)
    {
      if (!optional && !parentElement.HasAttribute(name))
      {
        throw new ApplicationException(
          String.Format("Attribute '{0}' expected in element '{1}'", name, parentElement.Name));
      }
      this.name = name;

      // An attribute that is present but empty gives "", not null. Callers use IsNullOrEmpty to
      // handle both cases.
      if (parentElement.HasAttribute(name))
      {
        value = parentElement.GetAttribute(name);
      }
      else
      {
        value = null;
      }
    }
    #endregion Constructor

    #region Properties

    private string name;
    public string Name
    {
      get { return name; }
    }

    private string value;
    public string Value
    {
      get { return value; }
    }

    #endregion Properties
 }
}
