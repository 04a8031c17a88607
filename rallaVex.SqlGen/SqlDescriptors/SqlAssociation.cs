/*
 * Models a link between two tables of one schema. Each side holds a table, a required flag and a
 * property name. One constructor resolves both tables from an Association through the parent
 * schema's Tables lookup. The other constructor takes every value directly. Both assign all six
 * fields before calling the abstract Init, so a subclass can read them there.
 */
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;
using System.CodeDom;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public abstract class SqlAssociation : SqlEntity<Schema, SqlSchema>
    {
        /// <summary>
        /// Runs as the last step of both constructors, after every side field is set. It runs
        /// before any subclass constructor body, so it must not depend on state that a subclass
        /// sets in its own constructor.
        /// </summary>
        internal abstract void Init();

        private SqlTable leftTable;
        internal SqlTable LeftTable
        {
            get
            {
                return leftTable;
            }
            set
            {
                leftTable = value;
            }
        }

        private SqlTable rightTable;
        internal SqlTable RightTable
        {
            get
            {
                return rightTable;
            }
            set
            {
                rightTable = value;
            }
        }

        private bool leftRequired;
        internal bool LeftRequired
        {
            get
            {
                return leftRequired;
            }
            set
            {
                leftRequired = value;
            }
        }

        private bool rightRequired;
        internal bool RightRequired
        {
            get
            {
                return rightRequired;
            }
            set
            {
                rightRequired = value;
            }
        }

        private string leftPropertyName;
        internal string LeftPropertyName
        {
            get
            {
                // The setter keeps the raw text, and each read passes it through MakeUCFirst. The
                // right side below works the same way.
                return leftPropertyName.MakeUCFirst() ;
            }
            set
            {
                leftPropertyName = value;
            }
        }

        private string rightPropertyName;
        internal string RightPropertyName
        {
            get
            {
                return rightPropertyName.MakeUCFirst();
            }
            set
            {
                rightPropertyName = value;
            }
        }

        internal SqlAssociation(Association association, SqlSchema parent) : base(association, parent)
        {
            // Parent is already assigned here because the base constructor runs first, and
            // GetTableFromPart needs it.
            leftTable = GetTableFromPart(association.LeftPart);
            leftRequired = association.LeftPart.Required;
            leftPropertyName = association.LeftPart.Property;
            rightTable = GetTableFromPart(association.RightPart);
            rightRequired = association.RightPart.Required;
            rightPropertyName = association.RightPart.Property;
            Init();
        }

        internal SqlAssociation(string name, SqlTable leftTable, bool leftRequired, string leftPropertyName, SqlTable rightTable, bool rightRequired, string rightPropertyName, SqlSchema parent)
            : base(name, parent)
        {
            this.leftTable = leftTable;
            this.leftRequired = leftRequired;
            this.leftPropertyName = leftPropertyName;
            this.rightTable = rightTable;
            this.rightRequired = rightRequired;
            this.rightPropertyName = rightPropertyName;
            Init();
        }

        private SqlTable GetTableFromPart(AssociationPart part)
        {
            // The lookup key is the referenced object's name passed through MakeUCFirst, the same
            // step SqlEntity.Init applies when it names entities built from model elements. This
            // lets the key line up with table names.
            return Parent.Tables[part.RefBaseObject.Name.MakeUCFirst()];
        }
    }
}
