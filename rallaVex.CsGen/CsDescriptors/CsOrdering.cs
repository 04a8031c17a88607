/*
 * Two sort directions, asc and desc, kept as lowercase names.
 */
namespace rallaVex.CsGen.CsDescriptors
{
    enum CsOrdering
    {
        asc,
        desc
    }
}
