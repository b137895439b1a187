/*
 * Writes log messages to the Windows Application event log under the source name m_Name. When an
 * eventlog.txt file already exists beside the assembly, it appends them there as well.
 * IntialFileName must be called first for file logging; until then m_logfile is empty and only the
 * event log is used.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Norrano.ULightingEffects.Utilities
{
	public static class LogFile
	{
		public static String m_Name = "LedLib2";
		public static String m_logfile = "";
		public static void IntialFileName() {
			string path = Assembly.GetExecutingAssembly().Location;  // 取得當前執行程式的路徑及名稱
			int intPosition = path.LastIndexOf('\\');   // 判斷最後反斜線的位置
			m_logfile = path.Substring(0, intPosition + 1) + "eventlog.txt";  // 經過截取，獲取目錄路徑                                       
		}

		public static void wrLog(string log, bool bShowMsg = true) {

			// Exceptions from SourceExists or CreateEventSource are inside the try and do not reach
			// the caller.
			if (bShowMsg) {
				// If the source does not exist yet, it is created in the Application log on first
				// use.
				String msgtype = m_Name;
				String SdkName = "Application";
				try {
					if (EventLog.SourceExists(msgtype) == false) {
						EventLog.CreateEventSource(msgtype, SdkName);
					}
					EventLog.WriteEntry(msgtype, log, System.Diagnostics.EventLogEntryType.Information);
				}
				catch (Exception e) {
					// If this second write also fails, its exception is swallowed.
					try {
						EventLog.WriteEntry(msgtype, "Write eventlog fail - " + e.Message, System.Diagnostics.EventLogEntryType.Information);
					}
					catch (Exception) {
					}
				}
			}

			// write to log file
			if (m_logfile != null && m_logfile != "" && File.Exists(m_logfile)) {
				try {
					FileStream fs = new FileStream(m_logfile, FileMode.Append, FileAccess.Write);
					StreamWriter sw = new StreamWriter(fs);
					DateTime now = DateTime.Now;
					// Each line holds the source name, a tab, the local time as MM/dd/yyyy
					// HH:mm:ss, a dash and the message.
					string slog = string.Format("{0}\t{1:MM/dd/yyyy HH:mm:ss} - {2}", m_Name, now, log);
					sw.WriteLine(slog);
					sw.Close();
					fs.Close();
				}
				catch (Exception e) {
					Console.WriteLine(e.Message);
				}
			}
		}
	};
}
