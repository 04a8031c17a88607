/*
 * Gives tests unique folders under the system temp path and writes text files into them, creating
 * any parent folders a relative path names.
 */
using System;
using System.IO;

namespace rallaVex.Tests
{
    static class TestFolder
    {
        public static string Create()
        {
            string path = Path.Combine(Path.GetTempPath(), "rallaVexTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string Write(string folder, string relativePath, string content)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }
    }
}
