/*
 * Reads text or streams embedded as manifest resources, either from a given assembly or from the
 * assembly that called these methods. It also creates directories, and creates text files with
 * control over overwriting. All resource helpers resolve through GetEmbedResStream, which builds
 * the full resource name from the assembly's simple name.
 */
using System;
using System.IO;
using System.Reflection;

namespace Utils.IO
{
    public static class IO
    {
        public static string GetEmbedResTextFromCalAsm(string path)
        {
            // GetCallingAssembly is evaluated here, so it names the assembly that called this
            // method; the reader detects a byte-order mark and closes the resource stream when
            // disposed.
            using (StreamReader reader = new StreamReader(GetEmbedResStream(path, Assembly.GetCallingAssembly()), true))
                return reader.ReadToEnd();
        }

        public static string GetEmbedResText(string path, Assembly resourceAssembly)
        {
            using (StreamReader reader = new StreamReader(GetEmbedResStream(path, resourceAssembly), true))
                return reader.ReadToEnd();
        }

        public static Stream GetEmbedResStream(string path, Assembly resourceAssembly)
        {
            // The resource name is the simple assembly name, a dot, then the dotted path: for
            // assembly Lib and path "Templates.a.txt" the key is "Lib.Templates.a.txt".
            string resFullKey = resourceAssembly.GetName().Name + "." + path;
            Stream resStream = resourceAssembly.GetManifestResourceStream(resFullKey);
            if (resStream == null)
                throw new Exception(String.Format("Could not locate resource stream '{0}' in assembly '{1}'", resFullKey, resourceAssembly.FullName));
            return resStream;
        }

        public static Stream GetEmbedResStreamCalAsm(string path)
        {
            return GetEmbedResStream(path, Assembly.GetCallingAssembly());
        }

        public static DirectoryInfo CreateSubDirIfNotExists(DirectoryInfo rootDir, string subDirName)
        {
            DirectoryInfo subDir = new DirectoryInfo(Path.Combine(rootDir.FullName, subDirName));
            if (!subDir.Exists)
                subDir.Create();
            return subDir;
        }

        public static FileInfo CreateTextFile(this DirectoryInfo rootDir, string fileName, string fileContents, bool overWrite, bool skipIfUnchanged)
        {
            FileInfo currentFile = new FileInfo(Path.Combine(rootDir.FullName, fileName));
            // Without overWrite, an existing file is returned untouched; with it, the file is
            // rewritten unless skipIfUnchanged finds identical content.
            if (overWrite || !currentFile.Exists)
            {
                if (currentFile.Exists)
                {
                    if (skipIfUnchanged)
                    {
                        string currentFileContent = File.ReadAllText(currentFile.FullName);
                        if (currentFileContent == fileContents)
                            return currentFile;
                    }
                    if (currentFile.IsReadOnly)
                        throw new Exception(string.Format("File {0} is readonly, cannot make changes", currentFile.FullName));
                }
                // CreateText truncates any existing file and writes UTF-8.
                StreamWriter sw = currentFile.CreateText();
                sw.Write(fileContents);
                sw.Close();
            }
            return currentFile;
        }
    }
}
