using System;
using System.IO;
using Utils.Text;

namespace rallaVex.DBVersioning
{
    /// <summary>
    /// One .sql file whose name carries an a.b.c.d version; scripts order by version, then path.
    /// </summary>
    public class VersionScript : IComparable<VersionScript>
    {
        public VersionScript(string filePath)
        {
            FilePath = filePath;
            Version = Path.GetFileName(filePath).FindVersion();
        }

        public string FilePath { get; private set; }

        public Version Version { get; private set; }

        public int CompareTo(VersionScript other)
        {
            int byVersion = Version.CompareTo(other.Version);
            return byVersion != 0 ? byVersion : string.CompareOrdinal(FilePath, other.FilePath);
        }
    }
}
