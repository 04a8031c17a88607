/*
 * Turns a many-to-many association into two mirrored bag collections, one added to each class, so
 * that either side can reach the other. Both collections receive the association's Name, and their
 * two ID column names are swapped between the sides.
 */
using System;
using rallaVex.CsGen.CsDescriptors;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmManyManyAssociation : HbmAssociation
	{
		
		internal HbmManyManyAssociation(ManyManyAssociation association, HbmSchema parent) : base(association, parent)
		{
		}

		internal HbmManyManyAssociation(String name, HbmClass leftClass, bool leftRequired, String leftPropertyName, HbmCascade leftCascadeType, 
			HbmClass rightClass, bool rightRequired, string rightPropertyName, HbmCascade rightCascadeType, HbmSchema parent):
			base(name, leftClass, leftRequired, leftPropertyName, leftCascadeType, rightClass, rightRequired, rightPropertyName, rightCascadeType, parent)
		{

		}

		internal override void Init()
		{
			// The element type is the right class, and column names come from appending "ID" to
			// property names: with left "Tags" and right "Posts", this side gets "TagsID" here and
			// "PostsID" as its other column.
			HbmCollectionManyMany itemsLeft = new HbmCollectionManyMany(new CsType(RightHbmClass.Name), LeftPropertyName + "ID");
			
			HbmCollection collLeft = new HbmCollection(LeftPropertyName, LeftPropertyName, true, LeftCascade, false,
				HbmCollectionType.bag, 
				itemsLeft, RightPropertyName + "ID", Name, LeftHbmClass);
			LeftHbmClass.AddCollection(collLeft);

			// The mirror of the left side: with the same example, "PostsID" goes here and "TagsID"
			// goes below, so both sides use the same pair of names.
			HbmCollectionManyMany itemsRight = new HbmCollectionManyMany(new CsType(LeftHbmClass.Name), RightPropertyName + "ID");
			
			HbmCollection collRight = new HbmCollection(RightPropertyName, RightPropertyName, true, RightCascade, false, 
				HbmCollectionType.bag, 
				itemsRight, LeftPropertyName + "ID", Name, RightHbmClass);
			RightHbmClass.AddCollection(collRight);
		}
	}
}
