using System;

namespace Dorvolor.Client.UIController
{
    /// <summary>
    /// Asks the host of an editor page to show another editor page type, with an object that page
    /// can start from.
    /// </summary>
    public class ChangeEditorPageEventArgs : EventArgs
    {
        public Type PageToNavigate { get; set; }

        public object NavigateInstanceObject { get; set; }
    }
}
