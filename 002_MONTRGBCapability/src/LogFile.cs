/*
 * Writes diagnostic messages for the capability to a text log file and, when asked, to the Windows
 * Application event log. Both paths catch their own exceptions, so logging never throws back into
 * the caller. Callers must first set m_logfile, and that file must already exist, for any file
 * output to happen.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;

namespace MONT_RGB_Capability
{
    public static class LogFile
    {
        /// <summary>
        /// Used as the event log source name and as the prefix of every line written to the log
        /// file.
        /// </summary>
        public static string m_Name = "MONT_RGB_Capability";
        /// <summary>
        /// Empty by default, so wrLog writes nothing to a file until a path is assigned.
        /// </summary>
        public static string m_logfile = "";
        /// <summary>
        /// Every message goes to the file when the file is available; bShowMsg also sends it to the
        /// event log.
        /// </summary>
        public static void wrLog(string log, bool bShowMsg = false)
        {
            if (bShowMsg)
            {
                string eventName = MONT_RGB_Capability.LogFile.m_Name;
                string sSource = "Application";
                // Creating an event source needs rights the caller may lack; it is inside the try,
                // so a failure there does not reach the caller of wrLog.
                try
                {
                    if (!EventLog.SourceExists(eventName))
                    {
                        EventLog.CreateEventSource(eventName, sSource);
                    }
                    EventLog.WriteEntry(eventName, log, EventLogEntryType.Information);
                }
                catch (Exception ee)
                {
                    // This retry uses the same source and can fail the same way; that exception is
                    // swallowed.
                    try
                    {
                        EventLog.WriteEntry(eventName, "Write eventlog fail - " + ee.Message, EventLogEntryType.Information);
                    }
                    catch (Exception)
                    { }
                }
            }

            // wrLog only appends to a file that already exists and never creates one, so deleting
            // the log file turns file logging off.
            if ((MONT_RGB_Capability.LogFile.m_logfile != null) && (MONT_RGB_Capability.LogFile.m_logfile != "")&& File.Exists(MONT_RGB_Capability.LogFile.m_logfile))
            {
                try
                {
                    FileStream objFilestream = new FileStream(MONT_RGB_Capability.LogFile.m_logfile, FileMode.Append, FileAccess.Write);
                    StreamWriter objStreamWriter = new StreamWriter((Stream)objFilestream);

                    DateTime dtNow = DateTime.Now;
                    // Each line is the source name, a tab, the local time as month/day/year and
                    // 24-hour clock, " - ", then the message.
                    string writeText = string.Format("{0}\t{1:MM/dd/yyyy HH:mm:ss} - {2}", MONT_RGB_Capability.LogFile.m_Name, dtNow, log);
                    objStreamWriter.WriteLine(writeText);

                    // Closing the writer flushes the buffered line to the file.
                    objStreamWriter.Close();
                    objFilestream.Close();
                }
                catch (Exception e)
                {
                    // File errors are only traced, never rethrown.
                    System.Diagnostics.Trace.WriteLine(e.Message);
                }
            }
        }

    }
}
