/*
 * Holds the two ends of an association between mapped classes. Each end has a class, a required
 * flag, a property name and a cascade, filled either from a schema Association or from explicit
 * values. Both constructors set all eight end values and then call the abstract Init, so a derived
 * association can build its mapping parts from them. The property names are stored as given and
 * passed through MakeUCFirst only when read.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using rallaVex.SqlGen;
using Utils.Text;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal abstract class HbmAssociation : HbmEntity<Schema, HbmSchema>
	{
		private string leftPropertyName;
		private string rightPropertyName;
		
		/// <summary>
		/// Called last by both constructors, after every Left and Right value is set, so it runs
		/// before any derived constructor body.
		/// </summary>
		internal abstract void Init();

		internal HbmClass LeftHbmClass { get; set; }
		internal HbmClass RightHbmClass { get; set; }
		internal bool LeftRequired { get; set; }
		internal bool RightRequired { get; set; }
		internal HbmCascade LeftCascade { get; set; }
		internal HbmCascade RightCascade { get; set; }
		
		internal string LeftPropertyName
		{
			get { return leftPropertyName.MakeUCFirst(); }
			set { leftPropertyName = value; }
		}
		
		internal string RightPropertyName
		{
			get { return rightPropertyName.MakeUCFirst(); }
			set { rightPropertyName = value; }
		}

		internal HbmAssociation(Association association, HbmSchema parent) : base(association, parent)
		{
			LeftHbmClass = GetHbmClassFromPart(association.LeftPart);
			LeftRequired = association.LeftPart.Required;
			leftPropertyName = association.LeftPart.Property;
			LeftCascade = association.LeftPart.CascadeType.GetHbmCascade();
			
			RightHbmClass = GetHbmClassFromPart(association.RightPart);
			RightRequired = association.RightPart.Required;
			rightPropertyName = association.RightPart.Property;
			RightCascade = association.RightPart.CascadeType.GetHbmCascade();
			
			Init();
		}
		
		internal HbmAssociation(string name, HbmClass leftClass, bool leftRequired, string leftPropertyName, HbmCascade leftCascadeType, HbmClass rightClass, bool rightRequired, string rightPropertyName, HbmCascade rightCascadeType, HbmSchema parent) : base (name, parent)
		{
			LeftHbmClass = leftClass;
			LeftRequired = leftRequired;
			this.leftPropertyName = leftPropertyName;
			LeftCascade = leftCascadeType;
			
			RightHbmClass = rightClass;
			RightRequired = rightRequired;
			this.rightPropertyName = rightPropertyName;
			RightCascade = rightCascadeType;
			
			Init();
		}

		/// <summary>
		/// Looks up an end's referenced object by its name, through MakeUCFirst, in the parent
		/// schema's Classes. Every referenced class must therefore be in that collection before the
		/// association is built.
		/// </summary>
		private HbmClass GetHbmClassFromPart(AssociationPart part)
		{
			return Parent.Classes[part.RefBaseObject.Name.MakeUCFirst()];
		}
	}
}
