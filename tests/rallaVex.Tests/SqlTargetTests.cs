/*
 * Generates only the SQL target for the shared definition and checks the versioned script it
 * writes under DBCode/Generated. The first test spot-checks the script for tables, keys, indexes,
 * unique and default constraints, audit triggers, lookup inserts and column mutations. The second
 * checks that the version number advances only when the definition changes.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace rallaVex.Tests
{
    public class SqlTargetTests
    {
        [Fact]
        public void ScriptHoldsTablesKeysConstraintsTriggersAndLookupData()
        {
            string appCode = Path.Combine(TestFolder.Create(), "App");
            Generation.Run(appCode, Generation.Definition, "SQL");

            string script = File.ReadAllText(Path.Combine(Generation.DbCode(appCode), "1.0.0.0 - Shop.sql"));
            Assert.Contains("CREATE TABLE [Sales].[Person]", script);
            // Names are capitalised in the script: 'person' becomes [Person] and 'age' becomes
            // [Age].
            Assert.Contains("[ID] INT IDENTITY(1,1) NOT NULL", script);
            Assert.Contains("CONSTRAINT [PK_Person] PRIMARY KEY CLUSTERED ([ID])", script);
            Assert.Contains("CREATE TABLE [Sales].[Customer-product]", script);
            Assert.Contains("FOREIGN KEY ([ID]) REFERENCES [Sales].[Person] ([ID])", script);
            // The Many-One adds an indexed StatusID column to Customer, and the One-One adds
            // AddressID under a unique constraint.
            Assert.Contains("FOREIGN KEY ([StatusID]) REFERENCES [Sales].[Status] ([ID])", script);
            Assert.Contains("CREATE INDEX [IX_Sales_Customer_StatusID-ASC]", script);
            Assert.Contains("ADD CONSTRAINT [IX_U_Sales_Person_Name-ASC] UNIQUE ([Name] ASC)", script);
            Assert.Contains("ADD CONSTRAINT [IX_U_Sales_Customer_AddressID-ASC] UNIQUE", script);
            Assert.Contains("ADD CONSTRAINT [DF_Person_Age] DEFAULT 0 FOR [Age]", script);
            Assert.Contains("CREATE TRIGGER [Sales].[AuditPersonUpdate] ON [Sales].[Person] AFTER UPDATE", script);
            Assert.Contains("CREATE TRIGGER [Sales].[AuditCustomerInsert] ON [Sales].[Customer] AFTER INSERT", script);
            Assert.Contains("INSERT INTO [AuditCustomer]", script);
            Assert.Contains("INSERT INTO [Sales].[Status] (Description, Code) VALUES ('new order', 'NEW')", script);
            // The Rename and Delete mutations become sp_rename and DROP COLUMN, with the
            // DropColumnDependencies procedure created in the same script.
            Assert.Contains("EXEC sp_rename N'[Sales].[Person].[FullName]', N'Name', 'COLUMN'", script);
            Assert.Contains("ALTER TABLE [Sales].[Person] DROP COLUMN [Nickname]", script);
            Assert.Contains("CREATE PROCEDURE [Sales].[DropColumnDependencies]", script);
        }

        [Fact]
        public void UnchangedRerunWritesNothingAndAChangeWritesTheNextVersion()
        {
            string appCode = Path.Combine(TestFolder.Create(), "App");
            Generation.Run(appCode, Generation.Definition, "SQL");
            // A second run on an identical definition must not add a script.
            Generation.Run(appCode, Generation.Definition, "SQL");
            Assert.Equal(new[] { "1.0.0.0 - Shop.sql" }, Directory.GetFiles(Generation.DbCode(appCode)).Select(Path.GetFileName));

            Generation.Run(appCode, Generation.Definition.Replace("Length='50'", "Length='80'"), "SQL");
            Assert.Equal(new[] { "1.0.0.0 - Shop.sql", "1.0.0.1 - Shop.sql" },
                         Directory.GetFiles(Generation.DbCode(appCode)).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains("[Name] NVARCHAR(80)", File.ReadAllText(Path.Combine(Generation.DbCode(appCode), "1.0.0.1 - Shop.sql")));
        }
    }
}
