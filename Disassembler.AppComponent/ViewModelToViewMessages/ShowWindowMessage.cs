namespace Disassembler.AppComponent.ViewModelToViewMessages
{
    using Disassembler.AppComponent.Views.Dialogs;

    /// <summary>
    /// Asks the view to open the named dialog with the given view model as its data context.
    /// </summary>
    public class ShowWindowMessage
    {
        public ShowWindowMessage(DialogFactory.DialogNames dialogName, object viewModel)
        {
            DialogName = dialogName;
            ViewModel = viewModel;
        }

        public DialogFactory.DialogNames DialogName { get; }

        public object ViewModel { get; }
    }
}
