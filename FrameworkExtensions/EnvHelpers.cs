using System;
using System.Drawing;
using System.Linq;
using System.Management;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;

namespace FrameworkExtensions
{
    /// <summary>
    /// Hardware details of the local machine for reports.
    /// </summary>
    public static class EnvHelpers
    {
        /// <summary>
        /// Physical size of the first monitor in centimetres, as the monitor reports it to WMI.
        /// </summary>
        public static Size GetMonitorSize()
        {
            using (var searcher = new ManagementObjectSearcher(@"root\wmi", "SELECT MaxHorizontalImageSize, MaxVerticalImageSize FROM WmiMonitorBasicDisplayParams"))
            using (var monitors = searcher.Get())
            {
                var monitor = monitors.Cast<ManagementObject>().First();
                return new Size(Convert.ToInt32(monitor["MaxHorizontalImageSize"]), Convert.ToInt32(monitor["MaxVerticalImageSize"]));
            }
        }

        /// <summary>
        /// Nominal speed of the first processor in GHz, from the registry.
        /// </summary>
        public static double GetCpuSpeedInGHz()
        {
            var megahertz = Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "~MHz", 0);
            return Convert.ToDouble(megahertz) / 1000;
        }

        /// <summary>
        /// Installed physical memory in whole GB.
        /// </summary>
        public static int GetRaminGb()
        {
            return (int)Math.Round(new ComputerInfo().TotalPhysicalMemory / (1024.0 * 1024 * 1024));
        }
    }
}
