/*
 * Writes diagnostic messages to two places: the Windows Application event log when the caller
 * passes bShowMsg, and a text file whose path other classes set through m_logfile. Failures in
 * either write are caught and dropped, so a logging problem does not reach the caller.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace GRgbStorage
{
    static class LogFile
    {
        public static string m_Name = "GRgbStorage";
        public static string m_logfile = "";

        public static void wrLog(string log, bool bShowMsg = false)
        {
            if (bShowMsg)
            {
                try
                {
                    // Registering a new event source needs rights the process may lack. When it
                    // fails, the catch tries one plain write that reports the error.
                    if (!EventLog.SourceExists(m_Name))
                        EventLog.CreateEventSource(m_Name, "Application");

                    EventLog.WriteEntry(m_Name, log, EventLogEntryType.Information);
                }
                catch (Exception ex)
                {
                    try
                    {
                        EventLog.WriteEntry(m_Name, "Write eventlog fail - " + ex.Message, EventLogEntryType.Information);
                    }
                    catch (Exception)
                    {
                    }
                }

            }

            // The file is only appended to, never created. An empty path or a file that does not
            // exist skips file logging.
            if (m_logfile != null && m_logfile != "" && System.IO.File.Exists(m_logfile))
            {
                try
                {
                    FileStream LogFs = new FileStream(m_logfile, FileMode.Append, FileAccess.Write);
                    StreamWriter LogSw = new StreamWriter(LogFs);
                    DateTime dt = DateTime.Now;
                    // Each line is the source name, a tab, the local time as month/day/year
                    // hours:minutes:seconds, then " - " and the message.
                    string msg = String.Format("{0}\t{1:MM/dd/yyyy HH:mm:ss} - {2}", m_Name, dt, log);
                    LogSw.WriteLine(msg);
                    LogSw.Close();
                    LogFs.Close();
                }
                catch (Exception)
                {
                }
            }

            return;
        }

    }
}
