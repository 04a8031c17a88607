/*
 * Two choices: None, or the IList collection type.
 */
using System.Collections.Generic;

namespace rallaVex.CsGen.CsDescriptors
{
    public enum CsCollectionType
    {
        None,
        IList
    }
}
