using System.Windows.Controls;

namespace CustomControls.ProgressRing
{
    /// <summary>
    /// A busy indicator: a progress bar that runs without end, drawn in the foreground brush.
    /// </summary>
    public class ProgressRing : ProgressBar
    {
        public ProgressRing()
        {
            IsIndeterminate = true;
        }
    }
}
