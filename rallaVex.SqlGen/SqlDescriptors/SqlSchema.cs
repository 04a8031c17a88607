/*
 * Builds the SQL model of one schema. It makes a table for each base object, then the
 * associations, then the object loaders, and each step relies on the tables built before it.
 * GenerateCreate renders every table, plus the auxiliary stored procedures and the scripts that
 * drop them, into the dialect's schema template.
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
    public class SqlSchema : SqlEntity<Database, SqlDatabase>
    {
        public Dictionary<String, SqlTable> Tables
        {
            get;
            set;
        }

        public Dictionary<String, SqlRoutine> AuxRoutines
        {
            get;
            set;
        }

        internal SqlSchema(Schema schema, SqlDatabase parent)
            : base(schema, parent)
        {
            Tables = new Dictionary<String, SqlTable>();
            AuxRoutines = new Dictionary<string, SqlRoutine>();

            foreach (BaseObject baseObject in schema.BaseObjects.Values)
            {
                ProcessBaseObject(baseObject);
            }

            // Associations and loaders are processed only after every table exists, because
            // loaders look tables up by name in Tables. Neither result is kept here; the loader's
            // visible effect is the indexes it adds to tables.
            foreach (Association association in schema.Associations.Values)
            {
                SqlEntityFactory.GetSqlAssociation(association, this);
            }

            foreach (ObjectLoader loader in schema.ObjectLoaders.Values)
            {
                new SqlObjectLoader(loader, this);
            }
        }

        /// <summary>
        /// The recursion builds a base object's ancestors first, so each derived table receives its
        /// base table. For C deriving from B deriving from A, the tables are made for A, then B
        /// with base A, then C with base B.
        /// </summary>
        private SqlTable ProcessBaseObject(BaseObject baseObject)
        {
            if (baseObject.BaseBaseObject == null)
            {
                return GetSqlTable(baseObject, null);
            }

            SqlTable baseSqlTable = ProcessBaseObject(baseObject.BaseBaseObject);
            return GetSqlTable(baseObject, baseSqlTable);
        }

        /// <summary>
        /// If a table with this name already exists, for example a base shared by two derived
        /// objects, the existing one is returned and the new one is not added, so each name maps to
        /// one table.
        /// </summary>
        private SqlTable GetSqlTable(BaseObject baseObject, SqlTable baseTable)
        {
            SqlTable sqlTable = SqlEntityFactory.GetSqlTable(baseObject, this, baseTable);

            if (!Tables.ContainsKey(sqlTable.Name))
            {
                AddTable(sqlTable);
                return sqlTable;
            }

            return Tables[sqlTable.Name];
        }

        internal void AddTable(SqlTable table)
        {
            Tables[table.Name] = table;
        }

        private void CreateAuxRoutines(Dialect dialect)
        {
            var spDropColumnDependencies = new SqlStoredProcedure("DropColumnDependencies", TemplateFactory.GetSpDropColumnDependencies(dialect).GetFilledInTemplate(), this);
            // The default schemaname value is the schema name as a quoted SQL string with single
            // quotes doubled: a'b becomes 'a''b', and a null name becomes ''.
            spDropColumnDependencies.AddParameter(new SqlParameter("schemaname", new SqlStringType(500), "'" + (Name ?? "").Replace("'", "''") + "'", spDropColumnDependencies));
            spDropColumnDependencies.AddParameter(new SqlParameter("tablename", new SqlStringType(500), null, spDropColumnDependencies));
            spDropColumnDependencies.AddParameter(new SqlParameter("columnname", new SqlStringType(500), null, spDropColumnDependencies));

            // Because routines are keyed by name, repeated GenerateCreate calls replace this
            // routine instead of adding another.
            AuxRoutines[spDropColumnDependencies.Name] = spDropColumnDependencies;
        }

        public override String GenerateCreate(Dialect dialect)
        {
            CreateAuxRoutines(dialect);

            TextTemplate schemaTemplate = TemplateFactory.GetSchema(dialect);

            StringBuilder tablesStringBuilder = new StringBuilder();

            foreach (SqlTable sqlTable in Tables.Values)
            {
                tablesStringBuilder.Append(sqlTable.GenerateCreate(dialect));
            }

            // Routine scripts are joined with a GO line between them, while table scripts are
            // concatenated with no separator.
            schemaTemplate["auxStoredProcedures"] = Parsing.Join(AuxRoutines.Select(p => p.Value.GenerateCreate(dialect)), Environment.NewLine + " GO " + Environment.NewLine);
            schemaTemplate["dropAuxStoredProcedures"] = Parsing.Join(AuxRoutines.Select(p => p.Value.GenerateDrop(dialect)), Environment.NewLine + " GO " + Environment.NewLine);

            schemaTemplate["tables"] = tablesStringBuilder.ToString();
            schemaTemplate["schemaName"] = Name;

            return schemaTemplate.GetFilledInTemplate();
        }
    }
}
