/*
 * C# access keyword names, each with a leading underscore.
 */
namespace rallaVex.CsGen.CsDescriptors
{
    enum CsVisibility
    {
        _public,
        _private,
        _internal,
        _protected
    }
}
