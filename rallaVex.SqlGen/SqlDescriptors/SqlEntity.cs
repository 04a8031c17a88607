/*
 * Common base for every generated SQL object. It holds a name and a typed parent, and by default
 * its create and drop output is empty. Entities with nothing to emit therefore need no override.
 * ParentType only fixes the kind of model element the entity can be named from.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public abstract class SqlEntity<ParentType, SqlParentType> : ISqlGenerator
    {
        internal string Name { get; set; }
        internal SqlParentType Parent { get; set; }

        internal SqlEntity()
        { }

        internal SqlEntity(NamedElement<ParentType> element, SqlParentType parent)
        {
            Init(element, parent);
        }

        internal SqlEntity(string name, SqlParentType parent)
        {
            Init(name, parent);
        }

        internal void Init(NamedElement<ParentType> element, SqlParentType parent)
        {
            // Names taken from model elements go through MakeUCFirst. Names passed in as strings
            // are stored exactly as given.
            Name = Utils.Text.Parsing.MakeUCFirst(element.Name);
            Parent = parent;
        }

        internal void Init(string name, SqlParentType parent)
        {
            Name = name;
            Parent = parent;
        }

        /// <summary>
        /// An empty string means nothing to emit for this entity.
        /// </summary>
        public virtual string GenerateDrop(Dialect dialect)
        {
            return ""; 
        }

        public virtual string GenerateCreate(Dialect dialect) 
        {
            return "";
        }
    }
}
