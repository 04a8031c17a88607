/*
 * Turns a schema ObjectLoader into SQL-side lists of filter columns, loaded tables and sort
 * columns, resolving each reference through the parent schema's Tables and their Columns. Names
 * pass through MakeUCFirst before lookup, and a missing table or column throws from the dictionary
 * indexer. When the loader is Indexed, Init groups the filter columns by table and adds one
 * ascending index to each table. So building a loader changes the tables it filters on.
 */
#region

using System;
using System.Collections.Generic;
using rallaVex.CoreGen.Generation.XMLSchema;
using Utils.Text;
using NamedElement = rallaVex.CoreGen.Generation.XMLSchema.NamedElement<rallaVex.CoreGen.Generation.XMLSchema.Schema>;
using Property = rallaVex.CoreGen.Generation.XMLSchema.Property;
using StringProperty = rallaVex.CoreGen.Generation.XMLSchema.StringProperty;

#endregion

namespace rallaVex.SqlGen.SqlDescriptors
{
    public class SqlObjectLoader : SqlEntity<Schema, SqlSchema>
    {
        private List<SqlColumn> filterColumns;
        internal List<SqlColumn> FilterColumns
        {
            get
            {
                return filterColumns;
            }
        }

        private List<SqlTable> loadedTables;
        internal List<SqlTable> LoadedTables
        {
            get
            {
                return loadedTables;
            }
        }

        private List<SqlSortColumn> sortColumns;
        internal List<SqlSortColumn> SortColumns
        {
            get
            {
                return sortColumns;
            }
        }

        internal bool Indexed
        {
            get;
            set;
        }

        internal SqlObjectLoader(ObjectLoader objectLoader, SqlSchema parent)
            : base(objectLoader, parent)
        {
            Indexed = objectLoader.Indexed;
            InitLists();

            foreach (Filter filter in objectLoader.Filters)
            {
                ParseFilter(filter);
            }

            foreach (LoadedObject loadedObject in objectLoader.LoadedObjects)
            {
                BaseObject refBaseObject = loadedObject.RefBaseObject;
                String tableName = refBaseObject.Name.MakeUCFirst();
                // Every loaded object must already have a table in the schema, which is why
                // SqlSchema builds all tables before any loader.
                AddLoadedTable(Parent.Tables[tableName]);
            }

            foreach (Sort sort in objectLoader.Sorts)
            {
                // Sort columns are looked up only in the first loaded table, so a loader with
                // sorts needs at least one loaded object, and each sort property must be a column
                // of that table.
                SqlColumn column = loadedTables[0].Columns[sort.RefPropertyName.MakeUCFirst()];
                AddSortColumn(new SqlSortColumn(column, sort.SortDirection, this));
            }

            // Init comes last because the indexes are built from the filter columns collected
            // above.
            Init();
        }

        /// <summary>
        /// Composite filters are flattened recursively, and only leaf filters add a column. Every
        /// level catches and rewraps, so a failing nested leaf arrives wrapped once per level. The
        /// innermost wrapper names the leaf's reference.
        /// </summary>
        private void ParseFilter(Filter filter)
        {
            try
            {
                if (filter.SubFilters.Count > 0)
                {
                    foreach (Filter subFilter in filter.SubFilters)
                    {
                        ParseFilter(subFilter);
                    }
                }
                else
                {
                    String name = filter.RefPropertyName;
                    String tableName = filter.RefPropertyBaseObject.Name.MakeUCFirst();
                    String columnName = name.MakeUCFirst();
                    AddFilter(Parent.Tables[tableName].Columns[columnName]);
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format(@"Exception parsing filter with Property '{0}', please check syntax", filter.Reference), e);
            }
        }

        /// <summary>
        /// This constructor leaves Indexed false and does not call Init, so indexes appear only if
        /// Indexed is set and Init is called after the filters are added.
        /// </summary>
        internal SqlObjectLoader(String name, SqlSchema parent)
            : base(name, parent)
        {
            InitLists();
        }

        private void InitLists()
        {
            filterColumns = new List<SqlColumn>();
            loadedTables = new List<SqlTable>();
            sortColumns = new List<SqlSortColumn>();
        }

        internal void AddFilter(SqlColumn filterColumn)
        {
            filterColumns.Add(filterColumn);
        }

        internal void AddLoadedTable(SqlTable loadedTable)
        {
            loadedTables.Add(loadedTable);
        }

        internal void AddSortColumn(SqlSortColumn sortColumn)
        {
            sortColumns.Add(sortColumn);
        }

        /// <summary>
        /// Example: filters on Person.Name, Person.Age and Order.Date add an index
        /// IX_&lt;schema&gt;_Person_NameAge to Person and IX_&lt;schema&gt;_Order_Date to Order. A
        /// column filtered twice is indexed once, because AddIndexColumn keys by name.
        /// </summary>
        internal void Init()
        {
            if (Indexed)
            {
                var tableColumnDictionary = new Dictionary<SqlTable, List<SqlColumn>>();

                foreach (SqlColumn col in filterColumns)
                {
                    if (!tableColumnDictionary.ContainsKey(col.Parent))
                        tableColumnDictionary[col.Parent] = new List<SqlColumn>();
                    tableColumnDictionary[col.Parent].Add(col);
                }

                foreach (SqlTable table in tableColumnDictionary.Keys)
                {
                    var index = new SqlIndex(table);

                    foreach (SqlColumn col in tableColumnDictionary[table])
                    {
                        index.AddIndexColumn(col, SqlOrdering.ASC);
                    }
                    table.AddIndex(index);
                }
            }
        }
    }
}
