/*
 * Describes a DateTime property. It is either taken from a schema DateTimeProperty, always
 * virtual, with its required flag, default and generated type from the schema, or built from
 * explicit values.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;using Utils.Text;using rallaVex.CsGen.CS.Templates;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsDateTimeProperty : CsProperty 
    {
        internal CsDateTimeProperty(DateTimeProperty property, CsVisibility visibility, bool _static, CsClass parent)
            : base(property.Name, visibility, _static, CsPolymorph._virtual, new CsType(CsBasicType.DateTime, property.Required),
                   parent, property.Default, property.GeneratedType)
        {
        }

        /// <summary>
        /// Here the caller chooses polymorph and the required flag, for properties that no schema
        /// element backs.
        /// </summary>
        internal CsDateTimeProperty(string name, CsVisibility visibility, bool _static, CsPolymorph polymorph, bool required,
                            CsClass parent, string defaultValue, GeneratedType generatedType)
            : base(name, visibility, _static, polymorph, new CsType(CsBasicType.DateTime, required), parent, defaultValue, generatedType)
        {
        }
    }
}
