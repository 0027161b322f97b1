/*
 * Supplies the About screen's data: the product description, the product and license-agreement
 * page addresses, the company name and website, the current year, the logo and version text, and a
 * licensing status line. The constructor copies most values once from the current application's
 * product info and from BusinessResourceFactory. ProductVersion is read anew on each access, and
 * Credentials is built on first read and then cached. Each settable property raises a change
 * notification only when the new value differs.
 */
using System;
using ApplicationBase.Services;
using FrameworkExtensions.MVVMCore;
using System.Windows.Controls;

namespace ApplicationBase.ViewModels
{
    public class AboutViewModel : ViewModelBase
    {
        private string _productDescription;
        private string _businessWebUrl;
        private string _productPageUrl;
        private string _businessWebUrlWithoutProtocol;
        private string _credentials;
        private string _currentYear;
        private string _companyName;
        private string _eulaUrl;
        private ContentControl _productLogo;

        public AboutViewModel()
        {
            var productInfo = QuadeTiaApplication.Current.ProductInfo;
            ProductDescription = productInfo.ProductDescription;
            ProductPageUrl = productInfo.ProductPageUrl;
            EULAUrl = productInfo.ProductEULAPageUrl;
            BusinessWebUrl = BusinessResourceFactory.MainWebsiteUrl;
            CompanyName = BusinessResourceFactory.CompanyName;
            // Replace removes the https prefix wherever it occurs, so an address starting with it
            // is shown without it, while an address with another scheme is left as is.
            BusinessWebUrlWithoutProtocol = BusinessResourceFactory.MainWebsiteUrl.Replace("https://", string.Empty);
            
            // Taken from the local clock at construction, so it does not change while this
            // instance lives.
            CurrentYear = DateTime.Now.Year.ToString();
            ProductLogo = QuadeTiaApplication.Current.GetLogoWithText();
        }

        public string ProductDescription
        {
            get { return _productDescription; }
            set
            {
                if (_productDescription != value)
                {
                    _productDescription = value;
                    OnPropertyChanged("ProductDescription");
                }
            }
        }

        public ContentControl ProductLogo
        {
            get { return _productLogo; }
            set
            {
                // Compares with Equals, which for a control means object identity, so only a
                // different control instance raises a notification.
                if (!Equals(_productLogo, value))
                {
                    _productLogo = value;
                    OnPropertyChanged("ProductLogo");
                }
            }
        }

        /// <summary>
        /// Read from assembly info on every access and never announced through a change
        /// notification.
        /// </summary>
        public string ProductVersion => QuadeTiaApplication.Current.AssemblyInfo.FriendlyVersionString;

        public string EULAUrl
        {
            get { return _eulaUrl; }
            set
            {
                if (_eulaUrl != value)
                {
                    _eulaUrl = value;
                    OnPropertyChanged("EULAUrl");
                }
            }
        }

        public string BusinessWebUrl
        {
            get { return _businessWebUrl; }
            set
            {
                if (_businessWebUrl != value)
                {
                    _businessWebUrl = value;
                    OnPropertyChanged("BusinessWebUrl");
                }
            }
        }

        public string BusinessWebUrlWithoutProtocol
        {
            get { return _businessWebUrlWithoutProtocol; }
            set
            {
                if (_businessWebUrlWithoutProtocol != value)
                {
                    _businessWebUrlWithoutProtocol = value;
                    OnPropertyChanged("BusinessWebUrlWithoutProtocol");
                }
            }
        }

        public string ProductPageUrl
        {
            get { return _productPageUrl; }
            set
            {
                if (_productPageUrl != value)
                {
                    _productPageUrl = value;
                    OnPropertyChanged("ProductPageUrl");
                }
            }
        }

        /// <summary>
        /// Computed on first read and cached in the field, so the text shows the licensing state at
        /// that moment. A license installed later, or a trial that runs out later, does not change
        /// it for this instance.
        /// </summary>
        public string Credentials => _credentials ?? (_credentials = getCredentialMessage());

        /// <summary>
        /// Checks the cases in order and returns at the first match. A free product gets the
        /// freeware notice. Otherwise a valid installed key gives the registered text with the key
        /// truncated. Otherwise the trial is computed from the first-run timestamp in the saved app
        /// settings and the evaluation length: with days left, the day count is shown, and with
        /// none left, the expired text.
        /// </summary>
        private string getCredentialMessage()
        {
            var productInfo = QuadeTiaApplication.Current.ProductInfo;
            if (productInfo.IsFree)
                return "This is a freeware from QuadeTia. You should not pay for this software.";

            var licenseKeyFilePath = ProductService.GetLicenseKeyFilePath(productInfo.ProductKey);

            if (LicensingService.IsValidLicenseKeyInstalled(
                productInfo.LicenseParameters, licenseKeyFilePath))
            {
                var installedLicenseKey = LicensingService.GetInstalledLicenseKey(
                    productInfo.LicenseParameters, licenseKeyFilePath);
                // Keys longer than nine characters show their first nine followed by three dots: a
                // 20-character key shows 9 characters plus the dots, while a 9-character key is
                // shown whole.
                var truncatedKey = installedLicenseKey.Length > 9
                    ? installedLicenseKey.Substring(0, 9) + "..."
                    : installedLicenseKey;
                return $"This application is Registered. Installed License Key : {truncatedKey}";
            }
            
            var trialPeriodInfo = new TrialPeriodInfo(
                    ProductService.LoadAppSettings(productInfo.ProductKey)
                    .FirstRunTimeStamp, 
                    productInfo.EvaluationDays);
            // A TrialDaysLeft of zero or less falls through to the expired message.
            if (trialPeriodInfo.TrialDaysLeft > 0)
                return $"You are on day {trialPeriodInfo.DaysInUse} out of {productInfo.EvaluationDays} evaluation days.";
            
            return "Evaluation period Expired. You may consider purchasing a license.";
        }

        public string CurrentYear
        {
            get { return _currentYear; }
            set
            {
                if (_currentYear != value)
                {
                    _currentYear = value;
                    OnPropertyChanged("CurrentYear");
                }
            }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                if (_companyName != value)
                {
                    _companyName = value;
                    OnPropertyChanged("CompanyName");
                }
            }
        }
    }
}
