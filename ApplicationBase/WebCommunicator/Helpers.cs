/*
 * Provides helpers for the web communication layer. They open a product page in the default
 * browser with query parameters, describe the user's hardware and OS, and flatten an exception
 * chain into serializable log records. A failure while opening a page is shown in a message box. A
 * failure while gathering machine data yields a minimal record carrying the error message. Neither
 * of these two methods throws to its caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using ApplicationBase.WebCommunicator.ProxyModels;
using FrameworkExtensions;
using ApplicationBase.ViewControls;

namespace ApplicationBase.WebCommunicator
{
    internal static class Helpers
    {
        public static void OpenWebPage(string url)
        {
            try
            {
                var productKey = QuadeTiaApplication.Current.ProductInfo.ProductKey;
                // The parameters follow a literal "?". For example, a page URL U becomes
                // U?sender=app&key=K, where K is the current product key.
                url = $"{url}?sender=app&key={productKey}";
                // Process.Start with a URL hands it to the shell, which opens it with the default
                // handler.
                Process.Start(url);
            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowError("Sorry, an error occurred opening an web page. "+Environment.NewLine+ex.Message,"Error");
            }
        }

        public static UserEnvironmentInfo GetUserMachineEnvInfo()
        {
            try
            {
                var monitorSize = EnvHelpers.GetMonitorSize();
                // Produces one "width x height" entry per screen, joined by ", "; two 1920x1080
                // screens give "1920 x 1080, 1920 x 1080". No screens gives an empty string.
                var screenResolution = System.Windows.Forms.Screen.AllScreens.Length <= 0 ? string.Empty : string.Join(", ", System.Windows.Forms.Screen.AllScreens.Select(x => $"{x.Bounds.Width} x {x.Bounds.Height}"));
                // Same shape as the resolution, but built from each screen's working area, which
                // excludes taskbars and docked bars.
                var workingArea = System.Windows.Forms.Screen.AllScreens.Length <= 0 ? string.Empty : string.Join(", ", System.Windows.Forms.Screen.AllScreens.Select(x => $"{x.WorkingArea.Width} x {x.WorkingArea.Height}"));
                var userEnvironmentInfo = new UserEnvironmentInfo
                {
                    OSName = $"{OSVersionInfo.Name} {OSVersionInfo.Edition}",
                    ScreenResolution = screenResolution,
                    MonitorSize = $"{monitorSize.Width.ToString(CultureInfo.InvariantCulture)} x {monitorSize.Height.ToString(CultureInfo.InvariantCulture)}",
                    NumberOfMonitors = ScreenInformation.GetMonitorCount(),
                    NumberOfProcessor = Environment.ProcessorCount,
                    ProcessorSpeed = EnvHelpers.GetCpuSpeedInGHz().ToString("0.##") + " Ghz",
                    ErrorMessage = "",
                    InstalledRAM = EnvHelpers.GetRaminGb() + " GB",
                    MachineName = Environment.MachineName,
                    OSBits = Environment.Is64BitOperatingSystem ? 64 : 32,
                    ProcessorBits = OSVersionInfo.ProcessorBits == OSVersionInfo.ProcessorArchitecture.Amd64 ? 64 : 32,
                    OSServicePack = OSVersionInfo.ServicePack,
                    OSUserName = Environment.UserName,
                    UserDomainName = Environment.UserDomainName,
                    OSVersion = OSVersionInfo.VersionString,
                    ProcessorIdentifier = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER", EnvironmentVariableTarget.Machine),
                    ScreenWorkingArea = workingArea
                };
                return userEnvironmentInfo;

            }
            catch (Exception ex)
            {
                // The fallback keeps only the OS string, the processor count and the error
                // message. All other fields stay at their defaults.
                return new UserEnvironmentInfo
                {
                    OSName = Environment.OSVersion.ToString(),
                    NumberOfProcessor = Environment.ProcessorCount,                    
                    ErrorMessage = ex.Message
                };
            }
        }

        /// <summary>
        /// Produces one record for the exception followed by one for each InnerException, outermost
        /// first; A wrapping B wrapping C gives [A, B, C]. Only the InnerException chain is
        /// followed. A null argument throws at the first member access.
        /// </summary>
        public static SimpleExceptionLogInfo[] BuildSimpleErrorLogs(Exception thrownException)
        {
            var simpleLog = new SimpleExceptionLogInfo
            {
                Message = thrownException.Message,
                StackTrace = thrownException.StackTrace,
                ExceptionType = thrownException.GetType().ToString(),
                ExceptionSource = thrownException.Source,
                AdditionalInfo = new Dictionary<string, string>()
            };

            if (thrownException.Data.Count > 0)
            {
                foreach (var dataKey in thrownException.Data)
                {
                    // Iterating an IDictionary yields DictionaryEntry items. Entries with a null
                    // key or value are skipped. Keys are turned into text with ToString, so two
                    // keys with the same text make Add throw ArgumentException.
                    if (dataKey is System.Collections.DictionaryEntry)
                    {
                        System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)dataKey;
                        if (entry.Key != null && entry.Value != null)
                        {
                            simpleLog.AdditionalInfo.Add(entry.Key.ToString(), entry.Value.ToString());
                        }
                    }
                    
                }                
            }
            var exceptionInfos = new List<SimpleExceptionLogInfo> { simpleLog };
            
            var current = thrownException;

            while (current.InnerException != null)
            {
                current = current.InnerException;

                var innerLogInfo = new SimpleExceptionLogInfo
                {
                    Message = current.Message,
                    StackTrace = current.StackTrace,
                    ExceptionSource = current.Source,
                    ExceptionType = current.GetType().ToString(),
                    AdditionalInfo = new Dictionary<string, string>()
                };

                // Inner records copy their Data entries by the same rules as the outer one.
                if (current.Data.Count > 0)
                {
                    foreach (var dataKey in current.Data)
                    {
                        if (dataKey is System.Collections.DictionaryEntry)
                        {
                            System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)dataKey;
                            if (entry.Key != null && entry.Value != null)
                            {
                                innerLogInfo.AdditionalInfo.Add(entry.Key.ToString(), entry.Value.ToString());
                            }
                        }
                    }
                }
                exceptionInfos.Add(innerLogInfo);
            }

            return exceptionInfos.ToArray();
        }
    }
}
