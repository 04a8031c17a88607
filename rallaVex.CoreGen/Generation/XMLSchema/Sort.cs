/*
 * Abstract sort over one property of a loader. The required Property attribute gives the property
 * name, and the element name, such as Ascending, is stored as the direction. Validate performs no
 * checks, so the property name is never resolved here.
 */
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public abstract class Sort : Element<ObjectLoader>
  {
    #region Constructor

    public Sort(XmlElement sortElement, string elementName, ObjectLoader parent)
      : base(sortElement, elementName, parent)
    {
      refPropertyName = new Attribute(sortElement, "Property", false).Value;
      sortDirection = elementName;
    }

    #endregion Constructor

    #region Validation & Preparation

    public override void Validate(Project project)
    {

    }

    #endregion Validation & Preparation

    #region Properties

    private string refPropertyName;
    private string sortDirection;

    public string RefPropertyName
    {
      get { return refPropertyName; }
    }

    public string SortDirection
    {
      get { return sortDirection; }
    }
    #endregion Properties

  }
}
