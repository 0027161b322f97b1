/*
 * Runs an update check when the window loads. Unless an update exists, the window turns into a
 * result message. The web call runs on a pool thread, and the handler then resumes on the UI
 * thread. From there it either closes the dialog with Result set, or hides the progress ring and
 * shows status text through turnToMessageBoxWithMessage.
 */
using ApplicationBase.WebCommunicator;
using ApplicationBase.WebCommunicator.ProxyModels;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace ApplicationBase.Views
{
    public partial class CheckingForUpdateWindow
    {
        /// <summary>
        /// Set only when an update is found; it stays null when the service reports an error and
        /// when there is no update.
        /// </summary>
        public UpdateCheckInfo Result { get; set; }

        public CheckingForUpdateWindow()
        {
            InitializeComponent();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                UpdateCheckInfo updateInfo = await Task.Run(async () =>
                {
                    Communicator communicator = new Communicator(QuadeTiaApplication.Current.ProductInfo.ProductKey, QuadeTiaApplication.Current.AssemblyInfo.ProductVersion);
                    return await communicator.CheckForUpdateAsync();
                });

                // The window may have been closed while the check ran, so stop before touching its
                // controls or DialogResult.
                if (!this.IsLoaded)
                    return;

                // The service error flag is checked before HasNewUpdate, so an error wins even
                // when both flags are true.
                if (updateInfo.ErrorOccuredInWebService)
                {
                    turnToMessageBoxWithMessage(updateInfo.Message, Colors.DarkRed);
                    return;
                }

                if (updateInfo.HasNewUpdate)
                {
                    Result = updateInfo;
                    // Setting DialogResult closes the dialog and makes ShowDialog return true to
                    // the caller.
                    DialogResult = true;
                    return;
                }
                Title = "No Update Available";
                turnToMessageBoxWithMessage("There is no new update available as of today." + Environment.NewLine + "You already have the latest version installed.",
                                            System.Windows.Media.Color.FromRgb(47, 74, 93));
                return;
            }
            catch (Exception ex)
            {
                string message = "Error Connecting to the Web Service. " + ex.Message + " Please try again later.";
                turnToMessageBoxWithMessage(message, Colors.DarkRed);
            }
        }

        private void turnToMessageBoxWithMessage(string message, Color fontColor)
        {
            var foregroundBrush = new SolidColorBrush(fontColor);
            foregroundBrush.Freeze();

            progressRing.Visibility = Visibility.Hidden;
            txtBlockStatus.Text = message;
            txtBlockStatus.FontWeight = FontWeights.DemiBold;
            // Hidden, unlike Collapsed, keeps the ring's layout space, and the negative top margin
            // moves the text up by 70 units.
            txtBlockStatus.Margin = new Thickness(0, -70, 0, 10);
            txtBlockStatus.Foreground = foregroundBrush;
            btnCancel.Content = "Ok";
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            UnregisterName("progressRing");
            UnregisterName("txtBlockStatus");
            UnregisterName("btnCancel");
        }
    }
}
