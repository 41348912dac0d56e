// Stand-in for the vendor's connector of the condensed timeline (absent from this commit), written
// from CalendarView's calls in DevComponents.WpfSchedule: it keeps the condensed range, whether it
// is grouped by owner and whether updates are suspended. The stand-in templates place no condensed
// timeline to fill.
using System;
using DevComponents.WpfSchedule.Model;

namespace DevComponents.WpfSchedule
{
    internal class CondensedViewConnector
    {
        private DateTime _StartDate, _EndDate;

        public CondensedViewConnector(CalendarModel model, DateTime startDate, DateTime endDate, CalendarView view, bool categorizeByOwner)
        {
            CategorizeByOwner = categorizeByOwner;
            SetViewRange(startDate, endDate);
        }

        public bool CategorizeByOwner { get; set; }
        public bool UpdateSuspended { get; set; }

        public void SetViewRange(DateTime startDate, DateTime endDate)
        {
            _StartDate = startDate;
            _EndDate = endDate;
        }
    }
}
