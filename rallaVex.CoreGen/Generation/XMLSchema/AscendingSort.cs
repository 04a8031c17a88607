/*
 * Sort whose element must be named Ascending; the base class also stores that same name as its
 * SortDirection.
 */
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public class AscendingSort : Sort
  {
    #region Constructor

    public AscendingSort(XmlElement sortElement, ObjectLoader parent)
      : base(sortElement, "Ascending", parent)
    {
    }

    #endregion Constructor

  }
}
