/*
 * Lookup object that holds options keyed by code. The XML constructor turns each child element
 * into an option and rejects repeated codes. The code constructor starts empty, and its callers
 * add options through the overload that overwrites silently. Validation asks each option to check
 * that its own code is unique.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public class LookupTypeObject: BaseObject
  {
    #region Constructor

    public LookupTypeObject( XmlElement lookupTypeElement, Schema parent )
        : base( lookupTypeElement, "LookupTypeObject", parent )
    {
      // The options dictionary must exist before the loop adds to it, and the base constructor
      // does not create it.
      Init();
      foreach( XmlElement element in lookupTypeElement.SelectNodes( "*" ) )
      {
        LookupTypeOption option = new LookupTypeOption( element, this );
        AddOption( option );
      }
    }

    public void AddOption( LookupTypeOption option )
    {
      // A repeated code is refused, since the dictionary can keep each code only once.
      if( options.ContainsKey( option.Code ) )
      {
        throw new System.ApplicationException(
          string.Format("The LookupType option '{0}' is not unique in LookupType object '{1}'", option.Code, Name));
      }
      options[option.Code] = option;
    }

    /// <summary>
    /// Unlike the overload above, this overload has no duplicate check: a repeated code replaces
    /// the earlier option without error.
    /// </summary>
    public void AddOption( string code, string description )
    {
      LookupTypeOption option = new LookupTypeOption( code, description, this );
      options[option.Code] = option;
    }

    /// <summary>
    /// Used for lookups built in code, such as the shared audit operation-type lookup that
    /// BaseObject creates.
    /// </summary>
    public LookupTypeObject(string name, BaseObjectReference inherits, AuditType auditType, Schema parent)
      : base(name, "LookupTypeObject", inherits, auditType, parent)
    {
      Init();
    }

    private void Init()
    {
      options = new Dictionary<string, LookupTypeOption>();
    }

    #endregion Constructor

    #region Validation & Preparation

    public override void ValidateSub(Project project)
    {
      foreach( LookupTypeOption option in Options.Values )
      {
        option.Validate(project);
      }
    }

    #endregion Validation & Preparation

    #region Properties

    private Dictionary<string, LookupTypeOption> options;

    public Dictionary<string, LookupTypeOption> Options
    {
      get { return options; }
    }

    #endregion Properties
  }

}
