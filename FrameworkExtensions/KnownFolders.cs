using System;
using System.IO;
using System.Runtime.InteropServices;

namespace FrameworkExtensions
{
    /// <summary>
    /// Shell known folders used by the callers.
    /// </summary>
    public enum KnownFolder
    {
        Downloads
    }

    /// <summary>
    /// Looks up shell known folder paths.
    /// </summary>
    public static class KnownFolders
    {
        private static readonly Guid DownloadsId = new Guid("374DE290-123F-4565-9164-39C4925E467B");

        /// <summary>
        /// Path of the known folder for the current user, or for the Default user profile when
        /// <paramref name="defaultUser"/> is true. When the shell call fails, the Downloads folder
        /// under the user profile is returned.
        /// </summary>
        public static string GetPath(KnownFolder knownFolder, bool defaultUser)
        {
            try
            {
                Marshal.ThrowExceptionForHR(SHGetKnownFolderPath(DownloadsId, 0, new IntPtr(defaultUser ? -1 : 0), out var pathPointer));
                var path = Marshal.PtrToStringUni(pathPointer);
                Marshal.FreeCoTaskMem(pathPointer);
                return path;
            }
            catch
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            }
        }

        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr ppszPath);
    }
}
