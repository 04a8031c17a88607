using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace rallaVex.Tests
{
    /// <summary>
    /// The wizard runs in the Visual Studio stand-in, as a user adding the SQL item would run it.
    /// </summary>
    public class SqlItemWizardTests
    {
        static string RunVisualStudio(params string[] args)
        {
            MethodInfo main = Assembly.LoadFrom(Path.Combine(Generation.Bin, "VisualStudioHost.exe")).EntryPoint;
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString().Trim();
        }

        [Fact]
        public void VersionIsTheOneAfterTheNewestScriptOfDbCode()
        {
            string dbCode = TestFolder.Create();
            TestFolder.Write(dbCode, "1.0.0.1 - Shop.sql", "");
            TestFolder.Write(dbCode, "Generated/1.0.0.3 - Shop.sql", "");
            Assert.Equal("1.0.0.4", RunVisualStudio(dbCode));
        }

        [Fact]
        public void NoActiveProjectIsAnError()
        {
            Assert.Equal("Active projects is 0", RunVisualStudio());
        }
    }
}
