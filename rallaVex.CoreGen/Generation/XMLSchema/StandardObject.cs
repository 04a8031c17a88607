/*
 * Concrete schema object parsed from XML. Its child elements must be PropertyMutations or
 * Properties, and their children are mapped by element name to property or mutation subclasses.
 * Each one is added through the base class's duplicate checks. The code-built constructor adds
 * only what the base class adds for auditing. Validation covers the properties only; the mutations
 * are stored but not validated here.
 */
using System;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public class StandardObject : BaseObject
  {
    #region Constructor

    /// <summary>
    /// Constructs a StandardObject object with values taken from the XML definition.
    /// </summary>
    /// <param name="standardObjectElement">the element to parse</param>
    /// <param name="parent">The entity/struct to which this object belongs</param>
    public StandardObject( XmlElement standardObjectElement, Schema parent )
      : base( standardObjectElement, "StandardObject", parent )
    {
      // SelectNodes("*") yields element children only, and any element other than the two handled
      // groups throws.
      foreach( XmlElement element in standardObjectElement.SelectNodes( "*" ) )
      {
        switch( element.Name )
        {
          case "PropertyMutations":
            ParsePropertyMutations( element );
            break;
          case "Properties":
            ParseProperties( element );
            break;
          default:
            throw new ApplicationException(
              String.Format( "unknown element '{0}' in element '{1}'", element.Name, standardObjectElement.Name ) );
        }
      }
    }
    public StandardObject( string name, BaseObjectReference inherits, AuditType auditType, Schema parent )
      : base( name, "StandardObject", inherits, auditType, parent )
    {
    }
    #endregion Constructor

    #region Validation & Preparation

    /// <summary>
    /// Reached from BaseObject.Validate after BaseBaseObject has been resolved, which each
    /// property's inheritance check relies on.
    /// </summary>
    public override void ValidateSub( Project project )
    {
      foreach( Property p in Properties.Values )
      {
        p.Validate( project );
      }
    }

    private void ParseProperties( XmlElement propertiesElement )
    {
      // Iterates over all child nodes, so the element test skips comments, whitespace and text.
      foreach( XmlNode node in propertiesElement )
      {
        if( node.NodeType == XmlNodeType.Element ) // It must be an element to be a property
        {
          XmlElement element = (XmlElement)node;
          Property p;
          switch( element.Name )
          {
            case "String": p = new StringProperty( element, this ); break;
            case "Integer": p = new IntegerProperty( element, this ); break;
            case "DateTime": p = new DateTimeProperty( element, this ); break;
            case "Boolean": p = new BooleanProperty( element, this ); break;
            case "Decimal": p = new DecimalProperty( element, this ); break;
            case "Float": p = new FloatProperty( element, this ); break;
            case "UniqueID": p = new UniqueIDProperty( element, this ); break;
            // Element names are matched exactly, and an unknown name throws.
            default: throw new ApplicationException( String.Format( "unknown property element '{0}'", element.Name ) );
          }

          // Throws on a name clash, including a clash with audit properties the base constructor
          // added earlier; for example, a property named created on a Simple-audited object
          // without inheritance.
          AddProperty( p );
        }
      }
    }

    private void ParsePropertyMutations( XmlElement propertyMutationsElement )
    {
      foreach( XmlNode node in propertyMutationsElement )
      {
        if( node.NodeType == XmlNodeType.Element ) // It must be an element to be a property
        {
          XmlElement element = (XmlElement)node;
          PropertyMutation pm;
          switch( element.Name )
          {
            case "Rename": pm = new PropertyRename( element, this ); break;
            // Mutations go into their own dictionary, so a mutation may share its name with a
            // property.
            case "Delete": pm = new PropertyDelete( element, this ); break;
            default: throw new Exception( string.Format( "unknown propertyMutation element '{0}'", element.Name ) );
          }
          AddPropertyMutation( pm );
        }
      }
    }

    private void ParseLoaders(XmlElement loadersElement)
    {
    }

    #endregion Validation & Preparation
  }
}
