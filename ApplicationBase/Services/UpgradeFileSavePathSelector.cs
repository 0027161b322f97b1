/*
 * Chooses the local path for a downloaded upgrade installer, named after the last segment of its
 * download URL. It returns that path, or null when the user cancels a save dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FrameworkExtensions;
using ApplicationBase.ViewControls;
using ApplicationBase.ViewModels;
using ApplicationBase.Views;
using ApplicationBase.WebCommunicator;
using ApplicationBase.WebCommunicator.ProxyModels;

namespace ApplicationBase.Services {
    public static class UpgradeFileSavePathSelector {
        public static string GetLocalUpgradeInstallerSavePath(string newVersionDownloadUrl) {
            var customDataFolderPath = KnownFolders.GetPath(KnownFolder.Downloads, false);
            string installerSavePath;
            // With a usable Downloads folder, a name not already taken is used without asking. A
            // clash opens a save dialog there, whose overwrite prompt guards the existing file.
            if (!string.IsNullOrWhiteSpace(customDataFolderPath) && Directory.Exists(customDataFolderPath)) {
                installerSavePath = Path.Combine(customDataFolderPath, Path.GetFileName(newVersionDownloadUrl) ?? "");
                if (File.Exists(installerSavePath)) {
                    SaveFileDialog dialog = getSaveFileDialogForInstaller(customDataFolderPath, newVersionDownloadUrl);
                    installerSavePath = dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
                }
            }
            else {
                // Without a Downloads folder, the user is always asked, starting in Documents.
                var downloadFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                SaveFileDialog dialog = getSaveFileDialogForInstaller(downloadFolder, newVersionDownloadUrl);
                installerSavePath = dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }


            return installerSavePath;
        }

        private static SaveFileDialog getSaveFileDialogForInstaller(string downloadFolder, string newVersionDownloadUrl) {
            // Example: a URL ending in "/Setup.exe" gives ".exe", so the filter becomes
            // "Application Setup Files | *.exe" and the suggested name "Setup.exe".
            var defaultExtension = Path.GetExtension(newVersionDownloadUrl);
            var dialog = new SaveFileDialog {
                OverwritePrompt = true,
                FileName = Path.GetFileName(newVersionDownloadUrl),
                AddExtension = true,
                DefaultExt = defaultExtension,
                Title = "Please select a location where you want to save the New version installer",
                Filter = "Application Setup Files | *" + defaultExtension,
                InitialDirectory = downloadFolder
            };
            return dialog;
        }
    }
}
