/*
 * Describes an integer property of a generated C# class, built from a schema IntegerProperty or
 * from explicit values; CsType.GetCsType turns the integer type and the Required flag into the
 * property's C# type.
 */
using System;
using Utils.Text;
using rallaVex.CsGen.CS.Templates;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsIntegerProperty: CsProperty
    {
        /// <summary>
        /// Properties built from the schema are always virtual and take their name, default and
        /// generated type unchanged.
        /// </summary>
        internal CsIntegerProperty(IntegerProperty property, CsVisibility visibility, bool _static, CsClass parent)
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

        internal CsIntegerProperty(string name, CsVisibility visibility, bool _static, CsPolymorph polymorph, bool required, 
            IntegerType integerType, CsClass parent, string defaultValue, GeneratedType generatedType)
            : base(name, visibility, _static, polymorph, CsType.GetCsType(integerType, required), parent, defaultValue, generatedType)
        {
        }
    }
}
