using System.Windows;

namespace ApplicationBase.Views
{
    public partial class WhatsNewViewerWindow
    {
        /// <summary>
        /// Builds the XAML-defined content; the view model with the release notes is supplied by
        /// the caller.
        /// </summary>
        public WhatsNewViewerWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accepting the update closes the window with true, the caller's cue to download it.
        /// </summary>
        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
