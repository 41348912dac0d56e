/*
 * Routed event data naming a link by id, untyped object and destination; the constructor leaves
 * each at its default.
 */
using Dorvolor.DataTypes.Enumerations;
using System.Windows;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class GotoLinkEventArgs : RoutedEventArgs
    {
        public int LinkId { get; set; }
        public object LinkObject { get; set; }

        public GotoLinkDestination Destination { get; set; }

        public GotoLinkEventArgs()
        {
        }
    }
}
