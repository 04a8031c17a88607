/*
 * Common base that gives each mapping descriptor a name and a typed parent.
 */
using Utils.Text;
using rallaVex.CoreGen.Generation.XMLSchema;

namespace rallaVex.HbmGen.HbmDescriptors
{
	internal class HbmEntity<ParentType, HbmParentType>
	{
		protected string name;
		private HbmParentType parent;

		/// <summary>
		/// The stored name goes through MakeUCFirst on every read, so the string Init overload can
		/// store it raw.
		/// </summary>
		internal string Name
		{
			get { return Parsing.MakeUCFirst(name); }
			set { name = value; }
		}
		
		internal HbmParentType Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		internal HbmEntity(NamedElement<ParentType> element, HbmParentType parent)
		{
			Init(element, parent);
		}
		
		internal HbmEntity(string name, HbmParentType parent)
		{
			Init(name, parent);
		}

		/// <summary>
		/// Leaves name and parent unset until one of the Init overloads is called.
		/// </summary>
		internal HbmEntity()
		{
		}
		
		internal void Init(NamedElement<ParentType> element, HbmParentType parent)
		{
			this.Name = Parsing.MakeUCFirst(element.Name);
			this.Parent = parent;
		}
		
		internal void Init(string name, HbmParentType parent)
		{
			this.Name = name;
			this.Parent = parent;
		}
	}
}
