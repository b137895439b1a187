using System;
using System.IO;
using System.Reflection;

namespace VeldaRen
{
    /// <summary>
    /// Error log of the utilities. Appends to VeldaRen.log beside this assembly, only when that file
    /// already exists; it never creates the file and never throws, since its callers are catch blocks.
    /// </summary>
    public static class LogUtil
    {
        public static void Error(string sTag, string sMessage)
        {
            try
            {
                string sLogFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "VeldaRen.log");
                if (!File.Exists(sLogFile))
                {
                    return;
                }
                using (StreamWriter sw = new StreamWriter(sLogFile, true))
                {
                    sw.WriteLine(string.Format("{0}\t{1:MM/dd/yyyy HH:mm:ss} - {2}", sTag, DateTime.Now, sMessage));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
