/*
 * Describes a lookup type as a mapped class with two string properties, code and description. Init
 * creates both, keeps references in private fields and registers each with the class through
 * AddProperty.
 */
using Utils;
using rallaVex.CoreGen.Generation;
using rallaVex.CoreGen.Generation.XMLSchema; 
using rallaVex.HbmGen.HbmDescriptors;

namespace rallaVex.HbmGen.HbmDescriptors
{
    class HbmLookupClass : HbmClass
    {
        private HbmProperty codeProperty = null;
        private HbmProperty descriptionProperty = null;
        
        internal HbmLookupClass(LookupTypeObject lookupTypeObject, HbmSchema parent)
            : base(lookupTypeObject, parent)
        {
        }

        internal override void Init()
        {
            // Code receives the boolean flag set to true, while description, added next, gets
            // false.
            codeProperty = new HbmStringProperty("code", true, this);
            AddProperty( codeProperty );
            
            descriptionProperty = new HbmStringProperty("description", false, this );
            AddProperty( descriptionProperty );
        }
    }
}
