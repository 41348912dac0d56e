/*
 * Totals clocked-in time per category over one operator's timeclock entries, walking Entries in
 * list order once per category and pairing each clock-in with the next clock-out.
 */
using System;
using System.Collections.Generic;

namespace Dorvolor.DataTypes.DataClasses
{
    public class TimeSheet
    {
        public int OperatorId { get; set; }
        public DateTime WeekStartDate { get; set; }
        public List<TimeclockEntry> Entries { get; set; }

        /// <summary>
        /// time totals in the same order as the time categories having been passed in.
        /// </summary>
        public List<TimeTotal> GetTimeTotals(List<TimeCategory> timeCategories)
        {
            List<TimeTotal> result = new List<TimeTotal>();

            // Null Entries gives null, not an empty list.
            if (this.Entries == null)
                return null;

            foreach (TimeCategory category in timeCategories)
            {
                TimeTotal total = new TimeTotal();
                total.Category = category;
                total.Time = new TimeSpan(0);
                TimeclockEntry last = null;
                foreach (TimeclockEntry entry in this.Entries)
                {
                    // Entries without a date are skipped entirely.
                    if (entry.Date != null)
                    {
                        // The first dated entry of this category starts the pairing.
                        if (last == null)
                        {
                            if (category.Equals(entry.Category))
                                last = entry;

                            continue;
                        }

                        // A clock-out of any category closes an open clock-in, e.g. in at 9:00 and
                        // out at 12:30 adds 3h30m; otherwise only a same-category change from out
                        // to in moves the marker.
                        if (last.IsClockedIn && !entry.IsClockedIn)
                            total.Time = total.Time.Add(entry.Date.Value.Subtract(last.Date.Value));
                        else
                            if (!category.Equals(entry.Category) || last.IsClockedIn == entry.IsClockedIn)
                                continue;

                        last = entry;
                    }
                }

                // A clock-in still open at the end counts up to now, unless its time lies in the
                // future.
                if (last != null && last.IsClockedIn)
                {
                    if (DateTime.Now > last.Date.Value.LocalDateTime)
                    {
                        total.Time = total.Time.Add(DateTime.Now.Subtract(last.Date.Value.LocalDateTime));
                    }
                }

                result.Add(total);
            }

            return result;
        }
    }
}
