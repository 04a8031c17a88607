/*
 * Gives a file's path relative to a directory by removing the directory path, with its trailing
 * separator, from the file's full path: C:\a and C:\a\b\c.txt give b\c.txt.
 */
using System;
using System.IO;

namespace Utils.IO
{
    public static class FileInfoExtensions
    {
        public static string GetRelativePathTo(this FileInfo fileInfo, DirectoryInfo directoryInfo)
        {
            string parentPath = Path.Combine(directoryInfo.FullName, "dummy.txt").Replace("dummy.txt", "");
            return fileInfo.FullName.Replace(parentPath, "");
        }
    }
}
