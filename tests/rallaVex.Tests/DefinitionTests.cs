using System;
using System.IO;
using rallaVex.CoreGen.Generation.XMLSchema;
using Xunit;

namespace rallaVex.Tests
{
    public class DefinitionTests
    {
        static Exception Read(string schemaContent)
        {
            string folder = TestFolder.Create();
            string path = TestFolder.Write(folder, "Definition.xml",
                "<Project Name=\"Shop\"><Database Name=\"db\"><Schema Name=\"sales\">" + schemaContent + "</Schema></Database></Project>");
            return Record.Exception(() => Project.GetProject(path, Path.Combine(folder, "App")));
        }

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
            Exception exception = Read("<Objects><StandardObject Name=\"order\" /></Objects>" +
                                       "<Associations><Many-One Name=\"o-c\"><Left Type=\"order\" /><Right Type=\"customer\" /></Many-One></Associations>");
            Assert.IsType<ApplicationException>(exception);
            Assert.Contains("baseObject 'customer'", exception.Message);
        }
    }
}
