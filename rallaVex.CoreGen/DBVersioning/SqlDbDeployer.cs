/*
 * Execute reads the connection string from configuration and gathers the versioned scripts under
 * the configured folder with the inherited ScanDirectory. It opens a connection from the factory
 * that GetProviderFactory picks, creates the version table when it is missing and reads the
 * highest recorded version. It then runs each newer version's scripts one GO batch at a time and
 * inserts that version's row only after all of its scripts succeed. No transaction spans the
 * batches, so after a failure the earlier batches stay applied, the version stays unrecorded, and
 * a later run starts that version again from its first script.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Utils.Assemblies;
using Utils.Configuration;

namespace rallaVex.DBVersioning
{
    /// <summary>
    /// Deploys to SQL Server every version in AppCodePath/DbCodeSubPath newer than the database's,
    /// in version order, and records each deployed version in the version table. A failing script
    /// is reported in ErrorMessages and stops the deployment.
    /// </summary>
    public class SqlDbDeployer : DbDeployer
    {
        /// <summary>
        /// One row per deployed version; Version is the primary key, so the same version cannot be
        /// recorded twice.
        /// </summary>
        const string VersionTable = "dbo.rallaVexDbVersion";

        public ConfigProperty<string> AppCodePath { get; set; }
        public ConfigProperty<string> DbCodeSubPath { get; set; }

        public List<string> InfoMessages { get; private set; }
        public List<string> ErrorMessages { get; private set; }

        public SqlDbDeployer()
        {
            ConfigPropertyInit.InitConfigProperties(this);
            InfoMessages = new List<string>();
            ErrorMessages = new List<string>();
        }

        public void Execute()
        {
            string connectionString = Config.Get("DbConnectionString");
            var versions = new Dictionary<Version, DbVersion>();
            ScanDirectory(versions, new DirectoryInfo(Path.Combine(AppCodePath.Value, DbCodeSubPath.Value)));

            using (DbConnection connection = GetProviderFactory().CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                // OBJECT_ID finds no user table only on the first run, so this statement can run
                // on every deployment; the Deployed column is filled by its default.
                Execute(connection, "IF OBJECT_ID(N'" + VersionTable + "', N'U') IS NULL CREATE TABLE " + VersionTable +
                                    " (Version nvarchar(50) NOT NULL PRIMARY KEY, Deployed datetime NOT NULL DEFAULT GETDATE())");
                Version current = GetDatabaseVersion(connection);
                var newVersions = versions.Values.Where(v => current == null || v.Version > current).OrderBy(v => v.Version).ToList();
                if (newVersions.Count == 0)
                {
                    InfoMessages.Add(string.Format("The database is current at version {0}", current));
                    return;
                }

                foreach (DbVersion version in newVersions)
                {
                    foreach (VersionScript script in version.VersionScripts)
                    {
                        try
                        {
                            foreach (string batch in GetBatches(File.ReadAllText(script.FilePath)))
                                Execute(connection, batch);
                        }
                        catch (DbException exception)
                        {
                            // Only DbException is caught, so an error reading the file leaves
                            // Execute as an exception; returning here leaves this version
                            // unrecorded.
                            ErrorMessages.Add(string.Format("Deploying script '{0}' failed: {1}", script.FilePath, exception.Message));
                            return;
                        }
                        InfoMessages.Add(string.Format("Deployed script '{0}'", script.FilePath));
                    }

                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "INSERT INTO " + VersionTable + " (Version) VALUES (@version)";
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = "@version";
                        parameter.Value = version.Version.ToString();
                        command.Parameters.Add(parameter);
                        command.ExecuteNonQuery();
                    }
                    InfoMessages.Add(string.Format("Deployed version {0}", version.Version));
                }
            }
        }

        private static DbProviderFactory GetProviderFactory()
        {
            // Without DbProviderAsm the SQL Server client is used; otherwise DbProviderType names
            // the factory type to create from that assembly.
            if (!Config.HasValue("DbProviderAsm"))
                return SqlClientFactory.Instance;
            return AssemblyHelper.InstantiateType<DbProviderFactory>(Config.Get("DbProviderAsm"), Config.Get("DbProviderType"));
        }

        private static Version GetDatabaseVersion(DbConnection connection)
        {
            Version current = null;
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Version FROM " + VersionTable;
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var version = new Version(reader.GetString(0));
                        if (current == null || version > current)
                            current = version;
                    }
                }
            }
            return current;
        }

        /// <summary>
        /// Splits a script at the lines that hold only GO, dropping empty batches.
        /// </summary>
        internal static IEnumerable<string> GetBatches(string script)
        {
            // Multiline lets ^ and $ match at every line, and \s* also takes a trailing carriage
            // return. For example, SELECT 1, a GO line and SELECT 2 give two batches, while a GO
            // inside a line splits nothing. GO is a client tools' separator, not T-SQL, so it must
            // not reach the server.
            return Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
                        .Where(batch => batch.Trim().Length > 0);
        }

        private static void Execute(DbConnection connection, string sql)
        {
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
