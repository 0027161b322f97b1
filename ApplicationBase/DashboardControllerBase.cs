/*
 * Drives a dashboard's open-project flow. Subclasses supply the product names with their file
 * extensions, the persisted filter index and the loader for a chosen file. OpenProjectFile builds
 * an open-file dialog filter from that map, preselects a filter, and saves the index the user
 * picked into the product's app settings. It then either loads the file in this window or starts a
 * second process with the file path. Initialize must run before SetAppComponent, which forwards to
 * the stored window.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.ViewControls;
using FrameworkExtensions;

namespace ApplicationBase
{
    public abstract class DashboardControllerBase
    {
        private IApplicationBaseWindow _baseWindow;

        public abstract void LoadComponentAndProjectBasedOnExtension(string openFilePath);

        protected abstract void SetFilterIndexInAppSetting(ProductUserSettingData appSetting, int filterIndex);

        protected abstract int GetFilterIndexFromAppComponent(ProductUserSettingData appSetting);

        /// <summary>
        /// Each key is a filter label and each value an extension without dot or wildcard; for
        /// example, "Widget Project" mapped to "wpj" yields "Widget Project|*.wpj". The filter
        /// string and the index lookup enumerate the same dictionary, so their positions match.
        /// </summary>
        protected abstract Dictionary<string, string> GetProductNamesAndExtensions();

        public void Initialize(IApplicationBaseWindow baseWindow)
        {
            _baseWindow = baseWindow;
        }

        public void OpenProjectFile(IProjectModel projectViewModel)
        {
            var productFileTypeDictionary = GetProductNamesAndExtensions();
            var filter = getFilterString(productFileTypeDictionary);            
            var appSetting = ProductService.LoadAppSettings(QuadeTiaApplication.Current.ProductInfo.ProductKey);

            // With no current project, the last saved index is reused. Otherwise the filter
            // matching the open project's extension is preselected, or 0 if none matches.
            var filterIndex = (projectViewModel == null)
                ? GetFilterIndexFromAppComponent(appSetting) 
                : getFilterIndexForExtension(productFileTypeDictionary, projectViewModel.ProjectExtension);

            var selectedFilePath = FileMenuService.ShowOpenFileDialog("Open a Project", filter, filterIndex);

            // Only a positive index is saved, so a result of 0 leaves the stored setting
            // unchanged. The save runs before the cancel check, so the index is stored even when
            // no file is chosen.
            if (selectedFilePath.SelectedFilterIndex > 0)
            {
                SetFilterIndexInAppSetting(appSetting, selectedFilePath.SelectedFilterIndex);
                ProductService.SaveAppSettings(appSetting, QuadeTiaApplication.Current.ProductInfo.ProductKey);
            }

            if (string.IsNullOrEmpty(selectedFilePath.FilePath)) return; // user has cancelled the load

            var assemblyInfo = QuadeTiaApplication.Current.AssemblyInfo;
            // if the current project has already been Saved to a file, or the current project has unsaved contents,
            // we'll start a new instance of the program to open the selected file

            if (projectViewModel != null && (projectViewModel.IsThisProjectLoadedFromAFile || !projectViewModel.IsProjectEmpty))
            {
                var assemblyLocation = assemblyInfo.AssemblyLocation;
                try
                {
                    // The path is quoted so that spaces survive as one argument. The Startup
                    // handler reads it only when exactly one argument is given.
                    Process.Start(assemblyLocation, $"\"{selectedFilePath.FilePath}\"");
                }
                catch (Exception ex)
                {
                    // A failure to start the process is shown to the user and swallowed; the
                    // current window keeps its project.
                    CustomMessageBox.ShowError(
                        $"Error running a new instance of the application. {Environment.NewLine}{Environment.NewLine}{ex.Message}",
                        "Error");
                }

            }
            else
            {
                // Reached when there is no current project, or when it was not loaded from a file
                // and holds no content, so the selected file is loaded in this window.
                LoadComponentAndProjectBasedOnExtension(selectedFilePath.FilePath);
            }
        }

        public void SetAppComponent(IAppComponent component, string filePathToOpen)
        {
            _baseWindow.SetAppComponent(component, filePathToOpen);
        }



        /// <summary>
        /// Returns the 1-based position of the first entry whose extension equals the given one,
        /// ignoring case, which matches the positions getFilterString writes. For example,
        /// extensions a and b with input "B" give 2. A result of 0 means no match.
        /// </summary>
        private static int getFilterIndexForExtension(Dictionary<string, string> theProductNameExtDictionary, string extension)
        {
            int index = 0;
            foreach (var kvp in theProductNameExtDictionary)
            {
                index++;
                if (string.Equals(kvp.Value, extension, StringComparison.OrdinalIgnoreCase))
                {
                    return index;
                }
            }
            return 0;

        }

        /// <summary>
        /// Writes each entry as "label|*.ext" with "|" between pairs but not after the last; for
        /// example, two entries give "A|*.a|B|*.b". An empty dictionary gives an empty string.
        /// </summary>
        private static string getFilterString(Dictionary<string, string> theProductNameExtDictionary)
        {
            var sb = new StringBuilder();
            int index = 0;
            foreach (var kvp in theProductNameExtDictionary)
            {
                sb.Append(kvp.Key).Append("|*.").Append(kvp.Value);
                index++;
                if (index < theProductNameExtDictionary.Count)
                {
                    sb.Append("|");
                }
            }
            return sb.ToString();
        }
    }
}
