/*
 * Holds two process-wide connection strings, both empty until assigned. It also has two helpers
 * that append time-stamped lines to ErrorLog.txt and EventLog.txt in the application's base
 * directory.
 */
using System;

namespace PayTimeAndroService
{
    public static class ClsGlobal
    {
        public static string ServiceConStr = "";
        /// <summary>
        /// ClsDALHoliday opens its database with this string, so it must be assigned before any
        /// such call.
        /// </summary>
        public static string LocalConStr = "";

        
        public static void WriteErrorLog(string ErrorMsg)
        {
            System.IO.StreamWriter SW = null;
            try
            {
                // The second argument, true, opens the file in append mode and creates it if it
                // does not exist.
                SW = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\ErrorLog.txt", true);
                SW.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ": " + ErrorMsg);
                SW.Flush();
                SW.Close();
            }
            catch
            {
                // A write failure is swallowed after a best-effort close, so logging does not
                // throw into the caller.
                if (SW != null)
                {
                    try { SW.Close(); } catch { }
                }
            }
        }

        public static void WriteEventLog(string EventMsg)
        {
            System.IO.StreamWriter SW = null;
            try
            {
                SW = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\EventLog.txt", true);
                SW.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + ": " + EventMsg);
                SW.Flush();
                SW.Close();
            }
            catch
            {
                if (SW != null)
                {
                    try { SW.Close(); } catch { }
                }
            }
        }
    }
}
