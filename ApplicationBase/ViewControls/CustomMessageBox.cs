/*
 * Shows modal messages, confirmations and questions over the application's main window and returns
 * the chosen answer. Each public method only fills a DialogInfo with a message type, a caption
 * and, where given, a size or button labels. It then passes the DialogInfo to ShowDialog.
 * ShowDialog builds a MessageDialog owned by the main window, lets the dialog configure itself
 * from that DialogInfo, and dims the owner while the dialog is open.
 */
using ApplicationBase.Models;
using System;
using System.Windows;

namespace ApplicationBase.ViewControls
{
    public static class CustomMessageBox
    {
        /// <summary>
        /// Size used when DialogInfo's Width or Height is null.
        /// </summary>
        private const int DefaultDialogWidth = 500;
        private const int DefaultDialogHeight = 250;

        /// <summary>
        /// The dialog's result is dropped, so the call only blocks until the user closes it.
        /// </summary>
        public static void ShowInfo(string message, string caption = "")
        {
            ShowDialog(message, new DialogInfo
            {
                MessageType = MessageBoxType.Information,
                Caption = caption
            });
        }

        public static void ShowError(string message, string caption = "")
        {
            ShowDialog(message, new DialogInfo
            {
                MessageType = MessageBoxType.Error,
                Caption = caption
            });
        }

        public static CustomMessageBoxResult Confirm(string question, string caption = "")
        {
            return ShowDialog(question, new DialogInfo
            {
                MessageType = MessageBoxType.ConfirmationWithYesNo,
                Caption = caption
            });
        }

        public static CustomMessageBoxResult Confirm(string question, string caption, int width, int height)
        {
            return ShowDialog(question, new DialogInfo
            {
                MessageType = MessageBoxType.ConfirmationWithYesNo,
                Caption = caption,
                Width = width,
                Height = height
            });
        }

        public static CustomMessageBoxResult Question(string question, string caption = "")
        {
            return ShowDialog(question, new DialogInfo
            {
                MessageType = MessageBoxType.QuestionWithYesNo,
                Caption = caption
            });
        }
        
        /// <summary>
        /// Uses the yes/no/cancel message type with caller-supplied labels for the yes and no
        /// buttons.
        /// </summary>
        public static CustomMessageBoxResult QuestionWithCustomAnswer(string message, string caption, string yesButtonText, string noButtonText)
        {
            return ShowDialog(message, new DialogInfo
            {
                MessageType = MessageBoxType.CustomQAWithYesNoCancel,
                Caption = caption,
                YesButtonText = yesButtonText,
                NoButtonText = noButtonText
            });
        }
        
        /// <summary>
        /// Throws when the main window is null, since it is set as the dialog's Owner. The main
        /// window's opacity is halved while the dialog is open and restored afterwards: an opacity
        /// of 1.0 becomes 0.5 and returns to 1.0 once ShowDialog returns. The result is read from
        /// the dialog only after it has closed.
        /// </summary>
        private static CustomMessageBoxResult ShowDialog(string message, DialogInfo dialogInfo)
        {
            var mainWindow = QuadeTiaApplication.Current.MainWindow;
            if (mainWindow == null)
                throw new Exception("The Main Window cannot be null");

            var dlgMsgBox = new MessageDialog
            {
                Title = dialogInfo.Caption,
                txtMsg = { Text = message },
                Owner = mainWindow,
                Width = dialogInfo.Width ?? DefaultDialogWidth,
                Height = dialogInfo.Height ?? DefaultDialogHeight
            };
            
            dlgMsgBox.SetupBasedOnMessageType(dialogInfo);

            var owdOpacity = mainWindow.Opacity;
            mainWindow.Opacity = owdOpacity / 2;
            dlgMsgBox.ShowDialog();
            mainWindow.Opacity = owdOpacity;
            return dlgMsgBox.GetDialogResult();
        }
    }    
}
