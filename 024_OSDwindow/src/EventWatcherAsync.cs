/*
 * Connects to the local root\WMI namespace and listens on three event queries: a hotkey event
 * carrying a Data code, the monitor brightness event, and a 32-byte ACPI event detail. Each
 * arrival becomes a change to the overlay in OSDMain._osd. The brightness and Data handlers call
 * the overlay directly. They use its count field to choose between creating an overlay and
 * refreshing one already shown. The byte-array handler instead marshals through OSDMain.Invoke and
 * passes a message code and an argument to TalkToMe.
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
    /// Listens for firmware hotkey events from the root\WMI namespace and turns them into overlay
    /// updates on OSDMain._osd. The constructor attaches WmiEventHandler1, WmiEventHandler (Watcher) and
    /// HandleWMIACPIEvent (Watcher2).
    /// </summary>
    public class EventWatcherAsync
    {
        /// <summary>
        /// Message codes passed to TalkToMe as its first argument; ParseWMIEventData picks one from
        /// the event bytes.
        /// </summary>
        private const uint MsgCapsLockLedOn = 0x00020904;
        private const uint MsgNumLockLedOn = 0x01020904;
        private const uint MsgScrollLockLedOn = 0x02020904;
        private const uint MsgOSDBright = 0x7E000004;
        private const uint MsgOSDFanMaxOut = 0x84000004;
        /// <summary>
        /// Second TalkToMe argument for the fan message: FanMaxDelaySecond10 (5) when event byte 3
        /// is 1, otherwise FanMaxDelayDefault (1).
        /// </summary>
        private const uint FanMaxDelaySecond10 = 5;
        private const uint FanMaxDelayDefault = 1;

        /// <summary>
        /// Both stay null if the constructor throws before creating them. BrightnessMonitor checks
        /// Watcher for null, but the three Watcher2 methods do not.
        /// </summary>
        private ManagementEventWatcher Watcher = null;
        private ManagementEventWatcher Watcher2 = null;

        private System.Timers.Timer timer;

        // https://docs.microsoft.com/en-US/windows/desktop/ProvTasks/arranging-for-notification-of-a-wmi-event
        private System.Drawing.Size _size = new System.Drawing.Size(250, 50);
        private System.Drawing.Point _location = new System.Drawing.Point(50, 50);
        private System.Drawing.Rectangle _rScreen = new System.Drawing.Rectangle();

        public OSDMain OSDMain;
        private FloatingOSDWindow myWin;

        public EventWatcherAsync(FloatingOSDWindow mainwindow, OSDMain gOSDMain)
        {
            // Assigned before the try block, so the object keeps its OSDMain reference even when
            // the WMI setup below throws.
            OSDMain = gOSDMain;
            myWin = mainwindow;
            try
            {
                // Because serverName is fixed to localhost, the branch with ConnectionOptions is
                // skipped and the scope is built with no connection options.
                string serverName = "localhost";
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
                // Connect throws if root\WMI cannot be reached. The catch below only logs the
                // error, so watchers not yet created stay unset and any already started keep
                // running.
                scope.Connect();

                string bn = @"SELECT * FROM GB_WMIACPI_Event";

                EventQuery eventQuery = new EventQuery(bn);

                //Wait to receive a WMI Event
                ManagementEventWatcher watchevent1 = new ManagementEventWatcher(scope, eventQuery);
                // watchevent1 lives only in a local variable, so no method of this class can stop
                // or dispose this watcher.
                watchevent1.EventArrived += new EventArrivedEventHandler(WmiEventHandler1);
                watchevent1.Start();

                // Panel brightness; BrightnessMonitor starts and stops it.
                Watcher = new ManagementEventWatcher(scope, new EventQuery("SELECT * FROM WmiMonitorBrightnessEvent"));
                Watcher.EventArrived += new EventArrivedEventHandler(WmiEventHandler);
                Watcher.Start();

                // The BIOS's 32-byte ACPI event (EventDetail); Stop/Restart/CloseMonitorWMIEvent act on it.
                Watcher2 = new ManagementEventWatcher(scope, new EventQuery("SELECT * FROM GB_WMIACPI_EventDetail"));
                Watcher2.EventArrived += new EventArrivedEventHandler(HandleWMIACPIEvent);
                Watcher2.Start();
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
        
        /// <summary>
        /// Runs on the WMI event thread and calls the overlay directly, without Invoke. Returns at
        /// once when m_bOSD_OnOff is false.
        /// </summary>
        private void WmiEventHandler(object sender, EventArrivedEventArgs e)
        {
            if (OSDMain._osd.m_bOSD_OnOff == false)
                return;

            string iBrightLevel = e.NewEvent.Properties["Brightness"].Value.ToString();

            uint BrightLevel = 0;
            // The bar uses the level read back through GetBrightness, not the Brightness string
            // taken from the event above.
            CPOWERAPI.GetBrightness(ref BrightLevel);
            // Integer math, multiplying before dividing. A level of 100 on a 1920-pixel working
            // area gives 100*1920*454/383600 = 227 pixels; on a 3836-pixel area it gives exactly
            // 454.
            int BarLvl = (int)BrightLevel * Screen.PrimaryScreen.WorkingArea.Width * 454 / 383600;

            // Left offset that centres a span of Width*730/3836 pixels. For Width 1920 that span
            // is 365, so the offset is (1920-365)/2 = 777, placed at the top edge.
            int iWid = (Screen.PrimaryScreen.WorkingArea.Width - (Screen.PrimaryScreen.WorkingArea.Width * 730) / 3836) / 2;
            Point pt4line = new Point(iWid, 0);

            // 從BIOS來的快捷鍵動作 => WMI (BIOS => EC)
            if (this.OSDMain._osd.count > 0)
            {
                // count above zero means an overlay is already up. Its timer is disposed and
                // cleared before the in-place update, so the earlier timer no longer runs against
                // the refreshed display.
                if (this.OSDMain._osd.timer != null)
                {
                    this.OSDMain._osd.timer.Dispose();
                    this.OSDMain._osd.timer = null;
                }
                this.OSDMain._osd.UpdateLayeredWindowBright(BarLvl, (int)BrightLevel);
            }
            else
            {
                // First display: creates the brightness overlay at the centred point and raises
                // count, so later events update it instead. This handler never lowers count.
                this.OSDMain._osd.Bright(pt4line, BarLvl, (int)BrightLevel);
                this.OSDMain._osd.count++;
            }
        }

        /// <summary>
        /// Maps the event's Data value, compared as a decimal string, to an overlay action; a value
        /// that matches no branch is ignored. It applies the same on/off check as the brightness
        /// handler.
        /// </summary>
        private void WmiEventHandler1(object sender, EventArrivedEventArgs e)
        {
            if (OSDMain._osd.m_bOSD_OnOff == false)
                return;

            var EventDataValue = e.NewEvent.Properties["Data"].Value.ToString();
            // Same centring as the brightness handler, but for a span of Width*700/3836 pixels.
            int iWid = (Screen.PrimaryScreen.WorkingArea.Width - (Screen.PrimaryScreen.WorkingArea.Width * 700) / 3836) / 2;

            // "202" and "458" show touchpad state 0 and 1, "194" and "450" show Wi-Fi state 0 and
            // 1, and "197" and "453" show camera state 0 and 1. Each uses the same
            // create-or-update pattern keyed on count.
            if (EventDataValue.Equals("202"))
            {
                Point ptMain = new Point(iWid, 0);
                if (this.OSDMain._osd.count > 0)
                {
                    if (this.OSDMain._osd.timer != null)
                    {
                        this.OSDMain._osd.timer.Dispose();
                        this.OSDMain._osd.timer = null;
                    }
                    this.OSDMain._osd.UpdateTouchPadWindow(0);
                }
                else
                {
                    this.OSDMain._osd.TouchPadSwitch(0, ptMain);
                    this.OSDMain._osd.count += 1;
                }

            }
            else if (EventDataValue.Equals("458"))
            {
                Point ptMain = new Point(iWid, 0);
                if (this.OSDMain._osd.count > 0)
                {
                    if (this.OSDMain._osd.timer != null)
                    {
                        this.OSDMain._osd.timer.Dispose();
                        this.OSDMain._osd.timer = null;
                    }
                    this.OSDMain._osd.UpdateTouchPadWindow(1);
                }
                else
                {
                    this.OSDMain._osd.TouchPadSwitch(1, ptMain);
                    this.OSDMain._osd.count += 1;
                }
                
            }
            else if (EventDataValue.Equals("450"))
            {
                Point ptMain = new Point(iWid , 0);
                if (this.OSDMain._osd.count > 0)
                {
                    if (this.OSDMain._osd.timer != null)
                    {
                        this.OSDMain._osd.timer.Dispose();
                        this.OSDMain._osd.timer = null;
                    }
                    this.OSDMain._osd.UpdateWifiWindow(1);
                }
                else
                {
                    this.OSDMain._osd.WifiSwitch(1, ptMain);
                    this.OSDMain._osd.count += 1;
                }

            }
            else if (EventDataValue.Equals("194"))
            {
                Point ptMain = new Point(iWid, 0);
                if (this.OSDMain._osd.count > 0)
                {
                    if (this.OSDMain._osd.timer != null)
                    {
                        this.OSDMain._osd.timer.Dispose();
                        this.OSDMain._osd.timer = null;
                    }
                    this.OSDMain._osd.UpdateWifiWindow(0);
                }
                else
                {
                    this.OSDMain._osd.WifiSwitch(0, ptMain);
                    this.OSDMain._osd.count += 1;
                }

            }
            else if (EventDataValue.Equals("453"))
            {
                Point ptMain = new Point(iWid , 0);
                if (this.OSDMain._osd.count > 0)
                {
                    if (this.OSDMain._osd.timer != null)
                    {
                        this.OSDMain._osd.timer.Dispose();
                        this.OSDMain._osd.timer = null;
                    }
                    this.OSDMain._osd.UpdateCamWindow(1);
                }
                else
                {
                    this.OSDMain._osd.CamSwitch(1, ptMain);
                    this.OSDMain._osd.count += 1;
                }

            }
            else if (EventDataValue.Equals("197"))
            {
                Point ptMain = new Point(iWid, 0);
                if (this.OSDMain._osd.count > 0)
                {
                    if (this.OSDMain._osd.timer != null)
                    {
                        this.OSDMain._osd.timer.Dispose();
                        this.OSDMain._osd.timer = null;
                    }
                    this.OSDMain._osd.UpdateCamWindow(0);
                }
                else
                {
                    this.OSDMain._osd.CamSwitch(0, ptMain);
                    this.OSDMain._osd.count += 1;
                }

            }
            else if (EventDataValue.Equals("200"))
            {
                // Codes 200, 201 and 199 only set down to 1, 2 and 0. Nothing is drawn, and count
                // and the timer are left alone.
                this.OSDMain._osd.down = 1;
                
            }
            else if (EventDataValue.Equals("201"))
            {
                this.OSDMain._osd.down = 2;
                
            }
            else if (EventDataValue.Equals("199"))
            {
                this.OSDMain._osd.down = 0;
            }
        }

        /// <summary>
        /// Handler for Watcher2. The cast of EventDetail to byte[] throws if the property holds
        /// another type, and that exception is logged here.
        /// </summary>
        private void HandleWMIACPIEvent(object sender, EventArrivedEventArgs e)
        {
            try {
                ParseWMIEventData((byte[])e.NewEvent["EventDetail"]);
            } catch (Exception event1) {
                Console.WriteLine(event1.ToString());
            }            
        }

        /// <summary>
        /// Acts only on 32-byte payloads; any other length is dropped silently, and a null payload
        /// ends in the catch. Byte 1 picks the category, and byte 0 or byte 3 picks the detail. The
        /// work runs inside OSDMain.Invoke on the UI thread, where the nested Invoke calls run
        /// directly. An exception thrown there is raised back on this thread and logged.
        /// </summary>
        private void ParseWMIEventData(byte[] evBytes)
        {
            try {
                if (32 == evBytes.GetLength(0)) {
                    int iType = evBytes[0];

                    this.OSDMain.Invoke(new Action(() =>
                    {
                        // When byte 1 is 0, byte 0 values of 0, 1 or 2 select the Caps, Num or
                        // Scroll Lock message with argument 0. Any other byte 0 value does
                        // nothing.
                        if (evBytes[1] == (byte)0X00) {
                            if (evBytes[0] == 0X00) //KEY_LIGHT_BAR_CAPSLOCK_LED
                            {                                
                                TalkDelegate talkDelegate = new TalkDelegate(this.OSDMain._osd.TalkToMe);
                                this.OSDMain.Invoke(talkDelegate, MsgCapsLockLedOn, 0u, this.OSDMain);                                

                            } else if (evBytes[0] == (byte)0X01) //KEY_LIGHT_BAR_NUMLOCK_LED
                            {
                                TalkDelegate talkDelegate = new TalkDelegate(this.OSDMain._osd.TalkToMe);
                                this.OSDMain.Invoke(talkDelegate, MsgNumLockLedOn, 0u, this.OSDMain);                                

                            } else if (evBytes[0] == (byte)0X02) //KEY_LIGHT_BAR_SCROLLLOCK_LED
                            {
                                TalkDelegate talkDelegate = new TalkDelegate(this.OSDMain._osd.TalkToMe);
                                this.OSDMain.Invoke(talkDelegate, MsgScrollLockLedOn, 0u, this.OSDMain);
                            }
                        } else if (evBytes[1] == (byte)0X02) {
                            // When byte 1 is 2, the level comes from GetBrightness at handling
                            // time and is not taken from the payload.
                            uint BrightLevel = 0;

                            CPOWERAPI.GetBrightness(ref BrightLevel);

                            TalkDelegate talkDelegate = new TalkDelegate(this.OSDMain._osd.TalkToMe);
                            this.OSDMain.Invoke(talkDelegate, MsgOSDBright, BrightLevel, this.OSDMain);

                        } else if (evBytes[1] == (byte)0X03) {

                            // When byte 1 is 3, the fan message is considered only while the power
                            // line status is Online. Otherwise the event is dropped and
                            // iDisableFanMaxOSD is left unchanged.
                            CPOWERAPI.SystemPowerStatus PowerStatus = new CPOWERAPI.SystemPowerStatus();
                            CPOWERAPI.GetPowerSource(ref PowerStatus);

                            if (CPOWERAPI.PowerLineStatus.Online == PowerStatus.PowerLineStatus) {
                                // A nonzero iDisableFanMaxOSD suppresses exactly one fan display
                                // and is then reset to 0, so the next such event is shown again.
                                if (OSDMain.iDisableFanMaxOSD == 0) {
                                    if (evBytes[3] == (byte)0X01) {
                                        TalkDelegate talkDelegate = new TalkDelegate(this.OSDMain._osd.TalkToMe);
                                        this.OSDMain.Invoke(talkDelegate, MsgOSDFanMaxOut, FanMaxDelaySecond10, this.OSDMain);
                                    } else {
                                        TalkDelegate talkDelegate = new TalkDelegate(this.OSDMain._osd.TalkToMe);
                                        this.OSDMain.Invoke(talkDelegate, MsgOSDFanMaxOut, FanMaxDelayDefault, this.OSDMain);
                                    }
                                } else {
                                    OSDMain.iDisableFanMaxOSD = 0;
                                } 
                            }

                        }
                    }));
                }
            } catch (Exception event1) {
                Console.WriteLine(event1.ToString());
            }
        }

        /// <summary>
        /// These three act only on Watcher2 and assume the constructor created it. Calling Start
        /// after Stop resumes delivery to HandleWMIACPIEvent.
        /// </summary>
        public void StopMonitorWMIEvent()
        {
            Watcher2.Stop();
        }

        public void RestartMonitorWMIEvent()
        {
            Watcher2.Start();
        }

        public void CloseMonitorWMIACPIEvent()
        {
            Watcher2.Dispose();
        }
    }        
}
