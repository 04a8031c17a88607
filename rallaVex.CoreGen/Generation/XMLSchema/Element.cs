using System;
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// Base of every parsed model node. It holds the XML element name it was read from and its owning
  /// parent, typed so each node can walk up the tree.
  /// </summary>
  public abstract class Element<ParentType>
  {
    #region Fields

    // Standard fields

    protected string elementName;
    protected ParentType parent;

    #endregion Fields

    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="element">the element to parse</param>
    /// <param name="elementName">the required name of the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public Element(XmlElement element, string elementName, ParentType parent)
    {
      // Element names are compared case-sensitively, so the constructor rejects a wrong tag before
      // any attributes are read.
      if (element.Name != elementName)
      {
        throw new ApplicationException(String.Format("<{0}> element expected in {1}",
          elementName, element.OuterXml));
      }

      this.elementName = elementName;
      this.parent = parent;
    }

    /// <summary>
    /// Used for nodes built in code rather than from XML, so no tag check is done.
    /// </summary>
    public Element(string elementName, ParentType parent)
    {
      this.elementName = elementName;
      this.parent = parent;
    }

    #endregion Constructor

    #region Validation & Preparation

    public abstract void Validate(Project project);

    #endregion Validation & Preparation

    #region Properties

    public string ElementName
    {
      get { return elementName; }
      set { elementName = value; }
    }

    public ParentType Parent
    {
      get { return parent; }
      set { parent = value; }
    }

    #endregion Properties

  }
}
