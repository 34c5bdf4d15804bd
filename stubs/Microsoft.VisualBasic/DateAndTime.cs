// Stand-in for Microsoft.VisualBasic's DateAndTime.DateDiff (Debian's Mono has no Microsoft.VisualBasic.dll):
// the intervals the service uses, with Visual Basic's rules (whole units, fractions dropped; Month counts calendar months).
using System;

namespace Microsoft.VisualBasic
{
    public enum DateInterval { Month = 2, Day = 4, Weekday = 6, Minute = 8 }

    public enum FirstDayOfWeek { Sunday = 1 }

    public enum FirstWeekOfYear { Jan1 = 1 }

    public static class DateAndTime
    {
        public static long DateDiff(DateInterval Interval, DateTime Date1, DateTime Date2, FirstDayOfWeek DayOfWeek = FirstDayOfWeek.Sunday, FirstWeekOfYear WeekOfYear = FirstWeekOfYear.Jan1)
        {
            TimeSpan span = Date2.Subtract(Date1);
            switch (Interval)
            {
                case DateInterval.Month:
                    return (Date2.Year - Date1.Year) * 12 + Date2.Month - Date1.Month;
                case DateInterval.Day:
                    return (long)span.TotalDays;
                case DateInterval.Weekday:
                    return (long)span.TotalDays / 7;
                case DateInterval.Minute:
                    return (long)span.TotalMinutes;
                default:
                    throw new ArgumentException("Interval");
            }
        }
    }
}
