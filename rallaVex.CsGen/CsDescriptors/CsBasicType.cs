/*
 * Eleven type choices, each named after the System type of the same name.
 */
using System;

namespace rallaVex.CsGen.CsDescriptors
{
    public enum CsBasicType
    {
        Byte,
        Int16,
        Int32,
        Int64,
        Boolean,
        DateTime,
        Single,
        Double,
        Guid,
        Decimal,
        String
    }
}
