/*
 * Rewrites tblScheduler by SQL so that a schedule falls on the current minute, loads it into a new
 * service and runs one timer check. It counts SayHello requests to tell whether a sync ran. The
 * helpers build column names and week words from today, and the recurring test reads the computed
 * times from the private ScheduleTiming field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Xunit;

namespace PayTimeAndroService.Tests
{
    // The schedule loaded by SchedulerOnLoad and checked by tmrSyncData, each sync starting with SayHello.
    public class ScheduleTests
    {
        /// <summary>
        /// Indexed by (int)DayOfWeek, Sunday 0 to Saturday 6, the same numbers GetWeekName gives.
        /// </summary>
        private static readonly string[] DayNames = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thrusday", "Friday", "Saturday" };
        /// <summary>
        /// Indexed by (day − 1) / 7: days 1 to 7 give First, 8 to 14 Second, and 29 to 31 Fifth.
        /// </summary>
        private static readonly string[] WeekNumbers = { "First", "Second", "Third", "Fourth", "Fifth" };

        private static string WeeklyColumn(DateTime Day)
        {
            // Wednesday's column is Frq_Weekly_Wendesday, which differs from its DayNames entry,
            // so it is named separately. A Thursday gives Frq_Weekly_Thrusday.
            return "Frq_Weekly_" + (Day.DayOfWeek == DayOfWeek.Wednesday ? "Wendesday" : DayNames[(int)Day.DayOfWeek]);
        }

        // now, with time enough left in the minute for the schedule to be checked in it
        private static DateTime NowWithTheMinuteAhead()
        {
            // From second 51 on, at most nine seconds remain in the minute. Sleeping 11 seconds
            // lands early in the next minute, so the load and the check cannot straddle a minute
            // boundary.
            if (DateTime.Now.Second > 50)
            {
                Thread.Sleep(11000);
            }
            return DateTime.Now;
        }

        private static void Tick(StandIns Env)
        {
            // A new service loads the table as it now stands. SchedulerOnLoad has to run before
            // tmrSyncData, which checks what was loaded.
            PayTimeAndroService Service = new PayTimeAndroService();
            StandIns.Call(Service, "SchedulerOnLoad");
            StandIns.Call(Service, "tmrSyncData");
        }

        [Fact]
        public void ContinuousScheduleSyncsOnEveryLoop()
        {
            using (StandIns Env = new StandIns())
            {
                PayTimeAndroService Service = new PayTimeAndroService();
                StandIns.Call(Service, "SchedulerOnLoad");
                StandIns.Call(Service, "tmrSyncData");
                StandIns.Call(Service, "tmrSyncData");

                Assert.Equal(2, Env.Received("SayHello").Length);
            }
        }

        [Theory]
        [InlineData("Daily", 1)]
        [InlineData("Weekly", 1)]
        [InlineData("Monthly", 1)]
        [InlineData("Monthly", 0)]
        public void SpecifiedTimeFiresAtItsMinuteAndNotAnother(string Occurs, int OnDayOfMonth)
        {
            using (StandIns Env = new StandIns())
            {
                DateTime Now = NowWithTheMinuteAhead();
                // One statement fills in what every Occurs value might read, including both
                // monthly forms for today. On day 16, a Thursday, that is Frq_Weekly_Thrusday = 1,
                // Frq_Mntly_Days = 16, week Third and day Thrusday, with the once-time at this
                // minute and seconds zeroed.
                Env.Query("UPDATE tblScheduler SET SchedulerType = 'Recuring on Specified Time', Frq_Occurs = '" + Occurs + "', Durat_SDate = '" + Now.ToString("yyyy-MM-dd 00:00:00")
                    + "', " + WeeklyColumn(Now) + " = 1, Frq_Mnthly_ChkDays = " + OnDayOfMonth + ", Frq_Mntly_Days = " + Now.Day
                    + ", Frq_Mntly_WeekNo = '" + WeekNumbers[(Now.Day - 1) / 7] + "', Frq_Mntly_WeekName = '" + DayNames[(int)Now.DayOfWeek] + "', DFrq_ChkOccursOnce = 1, DFrq_OccursOnce_Time = '" + Now.ToString("yyyy-MM-dd HH:mm:00") + "'");
                Tick(Env);
                Assert.Single(Env.Received("SayHello"));

                // Received keeps the first tick's request, so Single means the hour-ahead time did
                // not fire.
                Env.Query("UPDATE tblScheduler SET DFrq_OccursOnce_Time = '" + Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:00") + "'");
                Tick(Env);
                Assert.Single(Env.Received("SayHello"));
            }
        }

        [Fact]
        public void WeeklyFiresOnceAndOnlyOnASelectedWeekday()
        {
            using (StandIns Env = new StandIns())
            {
                DateTime Now = NowWithTheMinuteAhead();
                // Only tomorrow's weekday is selected, so this minute must not fire until today's
                // column is set as well.
                Env.Query("UPDATE tblScheduler SET SchedulerType = 'Recuring on Specified Time', Frq_Occurs = 'Weekly', Durat_SDate = '" + Now.ToString("yyyy-MM-dd 00:00:00") + "', "
                    + WeeklyColumn(Now.AddDays(1)) + " = 1, DFrq_ChkOccursOnce = 1, DFrq_OccursOnce_Time = '" + Now.ToString("yyyy-MM-dd HH:mm:00") + "'");
                Tick(Env);
                Assert.Empty(Env.Received("SayHello"));

                Env.Query("UPDATE tblScheduler SET " + WeeklyColumn(Now) + " = 1");
                Tick(Env);
                Assert.Single(Env.Received("SayHello"));
            }
        }

        [Fact]
        public void EveryScheduleRowIsCheckedWithItsOwnTimes()
        {
            using (StandIns Env = new StandIns())
            {
                DateTime Now = NowWithTheMinuteAhead();
                Env.Query("UPDATE tblScheduler SET SchedulerType = 'Recuring on Specified Time', Frq_Occurs = 'Daily', Durat_SDate = '" + Now.ToString("yyyy-MM-dd 00:00:00")
                    + "', DFrq_ChkOccursOnce = 1, DFrq_OccursOnce_Time = '" + Now.ToString("yyyy-MM-dd HH:mm:00") + "'");
                // The second row's recurring times start an hour ahead, so none of its own times
                // fall now. One request shows that each row was checked against its own times.
                Env.Query("INSERT INTO tblScheduler (SchedulerName, SchedulerType, Frq_Occurs, Durat_SDate, Durat_EDate, DFrq_ChkOccursOnce, DFrq_OccursEry_Type, DFrq_OccursEry_Times, DFrq_OccursOnce_Time, DFrq_OccrusEry_STime, DFrq_OccursEry_ETime, DFrq_Chk_OccursEry_ETime) VALUES ('Later', 'Recuring on Specified Time', 'Daily', '"
                    + Now.ToString("yyyy-MM-dd 00:00:00") + "', '" + Now.ToString("yyyy-MM-dd 00:00:00") + "', 0, 'Minute(s)', 30, '" + Now.ToString("yyyy-MM-dd HH:mm:00") + "', '"
                    + Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:00") + "', '" + Now.AddHours(2).ToString("yyyy-MM-dd HH:mm:00") + "', 1)");
                Tick(Env);
                Assert.Single(Env.Received("SayHello"));
            }
        }

        [Theory]
        [InlineData("Minute(s)", 30, "09:00 09:30 10:00 10:30 11:00")]
        [InlineData("Hour(s)", 1, "09:00 10:00 11:00")]
        public void RecurringTimesRunFromTheStartTimeToTheEndTime(string Type, int Every, string Expected)
        {
            using (StandIns Env = new StandIns())
            {
                // The end time counts: 09:00 plus 4 × 30 minutes, or plus 2 × 1 hour, reaches
                // 11:00 exactly and is kept.
                Env.Query("UPDATE tblScheduler SET DFrq_ChkOccursOnce = 0, DFrq_OccursEry_Type = '" + Type + "', DFrq_OccursEry_Times = " + Every
                    + ", DFrq_OccrusEry_STime = '2026-01-01 09:00:00', DFrq_OccursEry_ETime = '2026-01-01 11:00:00', DFrq_Chk_OccursEry_ETime = 1");
                PayTimeAndroService Service = new PayTimeAndroService();
                StandIns.Call(Service, "SchedulerOnLoad");

                // Row 0 across the whole second dimension is taken as this schedule's times, so
                // the array must be exactly as wide as its list.
                DateTime[,] Timing = (DateTime[,])typeof(PayTimeAndroService).GetField("ScheduleTiming", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Service);
                List<string> Times = new List<string>();
                for (int j = 0; j <= Timing.GetUpperBound(1); j++)
                {
                    Times.Add(Timing[0, j].ToString("HH:mm"));
                }
                Assert.Equal(Expected, string.Join(" ", Times));
            }
        }
    }
}
