using System.Windows;
using System.Windows.Controls;

namespace CustomControls
{
    /// <summary>
    /// A button that closes the window it sits in.
    /// </summary>
    public class CloseButton : Button
    {
        #region Dependency Properties

        /// <summary>
        /// The text shown before the X.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(string), typeof(CloseButton),
                new PropertyMetadata(null, (d, e) => ((CloseButton)d).Content = $"{e.NewValue} X".Trim()));

        #endregion

        public CloseButton()
        {
            Content = "X";
        }

        public string Header
        {
            get => (string)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            Window.GetWindow(this)?.Close();
        }
    }
}
