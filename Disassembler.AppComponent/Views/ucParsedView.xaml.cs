namespace Disassembler.AppComponent.Views
{
    using System.Globalization;
    using System.Linq;
    using System.Windows.Controls;
    using FrameworkExtensions.MVVMCore.Messaging;
    using QuadeTia.Explorer8051.Domain.BOs.DTOs;

    /// <summary>
    /// Interaction logic for ucParsedView.xaml
    /// </summary>
    public partial class ucParsedView : UserControl
    {
        public ucParsedView()
        {
            InitializeComponent();
            Messenger.Default.Register<NotificationMessage>(this, "scrollTheBrowserByHyperlinkIndex", scrollToRecordHeader);
        }

        /// <summary>
        /// The notification carries a one-based record number; the matching record header row is
        /// brought into sight.
        /// </summary>
        private void scrollToRecordHeader(NotificationMessage message)
        {
            int headerNumber = int.Parse(message.Notification, CultureInfo.InvariantCulture);
            var header = lstRecords.Items.Cast<ParsedSingleLineForParsedView>()
                                   .Where(x => x.IsBlockHeader)
                                   .Skip(headerNumber - 1)
                                   .FirstOrDefault();
            if (header != null)
            {
                lstRecords.ScrollIntoView(header);
            }
        }
    }
}
