using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// A link between two base objects in one schema, with a left end and a right end.
  /// </summary>
  public abstract class Association : NamedElement<Schema>
  {
    #region Members

    private AssociationPart leftPart;
    private AssociationPart rightPart;

    #endregion Members

    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="associationElement">the element to parse</param>
    /// <param name="elementName">the required name of the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public Association(XmlElement associationElement, string elementName, Schema parent)
      : base(associationElement, elementName, parent)
    {
      // Only direct child elements named Left and Right are read, and any other child is ignored.
      // If either one is missing, its part stays null and Validate will throw.
      foreach (XmlElement element in associationElement.SelectNodes("*"))
      {
        switch (element.Name)
        {
          case "Left":
            leftPart = new AssociationPart(element, "Left", this);
            break;
          case "Right":
            rightPart = new AssociationPart(element, "Right", this);
            break;
        }
      }
    }

    public Association(string name, string elementName, Schema parent) : base(name, elementName, parent)
    {
    }

    #endregion Constructor

    #region Validation & Preparation

    public void AddLeftPart(AssociationPart left)
    {
      leftPart = left;
    }

    public void AddRightPart(AssociationPart right)
    {
      rightPart = right;
    }

    public override void Validate(Project project)
    {
      leftPart.Validate(project);
      rightPart.Validate(project);

      // This runs after both parts are validated, because the default names read RefBaseObject,
      // which is only resolved during part validation.
      SetPropertyNames();
    }

    /// <summary>
    /// An end with no property name takes the name of the type at the other end. For example, Order
    /// to Customer gives the Order end the property "customer".
    /// </summary>
    protected virtual void SetPropertyNames()
    {
      if (string.IsNullOrEmpty(leftPart.Property))
      {
        // no property name has been specified- default to the other
        // end's type.
        leftPart.Property = rightPart.RefBaseObject.Name;
      }
      if (string.IsNullOrEmpty(rightPart.Property))
      {
        // no property name has been specified- default to the other
        // end's type.
        rightPart.Property = leftPart.RefBaseObject.Name;
      }
    }

    #endregion Validation & Preparation

    #region Properties

    public AssociationPart LeftPart
    {
      get { return leftPart; }
      set { leftPart = value; }
    }

    public AssociationPart RightPart
    {
      get { return rightPart; }
      set { rightPart = value; }
    }

    #endregion Properties

  }
}
