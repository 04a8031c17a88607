/*
 * Property that points to a base object named by a dotted Type path. Parsing only stores the raw
 * Type and Cardinality strings. ValidateSub splits the path and fills any missing database or
 * schema part from the owning object's own schema and database. It then checks that each level
 * exists and resolves the three Ref properties. The owner chain is object, Schema, Database,
 * Project, reached through successive Parent properties.
 */
using System;
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public class RefProperty : Property
  {
    #region Fields
    string type;
    string cardinality;
    string databaseName;
    string schemaName;
    string baseObjectName;

    Database refDatabase;
    Schema refSchema;
    BaseObject refBaseObject;

    #endregion Fields

    #region Constructor

    /// <summary>
    /// Initializes all required RefProperty fields.
    /// </summary>
    /// <param name="refPropertyElement">the actual element to parse</param>
    /// <param name="parent">The parent element in which optional standard properties may be defined</param>
    public RefProperty(XmlElement refPropertyElement, StandardObject parent)
      : base(refPropertyElement, "Reference", parent)
    {
      // Type is required and Cardinality optional; neither is interpreted until validation.
      type = new Attribute(refPropertyElement, "Type", false).Value;
      cardinality = new Attribute(refPropertyElement, "Cardinality", true).Value;
    }

    #endregion Constructor

    #region Validation & Preparation
    public override void ValidateSub(Project project)
    {
      // Parts are taken from the right: "db.sch.obj" gives database db, schema sch and object obj,
      // while a plain "obj" sets only the object name. Any parts before the last three are
      // ignored.
      string[] parts = type.Split(new string[] { "." }, StringSplitOptions.None);
      if (parts.Length >= 3)
        databaseName = parts[parts.Length - 3];
      if (parts.Length >= 2)
        schemaName = parts[parts.Length - 2];
      if (parts.Length >= 1)
        baseObjectName = parts[parts.Length - 1];
      // When the path is shorter than three parts, the missing names default to the database and
      // schema that contain the owning object.
      if (databaseName == null)
        databaseName = parent.Parent.Parent.Name;
      if (schemaName == null)
        schemaName = parent.Parent.Name;

      // Checking each level first turns a missing name into a descriptive ApplicationException
      // before the dictionary indexers below can fail.
      ValidateNameSpace();

      // The owning object's Parent is its Schema, whose Parent is the Database, whose Parent is
      // the Project.
      Project reqProject = parent.Parent.Parent.Parent;
      refDatabase = reqProject.Databases[databaseName];
      refSchema = refDatabase.Schemas[schemaName];
      refBaseObject = refSchema.BaseObjects[baseObjectName];
    }

    /// <summary>
    /// Checks database, then schema, then base object, each inside the one found before it, with
    /// exact-key lookups; the first missing level throws and names both the level and this
    /// property.
    /// </summary>
    private void ValidateNameSpace()
    {
      if (!parent.Parent.Parent.Parent.Databases.ContainsKey(databaseName))
      {
        throw new ApplicationException(
          String.Format("database '{0}' referenced in reference property '{1}' does not exist in project '{2}'"
            , databaseName, Name, parent.Parent.Parent.Parent.Name));
      }
      Database reqDatabase = parent.Parent.Parent.Parent.Databases[databaseName];

      if (!reqDatabase.Schemas.ContainsKey(schemaName))
      {
        throw new ApplicationException(
          String.Format("schema '{0}' referenced in reference property '{1}' does not exist in database '{2}'"
            , schemaName, Name, reqDatabase.Name));
      }
      Schema reqSchema = reqDatabase.Schemas[schemaName];

      if (!reqSchema.BaseObjects.ContainsKey(baseObjectName))
      {
        throw new ApplicationException(
          String.Format("baseObject '{0}' referenced in reference property '{1}' does not exist in schema '{2}'"
            , baseObjectName, Name, reqSchema.Name));
      }
    }

    #endregion Validation & Preparation

    #region Properties

    public string Type
    {
      get { return type; }
      set { type = value; }
    }

    public string Cardinality
    {
      get { return cardinality; }
      set { cardinality = value; }
    }

    public Database RefDatabase
    {
      get { return refDatabase; }
      set { refDatabase = value; }
    }

    public Schema RefSchema
    {
      get { return refSchema; }
      set { refSchema = value; }
    }

    public BaseObject RefBaseObject
    {
      get { return refBaseObject; }
      set { refBaseObject = value; }
    }
    #endregion Properties
  }
}
