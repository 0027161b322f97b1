namespace Disassembler.AppComponent.Views.Dialogs
{
    using System;
    using System.Windows;

    /// <summary>
    /// Interaction logic for AssemblyReferenceWindow.xaml
    /// </summary>
    public partial class AssemblyReferenceWindow : Window
    {
        public AssemblyReferenceWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window owns its view model, so closing it releases the view model's services.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            ((IDisposable)DataContext).Dispose();
        }
    }
}
