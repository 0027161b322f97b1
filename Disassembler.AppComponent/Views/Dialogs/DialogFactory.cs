namespace Disassembler.AppComponent.Views.Dialogs
{
    using System;
    using System.Windows;

    /// <summary>
    /// Creates the dialog window that belongs to a dialog name.
    /// </summary>
    public static class DialogFactory
    {
        public enum DialogNames
        {
            AssemblyReference
        }

        /// <summary>
        /// Creates the named dialog with the view model as its data context; the caller shows it.
        /// </summary>
        public static Window CreateDialog(DialogNames dialogName, object viewModel)
        {
            switch (dialogName)
            {
                case DialogNames.AssemblyReference:
                    return new AssemblyReferenceWindow { DataContext = viewModel };
                default:
                    throw new ArgumentOutOfRangeException(nameof(dialogName));
            }
        }
    }
}
