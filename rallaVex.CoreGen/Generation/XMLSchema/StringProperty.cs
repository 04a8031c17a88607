/*
 * String property whose optional Length attribute is kept as text and falls back to "100" when
 * missing or empty; the value is never checked to be numeric, and ValidateSub adds no checks of
 * its own.
 */
using System.Xml;
using Utils.Text;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
  public class StringProperty : Property
  {
    #region Constructor

    public StringProperty(XmlElement stringPropertyElement, BaseObject parent)
      : base(stringPropertyElement, "String", parent)
    {
      Length = new Attribute(stringPropertyElement, "Length", true).Value;
      if (string.IsNullOrEmpty(Length))
      {
        Length = "100";
      }
    }

    #endregion Constructor

    #region Validation & Preparation

    public override void ValidateSub(Project project)
    {
    }

    #endregion Validation & Preparation

    #region Properties

    public string Length { get; private set; }

    #endregion Properties

  }
}
