/*
 * Writes diagnostic messages to the Windows Application event log under the source named by
 * m_Name. When the file at m_logfile already exists, it also appends a timestamped line to that
 * file, and every failure is swallowed.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace MB_RGB_Capability {
	public static class LogFile {
		public static string		m_Name = "MB_RGB_Capability";
		public static string		m_logfile = "";
		public static void wrLog(string log, bool bShowMsg = true) {
			if (bShowMsg) {
				string		SourceName = m_Name, LogName = "Application";
				try {
					// Creating an event source usually needs administrator rights, so a failure
					// lands in the catch.
					if (!EventLog.SourceExists(SourceName))
						EventLog.CreateEventSource(SourceName, LogName);

					EventLog.WriteEntry(SourceName, log, EventLogEntryType.Information);
				}
				catch (Exception e) {
					try {
						EventLog.WriteEntry(SourceName, "Write eventlog fail - " + e.Message, EventLogEntryType.Information);
					}
					catch (Exception) { }
				}
			}

			// The log file is never created here.
			if (m_logfile == null || m_logfile == "" || !File.Exists(m_logfile))
				return;

			try {
				FileStream		fs = new FileStream(m_logfile, FileMode.Append, FileAccess.Write);
				StreamWriter	sw = new StreamWriter(fs);
				DateTime		dt = DateTime.Now;
				// Line layout is name, tab, timestamp as MM/dd/yyyy HH:mm:ss, " - ", then the
				// message.
				string			msg = string.Format("{0}\t{1:MM/dd/yyyy HH:mm:ss} - {2}", m_Name, dt, log);

				sw.WriteLine(msg);
				sw.Close();
				fs.Close();
			}
			catch (Exception) { }
		}
	}
}
