/*
 * Holds the display data for the ready-to-install screen: the new version as a friendly string and
 * the application's logo with text. Both are set once in the constructor, through setters that
 * notify only when the value changes.
 */
using FrameworkExtensions;
using FrameworkExtensions.MVVMCore;
using System.Windows;
using System.Windows.Controls;

namespace ApplicationBase.ViewModels
{
    public class ReadyToInstallViewModel : ViewModelBase
    {
        private ContentControl _productLogo;
        private string _newVersionNumber;

        /// <summary>
        /// The raw version string goes through CommonUtils.GetFriendlyDisplayVersionString before
        /// display, as in the downloader and what's-new view models.
        /// </summary>
        public ReadyToInstallViewModel(string newNewVersionNumber)
        {
            NewVersionNumber = CommonUtils.GetFriendlyDisplayVersionString(newNewVersionNumber);
            ProductLogo = QuadeTiaApplication.Current.GetLogoWithText();
        }
        
        public string NewVersionNumber
        {
            get { return _newVersionNumber; }
            set
            {
                if (_newVersionNumber != value)
                {
                    _newVersionNumber = value;
                    OnPropertyChanged("NewVersionNumber");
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
    }
}
