using System;
using System.Linq;
using System.Text;
using Xunit;

namespace PayTimeAndroService.Tests
{
    // What one SyncData run sends up, and what it marks synced.
    public class UploadTests
    {
        /// <summary>
        /// These tables, plus tblEmployee, must have no row left at IsSync = 0 after the two runs.
        /// </summary>
        private static readonly string[] Masters = { "tblLeaveTypeMaster", "tblCompanyMaster", "tblBranchMaster", "tblLeaveOpening", "tblTransactionYear", "tblLeaveEncashCarry", "tblLeave", "tblHolidayMaster" };

        private static void Sync()
        {
            // A new service each call means nothing held on the service object carries over
            // between runs; only the database does.
            StandIns.Call(new PayTimeAndroService(), "SyncData");
        }

        [Fact]
        public void MastersGoUpOnceAndAreMarkedSynced()
        {
            using (StandIns Env = new StandIns())
            {
                // Two runs: the exact counts below (two employee requests, one per master) show
                // the second run sent nothing again.
                Sync();
                Sync();

                string[] Employees = Env.Received("SyncEmployee");
                Assert.Equal(2, Employees.Length);
                Assert.Contains("\"EmpID\":\"E001\",\"EmpName\":\"Asha Patil\",\"EmpDesg\":\"Supervisor\",\"EmpPhoto\":\"iVBORw0KGgo=\"", Employees[0]);
                Assert.Contains("\"EmpID\":\"E002\"", Employees[1]);
                // An employee without a photo is sent with EmpPhoto as JSON null, not omitted.
                Assert.Contains("\"EmpPhoto\":null", Employees[1]);
                foreach (string Method in new[] { "SyncLeaveType", "SyncCompany", "SyncBranch", "SyncLeaveOpening", "SyncTransactionYear", "SyncLeaveEncashCarry", "SyncLocalLeave", "SyncHoliday" })
                {
                    Assert.Single(Env.Received(Method));
                    Assert.Contains("\"CompCode\":101", Env.Received(Method)[0]);
                }
                // The balance is sent with two decimal places.
                Assert.Contains("\"LeaveBalance\":8.50", Env.Received("SyncLeaveOpening")[0]);
                foreach (string Table in Masters.Concat(new[] { "tblEmployee" }))
                {
                    Assert.Equal(0L, Convert.ToInt64(Env.Scalar("SELECT COUNT(*) FROM " + Table + " WHERE IsSync = 0")));
                }
            }
        }

        [Fact]
        public void RefusedRowsStayUnsyncedAndTheLoopEnds()
        {
            using (StandIns Env = new StandIns())
            {
                // Adds an employee with an empty name and a leave opening with EmpCode 0, which
                // the run is expected to refuse.
                Env.Query("INSERT INTO tblEmployee (EmpID, EmpName) VALUES ('E003', ''); INSERT INTO tblLeaveOpening (EmpCode, LeaveType, LeaveBalance, BalanceDate) VALUES (0, 1, 1, '2026-04-01')");
                // Taken before the run so LogSince checks only this run's log lines.
                long Start = StandIns.LogLength("ErrorLog.txt");

                Sync();

                Assert.Equal("E003", Env.Scalar("SELECT EmpID FROM tblEmployee WHERE IsSync = 0"));
                // After the refusal, three leave-opening rows stay at IsSync = 0 and only one
                // SyncLeaveOpening request is recorded, so the run does not keep retrying.
                Assert.Equal(3L, Convert.ToInt64(Env.Scalar("SELECT COUNT(*) FROM tblLeaveOpening WHERE IsSync = 0")));
                Assert.Single(Env.Received("SyncLeaveOpening"));
                Assert.Contains("LeaveOpening Sync Error : SyncLeaveOpening: EmpCode is required", StandIns.LogSince("ErrorLog.txt", Start));
            }
        }

        [Theory]
        [InlineData("PT-2026;Attendance with Payroll", "S")]
        [InlineData("PT-2026;Attendance with Payroll;E", "E")]
        public void EditionComesFromTheDecryptedLicence(string License, string Edition)
        {
            using (StandIns Env = new StandIns())
            {
                // The licence is stored as Base64 of its UTF-8 text. A third ';' part "E" gives
                // Edition E; with only two parts the edition sent is S.
                Env.Query("UPDATE tblCompanyMaster SET LicenseType = '" + Convert.ToBase64String(Encoding.UTF8.GetBytes(License)) + "'");

                Sync();

                Assert.Contains("\"Edition\":\"" + Edition + "\"", Env.Received("UpdateEditionType").Single());
            }
        }

        [Fact]
        public void ReportsGoUpPerEmployeeAndTodaysPunchesAreMarkedSynced()
        {
            using (StandIns Env = new StandIns())
            {
                string Today = DateTime.Today.ToString("yyyy-MM-dd 00:00:00");
                // Replaces all attendance with two rows for today: employee 1 present for 9 hours,
                // employee 2 absent with 4.5 hours.
                Env.Query("DELETE FROM tblDailyAttendance; INSERT INTO tblDailyAttendance (EmpCode, AttnDate, InTime, OutTime, WorkHrs, Status) VALUES (1, '" + Today + "', '09:00', '18:00', 9, 'P'); INSERT INTO tblDailyAttendance (EmpCode, AttnDate, WorkHrs, Status) VALUES (2, '" + Today + "', 4.5, 'A')");

                Sync();

                string[] Daily = Env.Received("InsertDaily");
                Assert.Equal(2, Daily.Length);
                // Daily reports go up as XML, one InsertDaily request for each attendance row.
                Assert.All(Daily, Line => Assert.Contains("<CompCode>101</CompCode>", Line));
                Assert.Contains("<EmpCode>2</EmpCode>", Daily[1]);
                Assert.Single(Env.Received("SyncToday"));
                // SyncToday is sent once, and every punch ends up marked synced.
                Assert.Equal(0L, Convert.ToInt64(Env.Scalar("SELECT COUNT(*) FROM tblPunch WHERE IsSync = 0")));
                string[] Monthly = Env.Received("SyncMonthly1");
                // Four monthly requests; the third shows employee 1's present day and the fourth
                // shows employee 2's absent day with its 4.5 hours.
                Assert.Equal(4, Monthly.Length);
                Assert.Contains("<PresentDays>0</PresentDays>", Monthly[0]);
                Assert.Contains("<PresentDays>1</PresentDays>", Monthly[2]);
                Assert.Contains("<AbsentDays>1</AbsentDays>", Monthly[3]);
                Assert.Contains("<WorkHrs>4.5</WorkHrs>", Monthly[3]);
            }
        }

        [Fact]
        public void EachRunIsLoggedAndTheLogGoesUp()
        {
            using (StandIns Env = new StandIns())
            {
                Sync();

                // The run writes its own log row with ErrorMsg "success" and marks it synced once
                // SyncLogs has sent it.
                Assert.Equal("success", Env.Scalar("SELECT ErrorMsg FROM TblAndroLogs WHERE IsSync = 1"));
                Assert.Contains("\"ErrorMsg\":\"success\"", Env.Received("SyncLogs").Single());
            }
        }
    }
}
