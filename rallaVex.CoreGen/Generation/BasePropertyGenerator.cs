/*
 * Abstract base for property generators; it adds nothing beyond the name and the Generate contract
 * of NamedObjectGenerator.
 */
namespace rallaVex.CoreGen.Generation
{
  public abstract class BasePropertyGenerator: NamedObjectGenerator
  {

    #region Constructor

    protected BasePropertyGenerator()
    {
    }

    #endregion Constructor

  }
}
