/*
 * Abstract IGenerator that holds a plain settable name and leaves Generate, which returns a
 * string, to each subclass; the name stays null until someone assigns it.
 */
namespace rallaVex.CoreGen.Generation
{
  public abstract class NamedObjectGenerator : IGenerator
  {
    #region Abstract Functions

    public abstract string Generate();

    #endregion Abstract Functions


    #region Constructor

    protected NamedObjectGenerator()
    {
    }

    #endregion Constructor

    #region Properties

    private string name;

    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    #endregion Properties
  }
}
