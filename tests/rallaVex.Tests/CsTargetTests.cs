/*
 * Runs the generator with the SQL, HBM and CS targets on a fresh folder and checks what it writes.
 * One test compiles the generated data layer and builds an NHibernate session factory from its
 * configuration. The other reruns generation after user edits and checks that the edits survive
 * and that the project file gains no duplicate entries.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using NHibernate;
using NHibernate.Cfg;
using Xunit;

namespace rallaVex.Tests
{
    public class CsTargetTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test calls TestFolder.Create anew and
        /// gets its own folder.
        /// </summary>
        readonly string appCode = Path.Combine(TestFolder.Create(), "App");

        [Fact]
        public void GeneratedDalCompilesAndNHibernateBuildsItsSessionFactory()
        {
            // A second LoadedObject is added; the assertion on the generated query below expects
            // it as customer, address.
            Generation.Run(appCode, Generation.Definition.Replace("<LoadedObject Type='customer' />", "<LoadedObject Type='customer' /><LoadedObject Type='address' />"), "SQL;HBM;CS");
            string customer = File.ReadAllText(Path.Combine(appCode, "Db", "Sales", "Entities", "Customer.generated.cs"));
            Assert.Contains("public static new Int64 Count()", customer);
            Assert.Contains("\"select distinct customer, address\"", customer);
            Assembly dal = Generation.CompileDal(appCode, "ShopDAL.csproj");
            Assert.NotNull(dal.GetType("Company.Shop.Db.HbmSessionHelper"));
            Assert.NotNull(dal.GetType("Company.Shop.Db.HttpRequestModule"));
            MethodInfo insert = dal.GetType("Company.Shop.Db.Sales.Entities.Product").GetMethod("Insert");
            // Assert.Equal on sequences also checks order, so the Insert parameters must come in
            // exactly this order.
            Assert.Equal(new[] { "price", "weight", "code", "added" }, insert.GetParameters().Select(p => p.Name));
            AssemblyName[] nhibernateReferences = Assembly.ReflectionOnlyLoadFrom(Path.Combine(Generation.NHibernateDllPath, "NHibernate.dll")).GetReferencedAssemblies();
            string framework = System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
            // Every NHibernate dependency that the runtime directory lacks must sit beside
            // NHibernate.dll.
            Assert.All(nhibernateReferences.Where(r => !File.Exists(Path.Combine(framework, r.Name + ".dll"))),
                r => Assert.True(File.Exists(Path.Combine(Generation.NHibernateDllPath, r.Name + ".dll")), r.Name));

            Configuration configuration = new Configuration().Configure(Path.Combine(appCode, "Hbm.config"));
            configuration.SetProperty(Environment.ConnectionString, "Data Source=none");
            using (ISessionFactory factory = configuration.BuildSessionFactory())
                Assert.Equal(7, factory.GetAllClassMetadata().Count);
        }

        [Fact]
        public void SecondRunAddsNoItemTwiceAndKeepsTheUserFile()
        {
            Generation.Run(appCode, Generation.Definition, "SQL;HBM;CS");
            string userFile = Path.Combine(appCode, "Db", "Sales", "Entities", "Person.user.cs");
            File.AppendAllText(userFile, "// mine");
            string projectFile = Path.Combine(appCode, "ShopDAL.csproj");
            // Inserts a user reference before System, to check that the rerun keeps entries it did
            // not write.
            File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("<Reference Include=\"System\" />", "<Reference Include=\"Utils.Extra\" /><Reference Include=\"System\" />"));
            Generation.Run(appCode, Generation.Definition.Replace("<String Name='street' />", "<String Name='street' /><String Name='city' />"), "SQL;HBM;CS");

            Assert.EndsWith("// mine", File.ReadAllText(userFile));
            string project = File.ReadAllText(projectFile);
            // After two runs, each generated item and reference must appear exactly once.
            Assert.Single(Regex.Matches(project, "Include=\"Db/Sales/Entities/Person.user.cs\""));
            Assert.Single(Regex.Matches(project, "<Reference Include=\"NHibernate,"));
            Assert.Contains("<Reference Include=\"Utils.Extra\" />", project);
            Assert.Single(Regex.Matches(project, "<Reference Include=\"Utils,"));
            Assert.Contains("Include=\"DBCode/Generated/1.0.0.1 - Shop.sql\"", project);
            // The expected text keeps the generator's two spaces between public and virtual.
            Assert.Contains("public  virtual String City", File.ReadAllText(Path.Combine(appCode, "Db", "Sales", "Entities", "Address.generated.cs")));
        }
    }
}
