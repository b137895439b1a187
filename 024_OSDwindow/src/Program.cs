using System;
using System.Windows.Forms;

namespace OSDwindow
{
    internal static class Program
    {
        /// <summary>
        /// Runs the hidden OSDMain, which owns the popup and the event watchers, until the process is ended.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new OSDMain());
        }
    }
}
