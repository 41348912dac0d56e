using System.Windows;

namespace Dorvolor.Client.SettingsSubClass.ModuleSettings {
    /// <summary>
    /// Settings of the On Deck (sign-in) dialog shown before a patient is opened. Stored per user by
    /// SettingsWrapper.SignInSettings and per operator by Modules.OnDeckSettings; no setting of its
    /// own is read yet.
    /// </summary>
    public class OnDeck : DependencyObject {
    }
}
