using DevComponents.WpfSchedule;
using Xunit;

namespace WpfSchedule.Tests
{
    // Only WorkHour of DevComponents.WpfSchedule loads without PresentationFramework: the views,
    // panels and the converter derive from or implement PresentationFramework types.
    public class WorkHourTests
    {
        [Fact]
        public void WorkHoursCompareByHourAndMinute()
        {
            Assert.True(new WorkHour(8, 30) == new WorkHour(8, 30));
            Assert.True(new WorkHour(8, 30) != new WorkHour(8, 0));
            Assert.True(new WorkHour(8, 30) != new WorkHour(9, 30));
            Assert.True(new WorkHour(17, 0).Equals(new WorkHour(17, 0)));
            Assert.False(new WorkHour(17, 0).Equals(new WorkHour(0, 17)));
            Assert.False(new WorkHour(17, 0).Equals("17:00"));
        }

        [Fact]
        public void OnlyMidnightIsEmpty()
        {
            // HourViewPanel shades busy time only when a bound is not empty.
            Assert.True(new WorkHour().IsEmpty);
            Assert.False(new WorkHour(0, 30).IsEmpty);
            Assert.False(new WorkHour(12, 0).IsEmpty);
        }
    }
}
