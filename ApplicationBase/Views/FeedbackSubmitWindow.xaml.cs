/*
 * Sends the user's feedback text to the web service. It replaces the form first with a progress
 * ring, then with a thank-you control or an error message. The form in layoutRoot is cleared once
 * submission starts, so after one attempt the window only offers the Ok button.
 */
using ApplicationBase.ViewControls;
using ApplicationBase.WebCommunicator;
using CustomControls.ProgressRing;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ApplicationBase.Views
{
    public partial class FeedbackSubmitWindow
    {
        public FeedbackSubmitWindow()
        {
            InitializeComponent();
        }

        private async void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            // Empty or whitespace-only text is rejected before anything is cleared, so the user
            // can correct it in place.
            if (string.IsNullOrWhiteSpace(txtFeedback.Text))
            {
                CustomMessageBox.ShowError(@"Please enter your message.", "");
                txtFeedback.Focus();
                return;
            }

            layoutRoot.Children.Clear();

            ProgressRing progressRing = new ProgressRing()
            {
                Height = 60,
                Foreground = new SolidColorBrush(Colors.Blue),
                Margin = new Thickness(50)
            };
            layoutRoot.Children.Add(progressRing);

            // The text is read here on the UI thread, even though its TextBox was just removed
            // from layoutRoot, because WPF controls must not be accessed from the pool thread
            // inside Task.Run. currentApp is captured the same way.
            string feedbackMessage = txtFeedback.Text;
            try
            {
                QuadeTiaApplication currentApp = QuadeTiaApplication.Current;

                await Task.Run(async () =>
                {
                    Communicator communicator = new Communicator(currentApp.ProductInfo.ProductKey, currentApp.AssemblyInfo.ProductVersion);
                    // The returned sign-off string is passed out of the task, but the awaiting
                    // code does not use it.
                    string signoff = await communicator.SubmitFeedbackAsync(feedbackMessage, "", "");
                    return signoff;
                });

                layoutRoot.Children.Clear();
                ucThankYou thankYouUC = new ucThankYou()
                {
                    Margin = new Thickness(40)
                };
                layoutRoot.Children.Add(thankYouUC);
            }
            catch (Exception ex)
            {
                string exMessage = ex.Message;
                // When an inner exception exists, its message is shown instead of the outer one.
                if (ex.InnerException != null)
                {
                    exMessage = ex.InnerException.Message;
                }
                TextBlock errorMessage = new TextBlock()
                {
                    Text = "Error Connecting to the Web Service. " + exMessage + Environment.NewLine + Environment.NewLine + " Please try again later.",
                    FontWeight = FontWeights.DemiBold,
                    Foreground = new SolidColorBrush(Colors.DarkRed),
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(20)
                };
                layoutRoot.Children.Clear();
                layoutRoot.Children.Add(errorMessage);
            }

            // Reached after both success and error: resubmission is hidden and Cancel becomes the
            // close button.
            btnSubmit.Visibility = Visibility.Hidden;
            btnCancel.Content = "Ok";
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            UnregisterName("layoutRoot");
            UnregisterName("txtFeedback");
            UnregisterName("btnCancel");
            UnregisterName("btnSubmit");
        }
    }
}
