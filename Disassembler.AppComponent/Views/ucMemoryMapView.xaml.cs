namespace Disassembler.AppComponent.Views
{
    using System;
    using System.Linq;
    using System.Windows.Controls;
    using QuadeTia.Explorer8051.Domain.BOs.DTOs;

    /// <summary>
    /// Interaction logic for ucMemoryMapView.xaml
    /// </summary>
    public partial class ucMemoryMapView : UserControl
    {
        public ucMemoryMapView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Brings the memory row of the chosen record start address into sight.
        /// </summary>
        private void cmbAddress_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var address = ((ComboBox)sender).SelectedItem as string;
            var row = lstMemory.Items.Cast<ParsedSingleLineForMemoryView>()
                               .FirstOrDefault(x => string.Equals(x.HexAddress, address, StringComparison.OrdinalIgnoreCase));
            if (row != null)
            {
                lstMemory.ScrollIntoView(row);
            }
        }
    }
}
