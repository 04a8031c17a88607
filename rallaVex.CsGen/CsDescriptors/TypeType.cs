/*
 * Three kinds of type: Basic, RefClass and Custom.
 */
namespace rallaVex.CsGen.CsDescriptors
{
    public enum TypeType
    {
        Basic,
        RefClass,
        Custom
    }
}
