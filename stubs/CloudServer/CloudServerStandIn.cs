// Stand-in for the PayTime Android app's cloud server, which can't be had here: HTTP on a loopback port, one path a method,
// JSON in and out, as CommonClass.callMethod posts it. Its data file registers SICs to company codes and holds the attendance
// corrections and leaves that phones sent, until UpdateAtt/UpdateLeave confirm them. Every request it takes is appended,
// one JSON line each, to received/<method>.json beside the data file, where a user can read what the service sent.
// Usage: mono PayTimeCloudServer.exe <port> <data file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PayTimeCloudServer
{
    static class Program
    {
        // The fields each upload must carry, not empty; a CompCode, where sent, must be a registered company's.
        static readonly Dictionary<string, string[]> Uploads = new Dictionary<string, string[]>
        {
            { "SyncEmployee", new[] { "EmpID", "EmpName" } },
            { "SyncLeaveType", new[] { "MastCode", "LeaveName" } },
            { "SyncCompany", new[] { "MastCode", "CompName" } },
            { "SyncBranch", new[] { "MastCode", "BranchName" } },
            { "SyncLeaveOpening", new[] { "MastCode", "EmpCode" } },
            { "SyncTransactionYear", new[] { "MastCode", "FromDate", "ToDate" } },
            { "SyncLeaveEncashCarry", new[] { "MastCode", "EmpCode" } },
            { "SyncLocalLeave", new[] { "MastCode", "EmpCode", "FromDate" } },
            { "SyncHoliday", new[] { "MastCode", "HolidayName", "HolidayDate" } },
            { "SyncToday", new[] { "EmpCode", "PunchTime" } },
            { "SyncLogs", new[] { "MastCode", "ErrorMsg" } },
            { "UpdateEditionType", new[] { "CompCode", "Edition" } },
            { "InsertDaily", new[] { "CompCode", "XmlDaily" } },
            { "SyncMonthly1", new[] { "XmlStr" } },
        };

        static readonly string[] AttendanceColumns = { "EmpCode", "Mode", "PunchTime", "ApplyReason", "ApprovalReason", "Status", "longitude", "latitude", "Location" };
        static readonly string[] LeaveColumns = { "EmpCode", "LeaveType", "FromDate", "ToDate", "ApplyReason", "Status", "ApprovalReason", "LeavePaid", "IsHalfLeave" };

        static string DataFile;
        static JObject Data;

        static void Main(string[] args)
        {
            DataFile = Path.GetFullPath(args[1]);
            Data = (JObject)JToken.ReadFrom(new JsonTextReader(new StringReader(File.ReadAllText(DataFile))) { DateParseHandling = DateParseHandling.None });
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(DataFile), "received"));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("PayTime cloud server stand-in listening on http://127.0.0.1:" + args[0] + "/, data in " + DataFile);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string method = context.Request.Url.AbsolutePath.Trim('/');
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                object answer;
                try
                {
                    File.AppendAllText(Path.Combine(Path.GetDirectoryName(DataFile), "received", method + ".json"), body + Environment.NewLine);
                    answer = Handle(method, JToken.Parse(body));
                }
                catch (Exception ex)
                {
                    answer = Refuse(ex.Message);
                }
                Console.WriteLine(method + " -> " + JsonConvert.SerializeObject(answer));
                byte[] reply = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        static object Refuse(string message)
        {
            return new { ErrCode = 0, ErrMsg = message };
        }

        static object Handle(string method, JToken body)
        {
            switch (method)
            {
                case "SayHello":
                    JToken code = Data["Companies"][(string)body["SIC"] ?? ""];
                    return code == null ? Refuse("SIC '" + body["SIC"] + "' is not registered.") : new { ErrCode = (long)code, ErrMsg = "" };
                case "SyncAttendance":
                    return Pending("Attendance", (long)body["CompCode"], AttendanceColumns);
                case "SyncLeave":
                    return Pending("Leaves", (long)body["CompCode"], LeaveColumns);
                case "UpdateAtt":
                    return Confirm("Attendance", (string)body["XmlTable1"]);
                case "UpdateLeave":
                    return Confirm("Leaves", (string)body["XmlTable1"]);
            }
            string[] required;
            if (!Uploads.TryGetValue(method, out required)) return Refuse("Unknown method " + method);
            JToken[] rows = body is JArray ? body.ToArray() : new[] { body };
            if (rows.Length == 0) return Refuse(method + ": no rows");
            foreach (JToken row in rows)
            {
                foreach (string field in required)
                {
                    JToken value = row[field];
                    if (value == null || value.Type == JTokenType.Null || value.ToString() == "" || value.ToString() == "0") return Refuse(method + ": " + field + " is required");
                    if (field.StartsWith("Xml")) XElement.Parse(value.ToString());
                }
                JToken comp = row["CompCode"];
                if (comp != null && !Data["Companies"].Values().Any(c => (long)c == (long)comp)) return Refuse(method + ": company " + comp + " is not registered");
            }
            return new { ErrCode = 1, ErrMsg = "" };
        }

        // The company's rows not yet confirmed, as DataSet XML: the rows in <Table>, their ids in <Table1>.
        static object Pending(string list, long compCode, string[] columns)
        {
            List<JToken> rows = Data[list].Where(r => (long)r["CompCode"] == compCode && !(bool)r["Delivered"]).ToList();
            if (rows.Count == 0) return new { XmlTable0 = (string)null, XmlTable1 = (string)null };
            XElement table0 = new XElement("NewDataSet", rows.Select(r => new XElement("Table", columns.Select(c => new XElement(c, (string)r[c])))));
            XElement table1 = new XElement("NewDataSet", rows.Select(r => new XElement("Table1", new XElement("Id", (long)r["Id"]))));
            return new { XmlTable0 = table0.ToString(SaveOptions.DisableFormatting), XmlTable1 = table1.ToString(SaveOptions.DisableFormatting) };
        }

        static object Confirm(string list, string xmlIds)
        {
            HashSet<long> ids = new HashSet<long>(XElement.Parse(xmlIds).Descendants("Id").Select(e => (long)e));
            if (ids.Count == 0) return Refuse("No ids to confirm");
            foreach (JToken row in Data[list].Where(r => ids.Contains((long)r["Id"]))) row["Delivered"] = true;
            File.WriteAllText(DataFile, Data.ToString());
            return new { ErrCode = 1, ErrMsg = "" };
        }
    }
}
