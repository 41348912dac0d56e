using System;

namespace Dorvolor.Client.Integrations.PluginInterfaces
{
    public interface IReminderEditor : IEditor, IPlugin
    {
        /// <summary>
        /// Called by Dorvolor indicating that dorvolor has located the prefix and area code.
        /// </summary>
        event EventHandler<EventArgsE164Info> PhoneSystemSettings;

        /// <summary>
        /// Read-only, unlike IsChanged on IEditor, which has a setter.
        /// </summary>
        Boolean IsEditorValid { get; }
    }
}
