using System.Windows;

namespace Dorvolor.Client.Helpers
{
    /// <summary>
    /// Helper dependancy object that can be used to force the update of binded values and also referenced in pages to prevent garbage collection when event handlers
    /// are attached.
    /// </summary>
    public class DependencyHelper : DependencyObject
    {
    }
}
