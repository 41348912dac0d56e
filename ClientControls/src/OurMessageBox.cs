using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// The client's message box: WPF's MessageBox, centred on the owner window when one is given
    /// (a null owner shows it unowned).
    /// </summary>
    public static class OurMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, Window owner)
        {
            return Show(messageBoxText, string.Empty, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, owner);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, Window owner)
        {
            return Show(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, owner);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(messageBoxText, caption, button, icon, MessageBoxResult.None, null);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, Window owner)
        {
            return Show(messageBoxText, caption, button, icon, MessageBoxResult.None, owner);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, Window owner)
        {
            if (owner == null)
                return MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);

            return MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult);
        }
    }
}
