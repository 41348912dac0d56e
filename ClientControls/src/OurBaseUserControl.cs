using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base of the client's user controls. The host calls Cleanup when it discards a control, and
    /// each control releases there what it holds (handlers, subscriptions) and cleans up its children.
    /// </summary>
    public class OurBaseUserControl : UserControl
    {
        public virtual void Cleanup()
        {
        }
    }
}
