namespace Disassembler.AppComponent.Views
{
    using Fluent;

    /// <summary>
    /// Interaction logic for ucRibbonTab.xaml: the disassembler's tab in the base window's ribbon.
    /// </summary>
    public partial class ucRibbonTab : RibbonTabItem
    {
        public ucRibbonTab()
        {
            InitializeComponent();
        }
    }
}
