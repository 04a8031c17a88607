using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utils.Numeric;

namespace rallaVex.DBVersioning
{
    /// <summary>
    /// Finds the versioned scripts of a folder and the version that comes after them.
    /// </summary>
    public class DbDeployer
    {
        /// <summary>
        /// Adds every .sql file of the folder and its subfolders whose name carries a version;
        /// other files are skipped. Each version's scripts stay sorted.
        /// </summary>
        public static void ScanDirectory(Dictionary<Version, DbVersion> versions, DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles("*.sql", SearchOption.AllDirectories))
            {
                VersionScript script;
                try
                {
                    script = new VersionScript(file.FullName);
                }
                catch (Exception)
                {
                    continue;
                }

                if (!versions.ContainsKey(script.Version))
                    versions[script.Version] = new DbVersion(script.Version);
                versions[script.Version].VersionScripts.Add(script);
            }

            foreach (DbVersion version in versions.Values)
                version.VersionScripts.Sort();
        }

        /// <summary>
        /// The highest version plus 0.0.0.1, or 1.0.0.0 when there is none.
        /// </summary>
        public static Version GetNextVersion(List<Version> versions)
        {
            if (versions.Count == 0)
                return new Version(1, 0, 0, 0);
            return versions.Max().Add(0, 0, 0, 1);
        }

        public static Version GetNextVersion(DirectoryInfo directory)
        {
            var versions = new Dictionary<Version, DbVersion>();
            ScanDirectory(versions, directory);
            return GetNextVersion(versions.Keys.ToList());
        }
    }
}
