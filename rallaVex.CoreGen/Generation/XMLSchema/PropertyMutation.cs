using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// Base for Rename and Delete entries on an object. Nothing in the mutation itself needs
  /// checking.
  /// </summary>
  public abstract class PropertyMutation : NamedElement<BaseObject>
  {

    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="propertyElement">the element to parse</param>
    /// <param name="elementName">the required name of the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public PropertyMutation(XmlElement propertyElement, string elementName, BaseObject parent)
      : base(propertyElement, elementName, parent)
    { }

    #endregion Constructor

    #region Validation & Preparation

    public override void Validate( Project project )
    {
    }

    /// <summary>
    /// The property of the object or of one of its bases that carries the mutation's name.
    /// </summary>
    public Property BaseProperty
    {
      get
      {
        for (BaseObject o = Parent; o != null; o = o.BaseBaseObject)
        {
          if (o.Properties.ContainsKey(Name))
          {
            return o.Properties[Name];
          }
        }
        return null;
      }
    }

    #endregion Validation & Preparation
  }
}
