using System;
using Microsoft.Win32;

namespace FrameworkExtensions
{
    /// <summary>
    /// Operating system details for reports.
    /// </summary>
    public static class OSVersionInfo
    {
        private const string CurrentVersionKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// Processor architectures as Windows names them in PROCESSOR_ARCHITECTURE.
        /// </summary>
        public enum ProcessorArchitecture
        {
            Unknown,
            X86,
            Amd64
        }

        /// <summary>
        /// Product name, e.g. "Windows 10 Pro".
        /// </summary>
        public static string Name => Registry.GetValue(CurrentVersionKey, "ProductName", null) as string;

        /// <summary>
        /// Edition, e.g. "Professional".
        /// </summary>
        public static string Edition => Registry.GetValue(CurrentVersionKey, "EditionID", null) as string;

        public static string ServicePack => Environment.OSVersion.ServicePack;

        public static string VersionString => Environment.OSVersion.Version.ToString();

        /// <summary>
        /// Architecture of the machine's processor; Unknown when Windows names another one.
        /// </summary>
        public static ProcessorArchitecture ProcessorBits =>
            Enum.TryParse(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE", EnvironmentVariableTarget.Machine), true, out ProcessorArchitecture architecture)
                ? architecture
                : ProcessorArchitecture.Unknown;
    }
}
