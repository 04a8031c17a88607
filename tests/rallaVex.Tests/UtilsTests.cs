using System;
using System.IO;
using Utils.Logging;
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

            Assert.Equal(24, salt.Length);
            Assert.Equal(hash, again);
            Assert.NotEqual(hash, wrong);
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
    }
}
