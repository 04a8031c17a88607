/*
 * Generates the SQL, HBM and CS targets for the shared definition and checks the mapping files by
 * name and by selected lines. It then compiles the generated DAL and loads every mapping into an
 * NHibernate Configuration. The DAL is compiled and made resolvable before AddFile, because the
 * mappings name its entity classes such as Company.Shop.Db.Sales.Entities.Customer.
 */
using System.IO;
using System.Linq;
using NHibernate.Cfg;
using Xunit;

namespace rallaVex.Tests
{
    public class HbmTargetTests
    {
        [Fact]
        public void MappingsOfInheritanceAndEachAssociationKindLoadIntoNHibernate()
        {
            string appCode = Path.Combine(TestFolder.Create(), "App");
            // The Replace adds Cascade='Save_update' to the right end of the one-one association,
            // which the Address mapping is expected to render as cascade="save-update".
            Generation.Run(appCode, Generation.Definition.Replace("<Right Type='address' />", "<Right Type='address' Cascade='Save_update' />"), "SQL;HBM;CS");
            string hbm = Path.Combine(appCode, "Db", "Sales", "Hbm");
            // Customer has no file of its own: it is expected as a joined-subclass inside Person's
            // mapping.
            Assert.Equal(new[] { "Address", "AuditCustomer", "AuditOperationType", "Person", "Product", "Status" },
                         Directory.GetFiles(hbm).Select(f => Path.GetFileName(f).Replace(".generated.hbm.xml", "")).OrderBy(n => n));

            string person = File.ReadAllText(Path.Combine(hbm, "Person.generated.hbm.xml"));
            Assert.Contains("schema=\"[Sales]\"", person);
            Assert.Contains("<property name=\"Created\" column=\"Created\" type=\"DateTime\" not-null=\"true\" generated=\"insert\" />", person);
            Assert.Contains("<joined-subclass name=\"Customer\" table=\"`Customer`\">", person);
            Assert.Contains("<many-to-one name=\"Status\" class=\"Status\" column=\"StatusID\" unique=\"false\"", person);
            Assert.Contains("<many-to-one name=\"Address\" class=\"Address\" column=\"AddressID\" unique=\"true\"", person);
            Assert.Contains("<many-to-many class=\"Product\"", person);
            Assert.Contains("<one-to-one name=\"Customer\" class=\"Customer\" property-ref=\"Address\" cascade=\"save-update\"", File.ReadAllText(Path.Combine(hbm, "Address.generated.hbm.xml")));
            Assert.Contains("<one-to-many class=\"Customer\" />", File.ReadAllText(Path.Combine(hbm, "Status.generated.hbm.xml")));

            Generation.CompileDal(appCode, "ShopDAL.csproj");
            var configuration = new Configuration().SetProperty(Environment.Dialect, "NHibernate.Dialect.MsSql2008Dialect");
            foreach (string mapping in Directory.GetFiles(hbm))
                configuration.AddFile(mapping);
            // Six files yield seven class mappings because Customer is mapped inside Person's file
            // and counts separately.
            Assert.Equal(7, configuration.ClassMappings.Count);
            Assert.Equal("Person", configuration.GetClassMapping("Company.Shop.Db.Sales.Entities.Customer").Superclass.MappedClass.Name);
        }
    }
}
