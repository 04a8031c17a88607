/*
 * Parses a Database element into its schemas, keyed by name, with one Schema per child element,
 * and validates the database by validating each schema in turn.
 */
using System.Collections.Generic;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public class Database : NamedElement<Project>
  {
    #region Constructor

    public Database(XmlElement databaseElement, Project parent)
        : base( databaseElement, "Database", parent )
    {
      schemas = new Dictionary<string, Schema>();
      // Every child element is passed to Schema; no filtering by element name happens here.
      foreach( XmlElement schemaElement in databaseElement.SelectNodes( "*" ) )
      {
        Schema schema = new Schema(schemaElement, this);
        // A duplicate schema name throws while parsing, so the indexer write below never
        // overwrites an earlier schema.
        if (Schemas.ContainsKeyCi(schema.Name))
        {
          throw new System.Exception(string.Format("Schema name '{0}' in database '{1}' already exists", schema.Name, Name));
        }
        schemas[schema.Name] = schema;
      }
    }

    #endregion Constructor

    #region Validation & Preparation

    public override void Validate(Project project)
    {
      foreach( Schema schema in schemas.Values )
      {
        schema.Validate( project );
      }
    }

    #endregion Validation & Preparation

    #region Properties
    private Dictionary<string, Schema> schemas;

    public Dictionary<string, Schema> Schemas
    {
      get { return schemas; }
    }
    #endregion Properties
  }
}
