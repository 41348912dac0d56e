using System;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Helpers;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class DateHelperTests
    {
        [Fact]
        public void AgesMonthsAndWorkingDaysFollowTheCalendar()
        {
            var born = new DateTime(2010, 6, 20);

            Assert.Equal("13y 11m", DateHelper.GetAgeString(born, new DateTime(2024, 6, 19)));
            Assert.Equal("14-0", DateHelper.GetAgeStringShort(born, new DateTime(2024, 6, 20)));
            Assert.Equal(2, DateHelper.GetMonthDifference(new DateTime(2024, 3, 20), new DateTime(2024, 1, 10), true));
            Assert.Equal(0, DateHelper.GetMonthDifference(new DateTime(2024, 1, 10), new DateTime(2024, 3, 20), true));
            Assert.Equal(new DateTime(2024, 3, 1), DateHelper.GetLastWorkingDate(new DateTime(2024, 3, 4)));
            Assert.Equal(new DateTime(2024, 3, 3), DateHelper.GetBeginningOfWeek(new DateTime(2024, 3, 6, 15, 30, 0)));
            Assert.Equal(new DateTime(2023, 2, 28), DateHelper.GetBirthDateForYear(new DateTime(2012, 2, 29), 2023));
        }

        [Fact]
        public void DateExtensionsFindPeriodEdges()
        {
            var day = new DateTime(2024, 2, 14, 10, 20, 0);

            Assert.Equal(new DateTime(2024, 2, 1), day.FirstDateInMonth().Date);
            Assert.Equal(new DateTime(2024, 2, 29), day.LastDateInMonth().Date);
            Assert.Equal(new DateTime(2024, 1, 1), day.FirstDateInQuarter().Date);
            Assert.Equal(new DateTime(2024, 2, 14, 10, 30, 0), day.RoundToNextHalfHour());
        }
    }
}
