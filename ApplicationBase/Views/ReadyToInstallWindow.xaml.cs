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
        /// Closes the window with true, the caller's cue to run the installer.
        /// </summary>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Nothing needs releasing when this window unloads.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
