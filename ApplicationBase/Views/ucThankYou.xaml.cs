/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ApplicationBase.Views
{
    public partial class ucThankYou : UserControl
    {
        public ucThankYou()
        {
            InitializeComponent();
        }
    }
}
