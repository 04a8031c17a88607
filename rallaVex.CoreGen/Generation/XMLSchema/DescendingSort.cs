/*
 * A loader sort entry built from a Descending element.
 */
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class DescendingSort : Sort
    {
        public DescendingSort(XmlElement sortElement, ObjectLoader parent)
            : base(sortElement, "Descending", parent)
        {
        }
    }
}
