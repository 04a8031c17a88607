/*
 * Base for every descriptor, holding its name and its parent descriptor; ParentType only types the
 * schema element that a name can be read from.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.CsGen.CsDescriptors
{
    public class CsEntity<ParentType, CsParentType>
    {
        /// <summary>
        /// Holds the name as given; CsProperty emits this raw form as the private member name.
        /// </summary>
        protected string name;

        internal virtual string Name { 
            get { 
                // Upper-cases the first letter on every read, so a name stored as iD reads as ID.
                return Parsing.MakeUCFirst(
                    name
                ); 
            }
            set 
            {
                name = value;
            }
        }
        private CsParentType parent;
        internal CsParentType Parent { get { return parent; } set {  parent = value; } }

        internal CsEntity(NamedElement<ParentType> element, CsParentType parent)
        {
            Init(element, parent);
        }

        /// <summary>
        /// Leaves name and parent unset until one of the Init overloads is called.
        /// </summary>
        internal CsEntity()
        {
        }

        internal CsEntity(string name, CsParentType parent)
        {
            Init(name, parent);
        }

        internal void Init(NamedElement<ParentType> element, CsParentType parent)
        {
            Name = element.Name;
            this.parent = parent;
        }

        internal void Init(string name, CsParentType parent)
        {
            Name = name;
            this.parent = parent;
        }
    }
}
