/*
 * Code-behind for the about window. On load it takes the AboutViewModel from DataContext, and each
 * button click passes one of that view model's URLs to Helpers.OpenWebPage.
 */
using ApplicationBase.ViewModels;
using ApplicationBase.WebCommunicator;
using System.Windows;

namespace ApplicationBase.Views
{
    public partial class AboutWindow
    {
        private AboutViewModel _viewModel;

        public AboutWindow()
        {
            InitializeComponent();
        }

        private void AboutWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The cast throws if DataContext is not an AboutViewModel, and the click handlers
            // depend on this field having been set here first.
            _viewModel = (AboutViewModel)DataContext; 
        }

        private void btnLogo_Click(object sender, RoutedEventArgs e)
        {
            Helpers.OpenWebPage(_viewModel.BusinessWebUrl);            
        }

        private void btnProductPage_Click(object sender, RoutedEventArgs e)
        {
            Helpers.OpenWebPage(_viewModel.ProductPageUrl);
        }

        private void btnEULA_Click(object sender, RoutedEventArgs e)
        {
            Helpers.OpenWebPage(_viewModel.EULAUrl);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {            
        }
    }
}
