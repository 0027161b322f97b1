using System.Windows.Forms;

namespace FrameworkExtensions
{
    /// <summary>
    /// Display details for reports.
    /// </summary>
    public static class ScreenInformation
    {
        public static int GetMonitorCount()
        {
            return Screen.AllScreens.Length;
        }
    }
}
