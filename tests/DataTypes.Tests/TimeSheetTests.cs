using System;
using System.Collections.Generic;
using System.Linq;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class TimeSheetTests
    {
        private static readonly DateTimeOffset Monday = new DateTimeOffset(2020, 3, 2, 0, 0, 0, TimeSpan.Zero);

        private static TimeclockEntry Entry(double hours, TimeclockAction action, TimeCategory category)
        {
            return new TimeclockEntry { Date = Monday.AddHours(hours), Action = action, Category = category };
        }

        [Fact]
        public void TotalsClockedTimePerCategoryInTheOrderGiven()
        {
            var regular = new TimeCategory { Id = 1, Description = "Regular" };
            var training = new TimeCategory { Id = 2, Description = "Training" };
            var sheet = new TimeSheet
            {
                Entries = new List<TimeclockEntry>
                {
                    Entry(9, TimeclockAction.ClockIn, regular),
                    Entry(12.5, TimeclockAction.ClockOut, regular),
                    Entry(13, TimeclockAction.ClockIn, training),
                    Entry(14, TimeclockAction.ClockOut, training),
                    Entry(14, TimeclockAction.ClockIn, regular),
                    Entry(17, TimeclockAction.ClockOut, regular)
                }
            };

            var totals = sheet.GetTimeTotals(new List<TimeCategory> { training, regular });

            Assert.Equal(new[] { training, regular }, totals.Select(t => t.Category));
            Assert.Equal(new[] { TimeSpan.FromHours(1), TimeSpan.FromHours(6.5) }, totals.Select(t => t.Time));
        }

        [Fact]
        public void AShiftStillOpenCountsUpToNowAndMissingEntriesGiveNull()
        {
            var regular = new TimeCategory { Id = 1 };
            var sheet = new TimeSheet { Entries = new List<TimeclockEntry> { new TimeclockEntry { Date = DateTimeOffset.Now.AddHours(-2), Action = TimeclockAction.ClockIn, Category = regular } } };

            var total = sheet.GetTimeTotals(new List<TimeCategory> { regular }).Single().Time;

            Assert.InRange(total.TotalMinutes, 119, 121);
            Assert.Null(new TimeSheet().GetTimeTotals(new List<TimeCategory> { regular }));
        }
    }
}
