/*
 * Checks DbDeployer's folder scan and its next-version rule on fresh test folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using rallaVex.DBVersioning;
using Xunit;

namespace rallaVex.Tests
{
    public class DbDeployerTests
    {
        [Fact]
        public void ScanFindsVersionedScriptsInSubfoldersAndSkipsOthers()
        {
            string folder = TestFolder.Create();
            TestFolder.Write(folder, "1.0.0.1 - Shop.sql", "");
            TestFolder.Write(folder, "Generated/1.0.0.3 - Shop.sql", "");
            TestFolder.Write(folder, "Generated/1.0.0.3 - Data.sql", "");
            // readme.sql has no version in its name and the .txt file is not SQL, so neither may
            // show up in the result.
            TestFolder.Write(folder, "readme.sql", "");
            TestFolder.Write(folder, "1.0.0.9 - notes.txt", "");

            var versions = new Dictionary<Version, DbVersion>();
            DbDeployer.ScanDirectory(versions, new DirectoryInfo(folder));

            Assert.Equal(new[] { new Version(1, 0, 0, 1), new Version(1, 0, 0, 3) }, versions.Keys.OrderBy(v => v));
            // Scripts of one version sort by path ordinally, so Data comes before Shop.
            Assert.Equal(new[] { "1.0.0.3 - Data.sql", "1.0.0.3 - Shop.sql" },
                         versions[new Version(1, 0, 0, 3)].VersionScripts.Select(s => Path.GetFileName(s.FilePath)));
            Assert.Equal(new Version(1, 0, 0, 4), DbDeployer.GetNextVersion(new DirectoryInfo(folder)));
        }

        [Fact]
        public void NextVersionOfAnEmptyFolderIsTheFirst()
        {
            Assert.Equal(new Version(1, 0, 0, 0), DbDeployer.GetNextVersion(new DirectoryInfo(TestFolder.Create())));
        }
    }
}
