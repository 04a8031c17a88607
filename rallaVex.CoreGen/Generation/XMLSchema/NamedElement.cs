using Utils;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public abstract class NamedElement<ParentType> : Element<ParentType>
  {
    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="namedElement">the element to parse</param>
    /// <param name="elementName">the required name of the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public NamedElement(System.Xml.XmlElement namedElement,
      string elementName, ParentType parent)
      : base(namedElement, elementName, parent)
    {
      // Name is required, and its first letter is lowercased, so "Customer" and "customer" become
      // the same key in the dictionaries that store names.
      Name = Utils.Text.Parsing.MakeLCFirst(new Attribute(namedElement, "Name", false).Value);
    }

    /// <summary>
    /// Names passed in here are stored as given, without lowercasing the first letter.
    /// </summary>
    public NamedElement(string name, string elementName, ParentType parent)
      : base(elementName, parent)
    {
      Name = name;
    }

    #endregion Constructor

    #region Properties

    public string Name { get; set; }
    
    #endregion Properties

  }
}
