/*
 * Drives the setup's Installer1 custom action against a temp folder laid out like an installation.
 * The layout holds a program folder with the generator config, plus project and item template
 * folders for the 2008 and 2010 entries. Installer fills the context parameters the action reads,
 * with vs2010check chosen per test, and the tests then inspect the zips, templates and config
 * files left behind. xUnit builds a new instance for each test, so each test gets its own root.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using Ionic.Zip;
using SetupInstall;
using Xunit;

namespace rallaVex.Tests
{
    public class InstallerTests
    {
        /// <summary>
        /// The source templates are taken from the repository, three levels above the test output
        /// folder.
        /// </summary>
        static readonly string Templates = Path.Combine(Generation.Bin, "..", "..", "..", "SetupInstall", "Templates");
        readonly string root = TestFolder.Create();
        readonly string targetDir;

        public InstallerTests()
        {
            // The path contains a space and ends with a separator; the install is expected to
            // append file names directly to it and to write the space as %20 in the schema
            // location.
            targetDir = Path.Combine(root, "Program Files", "rallaVex") + Path.DirectorySeparatorChar;
            TestFolder.Write(targetDir, "rallaVex.Generator.exe.config",
                "<configuration><appSettings><add key='GenerationTargets' value='SQL' /></appSettings></configuration>");
            LayOutTemplates();
        }

        /// <summary>
        /// The setup lays out the template folders before it runs the custom action.
        /// </summary>
        void LayOutTemplates()
        {
            foreach (string version in new[] { "2008", "2010" })
            {
                Copy(Path.Combine(Templates, "rallaVex"), Path.Combine(root, version, "proj"));
                Copy(Path.Combine(Templates, "SQLItemTemplate"), Path.Combine(root, version, "item"));
            }
        }

        /// <summary>
        /// Copies only the top-level files of a template folder and overwrites existing ones.
        /// </summary>
        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
        }

        Installer1 Installer(string vs2010check)
        {
            var installer = new Installer1 { Context = new InstallContext() };
            installer.Context.Parameters["targetdir"] = targetDir;
            installer.Context.Parameters["vs2008check"] = "1";
            // Only the 2010 flag varies per test; with "0" the 2010 project folder is expected to
            // keep its loose files and get no zip.
            installer.Context.Parameters["vs2010check"] = vs2010check;
            foreach (string version in new[] { "2008", "2010" })
            {
                installer.Context.Parameters["vs" + version + "projtemp"] = Path.Combine(root, version, "proj");
                installer.Context.Parameters["vs" + version + "ittemp"] = Path.Combine(root, version, "item");
            }
            return installer;
        }

        static string ZipEntry(string zip, string entry)
        {
            // The entry name must match exactly; the text is read in full before the readers and
            // the zip are disposed.
            using (ZipFile file = ZipFile.Read(zip))
            using (var reader = new StreamReader(file[entry].OpenReader()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void InstallZipsTheTemplatesAndWritesTheSettings()
        {
            Installer("0").Install(new Hashtable());

            string projectZip = Path.Combine(root, "2008", "proj", "rallaVex.zip");
            // Install replaces the loose template files with a single zip named after the template
            // folder.
            Assert.Equal(new[] { projectZip }, Directory.GetFiles(Path.Combine(root, "2008", "proj")));
            // The space in targetDir is expected as %20 in the schema location but kept as is in
            // the csproj command, which wraps the path in &quot;.
            Assert.Contains("xsi:noNamespaceSchemaLocation=\"" + targetDir.Replace(" ", "%20") + "PERML.xsd\"", ZipEntry(projectZip, "Definition.xml"));
            Assert.Contains("&quot;" + targetDir + "rallaVex.Generator.exe&quot;", ZipEntry(projectZip, "rallaVexTemplate.csproj"));
            Assert.Contains("SQLItemTemplateWE", ZipEntry(Path.Combine(root, "2008", "item", "SQLItemTemplate.zip"), "SQLItemTemplate.vstemplate"));
            Assert.True(File.Exists(Path.Combine(root, "2010", "proj", "Definition.xml")));
            Assert.False(File.Exists(Path.Combine(root, "2010", "proj", "rallaVex.zip")));

            string config = File.ReadAllText(Path.Combine(targetDir, "rallaVex.Generator.exe.config"));
            // The GenerationTargets entry written by the constructor must be replaced rather than
            // duplicated, and set to all three targets.
            Assert.Single(config.Split('\n'), l => l.Contains("key=\"GenerationTargets\""));
            Assert.Contains("key=\"GenerationTargets\" value=\"SQL;HBM;CS\"", config);
            Assert.Contains("key=\"UtilsDllPath\" value=\"" + targetDir + "Utils.dll\"", config);
            Assert.Contains("key=\"GenerationTargetAsm-CS\" value=\"" + targetDir + "rallaVex.CsGen.dll\"", config);
            Assert.Contains("<appSettings>", File.ReadAllText(Path.Combine(targetDir, "SystemAppConfigFile.xml")));
        }

        [Fact]
        public void ReinstallKeepsAnEditedSystemAppConfigFileAndUninstallRemovesTheZips()
        {
            Installer("1").Install(new Hashtable());
            File.WriteAllText(Path.Combine(targetDir, "SystemAppConfigFile.xml"), "edited");
            // The first install zipped away the loose template files, so they are laid out again
            // before the second install.
            LayOutTemplates();
            Installer("1").Install(new Hashtable());
            // A SystemAppConfigFile.xml that is already present must survive a reinstall
            // unchanged.
            Assert.Equal("edited", File.ReadAllText(Path.Combine(targetDir, "SystemAppConfigFile.xml")));

            Installer("1").Uninstall(new Hashtable());
            // Uninstall is expected to delete every zip under root, for both versions and both
            // template kinds.
            Assert.Empty(Directory.GetFiles(root, "*.zip", SearchOption.AllDirectories));
        }
    }
}
