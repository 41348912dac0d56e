/*
 * Routed event data carrying only a correspondence history id, which is set after construction and
 * zero until then.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    public class OpenCorrespondenceHistoryRoutedEventArgs : RoutedEventArgs
    {
        public OpenCorrespondenceHistoryRoutedEventArgs()
        {
        }

        public int CorrespondenceHistoryId { get; set; }
    }
}
