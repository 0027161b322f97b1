using System.Windows;

namespace ApplicationBase.Views
{
    public partial class ReadyToInstallWindow
    {
        /// <summary>
        /// Builds the XAML-defined content; the window has no other setup and its data context is
        /// supplied by the caller.
        /// </summary>
        public ReadyToInstallWindow()
        {
           InitializeComponent();
        }
        /// <summary>
        /// Nothing needs releasing when this window unloads.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
