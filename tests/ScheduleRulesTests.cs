/*
 * Calls the service's public schedule helpers directly, with no environment: week words and day
 * names become numbers, and the nth weekday of a month becomes a date.
 */
using System;
using Xunit;

namespace PayTimeAndroService.Tests
{
    public class ScheduleRulesTests
    {
        private readonly PayTimeAndroService Service = new PayTimeAndroService();

        [Fact]
        public void WeekNumberAndWeekdayNamesMapToTheSchedulerSettings()
        {
            Assert.Equal(1, Service.GetWeekType("First"));
            Assert.Equal(4, Service.GetWeekType("Fourth"));
            Assert.Equal(5, Service.GetWeekType("Fifth"));
            // "Last" is expected to give 1, the same as "First".
            Assert.Equal(1, Service.GetWeekType("Last"));
            Assert.Equal(4, Service.GetWeekName("Thrusday"));
            Assert.Equal(0, Service.GetWeekName("Sunday"));
            Assert.Equal(6, Service.GetWeekName("Saturday"));
        }

        [Fact]
        public void NthWeekdayIsFoundInsideTheMonth()
        {
            Assert.Equal(new DateTime(2026, 12, 1), Service.FindTheNthSpecificWeekday(2026, 12, 1, DayOfWeek.Tuesday));
            // In a month that starts on a Tuesday, the first Tuesday is day 1 itself. The first
            // Monday is day 7, so the fourth is 7 + 21 = 28.
            Assert.Equal(new DateTime(2026, 12, 28), Service.FindTheNthSpecificWeekday(2026, 12, 4, DayOfWeek.Monday));
        }

        /// <summary>
        /// A 28-day month holds exactly four of each weekday, so it has no fifth Monday.
        /// </summary>
        [Theory]
        [InlineData(2026, 13, 1, DayOfWeek.Monday)]
        [InlineData(2026, 12, 6, DayOfWeek.Monday)]
        [InlineData(2026, 2, 5, DayOfWeek.Monday)]
        public void InvalidMonthNthOrTooFewWeekdaysGiveTheEmptyDate(int year, int month, int nth, DayOfWeek day)
        {
            Assert.Equal(new DateTime(1900, 1, 1), Service.FindTheNthSpecificWeekday(year, month, nth, day));
        }
    }
}
