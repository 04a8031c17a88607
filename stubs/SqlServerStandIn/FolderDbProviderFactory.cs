// Stand-in for SQL Server, which these machines lack: a DbProviderFactory whose connection string
// ("Data Source=FOLDER") names a folder. Rows inserted with parameters are kept there as one
// table file each (TABLE.xml) and read back by SELECT; every other batch is appended to
// batches.log, and a batch that calls RAISERROR fails with a DbException, as the server would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public class FolderDbProviderFactory : DbProviderFactory
    {
        public override DbConnection CreateConnection()
        {
            return new FolderDbConnection();
        }
    }

    public class FolderDbException : DbException
    {
        public FolderDbException(string message) : base(message)
        {
        }
    }

    public class FolderDbConnection : DbConnection
    {
        ConnectionState state = ConnectionState.Closed;

        public override string ConnectionString { get; set; }
        public override string Database { get { return Path.GetFileName(DataSource); } }
        public override string DataSource
        {
            get { return (string)new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"]; }
        }
        /// <summary>
        /// A fixed text, where SqlConnection reports the server's version.
        /// </summary>
        public override string ServerVersion { get { return "stand-in"; } }
        public override ConnectionState State { get { return state; } }

        public override void Open()
        {
            Directory.CreateDirectory(DataSource);
            state = ConnectionState.Open;
        }

        public override void Close()
        {
            state = ConnectionState.Closed;
        }

        /// <summary>
        /// Throws here, while SqlConnection.ChangeDatabase switches the open connection to another
        /// database.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Transactions are not supported here; SqlConnection.BeginTransaction starts one on the
        /// server.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new FolderDbCommand { Connection = this };
        }
    }

    public class FolderDbCommand : DbCommand
    {
        static readonly Regex Insert = new Regex(@"^\s*INSERT\s+INTO\s+([\w.\[\]]+)\s*\(([^)]*)\)\s*VALUES\s*\(([^)]*)\)\s*;?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex Select = new Regex(@"^\s*SELECT\s+(.+?)\s+FROM\s+([\w.\[\]]+)\s*;?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex RaisError = new Regex(@"\bRAISERROR\s*\(\s*N?'((?:[^']|'')*)'", RegexOptions.IgnoreCase);

        readonly FolderDbParameterCollection parameters = new FolderDbParameterCollection();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        string Folder { get { return ((FolderDbConnection)DbConnection).DataSource; } }

        public override int ExecuteNonQuery()
        {
            Match insert = Insert.Match(CommandText);
            if (insert.Success && parameters.Count > 0)
            {
                string[] columns = Split(insert.Groups[2].Value);
                DataTable table = LoadTable(insert.Groups[1].Value, columns);
                DataRow row = table.NewRow();
                string[] values = Split(insert.Groups[3].Value);
                for (int i = 0; i < columns.Length; i++)
                    row[columns[i]] = parameters.Get(values[i]).Value;
                table.Rows.Add(row);
                table.WriteXml(TablePath(insert.Groups[1].Value), XmlWriteMode.WriteSchema);
                return 1;
            }

            // Any batch other than a parameterized INSERT is only logged and never run. CREATE
            // TABLE creates nothing, and a table file holds just the columns an INSERT names, so
            // defaults such as GETDATE() stay unfilled, unlike SQL Server.
            File.AppendAllText(Path.Combine(Folder, "batches.log"), CommandText.Trim() + Environment.NewLine + "GO" + Environment.NewLine);
            Match error = RaisError.Match(CommandText);
            // Severity is ignored and any RAISERROR fails, whereas SQL Server raises an error to
            // the client only for severity 11 or above.
            if (error.Success)
                throw new FolderDbException(error.Groups[1].Value.Replace("''", "'"));
            return -1;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Match select = Select.Match(CommandText);
            if (!select.Success)
                throw new FolderDbException("The stand-in reads only SELECT columns FROM table: " + CommandText);
            string[] columns = Split(select.Groups[1].Value);
            return LoadTable(select.Groups[2].Value, columns).DefaultView.ToTable(false, columns).CreateDataReader();
        }

        /// <summary>
        /// Throws, where SqlCommand.ExecuteScalar returns the first column of the first row.
        /// </summary>
        public override object ExecuteScalar()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Does nothing, unlike SqlCommand.Cancel, which tries to stop a running command.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new FolderDbParameter();
        }

        static string[] Split(string list)
        {
            return list.Split(',').Select(part => part.Trim().Trim('[', ']')).ToArray();
        }

        string TablePath(string tableName)
        {
            return Path.Combine(Folder, tableName.Replace("[", "").Replace("]", "") + ".xml");
        }

        DataTable LoadTable(string tableName, string[] columns)
        {
            var table = new DataTable(tableName.Replace("[", "").Replace("]", ""));
            if (File.Exists(TablePath(tableName)))
                table.ReadXml(TablePath(tableName));
            foreach (string column in columns.Where(c => !table.Columns.Contains(c)))
                table.Columns.Add(column, typeof(string));
            return table;
        }
    }

    public class FolderDbParameter : DbParameter
    {
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
        }
    }

    public class FolderDbParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> items = new List<DbParameter>();

        public DbParameter Get(string name)
        {
            return items.First(p => p.ParameterName == name);
        }

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return items; } }
        public override int Add(object value) { items.Add((DbParameter)value); return items.Count - 1; }
        public override void AddRange(Array values) { foreach (object value in values) Add(value); }
        public override void Clear() { items.Clear(); }
        public override bool Contains(object value) { return items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override int IndexOf(object value) { return items.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return Get(parameterName); }
        protected override void SetParameter(int index, DbParameter value) { items[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = value; }
    }
}
