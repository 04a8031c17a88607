using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// Parsed from a Rename element. The name of the property being renamed comes from the inherited
  /// Name attribute.
  /// </summary>
  public class PropertyRename : PropertyMutation
  {
    #region Constructor

    /// <summary>
    /// Initializes all required base fields.
    /// </summary>
    /// <param name="propertyMutationElement">the element to parse</param>
    /// <param name="parent">The element to which this object belongs</param>
    public PropertyRename( XmlElement propertyMutationElement, BaseObject parent )
      : base( propertyMutationElement, "Rename", parent )
    {
      // NewName is read as optional, but when it is absent the value passed to MakeLCFirst is
      // null.
      NewName = Parsing.MakeLCFirst(new Attribute( propertyMutationElement, "NewName", true ).Value);
    }

    #endregion Constructor

    #region Properties

    public string NewName { get; set; }

    #endregion Properties

  }
}
