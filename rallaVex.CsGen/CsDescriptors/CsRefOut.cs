/*
 * C# keyword names with a leading underscore, plus a bare _.
 */
namespace rallaVex.CsGen.CsDescriptors
{
    enum CsRefOut
    {
        _,
        _ref,
        _out
    }
}
