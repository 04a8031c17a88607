/*
 * Parses a loader element into filters, loaded objects and sorts, plus paging bounds. Child
 * elements other than Filters, LoadedObject and Sorts are ignored. Validate runs the loaded
 * objects first, then the filters, then the sorts. Filter.Validate starts its chain from
 * LoadedObjects[0].RefBaseObject, so a loader that has filters needs at least one LoadedObject.
 */
using System.Collections.Generic;
using System.Xml;
using Utils;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public class ObjectLoader : NamedElement<Schema>
  {
    #region Constructor

    public ObjectLoader(XmlElement loaderElement, string elementName, Schema parent)
      : base(loaderElement, elementName, parent)
    {
      Filters = new List<Filter>();
      Sorts = new List<Sort>();
      LoadedObjects = new List<LoadedObject>();

      foreach (XmlElement element in loaderElement.SelectNodes("*"))
      {
        switch (element.Name)
        {
          case "Filters":
            LoadFilters(element);
            break;
          case "LoadedObject":
            LoadLoadedObject(element);
            break;
          case "Sorts":
            LoadSorts(element);
            break;
        }
      }

      // First: a missing or empty value gives 0, the word PARAM is stored as -2, and anything else
      // goes through int.Parse, which throws on non-numeric text; for example, First="20" gives
      // 20.
      string intParse = new Attribute(loaderElement, "First", true).Value;
      if (string.IsNullOrEmpty(intParse))
      {
        FirstResult = 0;
      }
      else if (intParse == "PARAM")
      {
        FirstResult = -2;
      }
      else
      {
        FirstResult = int.Parse(intParse);
      }

      // Max uses the same scheme, except that a missing or empty value gives -1, so an absent Max
      // is distinguishable from an absent First.
      intParse = new Attribute(loaderElement, "Max", true).Value;
      if (string.IsNullOrEmpty(intParse))
      {
        MaxResults = -1;
      }
      else if (intParse == "PARAM")
      {
        MaxResults = -2;
      }
      else
      {
        MaxResults = int.Parse(intParse);
      }

      // Indexed is optional, with false passed as the fallback.
      Indexed = new Attribute(loaderElement, "Indexed", true).Value.ParseBoolean(false);
    }

    private void LoadFilters(XmlElement filterElements)
    {
      foreach (XmlElement element in filterElements.SelectNodes("*"))
      {
        Filters.Add(new Filter(element, "Filter", this));
      }
    }

    private void LoadLoadedObject(XmlElement loadedObjectElement)
    {
      LoadedObjects.Add(new LoadedObject(loadedObjectElement, "LoadedObject", this));
    }

    private void LoadSorts(XmlElement sortElements)
    {
      foreach (XmlElement element in sortElements.SelectNodes("*"))
      {
        // Which Sort subclass is built is decided by ElementFactory.GetSort, not here.
        Sorts.Add(ElementFactory.GetSort(element, this));
      }
    }

    #endregion Constructor

    #region Validation & Preparation
    public override void Validate(Project project)
    {
      foreach (LoadedObject o in LoadedObjects)
      {
        o.Validate(project);
      }

      foreach (Filter filter in Filters)
      {
        filter.Validate(project);
      }

      foreach (Sort sort in Sorts)
      {
        sort.Validate(project);
      }
    }
    #endregion Validation & Preparation

    #region Properties

    public List<Filter> Filters { get; private set; }
    public List<LoadedObject> LoadedObjects { get; private set; }
    public List<Sort> Sorts { get; private set; }
    public int MaxResults { get; set; }
    public int FirstResult { get; set; }
    public bool Indexed { get; set; }

    #endregion Properties
  }
}
