using System;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmStandardClass : HbmClass
	{
		
		internal HbmStandardClass(StandardObject standardObject, HbmSchema parent, HbmClass baseClass) : base(standardObject, parent, baseClass)
		{
			
		}

		internal HbmStandardClass(String name, HbmSchema parent, HbmClass baseClass) : base(name, parent, baseClass)
		{
				
		}

		internal HbmStandardClass(String name, HbmSchema parent) : this(name, parent, null){} 
		
		
		
		internal override void Init()
		{
			// agrega las propiedades que se encuentren en la clase generada
			// y que pertenezcan a la clase base generada
			if(BaseObject != null)
			{
				// The cast throws if the base object is not a StandardObject.
				foreach(Property prop in ((StandardObject)BaseObject).Properties.Values)
				{	
					AddProperty(HbmEntityFactory.GetHbmProperty(prop, this));
				}
			}
		}
	}
}
