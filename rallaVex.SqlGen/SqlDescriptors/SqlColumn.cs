/*
 * Base for a table column that renders itself for a given dialect, either as a column definition
 * inside CREATE TABLE or as an add-column ALTER statement. Subclasses supply SqlType. This class
 * fills the template slots: name, identity clause, type text, NULL or NOT NULL, and the inline
 * default. Building a column from a Property also registers constraints on the parent table. A
 * unique property adds a single-column unique constraint, and a property with a default adds a
 * default constraint. Identity is attached afterwards through Init.
 */
using System;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

namespace rallaVex.SqlGen.SqlDescriptors
{
    public abstract class SqlColumn : SqlEntity<BaseObject, SqlTable>
    {
        internal SqlIdentity Identity { get; set; } 

        internal bool Required { get; set; }

        internal bool Unique { get; set; }

        internal SqlDefaultConstraint Default { get; set; }

        public abstract SqlType SqlType { get; }

        /// <summary>
        /// Maps the flag to the template text: Required false gives "NULL", true gives "NOT NULL".
        /// </summary>
        internal string Nullable
        {
            get
            {
                if (!Required)
                    return "NULL";
                return "NOT NULL";
            }
        }

        /// <summary>
        /// Name and Parent are already set by the base constructor, so the constraints below can
        /// name themselves and attach to the table.
        /// </summary>
        internal SqlColumn(Property property, SqlTable parent) : base(property, parent)
        {
            Required = property.Required;

            if (property.Unique)
            {
                // A one-column constraint on this column in ascending order, added to the table's
                // indexes.
                SqlUniqueConstraint constraint = new SqlUniqueConstraint(Parent);
                constraint.AddIndexColumn(new SqlIndexColumn(this, SqlOrdering.ASC, constraint));
                Parent.AddIndex(constraint);
            }

            if (property.Default != null)
            {
                // The constraint's name is built from Parent.Name and this column's Name, both
                // available at this point.
                Default = new SqlDefaultConstraint(property.Default, this, Parent);
                Parent.AddDefaultConstraint(Default);
            }
        }

        /// <summary>
        /// This path creates no unique or default constraint, so Default stays null unless it is
        /// set later.
        /// </summary>
        internal SqlColumn(string name, bool required, SqlTable parent) : base(name, parent)
        {
            Required = required;
        }

        internal void Init(SqlIdentity identity)
        {
            Identity = identity;
        }

        /// <summary>
        /// Gives "" when no identity is set, which leaves the slot blank. For TSQL with Seed 1 and
        /// Increment 1 it gives "IDENTITY(1,1)". For MySQL it gives "AUTO_INCREMENT" and ignores
        /// seed and increment. An unknown dialect throws only when an identity exists.
        /// </summary>
        internal string GetIdentity(Dialect dialect)
        {
            if (Identity != null)
            {
                switch (dialect)
                {
                    case Dialect.TSQL:
                        return string.Format("IDENTITY({0},{1})", Identity.Seed, Identity.Increment);
                    case Dialect.MYSQL:
                        return "AUTO_INCREMENT";
                    default:
                        throw new Exception("unknown dialect : " + dialect);
                }
            }
            return "";
        }

        public override string GenerateCreate(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetCreateTableColumn(dialect);

            template["name"] = Name;
            template["identity"] = GetIdentity(dialect);
            template["type"] = SqlType.GetSqlTypeString(dialect);
            template["null"] = Nullable;
            template["default"] = GetDefault(dialect);

            return template.GetFilledInTemplate();
        }

        /// <summary>
        /// A null Default gives "", so the slot stays empty.
        /// </summary>
        private string GetDefault(Dialect dialect)
        {
            if (Default == null)
                return ""; 
            return Default.GenerateInline(dialect);
        }

        public virtual string GenerateAddAlter(Dialect dialect)
        {
            TextTemplate template = TemplateFactory.GetAddAlterColumn(dialect);

            // The table's own parent supplies the schema name.
            template["schemaName"] = Parent.Parent.Name;
            template["tableName"] = Parent.Name;
            template["columnName"] = Name;
            template["identity"] = GetIdentity(dialect);
            template["type"] = SqlType.GetSqlTypeString(dialect);
            template["null"] = Nullable;
            template["default"] = GetDefault(dialect);


            return template.GetFilledInTemplate();
        }        
    }
}
