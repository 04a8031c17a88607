using System;
using System.Collections.Generic;

namespace rallaVex.DBVersioning
{
    /// <summary>
    /// A database version and the scripts that bring a database to it.
    /// </summary>
    public class DbVersion
    {
        public DbVersion(Version version)
        {
            Version = version;
            VersionScripts = new List<VersionScript>();
        }

        public Version Version { get; private set; }

        public List<VersionScript> VersionScripts { get; private set; }
    }
}
