using System;
using System.Diagnostics;
using System.IO;

namespace BelteFen
{
    /// <summary>
    /// Writes log lines to the file in m_logfile and, when asked, to the Application event log.
    /// </summary>
    internal static class LogFile
    {
        /// <summary>
        /// Used as the event source name and as the first field of each line in the log file.
        /// </summary>
        public static string m_Name = "BelteFen";
        /// <summary>
        /// While this is empty or null, nothing is written to a file.
        /// </summary>
        public static string m_logfile = "";
        //---------------------------------------------------------------
        public static void wrLog(string log, bool bShowMsg = false)
        {
            // Registering a new event source needs administrative rights; this call is inside the
            // try block, so a failure here does not reach the caller.
            if (bShowMsg)
            {
                string eventSource = m_Name;
                string eventLog = "Application";
                try
                {
                    if (!EventLog.SourceExists(eventSource))
                    {
                        EventLog.CreateEventSource(eventSource, eventLog);
                    }
                    EventLog.WriteEntry(eventSource, log, EventLogEntryType.Information);
                }
                catch (System.Exception ex)
                {
                    // This fallback write can throw too; that exception is swallowed.
                    try
                    {
                        EventLog.WriteEntry(eventSource, "Write eventlog fail - " + ex.Message, EventLogEntryType.Information);
                    }
                    catch (System.Exception)
                    { }
                }
            }

            if (m_logfile != null && m_logfile != "")
            {
                // The file is never created here; a log file that does not exist is silently
                // skipped.
                if (File.Exists(m_logfile))
                {
                    // Any I/O error is swallowed, so a failure to log never stops the caller.
                    try
                    {
                        FileStream fs = new FileStream(m_logfile, FileMode.Append, FileAccess.Write);
                        StreamWriter fout = new StreamWriter(fs);
                        DateTime now = DateTime.Now;
                        // Example line: the name, a tab, then "03/15/2024 14:05:09 - message".
                        string output = string.Format("{0}\t{1:MM/dd/yyyy HH:mm:ss} - {2}", m_Name, now, log);
                        fout.WriteLine(output);
                        fout.Close();
                        fs.Close();
                    }
                    catch (Exception)
                    { }
                }
            }
        }
    }
}
