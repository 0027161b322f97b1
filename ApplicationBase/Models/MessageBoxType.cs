/*
 * Kinds of message box, differing by buttons offered: yes/no, yes/no/cancel, or plain notice.
 */
namespace ApplicationBase.Models
{
    public enum MessageBoxType
    {
        ConfirmationWithYesNo,
        QuestionWithYesNo,
        CustomQAWithYesNoCancel,
        Information,
        Error
    }
}
