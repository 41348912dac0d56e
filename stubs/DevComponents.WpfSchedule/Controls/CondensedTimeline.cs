// Stand-in for the vendor's condensed timeline (absent from this commit), written from
// CalendarView's calls in DevComponents.WpfSchedule, which registers a class handler for its
// UserDateChanged event. The stand-in templates place no condensed timeline, so nothing raises the
// event.
using System.Windows;
using System.Windows.Controls;

namespace DevComponents.WpfSchedule.Controls
{
    public class CondensedTimeline : Control
    {
        public static readonly RoutedEvent UserDateChangedEvent =
            EventManager.RegisterRoutedEvent("UserDateChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CondensedTimeline));

        /// <summary>Runs the static registrations of this class.</summary>
        public static void StaticInit()
        {
        }
    }
}
