/*
 * Feeds small definition documents through Project.GetProject and checks both what it refuses and
 * what it builds. Read wraps a fragment in a fixed Project, Database and Schema shell, writes it
 * to a fresh temp folder and returns whatever GetProject throws. The refusal tests then compare
 * the exception type and message text. The remaining tests load a full document directly and
 * inspect the objects, associations and loaders of the resulting Schema.
 */
using System;
using System.IO;
using rallaVex.CoreGen.Generation.XMLSchema;
using Xunit;

namespace rallaVex.Tests
{
    public class DefinitionTests
    {
        /// <summary>
        /// The fragment lands inside schema 'sales' of database 'db', and the expected messages
        /// below quote those names. Record.Exception returns null instead of throwing when loading
        /// succeeds, so callers check the type or assert non-null.
        /// </summary>
        static Exception Read(string schemaContent)
        {
            string folder = TestFolder.Create();
            string path = TestFolder.Write(folder, "Definition.xml",
                "<Project Name=\"Shop\"><Database Name=\"db\"><Schema Name=\"sales\">" + schemaContent + "</Schema></Database></Project>");
            // The second argument is an App folder in the same temp folder, the same layout
            // Generation.Run uses with AppCode beside the definition.
            return Record.Exception(() => Project.GetProject(path, Path.Combine(folder, "App")));
        }

        /// <summary>
        /// One case has an attribute the schema does not allow (Colour) and the other a
        /// StandardObject without Name; each message must carry both the fixed validation prefix
        /// and the offending name.
        /// </summary>
        [Theory]
        [InlineData("<Objects><StandardObject Name=\"customer\" Colour=\"red\" /></Objects>", "Colour")]
        [InlineData("<Objects><StandardObject><Properties /></StandardObject></Objects>", "Name")]
        public void DefinitionBreakingTheSchemaIsRefusedWithTheSchemaMessage(string objects, string named)
        {
            Exception exception = Read(objects);
            Assert.IsType<ApplicationException>(exception);
            Assert.Contains("Xml Schema validation of DL definition file failed", exception.Message);
            Assert.Contains(named, exception.Message);
        }

        [Fact]
        public void ReferenceToMissingObjectIsRefusedNamingIt()
        {
            // The association's right end points at customer, which is not declared under Objects,
            // so loading must be refused with that missing name quoted.
            Exception exception = Read("<Objects><StandardObject Name=\"order\" /></Objects>" +
                                       "<Associations><Many-One Name=\"o-c\"><Left Type=\"order\" /><Right Type=\"customer\" /></Many-One></Associations>");
            Assert.IsType<ApplicationException>(exception);
            Assert.Contains("baseObject 'customer'", exception.Message);
        }

        /// <summary>
        /// Name checks ignore case: 'order' and 'Order' collide across object kinds, and 'code' and
        /// 'Code' collide across property types, with the message quoting the first spelling. The
        /// third case filters through 'customer', which order has no association to, so the first
        /// part of the path is rejected. Messages are compared in full, so any change of wording
        /// breaks these cases.
        /// </summary>
        [Theory]
        [InlineData("<Objects><StandardObject Name=\"order\" /><LookupTypeObject Name=\"Order\" /></Objects>", "Object name 'order' in schema 'sales' already exists")]
        [InlineData("<Objects><StandardObject Name=\"order\"><Properties><String Name=\"code\" /><Integer Name=\"Code\" /></Properties></StandardObject></Objects>", "Property name 'code' in object 'order' already exists")]
        [InlineData("<Objects><StandardObject Name=\"order\" /></Objects><Loaders><Loader Name=\"l\"><LoadedObject Type=\"order\" /><Filters><Filter Property=\"customer.name\" /></Filters></Loader></Loaders>", "invalid part 'customer' in filter 'customer.name' of loader 'l'")]
        public void ModelRefusesDuplicateNamesAndFilterPathsWithoutAssociation(string content, string message)
        {
            Exception exception = Read(content);
            Assert.NotNull(exception);
            Assert.Equal(message, exception.Message);
        }

        [Fact]
        public void CommentsAmongTheElementsAreSkipped()
        {
            // An XML comment sits at every nesting level the reader walks, including lookup
            // options, nested filters and sorts, so each assertion below checks that comments are
            // not taken for elements.
            string path = TestFolder.Write(TestFolder.Create(), "Definition.xml", "<Project Name=\"Shop\"><!-- c --><Database Name=\"db\"><!-- c --><Schema Name=\"sales\"><!-- c -->" +
                "<Objects><!-- c --><LookupTypeObject Name=\"status\"><!-- c --><Option Code=\"NEW\" /></LookupTypeObject>" +
                "<StandardObject Name=\"order\"><!-- c --><Properties><String Name=\"code\" /></Properties></StandardObject><StandardObject Name=\"line\" /></Objects>" +
                "<Associations><!-- c --><Many-One Name=\"lo\"><!-- c --><Left Type=\"line\" /><Right Type=\"order\" /></Many-One></Associations>" +
                "<Loaders><!-- c --><Loader Name=\"l\"><!-- c --><LoadedObject Type=\"line\" /><Filters><!-- c --><Filter Property=\"order\"><!-- c --><Filter Property=\"code\" /></Filter></Filters>" +
                "<Sorts><!-- c --><Ascending Property=\"ID\" /></Sorts></Loader></Loaders></Schema></Database></Project>");
            Schema schema = Project.GetProject(path, Path.Combine(Path.GetDirectoryName(path), "App")).Databases["db"].Schemas["sales"];

            // Keys are compared as a sequence, so objects are expected to keep the order the
            // document declares them in.
            Assert.Equal(new[] { "status", "order", "line" }, schema.BaseObjects.Keys);
            Assert.Single(((LookupTypeObject)schema.BaseObjects["status"]).Options);
            Assert.Equal("order", schema.Associations["lo"].RightPart.RefBaseObject.Name);
            // The Filter nested under 'order' must become one sub-filter of it, not a sibling
            // filter.
            Assert.Single(schema.ObjectLoaders["l"].Filters[0].SubFilters);
            Assert.Single(schema.ObjectLoaders["l"].Sorts);
        }

        [Fact]
        public void AssociationEndsWithoutPropertyTakeTheOtherEndsName()
        {
            string folder = TestFolder.Create();
            string path = TestFolder.Write(folder, "Definition.xml", "<Project Name=\"Shop\"><Database Name=\"db\"><Schema Name=\"sales\">" +
                "<Objects><StandardObject Name=\"order\" /><StandardObject Name=\"product\" /></Objects><Associations>" +
                "<Many-One Name=\"mo\"><Left Type=\"order\" /><Right Type=\"product\" /></Many-One>" +
                "<Many-Many Name=\"mm\"><Left Type=\"order\" /><Right Type=\"product\" Property=\"sold\" /></Many-Many>" +
                "</Associations></Schema></Database></Project>");
            Schema schema = Project.GetProject(path, Path.Combine(folder, "App")).Databases["db"].Schemas["sales"];

            // With no Property on either Many-One end, the left end takes the right type's name
            // ('product') and the right end takes the left type's name plus 'List' ('orderList').
            // On the Many-Many the unnamed left end becomes 'productList', while the explicit
            // 'sold' is kept.
            Assert.Equal("product", schema.Associations["mo"].LeftPart.Property);
            Assert.Equal("orderList", schema.Associations["mo"].RightPart.Property);
            Assert.Equal("productList", schema.Associations["mm"].LeftPart.Property);
            Assert.Equal("sold", schema.Associations["mm"].RightPart.Property);
        }
    }
}
