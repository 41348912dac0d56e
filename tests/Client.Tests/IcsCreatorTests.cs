using System;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes.DataClasses;
using Xunit;

namespace Dorvolor.Client.Tests
{
    public class IcsCreatorTests
    {
        /// <summary>
        /// The text SaveEventToFile writes (its error handler needs WPF, so the text is read from
        /// CreateEvent).
        /// </summary>
        [Fact]
        public void EventRunsFromItsStartForItsDuration()
        {
            var calendarEvent = new iCalendarEvent { StartTime = new DateTime(2024, 3, 5, 9, 30, 0), Duration = TimeSpan.FromMinutes(45), Summary = "Adjustment", Location = "Main office" };

            var lines = IcsCreator.CreateEvent(calendarEvent).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Equal("BEGIN:VCALENDAR", lines[0]);
            Assert.Contains("DTSTART:20240305T093000", lines);
            Assert.Contains("DTEND:20240305T101500", lines);
            Assert.Contains("SUMMARY:Adjustment", lines);
            Assert.Contains("LOCATION:Main office", lines);
        }

        [Fact]
        public void DescriptionWithCommaAndLineBreakStaysOneEscapedValue()
        {
            var calendarEvent = new iCalendarEvent { StartTime = new DateTime(2024, 3, 5, 9, 30, 0), Duration = TimeSpan.FromMinutes(45), Description = "Bring the retainer, the forms\nand x-rays" };

            var lines = IcsCreator.CreateEvent(calendarEvent).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains("DESCRIPTION:Bring the retainer\\, the forms\\nand x-rays", lines);
        }
    }
}
