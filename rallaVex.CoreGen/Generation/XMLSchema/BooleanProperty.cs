/*
 * A Boolean-kind property read from XML. It adds no attributes and no checks of its own.
 */
using System;
using System.Xml;

namespace rallaVex.CoreGen.Generation.XMLSchema
{
    public class BooleanProperty : Property
    {
        public BooleanProperty(XmlElement booleanPropertyElement, BaseObject parent)
            : base(booleanPropertyElement, "Boolean", parent)
        {
        }

        public override void ValidateSub(Project project)
        {
        }
    }
}
