using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PayTimeAndroService.Tests
{
    // A fresh SQL Server stand-in (seeded, on a free loopback port) and cloud server stand-in (on the test App.config's port)
    // for one test, with the service's connection string pointed at them and, unless told not to, its DBScripts run.
    public class StandIns : IDisposable
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "paytime-" + Guid.NewGuid().ToString("N"));
        public readonly string ConStr;
        private readonly List<Process> Processes = new List<Process>();

        public StandIns(bool Schema = true)
        {
            Directory.CreateDirectory(Dir);
            File.Copy(Path.Combine(Bin, "cloud-data.json"), Path.Combine(Dir, "cloud-data.json"));
            TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
            Free.Start();
            int Port = ((IPEndPoint)Free.LocalEndpoint).Port;
            Free.Stop();
            Start("PayTimeSqlServer.exe", Port + " " + Path.Combine(Dir, "PayTime.db"), Port);
            Start("PayTimeCloudServer.exe", "18085 " + Path.Combine(Dir, "cloud-data.json"), 18085);
            // Pooling=false makes each disposed SqlConnection really close instead of waiting in a
            // pool.
            ConStr = "Data Source=127.0.0.1," + Port + ";Initial Catalog=PayTime;User ID=sa;Password=PayTime;Pooling=false";
            // This global is static, so only one StandIns can be active at a time; test
            // parallelization is turned off for the assembly.
            ClsGlobal.LocalConStr = ConStr;
            if (Schema)
            {
                // V1 must run before V2.
                new BAL.ClsBALBranchMaster().ExecuteScript(File.ReadAllText(Path.Combine(Bin, "DBScript", "PayTimeAndro_V1.sql")));
                new BAL.ClsBALBranchMaster().ExecuteScript(File.ReadAllText(Path.Combine(Bin, "DBScript", "PayTimeAndro_V2.sql")));
            }
        }

        private void Start(string Exe, string Args, int Port)
        {
            Process P = Process.Start(new ProcessStartInfo("mono", Path.Combine(Bin, Exe) + " " + Args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Empty handlers with the Begin*ReadLine calls keep draining the redirected output so
            // the child never blocks on a full pipe.
            P.OutputDataReceived += (s, e) => { };
            P.ErrorDataReceived += (s, e) => { };
            P.BeginOutputReadLine();
            P.BeginErrorReadLine();
            Processes.Add(P);
            // Polls every 100 ms for up to 20 seconds; it fails early if the process has already
            // exited.
            for (DateTime Until = DateTime.Now.AddSeconds(20); ; Thread.Sleep(100))
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) return;
                }
                catch (SocketException)
                {
                    if (DateTime.Now > Until || P.HasExited) throw new Exception(Exe + " did not start");
                }
            }
        }

        public DataTable Query(string Sql)
        {
            DataTable Dt = new DataTable();
            using (SqlConnection Con = new SqlConnection(ConStr))
            {
                new SqlDataAdapter(Sql, Con).Fill(Dt);
            }
            return Dt;
        }

        public object Scalar(string Sql)
        {
            // Throws if the query returns no rows; a NULL cell comes back as DBNull.
            return Query(Sql).Rows[0][0];
        }

        // What the cloud stand-in received for a method: one request a line.
        public string[] Received(string Method)
        {
            string File = Path.Combine(Dir, "received", Method + ".json");
            return System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File) : new string[0];
        }

        public static object Call(object Target, string Method, params object[] Args)
        {
            // Reaches private and static members too; a missing name makes GetMethod return null
            // and the Invoke throw.
            return Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Target, Args);
        }

        // What a log file beside the program holds after the given length.
        public static string LogSince(string Name, long Length)
        {
            string File = Path.Combine(Bin, Name);
            // Length counts characters, which matches Substring: with Length 120 and a file now
            // 150 characters long, the last 30 come back. Throws if the file has shrunk below
            // Length.
            return System.IO.File.Exists(File) ? System.IO.File.ReadAllText(File).Substring((int)Length) : "";
        }

        public static long LogLength(string Name)
        {
            FileInfo Info = new FileInfo(Path.Combine(Bin, Name));
            // Uses the text length, not Info.Length in bytes, so the value lines up with the
            // Substring in LogSince.
            return Info.Exists ? System.IO.File.ReadAllText(Info.FullName).Length : 0;
        }

        public void Dispose()
        {
            foreach (Process P in Processes)
            {
                // Kill throws InvalidOperationException if the process has already exited; that is
                // ignored.
                try { P.Kill(); P.WaitForExit(5000); } catch (InvalidOperationException) { }
            }
            Directory.Delete(Dir, true);
        }
    }
}
