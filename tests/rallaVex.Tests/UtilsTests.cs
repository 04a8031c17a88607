/*
 * Checks Utils helpers directly: salted password hashing, the file logger's line format, how
 * Config merges command-line and file settings, parsing a string into a list, and TextTemplate
 * placeholder filling.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Utils.Configuration;
using Utils.Logging;
using Utils.Text;
using Utils.Security;
using Xunit;

namespace rallaVex.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void PasswordHashIsMatchedByRehashingWithItsSaltOnly()
        {
            string hash, salt, again, wrong;
            Security.HashPassword("s3cret", 16, out hash, out salt);
            Security.HashPassword("s3cret", salt, out again);
            Security.HashPassword("secret", salt, out wrong);

            // The 16-byte salt is returned as base64, and 16 bytes encode to 24 characters.
            Assert.Equal(24, salt.Length);
            Assert.Equal(hash, again);
            Assert.NotEqual(hash, wrong);
            // The stored hash must differ from a plain Hash of the salt bytes followed by the
            // password bytes.
            Assert.NotEqual(Security.Hash(Convert.FromBase64String(salt).Concat(Encoding.UTF8.GetBytes("s3cret")).ToArray()), hash);
        }

        [Fact]
        public void FileLoggerAppendsOneLinePerEntry()
        {
            string path = Path.Combine(TestFolder.Create(), "log.txt");
            var logger = new FileLogger(path);
            logger.Log(LogLevel.INFO, "first");
            logger.Log(LogLevel.ERROR, "second");

            string[] lines = File.ReadAllLines(path);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" - INFO: first", lines[0]);
            Assert.EndsWith(" - ERROR: second", lines[1]);
        }

        [Fact]
        public void CommandLineWinsOverTheAppConfigFileAndSplitsAtTheFirstEquals()
        {
            string file = TestFolder.Write(TestFolder.Create(), "settings.xml",
                "<configuration><appSettings><add key='BaseNamespace' value='FromFile' /><add key='DbCodeSubPath' value='Scripts' /></appSettings></configuration>");
            // Only the first '=' splits key from value, so the connection string keeps its own
            // '='; spaces around key and value are trimmed, so 'BaseNamespace = Company' gives
            // 'Company'.
            Config.Init(new[] { "AppConfigFile=" + file, "BaseNamespace = Company", "DbConnectionString=Data Source=x;a=b" });

            Assert.Equal("Company", Config.Get("BaseNamespace"));
            // All levels are listed with the command-line value before the file value.
            Assert.Equal(new List<string> { "Company", "FromFile" }, Config.GetAllLevels<string>("BaseNamespace"));
            Assert.Equal("Scripts", Config.Get("DbCodeSubPath"));
            Assert.Equal("Data Source=x;a=b", Config.Get("DbConnectionString"));
            // Parse splits at ';' and trims each part, so "SQL; HBM" gives "SQL" and "HBM".
            Assert.Equal(new List<string> { "SQL", "HBM" }, "SQL; HBM".Parse<List<string>>());
            // A setting without '=' makes Init throw.
            Assert.Throws<Exception>(() => Config.Init(new[] { "GenerateDL" }));
        }

        [Fact]
        public void TemplateFillsEveryUseOfAPlaceholderAndKeepsDoubledColons()
        {
            // Every use of :name: is filled, and the doubled colon in "urn::x" collapses to a
            // single colon.
            TextTemplate template = TextTemplate.GetFromContent("<m xmlns=\"urn::x\" a=\":name:\">:name:</m>");
            template["name"] = "Order";
            Assert.Equal("<m xmlns=\"urn:x\" a=\"Order\">Order</m>", template.GetFilledInTemplate());
            // Setting a name the template does not contain throws.
            Assert.Throws<KeyNotFoundException>(() => template["other"] = "x");
        }
    }
}
