using System;
using System.IO;
using Xunit;

namespace rallaVex.Tests
{
    /// <summary>
    /// The wizard runs in the Visual Studio stand-in, as a user adding the SQL item would run it.
    /// </summary>
    public class SqlItemWizardTests
    {
        [Fact]
        public void VersionIsTheOneAfterTheNewestScriptOfDbCode()
        {
            string dbCode = TestFolder.Create();
            TestFolder.Write(dbCode, "1.0.0.1 - Shop.sql", "");
            TestFolder.Write(dbCode, "Generated/1.0.0.3 - Shop.sql", "");
            Assert.Equal(Tuple.Create(0, "1.0.0.4"), Generation.RunProgram("VisualStudioHost.exe", dbCode));
        }

        [Fact]
        public void NoActiveProjectIsAnError()
        {
            Assert.Equal(Tuple.Create(1, "Active projects is 0"), Generation.RunProgram("VisualStudioHost.exe"));
        }
    }
}
