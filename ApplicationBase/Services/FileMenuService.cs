/*
 * Runs the file menu commands for a project window: starting a new instance, opening, loading,
 * saving, save-as and exiting. Open and save paths come from common dialogs. Each dialog starts in
 * the folder read from the product settings through ProductService and writes the folder it ends
 * in back to them. Loading and saving follow one pattern: show the busy indicator and put an
 * operation word in the title, do the file work, show a completed word for one second, then
 * restore the plain title. A failure hides the indicator, resets the title and shows an error box.
 * The model's IsThisProjectLoadedFromAFile flag decides whether Save writes in place or asks for a
 * path first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using ApplicationBase.Models;
using ApplicationBase.ViewControls;
using Microsoft.Win32;

namespace ApplicationBase.Services {
    public static class FileMenuService {
        /// <summary>
        /// Logic for new problem command
        /// </summary>
        public static void NewProject() {
            // The running assembly is started again with no arguments, so the new project opens in
            // a separate process; a start failure is shown to the user, not thrown.
            string runningAssemblyPath = QuadeTiaApplication.Current.AssemblyInfo.AssemblyLocation;
            try {
                Process.Start(runningAssemblyPath);
            }
            catch (Exception ex) {
                CustomMessageBox.ShowError($"Error running a new instance of the application. {Environment.NewLine}{Environment.NewLine}{ex.Message}", "Error");
            }
        }

        /// <summary>
        /// Loads the project with file path.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="baseWindow">The base window.</param>
        /// <param name="senderProjectViewModel">The sender project view model.</param>
        /// <param name="filePath">The file path.</param>
        public static async Task LoadProjectWithFilePath<T>(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel, string filePath) {
            baseWindow.ShowBusyIndicator();
            try {
                // The title uses the path of the previously loaded file, or none, because
                // LoadedProjectFilePath is only replaced after parsing succeeds.
                refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Loading);

                string fileContents = File.ReadAllText(filePath);

                // If the model throws while parsing, the flag and path below are not set, so the
                // project keeps its previous file identity.
                senderProjectViewModel.PerformTaskAfterLoadingFile(fileContents);

                senderProjectViewModel.IsThisProjectLoadedFromAFile = true;
                senderProjectViewModel.LoadedProjectFilePath = filePath;

                baseWindow.PrepareViewAfterLoadingFile();

                baseWindow.HideBusyIndicator();

                refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Loaded);
                // Resumes on the captured context so that the title can be reset on the window
                // after the one-second "Loaded" display.
                await Task.Delay(1000).ConfigureAwait(true);
                refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.None);
            }
            catch (Exception ex) {
                baseWindow.HideBusyIndicator();
                refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.None);

                CustomMessageBox.ShowError($"There were some error on loading the file. Error: {ex.Message}", "Loading Data");
            }
        }


        public static async Task OpenProject<T>(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel) {
            // A cancelled dialog yields an empty path, which ends the command here.
            string filePath = ShowOpenFileDialog(senderProjectViewModel.OpenFileDialogHeader, senderProjectViewModel.FileDialogFilter, 0).FilePath;
            if (string.IsNullOrEmpty(filePath)) {
                return;
            }

            // The file is loaded into this window only when it holds an empty project that did not
            // come from a file. Otherwise a new process opens it and the current project stays
            // untouched. The quotes keep a path with spaces as one argument.
            bool isEmptyProjectInMemory = !senderProjectViewModel.IsThisProjectLoadedFromAFile && senderProjectViewModel.IsProjectEmpty;
            if (isEmptyProjectInMemory) {
                await LoadProjectWithFilePath<T>(baseWindow, senderProjectViewModel, filePath);
            }
            else {
                string runningAssemblyPath = QuadeTiaApplication.Current.AssemblyInfo.AssemblyLocation;
                try {
                    Process.Start(runningAssemblyPath, "\"" + filePath + "\"");
                }
                catch (Exception ex) {
                    CustomMessageBox.ShowError($"Error running a new instance of the application. {Environment.NewLine}{Environment.NewLine}{ex.Message}", "Error");
                }
            }
        }


        public static async Task SaveProject(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel) {
            //if this file was loaded from a physical file, then simply update the existing file
            //else execute 'Save As' command
            if (!senderProjectViewModel.IsThisProjectLoadedFromAFile) {
                // A project not yet tied to a file asks for a path and stores it straight into the
                // model. On cancel the path is empty: SaveActionExecuted is still called and the
                // flag stays false, so the next Save asks again.
                senderProjectViewModel.LoadedProjectFilePath = showSaveFileDialog(senderProjectViewModel, senderProjectViewModel.SaveFileDialogHeader, senderProjectViewModel.FileDialogFilter, 0);
                if (string.IsNullOrEmpty(senderProjectViewModel.LoadedProjectFilePath)) {
                    baseWindow.SaveActionExecuted();
                    return;
                }
                senderProjectViewModel.IsThisProjectLoadedFromAFile = true;
            }

            await saveProject(baseWindow, senderProjectViewModel);
        }


        public static async Task SaveAsProject(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel) {
            // Save As always asks for a path. A cancel leaves the model unchanged; on success the
            // model points at the new path, so later Saves write there.
            string filePath = showSaveFileDialog(senderProjectViewModel, senderProjectViewModel.SaveFileDialogHeader, senderProjectViewModel.FileDialogFilter, 0);
            if (string.IsNullOrEmpty(filePath)) {
                return;
            }

            senderProjectViewModel.IsThisProjectLoadedFromAFile = true;
            senderProjectViewModel.LoadedProjectFilePath = filePath;

            await saveProject(baseWindow, senderProjectViewModel);
        }


        /// <summary>
        /// "All files" is appended as an extra filter pair, so the filter argument must itself be a
        /// complete pipe-separated list. Settings are only written back when the user confirms.
        /// </summary>
        public static SelectedFileInfoFromDialog ShowOpenFileDialog(string title, string filter, int filterIndex) {
            ProductMetaInfo productInfo = QuadeTiaApplication.Current.ProductInfo;
            ProductUserSettingData settingData = ProductService.LoadAppSettings(productInfo.ProductKey);
            string currentDir = settingData.GetInitialDirectory();
            var fileDialog = new OpenFileDialog {
                Title = title,
                InitialDirectory = currentDir,
                Filter = filter + "|All files (*.*)|*.*", FilterIndex = filterIndex
            };

            if (fileDialog.ShowDialog() == true) {
                // Stores the folder of the picked file as the last browsed folder, which
                // GetInitialDirectory presumably returns next time.
                settingData.LastBrowsedFolderPath = Path.GetDirectoryName(fileDialog.FileName);
                ProductService.SaveAppSettings(settingData, productInfo.ProductKey);
                return new SelectedFileInfoFromDialog(fileDialog.FileName, fileDialog.FilterIndex);
            }
            return new SelectedFileInfoFromDialog("", 0);
        }


        private static string showSaveFileDialog(IProjectModel senderProjectViewModel, string title, string filter, int filterIndex = 0) {
            ProductMetaInfo productInfo = QuadeTiaApplication.Current.ProductInfo;
            ProductUserSettingData settingData = ProductService.LoadAppSettings(productInfo.ProductKey);
            string currentDir = settingData.GetInitialDirectory();
            // The suggested name is the trimmed ProblemStatement, or empty when it is null.
            // AddExtension with DefaultExt appends the project extension when the user types a
            // name without one.
            var dialog = new SaveFileDialog {FileName = (senderProjectViewModel.ProblemStatement?.Trim() ?? ""), Title = title, InitialDirectory = currentDir, Filter = filter + "|All files (*.*)|*.*", DefaultExt = senderProjectViewModel.ProjectExtension, AddExtension = true, FilterIndex = filterIndex };
            if (dialog.ShowDialog() == true) {
                settingData.LastBrowsedFolderPath = Path.GetDirectoryName(dialog.FileName);
                ProductService.SaveAppSettings(settingData, productInfo.ProductKey);
                return dialog.FileName;
            }
            return string.Empty;
        }


        private static async Task saveProject(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel) {
            try {
                baseWindow.ShowBusyIndicator();
               refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Saving);

                var currentApp = QuadeTiaApplication.Current;
                // The metadata stamping and the file write run on a thread-pool thread. Current is
                // read beforehand and captured, so the background work does not read it itself.
                await Task.Run(() => {
                    // Name, assembly path and version are set on the model before
                    // GetContentForSave is called, so they are in place when the content is
                    // produced.
                    senderProjectViewModel.AppName = currentApp.ProductInfo.ProductKey;
                    LightAssemblyInfo info = currentApp.AssemblyInfo;
                    senderProjectViewModel.AppAssemblyFilePath = info.AssemblyLocation;
                    senderProjectViewModel.AppAssemblyVersion = info.ProductVersion;
                    File.WriteAllText(senderProjectViewModel.LoadedProjectFilePath, senderProjectViewModel.GetContentForSave());
                }).ConfigureAwait(true);

                baseWindow.HideBusyIndicator();

                refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Saved);
                await Task.Delay(1000).ConfigureAwait(true);

                refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.None);

                // Signals completion only after a successful write; the error path below does not
                // call it.
                baseWindow.SaveActionExecuted();
            }
            catch (Exception ex) {
                baseWindow.HideBusyIndicator();
                refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.None);

                CustomMessageBox.ShowError($"There were some error on saving the file. Error: {ex.Message}", "Saving Data");
            }
        }


        /// <summary>
        /// Example: path "C:\p\Foo.json", base title "App" and Saving give "Saving... Foo - App". A
        /// null path with None gives just "App".
        /// </summary>
        private static void refreshWindowTitle(IApplicationBaseWindow baseWindow, string loadedProjectFileName, FileOperationType operationType = FileOperationType.None) {
            baseWindow.SetWindowTitle(MiscService.GetWindowTitle(loadedProjectFileName, baseWindow.BaseWindowTitle, operationType));
        }


        public static void Exit() {
            // Ends the process at once with the current exit code; nothing here checks for unsaved
            // changes.
            Environment.Exit(Environment.ExitCode);
        }
    }
}
