using System;
using System.Diagnostics;
using System.IO;

namespace Norrano.ComputerSystemHardware.Storage.Win32.FileSystem
{
    /// <summary>
    /// Runs diskpart.exe with a script.
    /// </summary>
    public static class DiskPartCommandLine
    {
        /// <summary>
        /// Runs "diskpart /s" with the script "rescan", so Windows reads the disks' partitions again.
        /// True when diskpart ran and exited with 0; false when it failed or could not be started.
        /// </summary>
        public static bool RescanDisk()
        {
            string scriptFile = Path.GetTempFileName();
            ProcessStartInfo startInfo = null;

            try
            {
                File.WriteAllText(scriptFile, "rescan" + Environment.NewLine);

                startInfo = new ProcessStartInfo("diskpart.exe", string.Format("/s \"{0}\"", scriptFile))
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (Process process = Process.Start(startInfo))
                {
                    process.WaitForExit();

                    return process.ExitCode == 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                File.Delete(scriptFile);
            }
        }
    }
}
