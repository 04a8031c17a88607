/*
 * C# keyword names with a leading underscore, plus a bare _.
 */
namespace rallaVex.CsGen.CsDescriptors
{
    enum CsPolymorph
    {
        _,
        _virtual,
        _abstract,
        _override,
        _new
    }
}
