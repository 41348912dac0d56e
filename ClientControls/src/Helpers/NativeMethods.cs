using System.Runtime.InteropServices;

namespace Dorvolor.Client.Controls.ClientControls.Helpers
{
    /// <summary>
    /// Windows calls the helpers make.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern int GetSystemMetrics(int nIndex);
    }
}
