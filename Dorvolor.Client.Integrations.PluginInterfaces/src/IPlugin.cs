using System;
using System.Windows.Media;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    /// <summary>
    /// Base contract that IEditor, IPatient, IReminder and IReminderEditor all extend.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Used as a unique identifier of the plugin.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// A random string that represents the id of the plugin. Use Guid.NewGuid() to generate it.
        /// </summary>
        Guid Guid { get; }

        /// <summary>
        /// Used to provide plugin version information.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Used to save and restore plugin configuration.
        /// </summary>
        void LoadUserSettings(string data);
        /// <summary>
        /// Settings arrive as plain strings, one per scope, matching the three Save methods on
        /// IEditor.
        /// </summary>
        void LoadComputerSettings(string data);
        void LoadSystemSettings(string data);

        void LoadFinal();

        ImageSource Icon16 { get; }
        ImageSource Icon24 { get; }
        ImageSource Icon32 { get; }
    }
}
