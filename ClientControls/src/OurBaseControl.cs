using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Base of the client's lookless controls; like OurBaseUserControl, Cleanup is where a control
    /// releases what it holds when its host discards it.
    /// </summary>
    public class OurBaseControl : Control
    {
        public virtual void Cleanup()
        {
        }
    }
}
