using System;
using System.IO;

namespace FrameworkExtensions
{
    /// <summary>
    /// Small general helpers.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// Drops trailing zero parts after major.minor, e.g. "2.1.0.0" gives "2.1" and "2.1.3.0"
        /// gives "2.1.3". Text that is not a version is returned unchanged.
        /// </summary>
        public static string GetFriendlyDisplayVersionString(string version)
        {
            if (!Version.TryParse(version, out var parsed))
            {
                return version;
            }

            if (parsed.Revision > 0)
            {
                return parsed.ToString(4);
            }

            return parsed.Build > 0 ? parsed.ToString(3) : parsed.ToString(2);
        }

        /// <summary>
        /// True when a file can be created in the folder (a temporary file is created and deleted).
        /// </summary>
        public static bool HasWriteAccessToFolder(string folderPath)
        {
            try
            {
                using (File.Create(Path.Combine(folderPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a byte count in the largest fitting unit, e.g. 1536 gives "1.5 KB".
        /// </summary>
        public static string GetBytesToMeaningfulString(long bytes)
        {
            string[] units = { "Bytes", "KB", "MB", "GB", "TB" };
            double value = bytes;
            var unit = 0;
            while (Math.Abs(value) >= 1024 && unit < units.Length - 1)
            {
                value /= 1024;
                unit++;
            }

            return $"{value:0.##} {units[unit]}";
        }
    }
}
