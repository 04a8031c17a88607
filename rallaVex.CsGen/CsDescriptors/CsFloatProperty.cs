/*
 * Describes a floating-point property of a generated C# class, built from a schema FloatProperty
 * or from explicit values; CsType.GetCsType turns the float type and the Required flag into the
 * property's C# type.
 */
using System;
using Utils.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsFloatProperty : CsProperty
    {
        /// <summary>
        /// Properties built from the schema are always virtual and take their name, default and
        /// generated type unchanged.
        /// </summary>
        internal CsFloatProperty(FloatProperty property, CsVisibility visibility, bool _static, CsClass parent)
            : base(property.Name, 
                visibility,
                _static,
                CsPolymorph._virtual,
                CsType.GetCsType(property.Type, property.Required),
                parent, 
                property.Default,
                property.GeneratedType)
        {
        }

        internal CsFloatProperty(string name, CsVisibility visibility, bool _static, CsPolymorph polymorph, bool required, 
            FloatType floatType, CsClass parent, string defaultValue, GeneratedType generatedType)
            : base(name, visibility, _static, polymorph, CsType.GetCsType(floatType, required), parent, defaultValue, generatedType)
        {
        }
    }
}
