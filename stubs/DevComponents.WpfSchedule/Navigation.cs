// Stand-ins for the vendor's view switching and paging controls (absent from this commit), written
// from CalendarView's calls in DevComponents.WpfSchedule: the strip of view tabs (Day, Week, Month,
// Timeline) and the previous page / today / next page buttons of the timeline.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevComponents.WpfSchedule
{
    /// <summary>A row of tab headers; the selected index is the selected view.</summary>
    public class TabHeaderControl : ListBox
    {
        static TabHeaderControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabHeaderControl), new FrameworkPropertyMetadata(typeof(TabHeaderControl)));
        }
    }

    public class PageNavigation : Control
    {
        private ButtonBase _Previous, _Today, _Next;

        static PageNavigation()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PageNavigation), new FrameworkPropertyMetadata(typeof(PageNavigation)));
        }

        public event RoutedEventHandler NavigatePreviousPage;
        public event RoutedEventHandler NavigateToday;
        public event RoutedEventHandler NavigateNextPage;

        public override void OnApplyTemplate()
        {
            if (_Previous != null)
            {
                _Previous.Click -= PreviousClick;
                _Today.Click -= TodayClick;
                _Next.Click -= NextClick;
            }
            base.OnApplyTemplate();
            _Previous = GetTemplateChild("PART_PreviousPage") as ButtonBase;
            _Today = GetTemplateChild("PART_Today") as ButtonBase;
            _Next = GetTemplateChild("PART_NextPage") as ButtonBase;
            if (_Previous != null && _Today != null && _Next != null)
            {
                _Previous.Click += PreviousClick;
                _Today.Click += TodayClick;
                _Next.Click += NextClick;
            }
            else
                _Previous = null;
        }

        private void PreviousClick(object sender, RoutedEventArgs e)
        {
            if (NavigatePreviousPage != null)
                NavigatePreviousPage(this, e);
        }

        private void TodayClick(object sender, RoutedEventArgs e)
        {
            if (NavigateToday != null)
                NavigateToday(this, e);
        }

        private void NextClick(object sender, RoutedEventArgs e)
        {
            if (NavigateNextPage != null)
                NavigateNextPage(this, e);
        }
    }
}
