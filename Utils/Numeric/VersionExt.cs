using System;

namespace Utils.Numeric
{
    public static class VersionExt
    {
        /// <summary>
        /// Component-wise sum. Undefined Build or Revision is -1, and any negative result makes the
        /// constructor throw.
        /// </summary>
        public static Version Add(this Version version, int major, int minor, int build, int revision)
        {
            return new Version(version.Major + major, version.Minor + minor, version.Build + build, version.Revision + revision);
        }
    }

}
