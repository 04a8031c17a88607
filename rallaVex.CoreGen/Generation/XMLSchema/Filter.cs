using System.Collections.Generic;
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  /// <summary>
  /// A filter condition of a loader. Property is a dot-separated path through associations, for
  /// example "customer.name", and filters can be nested.
  /// </summary>
  public class Filter : Element<ObjectLoader>
  {
    #region Constructor

    public Filter(XmlElement filterElement, string elementName, ObjectLoader parent)
      : base(filterElement, elementName, parent)
    {
      subFilters = new List<Filter>();
      baseObjectChain = new List<BaseObject>();

      reference = new Attribute(filterElement, "Property", false).Value;
      multipleValues = new Attribute(filterElement, "Multiple", true).Value.ParseBoolean(false);
      nullValue = new Attribute(filterElement, "NullValue", true).Value.ParseBoolean(false);

      foreach (XmlElement element in filterElement.SelectNodes("*"))
      {
        subFilters.Add(new Filter(element, "Filter", parent));
      }
    }

    #endregion Constructor

    #region Validation & Preparation

    public override void Validate(Project project)
    {
      // Split on "." with empty parts kept. "customer.name" gives ["customer", "name"].
      refPropertyNames = new List<string>(reference.Split(new char[] {'.'}));

      // Top-level filters start from the first loaded object. Sub-filters arrive with their chain
      // already seeded by the parent filter.
      if (baseObjectChain.Count == 0)
      {
        baseObjectChain.Add(Parent.LoadedObjects[0].RefBaseObject);
      }

      BaseObject baseObject = baseObjectChain[0];

      // If we have subFilters, we always need to find all the properties of the
      //  last filter, so that the sub-filters always have a BaseObject
      //  to work from.
      int searchTill = refPropertyNames.Count;
      // Without sub-filters, the last part is a column name rather than an association. For
      // example, "customer.name" only follows "customer".
      if (subFilters.Count == 0)
      {
        // If there are no subfilters, we can skip the last property name
        // because the generator will always used the last property name to write out qualified parameters.
        searchTill -= 1;
      }

      // Search all parts except the last part of the filter for a chain of associations
      for (int i = 0; i < searchTill; i++)
      {
        bool found = false;
        foreach (Association a in Parent.Parent.Associations.Values)
        {
          // The first association that matches wins, searching either end by its property name.
          if (a.LeftPart.RefBaseObject == baseObject && a.LeftPart.Property == refPropertyNames[i])
          {
            baseObject = a.RightPart.RefBaseObject;
            baseObjectChain.Add(baseObject);
            found = true;
            break;
          }
          else if (a.RightPart.RefBaseObject == baseObject && a.RightPart.Property == refPropertyNames[i])
          {
            baseObject = a.LeftPart.RefBaseObject;
            baseObjectChain.Add(baseObject);
            found = true;
            break;
          }
        }

        if (!found)
        {
          // Only make an error if there are sub filters and the property parameter is not the last
          // or if we need to go till the last part of the property attribute
          if (subFilters.Count > 0 || i < refPropertyNames.Count - 1)
          {
            throw new System.ApplicationException(
              string.Format("invalid part '{0}' in filter '{1}' of loader '{2}'",
                refPropertyNames[i], reference, Parent.Name));
          }
        }
      }

      foreach (Filter subFilter in subFilters)
      {
        // Copy my base object chain and pass it to my subcategories.
        subFilter.BaseObjectChain.Add(baseObject);
        subFilter.Validate(project);
      }

      // After all the necessary objects have been found and the filter is definitely valid,
      // we can determine the name of the property.
      if (subFilters.Count == 0)
      {
        // We'll only set if if the filter has no sub-filters and if it is a valid filter.
        refPropertyName = refPropertyNames[refPropertyNames.Count - 1];
      }
    }

    #endregion Validation & Preparation

    #region Properties

    private List<BaseObject> baseObjectChain;
    private string refPropertyName;
    private string reference;
    private List<string> refPropertyNames;
    private List<Filter> subFilters;
    private bool multipleValues;
    private bool nullValue;

    public List<BaseObject> BaseObjectChain
    {
      get { return baseObjectChain; }
      set { baseObjectChain = value; }
    }

    public BaseObject RefPropertyBaseObject
    {
      get { return baseObjectChain[baseObjectChain.Count - 1]; }
    }

    public string RefPropertyName
    {
      get { return refPropertyName; }
    }

    public string Reference
    {
      get { return reference; }
      set { reference = value; }
    }

    public List<string> RefPropertyNames
    {
      get { return refPropertyNames; }
    }

    public List<Filter> SubFilters
    {
      get { return subFilters; }
      set { subFilters = value; }
    }

    public bool MultipleValues
    {
      get { return multipleValues; }
    }

    public bool NullValue
    {
      get { return nullValue; }
    }
    #endregion Properties
  }
}
