using System.Xml;
using System.Xml.XPath;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// One code and description entry of a lookup type.
  /// </summary>
  public class LookupTypeOption: Element<LookupTypeObject>
  {
    #region Constructor

    /// <summary>
    /// Constructs a LookupTypeOption object with values taken from the XML definition.
    /// </summary>
    public LookupTypeOption( XmlElement lookupTypeOptionElement, LookupTypeObject parent )
        : base( lookupTypeOptionElement, "Option", parent )
    {
      Code = new Attribute( lookupTypeOptionElement, "Code", false ).Value;
      Description = new Attribute(lookupTypeOptionElement, "Description", true).Value;
    }

    /// <summary>
    /// Constructs an artificial LookupTypeOption object
    /// </summary>
    /// <param name="code">code</param>
    /// <param name="description">description</param>
    /// <param name="parent">parent lookup type object</param>
    public LookupTypeOption(string code, string description, LookupTypeObject parent)
        : base("Option", parent)
    {
      Code = code;
      Description = description;
    }

    #endregion Constructor

    #region Validation & Preparation

    public override void Validate( Project project )
    {
      // count the number of occurrences of this particular LookupTypeOption...
      // it should only occur once !
      int count = 0;

      // Options are keyed by code, so a count above 1 can only come from entries added without
      // that key, such as through the Options property.
      foreach( LookupTypeOption lookupTypeOption in parent.Options.Values )
      {
        if( lookupTypeOption.Code == Code )
        {
          count++;
        }
      }
      if( count > 1 )
      {
        throw new System.ApplicationException(
          string.Format("The LookupType option '{0}' is not unique in LookupType object '{1}'",
            Code, parent.Name));
      }
    }

    #endregion Validation & Preparation

    #region Properties
    public string Code { get; set; }
    public string Description { get; set; }
    #endregion Properties
  }
}
