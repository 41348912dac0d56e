/*
 * Editor plugin contract that supplies a settings UserControl and returns its user, computer and
 * system settings as three separate strings.
 */
using System.Windows.Controls;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    public interface IEditor : IPlugin
    {
        UserControl GetGui();

        string SaveUserSettings();

        string SaveComputerSettings();

        string SaveSystemSettings();

        /// <summary>
        /// Is settings changed?
        /// </summary>
        bool IsChanged { get; set; }

    }
}
