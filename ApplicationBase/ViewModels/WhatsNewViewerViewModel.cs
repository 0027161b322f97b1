/*
 * Prepares the data shown when a newer version is available: the version, its description, the
 * bug-fix and feature lists with a flag for whether each list has entries, a title naming the
 * product, and the logo. It also loads the product's saved user settings once and ties
 * CheckForUpdateAutomatically to them. Toggling that property in the view writes the change back
 * through ProductService straight away.
 */
using System.Windows;
using System.Windows.Controls;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.WebCommunicator.ProxyModels;
using FrameworkExtensions;
using FrameworkExtensions.MVVMCore;

namespace ApplicationBase.ViewModels
{
    public class WhatsNewViewerViewModel : ViewModelBase
    {
        private ContentControl _productLogo;
        private readonly string _productKey;
        private string _versionNumber;
        private string _versionDescription;
        private string[] _fixedBugs;
        private string[] _implementedFeatures;
        private bool _showBugFixInfo;
        private bool _showImplementedFeaturesInfo;
        private string _updateInfoTitle;
        private bool _checkForUpdateAutomatically;
        private bool _savingSettings;
        /// <summary>
        /// Settings object loaded at construction and changed in place on each save, so every write
        /// also carries the other settings as they were loaded.
        /// </summary>
        private readonly ProductUserSettingData _appSettings;

        public WhatsNewViewerViewModel(UpdateCheckInfo updateInfo)
        {
            var callingApp = QuadeTiaApplication.Current;
            _productKey = callingApp.ProductInfo.ProductKey;
            _appSettings = ProductService.LoadAppSettings(callingApp.ProductInfo.ProductKey);
            VersionNumber = CommonUtils.GetFriendlyDisplayVersionString(updateInfo.NewVersion);
            // Each flag is true when its list has at least one entry, which lets the view hide an
            // empty section.
            ShowBugFixInfo = updateInfo.NewVersionALMInfo.BugFixes.Length != 0;
            ShowImplementedFeaturesInfo = updateInfo.NewVersionALMInfo.ImplementedFeatures.Length != 0;
            VersionDescription = updateInfo.NewVersionALMInfo.Description;
            FixedBugs = updateInfo.NewVersionALMInfo.BugFixes;
            ImplementedFeatures = updateInfo.NewVersionALMInfo.ImplementedFeatures;
            ProductLogo = callingApp.GetLogoWithText();
            UpdateInfoTitle = $"A new version of {callingApp.ProductInfo.ProductName} is available.";

            // This assignment runs through the saving setter. When the stored value is true, the
            // field moves from its default false, so the same value is saved back once during
            // construction. A stored false changes nothing and saves nothing.
            CheckForUpdateAutomatically = _appSettings.CheckForUpdateAutomatically;
        }

        public string UpdateInfoTitle
        {
            get { return _updateInfoTitle; }
            set
            {
                if (_updateInfoTitle != value)
                {
                    _updateInfoTitle = value;
                    OnPropertyChanged("UpdateInfoTitle");
                }
            }
        }

        /// <summary>
        /// Saves only on an actual change, after the notification has been raised.
        /// </summary>
        public bool CheckForUpdateAutomatically
        {
            get { return _checkForUpdateAutomatically; }
            set
            {
                if (_checkForUpdateAutomatically != value)
                {
                    _checkForUpdateAutomatically = value;
                    OnPropertyChanged("CheckForUpdateAutomatically");
                    saveAutomaticCheckForUpdateChoice(value);
                }
            }
        }


        /// <summary>
        /// The _savingSettings flag makes a nested call, arriving while a save is in progress,
        /// return without saving, so at most one save runs at a time on this instance.
        /// </summary>
        private void saveAutomaticCheckForUpdateChoice(bool value)
        {
            if (_savingSettings)
                return;

            _savingSettings = true;
            try
            {
                _appSettings.CheckForUpdateAutomatically = value;
                ProductService.SaveAppSettings(_appSettings, _productKey);
            }
            finally
            {
                // A failed save clears the guard too, so later changes are still saved.
                _savingSettings = false;
            }
        }

        public string VersionNumber
        {
            get { return _versionNumber; }
            set
            {
                if (_versionNumber != value)
                {
                    _versionNumber = value;
                    OnPropertyChanged("VersionNumber");
                }
            }
        }

        public ContentControl ProductLogo
        {
            get { return _productLogo; }
            set
            {
                if (!Equals(_productLogo, value))
                {
                    _productLogo = value;
                    OnPropertyChanged("ProductLogo");
                }
            }
        }

        public string VersionDescription
        {
            get { return _versionDescription; }
            set
            {
                if (_versionDescription != value)
                {
                    _versionDescription = value;
                    OnPropertyChanged("VersionDescription");
                }
            }
        }

        public string[] FixedBugs
        {
            get { return _fixedBugs; }
            set
            {
                // Arrays compare by reference here. Assigning a new array with the same entries
                // still notifies, while changing an element of the current array does not.
                if (!Equals(_fixedBugs, value))
                {
                    _fixedBugs = value;
                    OnPropertyChanged("FixedBugs");
                }
            }
        }
        
        public bool ShowBugFixInfo
        {
            get { return _showBugFixInfo; }
            set
            {
                if (_showBugFixInfo != value)
                {
                    _showBugFixInfo = value;
                    OnPropertyChanged("ShowBugFixInfo");
                }
            }
        }

        public bool ShowImplementedFeaturesInfo
        {
            get { return _showImplementedFeaturesInfo; }
            set
            {
                if (_showImplementedFeaturesInfo != value)
                {
                    _showImplementedFeaturesInfo = value;
                    OnPropertyChanged("ShowImplementedFeaturesInfo");
                }
            }
        }
        
        public string[] ImplementedFeatures
        {
            get { return _implementedFeatures; }
            set
            {
                if (!Equals(_implementedFeatures, value))
                {
                    _implementedFeatures = value;
                    OnPropertyChanged("ImplementedFeatures");
                }
            }
        }
    }
}
