/*
 * Models one table of a schema and renders its full create script. Construction adds an ID column
 * and a primary key, and links a derived table's ID to its base table's key. It then lets the
 * subclass add its columns through Init and finally adds audit triggers. Columns, indexes,
 * triggers, inserts, default constraints and column mutations are each kept in a dictionary keyed
 * by name. GenerateCreate renders each collection into its own placeholder of the dialect's table
 * template.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;

#endregion

namespace rallaVex.SqlGen.SqlDescriptors
{
    public abstract class SqlTable : SqlEntity<Schema, SqlSchema>
    {
        internal Dictionary<String, SqlColumn> Columns
        {
            get;
            set;
        }

        internal Dictionary<String, SqlIndex> Indexes
        {
            get;
            set;
        }

        internal Dictionary<String, SqlTrigger> Triggers
        {
            get;
            set;
        }

        internal Dictionary<String, SqlInsert> Inserts
        {
            get;
            set;
        }

        internal Dictionary<String, SqlDefaultConstraint> DefaultConstraints
        {
            get;
            set;
        }

        internal Dictionary<String, SqlColumnMutation> ColumnMutations
        {
            get;
            set;
        }

        internal SqlPrimaryKey PrimaryKey
        {
            get;
            set;
        }

        internal BaseObject BaseObject
        {
            get;
            set;
        }

        internal SqlTable BaseTable
        {
            get;
            set;
        }

        /// <summary>
        /// Only InitAudit reads this. The name-based constructor never sets it, so there it keeps
        /// the enum's default value.
        /// </summary>
        private AuditType AuditType
        {
            get;
            set;
        }

        internal SqlTable(BaseObject baseObject, SqlSchema parent, SqlTable baseTable)
            : base(baseObject, parent)
        {
            BaseObject = baseObject;
            BaseTable = baseTable;
            // AuditType has to be set before InitBase, because InitAudit at the end of InitBase
            // reads it.
            AuditType = baseObject.AuditType;

            InitBase();
        }

        internal SqlTable(String name, SqlSchema parent, SqlTable baseTable)
            : base(name, parent)
        {
            BaseObject = null;
            BaseTable = baseTable;
            InitBase();
        }

        private void InitBase()
        {
            Columns = new Dictionary<String, SqlColumn>();
            Indexes = new Dictionary<String, SqlIndex>();
            Inserts = new Dictionary<String, SqlInsert>();
            Triggers = new Dictionary<String, SqlTrigger>();
            ColumnMutations = new Dictionary<String, SqlColumnMutation>();

            DefaultConstraints = new Dictionary<String, SqlDefaultConstraint>();

            // Only a root table, one with no base table, gets an identity ID. A derived table's ID
            // is plain and is tied to its base table's primary key column by an indexed foreign
            // key registered on the database (Parent.Parent).
            SqlIdentity identity = null;
            if (BaseTable == null)
            {
                identity = new SqlIdentity(1, 1);
            }
            var idColumn = new SqlIntegerColumn("ID", IntegerType.Default, identity, true, this);
            // Every table gets this ID column, so Columns is never empty after construction, which
            // GetColumns relies on when it trims the last comma.
            AddColumn(idColumn);

            PrimaryKey = new SqlPrimaryKey(idColumn);

            if (BaseTable != null)
            {
                Parent.Parent.AddForeignKey(new SqlIndexedForeignKey(BaseTable.PrimaryKey.PrimaryKeyColumn, idColumn));

            }

            // Init is called from the base constructor, so a subclass override runs before the
            // subclass's own constructor body and must not depend on anything set there. It runs
            // before InitAudit because simple auditing looks for a column that is not added here.
            Init();

            InitAudit();
        }

        internal abstract void Init();

        private void InitAudit()
        {
            switch (AuditType)
            {
                case AuditType.Simple:
                    // Exactly one column name must contain "lastmodified" in any letter case, for
                    // example "LastModifiedOn"; Single throws when there is none or more than one.
                    var lastModifiedColumnName = Columns.Keys.Where(k => k.ToLower().Contains("lastmodified")).Single();
                    SqlColumn lastModifiedColumn = Columns[lastModifiedColumnName];

                    AddTrigger(new SqlSimpleAuditTrigger("Audit" + Name.MakeUCFirst() + "Update", DataModificationType.UPDATE, lastModifiedColumn));
                    break;
                case AuditType.History:
                    // History auditing needs the table "Audit" plus this table's name, e.g.
                    // "AuditPerson" for Person, to be in the schema already, or the lookup throws.
                    // Other audit types add no trigger.
                    AddTrigger(new SqlHistoryAuditTrigger("Audit" + Name.MakeUCFirst() + "Update", DataModificationType.UPDATE, this, Parent.Tables["Audit" + Name.MakeUCFirst()]));
                    AddTrigger(new SqlHistoryAuditTrigger("Audit" + Name.MakeUCFirst() + "Insert", DataModificationType.INSERT, this, Parent.Tables["Audit" + Name.MakeUCFirst()]));
                    break;
            }
        }

        /// <summary>
        /// Each Add method stores by Name, so a second item with the same name replaces the first.
        /// </summary>
        internal void AddColumn(SqlColumn column)
        {
            Columns[column.Name] = column;
        }

        internal void AddColumnMutation(SqlColumnMutation columnMutation)
        {
            ColumnMutations[columnMutation.Name] = columnMutation;
        }

        internal void AddIndex(SqlIndex index)
        {
            Indexes[index.Name] = index;
        }

        internal void AddInsert(SqlInsert insert)
        {
            Inserts[insert.Name] = insert;
        }

        internal void AddTrigger(SqlTrigger trigger)
        {
            Triggers[trigger.Name] = trigger;
        }

        internal void AddDefaultConstraint(SqlDefaultConstraint defaultConstraint)
        {
            DefaultConstraints[defaultConstraint.Name] = defaultConstraint;
        }

        /// <summary>
        /// Each column's SQL is followed by a comma. T-SQL drops the final comma and MySQL keeps
        /// it, so "a,b," stays as is for MySQL and becomes "a,b" for T-SQL.
        /// </summary>
        private String GetColumns(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlColumn column in Columns.Values)
            {
                sb.Append(column.GenerateCreate(dialect));
                sb.Append(",");
            }

            String columns = sb.ToString();

            switch (dialect)
            {
                case Dialect.MYSQL:
                    return columns;
                case Dialect.TSQL:
                    return columns.Substring(0, columns.Length - 1);
                default:
                    throw new Exception("unknown sql dialect: " + dialect);
            }
        }

        private String GetColumnMutations(Dialect dialect)
        {
            var columnMutationSqlList = new List<String>();

            foreach (SqlColumnMutation columnMutation in ColumnMutations.Values)
            {
                columnMutationSqlList.Add(columnMutation.GenerateCreate(dialect));
            }

            // Mutation scripts are concatenated with no separator between them.
            return Parsing.Join(columnMutationSqlList, "");
        }

        private String GetDropColumnDependencies(Dialect dialect)
        {
            var sqlList = new List<String>();

            // One template is reused: only columnName changes for each column, and each fill is
            // taken before the next overwrite, giving one statement per column.
            TextTemplate template = TemplateFactory.GetDropColumnDependency(dialect);
            template["tableName"] = Name;
            template["schemaName"] = Parent.Name;

            foreach (SqlColumn col in Columns.Values)
            {
                template["columnName"] = col.Name;

                sqlList.Add(template.GetFilledInTemplate());
            }


            return Parsing.Join(sqlList, "");
        }

        private String GetAddAlterColumns(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlColumn column in Columns.Values)
            {
                // The Version column is left out of the add/alter SQL for T-SQL but kept for
                // MySQL.
                if (dialect == Dialect.MYSQL || column.Name != "Version")
                {
                    sb.Append(column.GenerateAddAlter(dialect));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Index create and drop SQL both come from the same Indexes collection, so the two
        /// placeholders cover exactly the same indexes.
        /// </summary>
        private String GetCreateIndexes(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlIndex index in Indexes.Values)
            {
                sb.Append(index.GenerateCreate(dialect));
            }

            return sb.ToString();
        }

        private String GetDropIndexes(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlIndex index in Indexes.Values)
            {
                sb.Append(index.GenerateDrop(dialect));
            }

            return sb.ToString();
        }

        private String GetInserts(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlInsert insert in Inserts.Values)
            {
                sb.Append(insert.GenerateCreate(dialect));
            }

            return sb.ToString();
        }

        private String GetCreateTriggers(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlTrigger trigger in Triggers.Values)
            {
                sb.Append(trigger.GenerateCreate(dialect));
            }

            return sb.ToString();
        }

        private String GetDropTriggers(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlTrigger trigger in Triggers.Values)
            {
                sb.Append(trigger.GenerateDrop(dialect));
            }

            return sb.ToString();
        }

        private String GetCreateDefaultConstraints(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlDefaultConstraint defaultConstraint in DefaultConstraints.Values)
            {
                sb.Append(defaultConstraint.GenerateCreate(dialect));
            }

            return sb.ToString();
        }

        private String GetDropDefaultConstraints(Dialect dialect)
        {
            var sb = new StringBuilder();

            foreach (SqlDefaultConstraint defaultConstraint in DefaultConstraints.Values)
            {
                sb.Append(defaultConstraint.GenerateDrop(dialect));
            }

            return sb.ToString();
        }

        public override String GenerateCreate(Dialect dialect)
        {
            var tableTemplate = TemplateFactory.GetCreateTable(dialect);

            // T-SQL sets the schema name and then jumps to the MySQL case, which fills every other
            // placeholder; any other dialect throws.
            switch (dialect)
            {
                case Dialect.TSQL:
                    tableTemplate["schemaName"] = Parent.Name;
                    goto case Dialect.MYSQL;

                case Dialect.MYSQL:
                    tableTemplate["tableName"] = Name;
                    tableTemplate["columns"] = GetColumns(dialect);
                    tableTemplate["addAlterColumns"] = GetAddAlterColumns(dialect);
                    tableTemplate["primaryKey"] = PrimaryKey.GenerateCreate(dialect);
                    tableTemplate["createIndexes"] = GetCreateIndexes(dialect);
                    tableTemplate["dropIndexes"] = GetDropIndexes(dialect);
                    tableTemplate["inserts"] = GetInserts(dialect);
                    tableTemplate["dropTriggers"] = GetDropTriggers(dialect);
                    tableTemplate["createTriggers"] = GetCreateTriggers(dialect);
                    tableTemplate["createDefaultConstraints"] = GetCreateDefaultConstraints(dialect);
                    tableTemplate["dropDefaultConstraints"] = GetDropDefaultConstraints(dialect);
                    tableTemplate["columnMutations"] = GetColumnMutations(dialect);
                    break;
                default:
                    throw new Exception("unknown sql dialect: " + dialect);
            }

            return tableTemplate.GetFilledInTemplate();
        }
    }
}
