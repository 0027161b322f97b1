/*
 * Adds an attached Html property to the WPF WebBrowser so HTML can be supplied by binding; each
 * change of the value makes the browser render the new string through NavigateToString.
 */
namespace Disassembler.AppComponent.Behaviors
{
    using System.Windows;
    using System.Windows.Controls;

    public class WebBrowserHtmlValueSetterBehavior
    {
        /// <summary>
        /// Used in place of null, empty or whitespace values, so clearing the bound value shows a
        /// blank page instead of passing an empty string to NavigateToString.
        /// </summary>
        private const string absoluteDefaultHtml = @"<html><head></head><body>&nbsp;</body></html>";

        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.RegisterAttached(
                "Html",
                typeof(string),
                typeof(WebBrowserHtmlValueSetterBehavior),
                new FrameworkPropertyMetadata(OnHtmlChanged));

        [AttachedPropertyBrowsableForType(typeof(WebBrowser))]
        public static string GetHtml(WebBrowser d)
        {
            return (string)d.GetValue(HtmlProperty);
        }

        public static void SetHtml(WebBrowser d, string value)
        {
            d.SetValue(HtmlProperty, value);
        }

        private static void OnHtmlChanged
            (DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var webBrowser = d as WebBrowser;
            // If the property is set on anything other than a WebBrowser, the value is stored but
            // nothing is rendered.
            if (webBrowser == null)
            {
                return;
            }

            var html = e.NewValue as string;
            if (string.IsNullOrWhiteSpace(html))
            {
                html = absoluteDefaultHtml;
            }

            webBrowser.NavigateToString(html);
        }
    }
}
