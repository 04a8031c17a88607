/*
 * Describes a string property. It is either taken from a schema StringProperty, always virtual,
 * with its required flag, default and generated type from the schema, or built from explicit
 * values.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.Text;using rallaVex.CsGen.CS.Templates;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsStringProperty : CsProperty
    {
        internal CsStringProperty(StringProperty property, CsVisibility visibility, bool _static, CsClass parent)
            : base(property.Name, visibility, _static, CsPolymorph._virtual, new CsType(CsBasicType.String, property.Required), 
                   parent, property.Default, property.GeneratedType)
        {
        }

        /// <summary>
        /// Unlike the CsDateTimeProperty constructor, required comes second here, before
        /// visibility. Default and generated type are optional, defaulting to null and Never.
        /// </summary>
        internal CsStringProperty(string name, bool required, CsVisibility visibility, bool _static, CsPolymorph polymorph,
                            CsClass parent, string defaultValue = null, GeneratedType generatedType = GeneratedType.Never)
            : base(name, visibility, _static, polymorph, new CsType(CsBasicType.String, required), parent, defaultValue, generatedType)
        {
        }
    }
}
