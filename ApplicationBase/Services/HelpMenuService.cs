/*
 * Runs the help menu commands: the about box, the update check and install flow, feedback, license
 * registration and deactivation, and opening support or tutorial pages. Every window is owned by
 * the application's main window and shown modally. The update flow chains modal windows (what's
 * new, download, ready to install). Each step goes on only when the previous window returns true,
 * and the flow ends by starting the downloaded installer and exiting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using ApplicationBase.Models;
using ApplicationBase.Views;
using ApplicationBase.ViewControls;
using ApplicationBase.ViewModels;
using ApplicationBase.WebCommunicator;
using ApplicationBase.WebCommunicator.ProxyModels;

namespace ApplicationBase.Services {
    public static class HelpMenuService {
        public static void ShowAbout() {
            var windowModel = new AboutViewModel();
            Window mainWindow = QuadeTiaApplication.Current.MainWindow;
            var window = new AboutWindow { DataContext = windowModel, Owner = mainWindow };
            window.ShowDialog();
        }


        public static void CheckForUpdateFromGui() {
            Window mainWindow = QuadeTiaApplication.Current.MainWindow;
            var win = new CheckingForUpdateWindow { Owner = mainWindow };
            // Result is only read when the checking window closes with true.
            if (win.ShowDialog() == true) {
                PromptForDownloadingNewUpdate(win.Result);
            }
        }


        public static void PromptForDownloadingNewUpdate(UpdateCheckInfo updateCheckInfo) {
            ProductMetaInfo productInfo = QuadeTiaApplication.Current.ProductInfo;
            // Evaluated only if the earlier conditions are false, thanks to short-circuiting; true
            // means a paid product without a valid installed license key.
            bool getIsNotFreeButUsingTrialVersion() => !productInfo.IsFree && !LicensingService.IsValidLicenseKeyInstalled(productInfo.LicenseParameters, ProductService.GetLicenseKeyFilePath(productInfo.ProductKey));

            Window mainWindow = QuadeTiaApplication.Current.MainWindow;
            // The in-app download is offered when the update file serves both full and trial, the
            // product is free, or the user is on trial. A licensed user of a paid product whose
            // update is a separate file is instead asked to open the account page.
            if (updateCheckInfo.IsFullAndTrialSameFile || productInfo.IsFree || getIsNotFreeButUsingTrialVersion()) {
                var whatsNewVm = new WhatsNewViewerViewModel(updateCheckInfo);
                var whatsNewWindow = new WhatsNewViewerWindow { DataContext = whatsNewVm, Owner = mainWindow };
                if (whatsNewWindow.ShowDialog() == true) {
                    string installerSavePath = UpgradeFileSavePathSelector.GetLocalUpgradeInstallerSavePath(updateCheckInfo.NewVersionDownloadPublicUrl);
                    // Null means the user cancelled the save dialog for the installer.
                    if (installerSavePath == null) {
                        return;
                    }
                    var downLoaderViewModel = new FileDownloaderViewModel(updateCheckInfo.NewVersion, installerSavePath, updateCheckInfo.NewVersionDownloadPublicUrl);
                    if (new FileDownloaderWindow { Owner = mainWindow, DataContext = downLoaderViewModel }.ShowDialog() == true) {
                        // Checked even after the downloader reports success, because the file must
                        // exist before it is offered for install.
                        if (!File.Exists(installerSavePath)) {
                            CustomMessageBox.ShowError("Something went wrong! the file was not downloaded properly.", "Error");
                            return;
                        }
                        var readyToInstallViewModel = new ReadyToInstallViewModel(updateCheckInfo.NewVersion);
                        if (new ReadyToInstallWindow { Owner = mainWindow, DataContext = readyToInstallViewModel }.ShowDialog() == true) {
                            try {
                                // The exit below runs only if Process.Start does not throw;
                                // otherwise the error is shown and the application keeps running.
                                Process.Start(installerSavePath);
                                Environment.Exit(Environment.ExitCode);
                            }
                            catch (Exception procEx) {
                                CustomMessageBox.ShowError("An error occurred running the installer! " + Environment.NewLine + procEx.Message, "Error");
                            }
                        }
                    }
                }
            }
            else {
                if (CustomMessageBox.Question("There is a new version (" + updateCheckInfo.NewVersion + ") available for download. Do you want to get the new version now ?", "Get the latest version") == CustomMessageBoxResult.True) {
                    Helpers.OpenWebPage(BusinessResourceFactory.MyAccountUrl);
                }
            }
        }


        public static void SubmitQuickFeedback() {
            Window mainWindow = QuadeTiaApplication.Current.MainWindow;
            var feedbackSubmit = new FeedbackSubmitWindow { Owner = mainWindow };
            try {
                // Exceptions raised while the feedback dialog runs are shown, and the window is
                // closed.
                feedbackSubmit.ShowDialog();
            }
            catch (Exception ex) {
                CustomMessageBox.ShowError(ex.Message, "Error Communicating to the remote server.");
                feedbackSubmit.Close();
            }
        }


        public static bool RegisterWithLicenseKey(IApplicationBaseWindow baseWindow, string initialMessage) {
            Window mainWindow = QuadeTiaApplication.Current.MainWindow;
            // Registration needs a main window to own and dim, so its absence throws.
            if (mainWindow == null) {
                throw new Exception("Main window cannot be null");
            }
            var registrationWindow = new RegistrationWindow(baseWindow, initialMessage) { Owner = mainWindow };
            // The main window is dimmed to half opacity while the registration dialog is open and
            // restored after it closes.
            mainWindow.Opacity = 0.5;
            registrationWindow.ShowDialog();
            mainWindow.Opacity = 1;
            return registrationWindow.LicenseInstalledSuccess;
        }


        public static void DeActivateLicense(IApplicationBaseWindow baseWindow) {
            if (CustomMessageBox.Confirm("Are you sure that you want to deactivate the installed License Key ?", "Confirm") == CustomMessageBoxResult.True) {
                try {
                    // A delete failure is reported, but once the user has confirmed,
                    // ExecuteLogicForPurchaseRequiredApp still runs.
                    string licenseFilePath = ProductService.GetLicenseKeyFilePath(QuadeTiaApplication.Current.ProductInfo.ProductKey);
                    if (File.Exists(licenseFilePath)) {
                        File.Delete(licenseFilePath);
                    }
                }
                catch (Exception ex) {
                    CustomMessageBox.ShowError("Error Deleting the License File. " + Environment.NewLine + Environment.NewLine + ex.Message, "Error");
                }
                baseWindow.ExecuteLogicForPurchaseRequiredApp();
            }
        }


        public static void OnlineSupport() => Helpers.OpenWebPage(BusinessResourceFactory.OnlineHelpDeskUrl);

        public static void OpenOnlineTutorial(string productDocPageUrl) => Helpers.OpenWebPage(productDocPageUrl);
    }
}
