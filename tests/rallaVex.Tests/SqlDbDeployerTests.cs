/*
 * Runs SqlDbDeployer against a database folder through a provider factory loaded from a separate
 * assembly. That provider appends each executed batch to batches.log, so the tests can check order
 * and content. Deploy re-initialises Config with the same settings on every call, then executes
 * and returns the deployer so its info and error messages can be asserted. Scripts are named by
 * version and may sit in DBCode or its Generated subfolder; the tests expect them merged into one
 * version order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using rallaVex.DBVersioning;
using Utils.Configuration;
using Xunit;

namespace rallaVex.Tests
{
    public class SqlDbDeployerTests
    {
        /// <summary>
        /// Each instance gets its own script folder and database path, so every test starts from a
        /// fresh database while successive Deploy calls within one test share it.
        /// </summary>
        readonly string appCode = TestFolder.Create();
        readonly string database = Path.Combine(TestFolder.Create(), "db");

        SqlDbDeployer Deploy()
        {
            Config.Init(new[]
            {
                "AppCodePath=" + appCode, "DbCodeSubPath=DBCode", "DbConnectionString=Data Source=" + database,
                "DbProviderAsm=" + Path.Combine(Generation.Bin, "SqlServerStandIn.dll"),
                "DbProviderType=SqlServerStandIn.FolderDbProviderFactory"
            });
            var deployer = new SqlDbDeployer();
            deployer.Execute();
            return deployer;
        }

        string Log
        {
            get { return File.ReadAllText(Path.Combine(database, "batches.log")); }
        }

        [Fact]
        public void FirstDeployRunsEveryVersionInOrderBatchByBatchThenNothing()
        {
            // The second separator is lower-case and padded with spaces, yet it is also expected
            // to split the batch and never be sent, as the check that the log has no "go" shows.
            TestFolder.Write(appCode, "DBCode/Generated/1.0.0.0 - Shop.sql", "CREATE TABLE a (x int)\nGO\nCREATE TABLE b (y int)\n  go  \n");
            TestFolder.Write(appCode, "DBCode/1.0.0.1 - Data.sql", "INSERT INTO a VALUES (1)");

            SqlDbDeployer first = Deploy();
            Assert.Empty(first.ErrorMessages);
            Assert.Contains("Deployed version 1.0.0.1", first.InfoMessages);
            string log = Log;
            Assert.True(log.IndexOf("CREATE TABLE a") < log.IndexOf("CREATE TABLE b"));
            Assert.True(log.IndexOf("CREATE TABLE b") < log.IndexOf("INSERT INTO a VALUES (1)"));
            Assert.DoesNotContain("go", log);

            // A run with no new script is expected to report the current version and send nothing,
            // so CREATE TABLE a stays logged once.
            SqlDbDeployer second = Deploy();
            Assert.Equal(new[] { "The database is current at version 1.0.0.1" }, second.InfoMessages);
            Assert.Single(Regex.Matches(Log, "CREATE TABLE a"));

            TestFolder.Write(appCode, "DBCode/1.0.0.2 - More.sql", "INSERT INTO a VALUES (2)");
            SqlDbDeployer third = Deploy();
            Assert.Equal(new[] { "Deployed script '" + Path.Combine(appCode, "DBCode", "1.0.0.2 - More.sql") + "'", "Deployed version 1.0.0.2" }, third.InfoMessages);
        }

        [Fact]
        public void FailingScriptIsReportedAndLaterVersionsAreNotRun()
        {
            // The batch after RAISERROR is expected never to run, and neither is the later
            // version's script.
            TestFolder.Write(appCode, "DBCode/1.0.0.0 - Bad.sql", "PRINT 'one'\nGO\nRAISERROR(N'no such thing', 16, 1)\nGO\nPRINT 'never'");
            TestFolder.Write(appCode, "DBCode/1.0.0.1 - Later.sql", "PRINT 'later'");

            SqlDbDeployer deployer = Deploy();
            Assert.Equal(new[] { "Deploying script '" + Path.Combine(appCode, "DBCode", "1.0.0.0 - Bad.sql") + "' failed: no such thing" }, deployer.ErrorMessages);
            Assert.DoesNotContain("never", Log);
            Assert.DoesNotContain("later", Log);

            // A rerun still stops at the failing version, so no error mentions the later script.
            Assert.Empty(Deploy().ErrorMessages.FindAll(m => m.Contains("Later")));
        }

        [Fact]
        public void GeneratorPrintsDeploymentErrorsWithExitCodeZeroAndStopsWithOneWithoutConnectionString()
        {
            TestFolder.Write(appCode, "DBCode/1.0.0.0 - Bad.sql", "RAISERROR(N'broken', 16, 1)");
            // GenerateDL=false leaves deployment as the only work, so the exit code reflects
            // deployment alone.
            string[] deploy = { "GenerateDL=false", "DeployDB=true", "AppCodePath=" + appCode, "DbCodeSubPath=DBCode" };
            string[] provider = { "DbConnectionString=Data Source=" + database,
                "DbProviderAsm=" + Path.Combine(Generation.Bin, "SqlServerStandIn.dll"), "DbProviderType=SqlServerStandIn.FolderDbProviderFactory" };

            Tuple<int, string> failedScript = Generation.RunProgram("rallaVex.Generator.exe", deploy.Concat(provider).ToArray());
            // A failing script is printed but the exit code stays 0; only the missing
            // DbConnectionString key below makes the program return 1.
            Assert.Equal(0, failedScript.Item1);
            Assert.EndsWith("1.0.0.0 - Bad.sql' failed: broken", failedScript.Item2);

            Tuple<int, string> noConnection = Generation.RunProgram("rallaVex.Generator.exe", deploy);
            Assert.Equal(1, noConnection.Item1);
            Assert.StartsWith("specified key 'DbConnectionString' is not known as a configuration key", noConnection.Item2);
        }
    }
}
