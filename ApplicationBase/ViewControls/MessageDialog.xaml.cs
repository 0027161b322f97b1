/*
 * Shows a modal message window whose icon, sound, buttons, default focus and Escape behaviour are
 * all chosen by one call to SetupBasedOnMessageType, which dispatches on the dialog's message type
 * to one setup method. Each setup method plays a system sound, picks an icon from the window
 * resources, sets which buttons are visible and records which button Escape should trigger. The
 * PreviewKeyDown handler routes Escape to the matching click handler. Every click handler stores a
 * result and closes the window. The caller reads that result through GetDialogResult after the
 * window has closed.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ApplicationBase.Models;

namespace ApplicationBase.ViewControls {
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    internal partial class MessageDialog {

        #region Private Fields

        /// <summary>
        /// Written only by the three click handlers; if the window is closed any other way, it
        /// keeps its default enum value.
        /// </summary>
        private CustomMessageBoxResult _result;

        private enum ButtonTypes {
            Cancel,
            No,
            None
        }
        /// <summary>
        /// Starts as None, so Escape does nothing until a setup method picks a target.
        /// </summary>
        private ButtonTypes _onEscTargetButton = ButtonTypes.None;

        private enum QuestionOrConfirm {
            Question,
            Confirm
        }

        #endregion Private Fields

        #region Constructor

        public MessageDialog() {
            InitializeComponent();

            // Preview keeps Escape from being lost to a focused child control; Window_Unloaded
            // detaches this handler again.
            this.PreviewKeyDown += new KeyEventHandler(CustomMessageBox_PreviewKeyDown);

        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Calls the click handler directly, so Escape produces exactly the result and close that
        /// clicking the button would. Example: a yes/no dialog has target No, so Escape sets False
        /// and closes.
        /// </summary>
        private void CustomMessageBox_PreviewKeyDown(object sender, KeyEventArgs e) {
            if(e.Key == Key.Escape) {
                switch(this._onEscTargetButton) {
                    case ButtonTypes.None:
                        break;
                    case ButtonTypes.Cancel:
                        btnCancel_Click(sender, e);
                        break;
                    case ButtonTypes.No:
                        btnNo_Click(sender, e);
                        break;
                    default:
                        // Reachable only with a value cast into the enum, since all three declared
                        // members are handled above.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Meaningful only after a button handler has run, which happens just before the window
        /// closes.
        /// </summary>
        public CustomMessageBoxResult GetDialogResult() {
            return this._result;
        }

        /// <summary>
        /// Call this before the window is shown. It is the only place that sets the Escape target,
        /// the icon and the button visibility.
        /// </summary>
        public void SetupBasedOnMessageType(DialogInfo dialogInfo) {
            switch(dialogInfo.MessageType) {
                case MessageBoxType.ConfirmationWithYesNo:
                    this.setupForYesNo(QuestionOrConfirm.Confirm);
                    break;
                case MessageBoxType.QuestionWithYesNo:
                    this.setupForYesNo(QuestionOrConfirm.Question);
                    break;
                case MessageBoxType.Information:
                    this.setupForInformation();
                    break;
                case MessageBoxType.Error:
                    this.setupForError();
                    break;
                case MessageBoxType.CustomQAWithYesNoCancel:
                    this.setupForConfirmationWithCustomYesNoCancel(dialogInfo.YesButtonText, dialogInfo.NoButtonText);
                    break;
                default:
                    // Thrown for any message type that has no setup method.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The sound and icon are applied before the text checks, so a failing check still plays
        /// the sound.
        /// </summary>
        private void setupForConfirmationWithCustomYesNoCancel(string yesButtonText, string noButtonText) {
            System.Media.SystemSounds.Question.Play();
            this.img.Source = (ImageSource)this.Resources["msgIconQuestion"];

            // Whitespace-only text counts as missing; the plain Exception stops setup before any
            // button is changed.
            if(string.IsNullOrWhiteSpace(yesButtonText)) {
                throw new Exception("When using CustomQAWithYesNoCancel yesButtonText must be set.");
            }
            if(string.IsNullOrWhiteSpace(noButtonText)) {
                throw new Exception("When using CustomQAWithYesNoCancel noButtonText must be set.");
            }

            // A string assigned here replaces the Border and TextBlock content that the XAML
            // declares for these buttons.
            this.btnYes.Content = yesButtonText;
            this.btnNo.Content = noButtonText;

            this.btnYes.Visibility = Visibility.Visible;
            this.btnNo.Visibility = Visibility.Visible;
            this.btnCancel.Visibility = Visibility.Visible;

            // Escape means Cancel here, not No, so the caller can tell a dismissal from a real
            // "No" choice.
            this._onEscTargetButton = ButtonTypes.Cancel;
            this.btnCancel.Focus();
        }

        /// <summary>
        /// Only one button is shown, so the only way to close from the keyboard or mouse is Ok,
        /// which returns True.
        /// </summary>
        private void setupForError() {
            System.Media.SystemSounds.Hand.Play();
            this.img.Source = (ImageSource)this.Resources["msgIconError"];

            this.btnYes.Content = "Ok";

            this.btnYes.Visibility = Visibility.Visible;
            this.btnNo.Visibility = Visibility.Collapsed;
            this.btnCancel.Visibility = Visibility.Collapsed;

            this._onEscTargetButton = ButtonTypes.None;
            this.btnYes.Focus();
        }

        private void setupForInformation() {
            System.Media.SystemSounds.Exclamation.Play();
            this.img.Source = (ImageSource)this.Resources["msgIconInfo"];

            this.btnYes.Content = "Ok";

            this.btnYes.Visibility = Visibility.Visible;
            this.btnNo.Visibility = Visibility.Collapsed;
            this.btnCancel.Visibility = Visibility.Collapsed;

            this._onEscTargetButton = ButtonTypes.None;
            this.btnYes.Focus();
        }

        /// <summary>
        /// Both kinds share buttons and behaviour. Question uses the question icon and Confirm uses
        /// the alert icon.
        /// </summary>
        private void setupForYesNo(QuestionOrConfirm questionOrConfirm) {
            System.Media.SystemSounds.Question.Play();
            string imgIconStr;
            switch(questionOrConfirm) {
                case QuestionOrConfirm.Question:
                    imgIconStr = "msgIconQuestion";
                    break;
                case QuestionOrConfirm.Confirm:
                    imgIconStr = "msgIconAlert";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("questionOrConfirm", questionOrConfirm, null);
            }
            this.img.Source = (ImageSource)this.Resources[imgIconStr];
            this.btnYes.Content = "Yes";
            this.btnNo.Content = "No";

            this.btnYes.Visibility = Visibility.Visible;
            this.btnNo.Visibility = Visibility.Visible;
            this.btnCancel.Visibility = Visibility.Collapsed;

            // Escape and the initial focus both land on No, so a stray keypress never answers Yes.
            this._onEscTargetButton = ButtonTypes.No;
            this.btnNo.Focus();
        }

        /// <summary>
        /// The -= works even with a new delegate instance, because delegates compare equal by
        /// target and method.
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e) {
            this.PreviewKeyDown -= new KeyEventHandler(CustomMessageBox_PreviewKeyDown);
            this.UnregisterName("img");
            this.UnregisterName("txtMsg");
            this.UnregisterName("btnNo");
            this.UnregisterName("btnCancel");
            this.UnregisterName("btnYes");
        }

        #endregion Methods

        #region Event Handlers

        private void btnYes_Click(object sender, RoutedEventArgs e) {
            this._result = ApplicationBase.Models.CustomMessageBoxResult.True;
            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e) {
            this._result = ApplicationBase.Models.CustomMessageBoxResult.False;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            this._result = ApplicationBase.Models.CustomMessageBoxResult.Cancel;
            this.Close();
        }

        #endregion Event Handlers
    }
}
