/*
 * Describes a Boolean property of a generated C# class, built either from a schema BooleanProperty
 * or from explicit values; the type is always Boolean, and only the Required flag varies.
 */
using System;
using Utils.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsBooleanProperty: CsProperty
    {
        /// <summary>
        /// Properties built from the schema are always virtual and take their name, default and
        /// generated type unchanged.
        /// </summary>
        internal CsBooleanProperty(BooleanProperty property, CsVisibility visibility, bool _static, CsClass parent)
            : base(property.Name, 
                visibility,
                _static,
                CsPolymorph._virtual,
                new CsType(CsBasicType.Boolean,property.Required),
                parent, 
                property.Default,
                property.GeneratedType)
        {
        }

        internal CsBooleanProperty(string name, CsVisibility visibility, bool _static, CsPolymorph polymorph, bool required,
            CsClass parent, string defaultValue, GeneratedType generatedType)
            : base(name, visibility, _static, polymorph, new CsType(CsBasicType.Boolean, required), parent, defaultValue, generatedType)
        {
        }
    }
}
