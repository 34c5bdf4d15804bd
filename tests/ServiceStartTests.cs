/*
 * Starts the built service as its own mono-service process against this environment's database and
 * waits for the schedule count in EventLog.txt. It then stops the process by signal and checks the
 * log, the patch numbers in tblAndroServiceVersion, and that the process ended.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace PayTimeAndroService.Tests
{
    // The program started under mono-service as start.sh starts it, from the tests' program folder, then stopped.
    public class ServiceStartTests
    {
        private static string RunService(StandIns Env, out bool Stopped)
        {
            string Link = Path.Combine(StandIns.Bin, "mono-service.exe");
            // ln -sf replaces a link left by an earlier run instead of failing.
            Process.Start("ln", "-sf /usr/lib/mono/4.5/mono-service.exe " + Link).WaitForExit();
            File.WriteAllText(Path.Combine(StandIns.Bin, "SQLCon.Mt"), Env.ConStr);
            string Lock = Path.Combine(Env.Dir, "service.lock");
            // Removing the -l lock file first means each start begins without a lock from the run
            // before.
            File.Delete(Lock);
            long Start = StandIns.LogLength("EventLog.txt");
            ProcessStartInfo Info = new ProcessStartInfo("mono", Link + " -l:" + Lock + " -d:" + StandIns.Bin + " PayTimeAndroService.exe") { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono match file paths ignoring case and treating backslashes as
            // separators.
            Info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process Service = Process.Start(Info);
            try
            {
                // Polls every 200 ms, for up to 30 seconds, for the schedule count written after
                // Start. On a timeout it returns the log so far, and the assertions report what is
                // missing.
                for (DateTime Until = DateTime.Now.AddSeconds(30); !StandIns.LogSince("EventLog.txt", Start).Contains("Number of Scheduler :") && DateTime.Now < Until; )
                {
                    Thread.Sleep(200);
                }
                return StandIns.LogSince("EventLog.txt", Start);
            }
            finally
            {
                // A plain kill sends SIGTERM, which mono-service takes as a stop. A process still
                // alive after 20 seconds sets Stopped to false and is then killed outright.
                Process.Start("kill", Service.Id.ToString()).WaitForExit();
                Stopped = Service.WaitForExit(20000);
                if (!Stopped)
                {
                    Service.Kill();
                    Service.WaitForExit(5000);
                }
            }
        }

        private static string Versions(StandIns Env)
        {
            return string.Join(",", Env.Query("SELECT PatchNumber FROM tblAndroServiceVersion ORDER BY PatchNumber").Rows.Cast<DataRow>().Select(Row => Row[0]));
        }

        [Fact]
        public void StartOnAFreshDatabaseRunsBothScriptsAndLoadsTheSchedule()
        {
            using (StandIns Env = new StandIns(false))
            {
                bool Stopped;
                string Log = RunService(Env, out Stopped);

                Assert.Contains("PayTime Andro Service Started", Log);
                Assert.Contains("Number of Scheduler :1", Log);
                Assert.Equal("1,2", Versions(Env));
                Assert.True(Stopped, "the service's process did not end when it was stopped");
            }
        }

        [Fact]
        public void PatchNumberDecidesWhichScriptRunsAndALaterStartRunsNone()
        {
            using (StandIns Env = new StandIns(false))
            {
                // With the table already present and empty, each start is expected to add one
                // patch, first 1 and then 2, and a third start none. A fresh database gets both
                // patches in a single start.
                Env.Query("CREATE TABLE tblAndroServiceVersion (PatchNumber INT NOT NULL, PatchDate DATETIME NOT NULL DEFAULT GETDATE())");

                RunService(Env, out _);
                Assert.Equal("1", Versions(Env));
                RunService(Env, out _);
                Assert.Equal("1,2", Versions(Env));
                RunService(Env, out _);
                Assert.Equal("1,2", Versions(Env));
            }
        }
    }
}
