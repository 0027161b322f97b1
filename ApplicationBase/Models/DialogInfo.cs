/*
 * Plain settable data holder for a message dialog's caption, yes and no button texts, message
 * type, and optional height and width.
 */
namespace ApplicationBase.Models {
    // ReSharper disable once ClassNeverInstantiated.Global, UnusedAutoPropertyAccessor.Global
    public class DialogInfo {
        public string Caption { get; set; }
        public string YesButtonText { get; set; }
        public string NoButtonText { get; set; }
        public MessageBoxType MessageType { get; set; }
        public int? Height { get; set; }
        public int? Width { get; set; }
    }
}
