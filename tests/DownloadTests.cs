/*
 * Runs SyncData once or twice in a prepared environment and checks the outcome through SQL on the
 * PayTime tables, the requests recorded per method, and the cloud data file. It expects rows to
 * come down only once, the _Tmp tables to end empty, ids to be confirmed, and nothing downloaded
 * to be uploaded again.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using Xunit;

namespace PayTimeAndroService.Tests
{
    // Attendance corrections and leaves applied for on the phones come down into the PayTime tables.
    public class DownloadTests
    {
        /// <summary>
        /// A new service per call, so only what is stored outside the instance links one sync to
        /// the next.
        /// </summary>
        private static void Sync()
        {
            StandIns.Call(new PayTimeAndroService(), "SyncData");
        }

        [Fact]
        public void PendingCorrectionsComeDownOnceAndAreConfirmed()
        {
            using (StandIns Env = new StandIns())
            {
                // The second sync is the real check: a correction that had not been confirmed
                // would come down again and lengthen the list below.
                Sync();
                Sync();

                Assert.Equal("1 IN 2026-12-09 09:04:00|2 OUT 2026-12-09 18:10:00", string.Join("|", Env.Query("SELECT EmpCode, Mode, PunchTime FROM tblAttCorrection ORDER BY CorrCode").Rows.Cast<DataRow>()
                    .Select(Row => Row[0] + " " + Row[1] + " " + ((DateTime)Row[2]).ToString("yyyy-MM-dd HH:mm:ss"))));
                Assert.Equal(0L, Convert.ToInt64(Env.Scalar("SELECT COUNT(*) FROM TblAttCorrection_Tmp")));
                Assert.Equal(3, Env.Received("SyncAttendance").Length);
                Assert.Contains("<Id>1</Id>", Env.Received("UpdateAtt")[0]);
                // The pattern has a space after the colon because the data file is written by
                // JObject.ToString, which indents its output.
                Assert.DoesNotContain("\"Delivered\": false", File.ReadAllText(Path.Combine(Env.Dir, "cloud-data.json")));
            }
        }

        [Fact]
        public void CorrectionAlreadyInPayTimeIsNotAddedAgain()
        {
            using (StandIns Env = new StandIns())
            {
                // An identical correction is already present. The sync must skip it, leaving two
                // rows in total and only one for employee 1.
                Env.Query("INSERT INTO tblAttCorrection (EmpCode, Mode, PunchTime, Status) VALUES (1, 'IN', '2026-12-09 09:04:00', 'Approved')");

                Sync();

                Assert.Equal(2L, Convert.ToInt64(Env.Scalar("SELECT COUNT(*) FROM tblAttCorrection")));
                Assert.Equal(1L, Convert.ToInt64(Env.Scalar("SELECT COUNT(*) FROM tblAttCorrection WHERE EmpCode = 1")));
            }
        }

        [Fact]
        public void PendingLeavesComeDownOnceAndAreNotSentBackUp()
        {
            using (StandIns Env = new StandIns())
            {
                Sync();
                Sync();

                Assert.Equal("2 2026-12-03|1 2026-12-21|2 2026-12-24", string.Join("|", Env.Query("SELECT EmpCode, FromDate FROM tblLeave ORDER BY LeaveCode").Rows.Cast<DataRow>()
                    .Select(Row => Row[0] + " " + ((DateTime)Row[1]).ToString("yyyy-MM-dd"))));
                Assert.Equal(0L, Convert.ToInt64(Env.Scalar("SELECT COUNT(*) FROM tblLeave_Tmp")));
                Assert.Single(Env.Received("UpdateLeave"));
                Assert.Single(Env.Received("SyncLocalLeave"));
            }
        }
    }
}
