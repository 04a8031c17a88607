/*
 * Descriptors write generated text into a builder; several callers pass null.
 */
using System.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    interface ICsGenerator
    {
        void Generate(StringBuilder builder);
    }
}
