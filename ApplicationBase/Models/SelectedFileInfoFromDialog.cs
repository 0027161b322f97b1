/*
 * Immutable pair of a picked file path and filter index; ShowOpenFileDialog returns ("", 0) when
 * the dialog is cancelled.
 */
namespace ApplicationBase.Models {
    public class SelectedFileInfoFromDialog {
        public SelectedFileInfoFromDialog(string filePath, int selectedFilterIndex) {
            FilePath = filePath;
            SelectedFilterIndex = selectedFilterIndex;
        }

        public string FilePath { get; }

        public int SelectedFilterIndex { get; }
    }
}
