/*
 * Maps a many-to-one association: the left class gets a single reference to the right class, and
 * the right class gets a bag of left objects.
 */
using System;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmManyOneAssociation : HbmAssociation
	{
		internal HbmManyOneAssociation(ManyOneAssociation association, HbmSchema parent):base(association, parent)
		{
		}

		internal HbmManyOneAssociation(String name, HbmClass leftClass, bool leftRequired, String leftPropertyName, HbmCascade leftCascadeType, 
			HbmClass rightClass, bool rightRequired, string rightPropertyName, HbmCascade rightCascadeType, HbmSchema parent):
			base(name, leftClass, leftRequired, leftPropertyName, leftCascadeType, rightClass, rightRequired, rightPropertyName, rightCascadeType, parent)
		{

		}

		internal override void Init()
		{
			// The column name is the left property name plus "ID", so "Owner" gives "OwnerID".
			HbmManyOneProperty manyOne = new HbmManyOneProperty(LeftPropertyName, RightHbmClass.Name, LeftPropertyName + "ID", false,LeftCascade, LeftHbmClass);
			LeftHbmClass.AddProperty(manyOne);
			
			HbmCollectionOneMany items = new HbmCollectionOneMany(new CsType(LeftHbmClass.Name));
			
			// The key repeats the "OwnerID" column from the reference above. Unlike the
			// many-to-many case, this passes true as the fifth argument and an empty string where
			// that case passes Name.
			HbmCollection coll = new HbmCollection(RightPropertyName, RightPropertyName, true, RightCascade, true, 
				HbmCollectionType.bag,
				items, LeftPropertyName + "ID", "", RightHbmClass);
			RightHbmClass.AddCollection(coll);
		}
	}
}
