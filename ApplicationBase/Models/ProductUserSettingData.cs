/*
 * Per-user settings: last browsed folder, update-check choice and time, dialog filter indices, and
 * first and last run times, plus a helper that picks a usable starting folder for file dialogs.
 */
using System;
using System.IO;

namespace ApplicationBase.Models
{
    public class ProductUserSettingData
    {
        public string LastBrowsedFolderPath { get; set; }

        public bool CheckForUpdateAutomatically { get; set; }

        public int ImageExportFilterIndex { get; set; }

        public int RationalWillOpenFileDialogFilterIndex { get; set; }

        public int BayesianDoctorFileDialogFilterIndex { get; set; }
        /// <summary>
        /// Not nullable, so it reads DateTime.MinValue until assigned.
        /// </summary>
        public DateTime LastTimeCheckedUpdateAutomatically { get; set; }

        public DateTime? FirstRunTimeStamp { get; set; }
        public DateTime? LastRunTimeStamp { get; set; }

        public string GetInitialDirectory()
        {
            var initialDirectory = this.LastBrowsedFolderPath;
            // Falls back to the user's Personal folder when the saved path is empty or no longer
            // exists, such as a deleted folder.
            if (string.IsNullOrEmpty(initialDirectory) || !Directory.Exists(initialDirectory))
            {
                initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            return initialDirectory;
        }
    }
}
