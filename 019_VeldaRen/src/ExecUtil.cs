/*
 * Starts external programs. Action launches a process and returns the Process object.
 * ActionWithReturn launches one, reads all of its standard output and error, waits for it to exit
 * and returns the output text. Both build the same ProcessStartInfo, with redirection on only when
 * shell execution is off. Both report failures through LogUtil.Error and return null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace VeldaRen
{
    public class ExecUtil
    {
        public static Process Action(string sAppPath, string sParameters, bool bCreateNoWindow = false, bool bUseShellExecute = false)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = bCreateNoWindow,
                    UseShellExecute = bUseShellExecute,
                    FileName = sAppPath
                };

                // Redirecting output requires UseShellExecute to be false, so the redirect flags
                // follow bUseShellExecute.
                if (bUseShellExecute)
                {
                    psi.RedirectStandardOutput = false;
                    psi.RedirectStandardError = false;
                }
                else
                {
                    psi.RedirectStandardOutput = true;
                    psi.RedirectStandardError = true;
                }

                if (!string.IsNullOrEmpty(sParameters))
                {
                    psi.Arguments = sParameters;
                }

                // The runas verb is used only when shell execution is on; with it off the verb has
                // no effect.
                psi.Verb = "runas";// 管理员权限

                return Process.Start(psi);
            }
            catch (Exception ex)
            {
                LogUtil.Error("ExecUtil", "Action fail:" + ex.Message);
                return null;
            }
        }

        public static string ActionWithReturn(string sAppPath, string sParameters, bool bCreateNoWindow = false, bool bUseShellExecute = false)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = bCreateNoWindow,
                    UseShellExecute = bUseShellExecute,
                    FileName = sAppPath
                };

                if (bUseShellExecute)
                {
                    psi.RedirectStandardOutput = false;
                    psi.RedirectStandardError = false;
                }
                else
                {
                    psi.RedirectStandardOutput = true;
                    psi.RedirectStandardError = true;
                }

                if (!string.IsNullOrEmpty(sParameters))
                {
                    psi.Arguments = sParameters;
                }

                psi.Verb = "runas";// 管理员权限

                Process process = Process.Start(psi);

                // With bUseShellExecute true, the streams aren't redirected and reading them
                // throws. That path ends in the catch and returns null, so callers that want
                // output must pass false.
                StreamReader readerStdOutput = process.StandardOutput;
                StreamReader readerErrorOutput = process.StandardError;

                // Both streams are read to the end before the exit wait, so this call blocks until
                // the process closes its output.
                string sStdOutput = readerStdOutput.ReadToEnd();
                string sErrOutput = readerErrorOutput.ReadToEnd();

                // The loop checks once per second until the process has exited.
                while (process.HasExited == false)
                {
                    Thread.Sleep(1000);
                }

                // Text comes back only when stdout is non-empty and stderr is empty. Any error
                // text or empty output gives "", which is distinct from null, meaning the launch
                // itself failed.
                if (!string.IsNullOrEmpty(sStdOutput) && string.IsNullOrEmpty(sErrOutput))
                {
                    return sStdOutput;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("ExecUtil", "ActionWithReturn fail:" + ex.Message);
                return null;
            }
        }
    }
}
