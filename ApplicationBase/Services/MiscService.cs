using System;
using System.IO;
using System.Windows;
using ApplicationBase.Models;
using ApplicationBase.ViewControls;
using ApplicationBase.Views;
using CustomControls;
using FrameworkExtensions;

namespace ApplicationBase.Services {
    public static class MiscService {
        /// <summary>
        /// Opens the error reporting window.
        /// </summary>
        /// <param name="callingApp">The calling application.</param>
        /// <param name="durationStr">The duration string.</param>
        /// <param name="thrownException">The thrown exception.</param>
        public static void ReportError(QuadeTiaApplication callingApp, string durationStr, Exception thrownException) {
            var window = new ErrorReportingWindow(callingApp, durationStr, thrownException);
            window.ShowDialog();
        }

        /// <summary>
        /// Gets and sets the window title by adding information about the loaded file name as prefix.
        /// </summary>
        /// <param name="jsonSourceFilePath">The json source file path.</param>
        /// <param name="title">The title.</param>
        /// <param name="operationType">Type of the operation.</param>
        /// <returns></returns>
        public static string GetWindowTitle(string jsonSourceFilePath, string title, FileOperationType operationType) {
            string sourceFileName = Path.GetFileNameWithoutExtension(jsonSourceFilePath);
            string operationTypeTitle = string.Empty;

            switch (operationType) {
                case FileOperationType.None:
                    break;
                case FileOperationType.Loading:
                    operationTypeTitle = $"{operationType}...";
                    break;
                case FileOperationType.Saving:
                    operationTypeTitle = $"{operationType}...";
                    break;
                default:
                    operationTypeTitle = operationType.ToString();
                    break;
            }

            return !string.IsNullOrWhiteSpace(sourceFileName) || !string.IsNullOrWhiteSpace(operationTypeTitle)
                ? $"{operationTypeTitle} {sourceFileName} - {title}"
                : title;
        }
    }

    public class TrialPeriodInfo {
        public TrialPeriodInfo(DateTime? firstRunTimeStamp, int evaluationDays) {
            DateTime startDate = firstRunTimeStamp ?? DateTime.Now;
            DaysInUse = (int)(DateTime.Now - startDate).TotalDays;
            TrialDaysLeft = evaluationDays - DaysInUse;
            IsTrialExpired = DaysInUse > evaluationDays;
        }

        public int DaysInUse { get; }
        public int TrialDaysLeft { get; }
        public bool IsTrialExpired { get; }
    }
}
