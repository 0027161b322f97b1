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

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
