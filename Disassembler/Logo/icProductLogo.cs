using System.Windows.Controls;
namespace Disassembler.Logo
{
    /// <summary>
    /// Interaction logic for icProductLogo.xaml
    /// </summary>
    public partial class icProductLogo : UserControl
    {
        public icProductLogo()
        {
            // Loads the logo defined in the matching XAML file.
            InitializeComponent();
        }
    }
}
