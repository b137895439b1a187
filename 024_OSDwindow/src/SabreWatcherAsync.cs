/*
 * Listens on the local root\WMI namespace for monitor brightness events and for a notification
 * event that carries no code of its own. When a notification arrives, the handler calls GetEvent
 * on a fixed GARNELIA_GET instance and reads its Data output. Four codes are mapped to OSDMain's
 * touchpad and camera delegates, which run on the UI thread through OSDMain.Invoke. Only the
 * brightness watcher is kept in a field, so it is the only one BrightnessMonitor can stop and
 * start.
 */
using OSDwindow.Models;
using System;
using System.Drawing;
using System.Management;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace OSDwindow
{
    /// <summary>
    /// Watches the WmiMonitorBrightnessEvent and GARNELIA_EVENT WMI classes. Toggle codes are
    /// forwarded to OSDMain's touchpad and camera delegates.
    /// </summary>
    public class SabreWatcherAsync
    {
        /// <summary>
        /// Bound once in the constructor to the ACPI\PNP0C14\0_0 instance. WmiEventHandler1 calls
        /// GetEvent on it for every notification, and outParams holds the latest result.
        /// </summary>
        private ManagementObject classInstance;
        private ManagementBaseObject outParams;
        public OSDMain OSDMain;
        private FloatingOSDWindow myWin;
        private ManagementEventWatcher Watcher = null;
        private System.Drawing.Size _size = new System.Drawing.Size(250, 50);
        private System.Drawing.Point _location = new System.Drawing.Point(50, 50);

        public SabreWatcherAsync(FloatingOSDWindow mainwindow, OSDMain gOSDMain)
        {
            OSDMain = gOSDMain;
            // myWin is a new FloatingOSDWindow built on OSDMain; the mainwindow argument is never
            // stored.
            myWin = new FloatingOSDWindow(OSDMain);

            try
            {
                string serverName = "localhost";
                if (classInstance == null)
                {
                    classInstance = new ManagementObject(@"root\WMI", "GARNELIA_GET.InstanceName='ACPI\\PNP0C14\\0_0'", null);
                }

                ManagementScope scope;
                if (!(serverName.Equals("localhost", StringComparison.OrdinalIgnoreCase)))
                {
                    ConnectionOptions options = new ConnectionOptions();
                    options.Username = "";
                    options.Password = "";
                    options.Authority = "ntlmdomain:DOMAIN";
                    scope = new ManagementScope(string.Format("\\\\{0}\\root\\WMI", serverName), options);
                }
                else
                {
                    scope = new ManagementScope(string.Format("\\\\{0}\\root\\WMI", serverName), null);
                }
                // A failure here or in either watcher setup is caught and logged. Watchers not yet
                // started stay off, and Watcher may remain null, which BrightnessMonitor
                // tolerates.
                scope.Connect();

                //brightness
                string bn = @"Select * From WmiMonitorBrightnessEvent";

                EventQuery eventQuery = new EventQuery(bn);
                //Wait to receive a WMI Event
                Watcher = new ManagementEventWatcher(scope, eventQuery);
                Watcher.EventArrived += new EventArrivedEventHandler(WmiEventHandler);
                Watcher.Start();

                //Trap the event
                string q = @"SELECT * FROM GARNELIA_EVENT";

                EventQuery eventQuery1 = new EventQuery(q);
                //Wait to receive a WMI Event
                ManagementEventWatcher watchevent2 = new ManagementEventWatcher(scope, eventQuery1);
                // watchevent2 lives only in a local variable, so no method of this class can stop
                // it.
                watchevent2.EventArrived += new EventArrivedEventHandler(WmiEventHandler1);
                watchevent2.Start();
            }
            catch (Exception er)
            {
                Console.WriteLine(
                "Exception {0} Trace {1}", er.Message, er.StackTrace);
            }
        }

        public void BrightnessMonitor(bool bStart)
        {
            if (Watcher != null)
            {
                if (bStart)
                    Watcher.Start();
                else
                    Watcher.Stop();
            }
        }

        private void WmiEventHandler(object sender, EventArrivedEventArgs e)
        {
            // The three properties are logged before the on/off check, so events reach the console
            // even while the overlay is switched off.
            Console.WriteLine("Active :          " + e.NewEvent.Properties["Active"].Value.ToString());
            Console.WriteLine("Brightness :      " + e.NewEvent.Properties["Brightness"].Value.ToString());
            Console.WriteLine("InstanceName :    " + e.NewEvent.Properties["InstanceName"].Value.ToString());
            if (this.OSDMain._osd.m_bOSD_OnOff == false)
                return;
            string iBrightLevel = e.NewEvent.Properties["Brightness"].Value.ToString();

            uint BrightLevel = 0;
            CPOWERAPI.GetBrightness(ref BrightLevel);
            int BarLvl = (int)BrightLevel * Screen.PrimaryScreen.WorkingArea.Width * 397 / 383600;

            int iWid = (Screen.PrimaryScreen.WorkingArea.Width - (Screen.PrimaryScreen.WorkingArea.Width * 700) / 3836) / 2;
            Point pt4line = new Point(iWid, 0);
        }

        private void WmiEventHandler1(object sender, EventArrivedEventArgs e)
        {
            Console.WriteLine("Active :          " + e.NewEvent.Properties["Active"].Value.ToString());
            Console.WriteLine("InstanceName :    " + e.NewEvent.Properties["InstanceName"].Value.ToString());
            // The code is fetched by calling GetEvent rather than read from the event itself. No
            // on/off check applies here, and codes other than the four below are ignored.
            outParams = classInstance.InvokeMethod("GetEvent", null, null);
            string EventDataValue = outParams["Data"].ToString();
            // 252 and 253 pass 0 and 1 to TouchpadDelegate, and 246 and 247 pass 0 and 1 to
            // CameraDelegate. The value is boxed as uint, so each delegate must take a uint
            // parameter.
            if (EventDataValue == "252")
            {
                uint value = 0;
                OSDMain.Invoke(OSDMain.TouchpadDelegate, new object[] { value });
            }
            else if (EventDataValue == "253")
            {
                uint value = 1;
                OSDMain.Invoke(OSDMain.TouchpadDelegate, new object[] { value });
            }
            else if (EventDataValue == "246")
            {
                uint value = 0;
                OSDMain.Invoke(OSDMain.CameraDelegate, new object[] { value });
            }
            else if (EventDataValue == "247")
            {
                uint value = 1;
                OSDMain.Invoke(OSDMain.CameraDelegate, new object[] { value });
            }
        }
    }
}
