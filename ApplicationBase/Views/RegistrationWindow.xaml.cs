/*
 * Lets the user enter a license key and install it for the current product. Non-blank text in the
 * key box enables the activate button. Activation installs the key on a worker thread. On success
 * it sets LicenseInstalledSuccess, notifies the IApplicationBaseWindow passed in, and turns the
 * key box into a read-only thank-you message with only the OK button left. A rejected key updates
 * the status line with the attempt count, and any exception is shown in an error box.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Windows.Controls;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.ViewControls;
using ApplicationBase.WebCommunicator
    ;

namespace ApplicationBase.Views
{
    /// <summary>
    /// Interaction logic for RegistrationWindow.xaml
    /// </summary>
    public partial class RegistrationWindow
    {
        private readonly IApplicationBaseWindow _baseWindow;
        /// <summary>
        /// Counts installs that returned a result; attempts that throw are not counted.
        /// </summary>
        private int _numberOfAttempts;

        public RegistrationWindow(IApplicationBaseWindow baseWindow, string initialMessage)
        {
            InitializeComponent();
            _baseWindow = baseWindow;
            txtBlckStatus.Text = initialMessage;
        }


        private void txtLicenseKey_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only text keeps the button disabled.
            btnActivate.IsEnabled = !string.IsNullOrWhiteSpace(txtLicenseKey.Text);
        }

        private async void btnActivate_Click(object sender, RoutedEventArgs e)
        {
            // Trimmed so that leading or trailing spaces are not passed to the install.
            var userProvidedLicenseKey = txtLicenseKey.Text.Trim();
            var productInfo = QuadeTiaApplication.Current.ProductInfo;
            try
            {
                var productLicenseParameters = productInfo.LicenseParameters;
                var installedLicenceKeyFilePath = ProductService.GetLicenseKeyFilePath(productInfo.ProductKey);

                var isLicenseKeyValid = await Task.Run(() => LicensingService.InstallLicenseKey(
                    productLicenseParameters, userProvidedLicenseKey, installedLicenceKeyFilePath));

                _numberOfAttempts++;

                if (isLicenseKeyValid)
                {
                    LicenseInstalledSuccess = true;
                    _baseWindow.ExecuteLogicForNonPurchaseRequiredApp();

                    ShowSuccessConfirmation();
                }
                else
                {
                    txtBlckStatus.Text = "Invalid license !";

                    // The count appears from the second failure on: a third invalid key shows the
                    // invalid-license text followed by an attempt count of 3.
                    if (_numberOfAttempts > 1)
                        txtBlckStatus.Text += $" Number of Attempts : {_numberOfAttempts}";
                }
            }
            catch (Exception ex)
            {
                CustomMessageBox.ShowError(ex.Message, "Error installing license key.");
            }
        }

        /// <summary>
        /// Reuses the key box as the message display and swaps the buttons so that only OK remains.
        /// </summary>
        private void ShowSuccessConfirmation()
        {
            const string successMessage = "Thank you! This application is now Licensed.";
            txtLicenseKey.Text = successMessage;
            txtLicenseKey.FontSize = 20;
            txtLicenseKey.HorizontalAlignment = HorizontalAlignment.Center;
            txtLicenseKey.VerticalAlignment = VerticalAlignment.Top;
            txtLicenseKey.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(79, 125, 165));
            txtLicenseKey.FontWeight = FontWeights.SemiBold;
            txtBlckStatus.Text = string.Empty;
            txtLicenseKey.IsReadOnly = true;
            txtLicenseKey.BorderBrush = new SolidColorBrush(Colors.Transparent);
            btnOk.Visibility = Visibility.Visible;
            btnPurchase.Visibility = Visibility.Collapsed;
            btnCancel.Visibility = Visibility.Collapsed;
            btnActivate.Visibility = Visibility.Collapsed;
        }

        public bool LicenseInstalledSuccess { get; private set; }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnPurchase_Click(object sender, RoutedEventArgs e)
        {
            Helpers.OpenWebPage(QuadeTiaApplication.Current.ProductInfo.ProductPurchaseUrl);
        }

        /// <summary>
        /// Removes these controls' names from the window's name scope when the window unloads.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            UnregisterName("txtBlckStatus");
            UnregisterName("txtLicenseKey");
            UnregisterName("btnActivate");
            UnregisterName("btnPurchase");
            UnregisterName("btnCancel");
            UnregisterName("btnOk");
        }
    }
}
