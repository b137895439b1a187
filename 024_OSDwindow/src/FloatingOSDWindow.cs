/*
 * Shows short-lived on-screen popups for volume, screen and keyboard brightness, lock keys,
 * touchpad, webcam, Wi-Fi, fan and AI modes and keyboard lighting, using a topmost, click-through
 * layered window. VolChange and TalkToMe take each notification and pick the popup kind from a
 * flag or the device code. They use the shared count field to choose between a create method such
 * as Bright or KBlight, which builds the window handle, and the matching Update… method, which
 * repaints the window already on screen. Each of these sizes the popup from a 3836 × 2160
 * reference against the primary working area, draws a resource image, one or two lines of text and
 * sometimes a level bar onto a 32-bit ARGB bitmap, and hands that bitmap to UpdateLayeredWindow.
 * Each create or Update… call also replaces the shared System.Timers.Timer; when that timer fires,
 * goTimer destroys the handle and zeroes count, so the next notification starts a fresh popup.
 * OSD_OnOff turns all of this on or off.
 */
using System;
using OSDwindow;
using System.Security.Permissions;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;
using System.Text;
using System.Timers;

namespace OSDwindow
{
    /// <summary>
    /// Holds at most one popup window handle at a time: the create methods build it only while
    /// Handle is IntPtr.Zero, and goTimer, Hide and the WM_TIMER case in WndProc destroy it. timer
    /// and font are written by every drawing method, and count by the dispatchers, goTimer and
    /// WndProc. goTimer runs on a thread-pool thread, which is why it swaps timer with Interlocked.
    /// </summary>
    public class FloatingOSDWindow : FloatingWindow
    {
        /// <summary>
        /// Mirrors the Windows Core Audio AUDIO_VOLUME_NOTIFICATION_DATA layout field for field: an
        /// event-context GUID, a mute flag, the master volume scalar, the channel count and a
        /// single float in the position where the native structure begins its per-channel volume
        /// array. Only the first channel's volume fits in this managed copy.
        /// </summary>
        public struct AUDIO_VOLUME_NOTIFICATION_DATA
        {
            public Guid guidEventContext;
            /// <summary>
            /// A bool field in a struct marshals by default as a 4-byte Win32 BOOL, which matches
            /// the native mute member.
            /// </summary>
            public bool bMuted;
            /// <summary>
            /// Master volume as the 0.0 to 1.0 scalar that Core Audio reports.
            /// </summary>
            public float fMasterVolume;
            public uint nChannels;
            public float afChannelVolumes;
        }

        /// <summary>
        /// Returned by VolChange and TalkToMe after they handle a notification; it starts true. It
        /// is volatile so that a write made on another thread is seen by the next notification
        /// rather than read from a cached copy.
        /// </summary>
        private volatile bool keepListening = true;
        /// <summary>
        /// The single auto-hide timer. Each create or Update… method stops and disposes whatever is
        /// stored here and stores a fresh one whose interval is ComHeader.showTimeMSec
        /// milliseconds; goTimer clears it atomically when it fires. The dispatchers dispose it
        /// before an Update… call, and that call then stops, disposes and replaces it again.
        /// </summary>
        public System.Timers.Timer timer = null;
        public OSDMain OSDMain;
        /// <summary>
        /// Font last chosen by a fit loop. Each text-drawing pass overwrites it with an Arial size
        /// measured against its title before drawing, so the value set in the constructor lasts
        /// only until the first popup is painted.
        /// </summary>
        public Font font = null;
        /// <summary>
        /// Font chosen in the constructor: the last point size, never below 5, at which the
        /// two-line caps-lock sample does not exceed 3/5 of the scaled background's text area in
        /// both width and height.
        /// </summary>
        public Font dsfont = null;
        /// <summary>
        /// Popup-present flag read by VolChange and TalkToMe. At 0 no popup is up, so the next
        /// notification calls a create method. Any positive value means a popup is showing, so the
        /// next notification of any kind repaints that window through an Update… method. goTimer
        /// and the WM_TIMER case in WndProc set it back to 0.
        /// </summary>
        public int count = 0;
        /// <summary>
        /// Master switch written by OSD_OnOff. While it is false, VolChange and TalkToMe return
        /// true at once and draw nothing. It starts true.
        /// </summary>
        public bool m_bOSD_OnOff = true;
        public int down;
        public int muteTime = 0;
        /// <summary>
        /// Scale factors used for the popup's starting X and for the constructor's background
        /// rectangle. They are public fields with no initializer. The create and Update… methods
        /// replace that starting X with one centred on the scaled image width, so the popup's
        /// on-screen placement does not depend on them.
        /// </summary>
        public float dpiX, dpiY;

        /// <summary>
        /// Handles a volume notification: iVol is the level drawn as a number and as a bar, and
        /// bMute selects the muted artwork. The first notification after a teardown builds the
        /// window through VolumeMute or VolumeUnmute. Later ones, while count is still positive,
        /// repaint it in place through UpdateLayeredWindowVol, which chooses between the mute label
        /// and the bar from bMute itself. Returns true when the popup is switched off and
        /// keepListening otherwise.
        /// </summary>
        public bool VolChange(bool bMute, int iVol, OSDMain osdMain)
        {
            // With the popup switched off by OSD_OnOff, report success without drawing and without
            // touching count or the timer.
            if (!m_bOSD_OnOff)
                return true;

            // Starting X for the popup. The float field dpiX makes this a float expression that is
            // then truncated to int. With a 1920-wide working area and dpiX at 96 it is
            // 1920·96·730 / 644448 ≈ 208.8, so width is 208 and newX_vol is (1920 − 208) / 2 =
            // 856. VolumeMute and VolumeUnmute overwrite this X with one centred on their image,
            // so only the Y of 0 reaches the screen.
            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX_vol = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point BallLocation = new Point(newX_vol, 0);
            // Bar length in pixels: iVol percent of a 454-pixel bar at the 3836-wide reference.
            // The arithmetic is all int, multiplying before dividing. At 1920 wide, iVol 50 gives
            // 1920·50·454 / 383600 = 113 (113.6 truncated) and iVol 100 gives 227. The products
            // stay well inside int range for real screen widths and levels up to 100.
            int length = Screen.PrimaryScreen.WorkingArea.Width * iVol * 454 / (100 * 3836);
            // A positive count means a popup window is already up, so repaint it rather than
            // create a second one.
            if (count > 0)
            {
                // Release the running auto-hide timer first. UpdateLayeredWindowVol then installs
                // a new one, so the popup's display time restarts from this notification.
                if (timer != null)
                    timer.Dispose();
                // Repaints the existing handle. A popup of another kind that is still showing is
                // redrawn as the volume popup, because count does not record which kind is up.
                UpdateLayeredWindowVol(bMute, length, iVol);
            }
            else
            {
                // Muted: VolumeMute draws the mute artwork and label together with the number but
                // no bar, so length is not passed.
                if (bMute == true)
                {
                    VolumeMute(BallLocation, iVol);
                    count++;
                }
                else
                {
                    // Unmuted: VolumeUnmute draws the normal artwork, the number and a bar length
                    // pixels long.
                    VolumeUnmute(BallLocation, length, iVol);
                    count++;
                }
                // Together with the increment inside the branch above, the first popup leaves
                // count at 2. Only count > 0 is ever tested, so the exact value does not matter,
                // and goTimer returns it to 0.
                count++;
            }
            return keepListening;
        }

        /// <summary>
        /// Dispatches a device notification to the matching popup. Each branch follows one pattern:
        /// when count shows a popup is already up, it releases the timer and calls the Update…
        /// method, which repaints the existing window in place; otherwise it builds a starting
        /// point, calls the create method and raises count. For most branches status carries the
        /// on/off state or level, while several code families carry their value inside the device
        /// code's own bytes. Codes that match no branch fall through and only return keepListening.
        /// </summary>
        public bool TalkToMe(UInt32 device, UInt32 status, OSDMain osdMain)
        {
            // Same gate as in VolChange: with the popup switched off, nothing is drawn and count
            // and the timer are left as they are.
            if (!m_bOSD_OnOff)
                return true;

            // Starting X reused by the branches below. Each create method overwrites it (AiMode
            // overwrites Y as well), so its value only fills the Point that is passed in.
            int newX_bright = 0;

            //TouchPad
            if (device == 0x81000004)
            {
                // Touchpad popup: status 1 selects the on artwork and text, and any other value
                // selects the off ones. A positive count sends the new state to the window that is
                // already up.
                if (count > 0)
                {
                    // Release the running auto-hide timer. The Update… method that follows stores
                    // a new one, so the popup stays up for a full interval after this change.
                    if (timer != null)
                        timer.Dispose();
                    // Repaint in place: the Update… methods draw into the existing handle without
                    // creating one, and recentre the popup on the new image's width.
                    UpdateTouchPadWindow(status);
                }
                else
                {
                    //TouchPad on
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    // Centre for a dpiX-based width. TouchPadSwitch replaces this X with one
                    // centred on the scaled touchpad image and keeps the Y of 0, so the popup sits
                    // at the top edge of the primary screen.
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // TouchPadSwitch builds the handle only while none exists, paints the bitmap,
                    // shows it without taking focus and starts the auto-hide timer.
                    TouchPadSwitch(status, BallLocation);
                    // Mark the popup as up, so the next notification of any kind repaints this
                    // window instead of creating another.
                    count++;
                }
            }

            //Cam
            else if (device == 0x83000004)
            {
                // Webcam popup: status 1 shows the on state and anything else the off state. A
                // popup of another kind that is still up is repainted as the webcam popup, since
                // count does not record which kind is showing.
                if (count > 0)
                {
                    // As in the touchpad branch, the old timer is released and the repaint below
                    // starts a new one.
                    if (timer != null)
                        timer.Dispose();
                    // UpdateCamWindow redraws and recentres the existing window with the webcam
                    // artwork and the new state line.
                    UpdateCamWindow(status);
                }
                else
                {
                    //Cam on
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    // Starting point for CamSwitch, which recentres X on the scaled webcam image.
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // CamSwitch creates, paints and shows the window and starts its timer; count
                    // is raised next.
                    CamSwitch(status, BallLocation);
                    count++;
                }
            }

            //Wifi
            else if (device == 0x7C000004)
            {
                // Wi-Fi popup, same pattern: status 1 means on and any other value means off.
                if (count > 0)
                {
                    // The old timer is released; UpdateWifiWindow replaces it.
                    if (timer != null)
                        timer.Dispose();
                    // UpdateWifiWindow repaints the window that is already up with the Wi-Fi
                    // artwork.
                    UpdateWifiWindow(status);
                }
                else
                {
                    //Wifi on
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    // Starting point for WifiSwitch, which recentres X on the scaled Wi-Fi image.
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // WifiSwitch creates and shows the Wi-Fi popup and starts its timer.
                    WifiSwitch(status, BallLocation);
                    count++;
                }
            }

            //Panel Brightness
            else if (device == 0x7D000004)
            {
                // Panel brightness: status is the level, shown as a number and as a bar. A status
                // of 0 selects the off artwork in Bright and in UpdateLayeredWindowBright.
                if (count > 0)
                {
                    // The old timer is released before the repaint, which stores a fresh one.
                    if (timer != null)
                        timer.Dispose();
                    // Same bar scale as in VolChange, computed from status cast to int: status 80
                    // on a 1920-wide area gives 1920·80·454 / 383600 = 181 pixels (181.8
                    // truncated).
                    int length = (int)status * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);
                    UpdateLayeredWindowBright(length, (int)status);
                }
                else
                {
                    // Starting point for Bright, which keeps only its Y and recentres X on the
                    // brightness artwork.
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    int length = (int)status * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);
                    // Bright draws the brightness artwork, the panel_brightness title, the level
                    // number and a bar length pixels long, then shows the window and starts the
                    // timer.
                    Bright(BallLocation, length, (int)status);
                    count++;
                }
            }
            //KB light
            else if (device == 0x7E000004)
            {
                // This branch repeats the panel-brightness handling step for step, so this code
                // produces the same panel_brightness title, artwork and bar as the branch above.
                if (count > 0)
                {
                    if (timer != null)
                        timer.Dispose();
                    int length = (int)status * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);
                    // Repaint with the brightness layout for the new level.
                    UpdateLayeredWindowBright(length, (int)status);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    int length = (int)status * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);
                    // Create path with the same Bright popup the panel branch uses.
                    Bright(BallLocation, length, (int)status);
                    count++;
                }
            }

            //Fan mode
            else if (device == 0x84000004)
            {
                // Fan mode: status 0–5 selects one of six fan images and labels in FanMode and
                // UpdateFanModeWindow. Those methods have no image for any other value, so status
                // must stay within 0–5.
                if (count > 0)
                {
                    // The old timer is released; UpdateFanModeWindow replaces it.
                    if (timer != null)
                        timer.Dispose();
                    // Repaints the existing window with the fan artwork for the new mode.
                    UpdateFanModeWindow(status);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // FanMode creates and shows the fan popup and starts its timer.
                    FanMode(status, BallLocation);
                    count++;
                }
            }

            //AI mode
            else if (device == 0x88000004)
            {                
                // Width against a larger divisor than in the other branches: 1920 wide with dpiX
                // at 96 gives 1920·96·730 / 1150800 ≈ 116.9, truncated to 116, so newX_bright is
                // 1920 − 116 = 1804. AiMode replaces both X and Y and anchors the popup to the
                // bottom-right corner of the working area instead.
                var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 1150800);
                newX_bright = Screen.PrimaryScreen.WorkingArea.Width - width;
                Point BallLocation = new Point(newX_bright, 0);

                if (count > 0)
                {
                    // The old timer is released; UpdateAiModeWindow replaces it.
                    if (timer != null)
                        timer.Dispose();
                    // UpdateAiModeWindow repaints with the new mode's artwork and moves the window
                    // to the bottom-right corner of the working area.
                    UpdateAiModeWindow(status);
                }
                else
                {
                    // AiMode accepts statuses 1–6, 8 and 9; any other value leaves it without
                    // artwork.
                    AiMode(status, BallLocation);
                    count++;
                }
            }

            //CPOWERAPI use to resume brightness value
            else if (device == 0x89000004)
            {
                // For this code the level comes from CPOWERAPI.GetBrightness, which writes it into
                // input, rather than from status. It is then shown exactly as the panel-brightness
                // branch shows its level.
                UInt32 input = 0;
                CPOWERAPI.GetBrightness(ref input);

                if (count > 0)
                {
                    if (timer != null)
                        timer.Dispose();
                    // Bar length from the read-back level, on the same 454-at-3836 scale.
                    int length = (int)input * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);
                    UpdateLayeredWindowBright(length, (int)input);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    int length = (int)input * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);
                    // Create path: Bright shows the read-back level with the brightness artwork.
                    Bright(BallLocation, length, (int)input);
                    count++;
                }
            }

            //KB light
            else if (device == 0x00020904 || device == 0x00000104)
            {
                // In the keyboard-light branches the timer is released before the count test, so
                // it is disposed on the create path as well; the create method then stops and
                // replaces it.
                if (timer != null)
                    timer.Dispose();
                if (count > 0)
                {
                    // These two codes both mean the backlight is off. Status 0 draws the off
                    // artwork and the str_off label, and the value comes from the device code
                    // alone.
                    UpdateKBlightWindow(0);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // KBlight creates and shows the backlight popup for status 0.
                    KBlight(0, BallLocation);
                    count++;
                }
            }

            //KB light
            else if (device == 0x01020904 ||
                device == 0x00180104 ||
                device == 0x00190104 ||
                device == 0x00200104)
            {
                if (timer != null)
                    timer.Dispose();
                // Code 0x00200104 maps to status 3, which KBlight and UpdateKBlightWindow draw
                // with the bright artwork and the kb_brighter label. The other three codes map to
                // 1, the same artwork with kb_bright.
                var msg = (device == 0x00200104) ? 3 : 1;
                if (count > 0)
                {
                    // Repaint the existing window with the chosen backlight state.
                    UpdateKBlightWindow(msg);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    KBlight(msg, BallLocation);
                    count++;
                }
            }
            //KB light
            else if (device == 0x02020904 ||
                device == 0x00320104 )
            {
                if (timer != null)
                    timer.Dispose();
                if (count > 0)
                {
                    // Both codes here map to status 2, the brightest artwork with the kb_brightest
                    // label.
                    UpdateKBlightWindow(2);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // Create path for the brightest backlight state.
                    KBlight(2, BallLocation);
                    count++;
                }
            }
            //KB light
            else if (device == 0x0100A304 ||
                     device == 0x0200A304 ||
                     device == 0x0300A304 ||
                     device == 0x0400A304 ||
                     device == 0x0500A304 ||
                     device == 0x0600A304 ||
                     device == 0x0700A304 ||
                     device == 0x0800A304 ||
                     device == 0x0100A104 ||
                     device == 0x0200A104 ||
                     device == 0x0300A104 ||
                     device == 0x0400A104 ||
                     device == 0x0500A104 ||
                     device == 0x0600A104 ||
                     device == 0x0700A104 ||
                     device == 0x0800A104 ||
                     device == 0x0900A104 ||
                     device == 0x0A00A104 ||
                     device == 0x0B00A104 ||
                     device == 0x0C00A104 ||
                     device == 0x0D00A104
                     )
            {
                // RGB effect or colour selection. The whole device code is passed on, because
                // RgbModeColor and UpdateRgbModeColorWindow read its bytes: byte 1 (0xA1 or 0xA3
                // in the codes listed) picks the RGB-effect or the colour artwork, and byte 3
                // picks the label.
                if (timer != null)
                    timer.Dispose();
                if (count > 0)
                {
                    // Repaint in place with the effect or colour named by the code's bytes.
                    UpdateRgbModeColorWindow(device);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // Create path; RgbModeColor decodes the same bytes.
                    RgbModeColor(device, BallLocation);
                    count++;
                }
            }
            //KB light light bar
            else if (device == 0x0000A004
                || device == 0x1800A004
                || device == 0x2000A004
                || device == 0x3200A004)
            {
                // BitConverter.GetBytes returns the bytes in the machine's order, which is
                // little-endian on x86 and x64, so byte 3 is the code's top byte: 0x1800A004 gives
                // { 0x04, 0xA0, 0x00, 0x18 }.
                byte[] valueBuffer = BitConverter.GetBytes(device);
                int KbLightBar_status = 0;

                // A top byte of 0 means off, 0x18 and 0x20 both mean bright (1), and 0x32 means
                // brightest (2). These are the only four codes that reach this switch.
                switch (valueBuffer[3])
                {
                    case 0:
                        KbLightBar_status = 0;
                        break;
                    case 0x18:
                        KbLightBar_status = 1;
                        break;
                    case 0x20:
                        KbLightBar_status = 1;
                        break;
                    case 0x32:
                        KbLightBar_status = 2;
                        break;
                }
                // True only for the 0x32 code, the brightest level.
                bool bChangeUpByNotify = (valueBuffer[3] == 0x32) ? true : false;

                if (timer != null)
                    timer.Dispose();
                if (count > 0)
                {
                    // UpdateKbLightBarWindow repaints with osd_rgb_light_on for levels 1 and 2 and
                    // with osd_rgb_light_off for 0.
                    UpdateKbLightBarWindow(KbLightBar_status);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // Create path for the light-bar popup.
                    KbLightBar(KbLightBar_status, BallLocation);
                    count++;
                }
            }
            // Effect_speed
            else if (device == 0x0100A704
                || device == 0x0200A704
                || device == 0x0300A704
                || device == 0x0400A704
                || device == 0x0500A704
                || device == 0x0600A704
                || device == 0x0700A704
                || device == 0x0800A704
                || device == 0x0900A704
                || device == 0x0A00A704
                || device == 0x0B00A704
                // effect_speed
                || device == 0x0100A804
                || device == 0x0200A804
                || device == 0x0300A804
                || device == 0x0400A804
                || device == 0x0500A804
                || device == 0x0600A804
                || device == 0x0700A804
                || device == 0x0800A804
                || device == 0x0900A804
                || device == 0x0A00A804
                || device == 0x0B00A804
                )

            {
                // Byte 1 tells the two speed families apart and byte 3 holds the step; 0x0400A704
                // splits into { 0x04, 0xA7, 0x00, 0x04 }.
                byte[] valueBuffer = BitConverter.GetBytes(device);
                // Codes with 0xA7 select the osd_rgb_speed1 artwork, and codes with 0xA8 select
                // osd_rgb_speed0.
                bool fast = (valueBuffer[1] == 0xa7) ? true : false;
                int level = 0;

                // Step 1 maps to 100 and each further step takes away 10, down to step 0x0B at 0,
                // so level = 110 − 10·step; 0x0400A704 shows 70.
                switch (valueBuffer[3])
                {
                    case 0x01:
                        level = 100;
                        break;
                    case 0x02:
                        level = 90;
                        break;
                    case 0x03:
                        level = 80;
                        break;
                    case 0x04:
                        level = 70;
                        break;
                    case 0x05:
                        level = 60;
                        break;
                    case 0x06:
                        level = 50;
                        break;
                    case 0x07:
                        level = 40;
                        break;
                    case 0x08:
                        level = 30;
                        break;
                    case 0x09:
                        level = 20;
                        break;
                    case 0x0A:
                        level = 10;
                        break;
                    case 0x0B:
                        level = 0;
                        break;
                }

                // This uses the same scaling as the volume bar: level percent of 454 pixels at a
                // 3836-wide reference. At a 1920-wide working area, level 70 gives 1920·70·454 /
                // 383600 = 159 pixels.
                var length = level * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);

                if (count > 0)
                {
                    if (timer != null)
                        timer.Dispose();
                    // Repaint path: the bar and the level are redrawn on the existing window.
                    UpdateLayeredWindowEffectSpeed(fast, length, level);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // Create path: EffectSpeed builds, paints and shows the speed popup.
                    EffectSpeed(fast, BallLocation, length, level);
                    count++;
                }
            }
            //KBLightControl
            else if (device == 0x0100A504
                || device == 0x0200A504
                || device == 0x0300A504
                || device == 0x0400A504
                || device == 0x0500A504
                || device == 0x0600A504
                || device == 0x0700A504
                || device == 0x0800A504
                || device == 0x0900A504
                || device == 0x0A00A504
                || device == 0x0000A504
                || device == 0x0100A604
                || device == 0x0200A604
                || device == 0x0300A604
                || device == 0x0400A604
                || device == 0x0500A604
                || device == 0x0600A604
                || device == 0x0700A604
                || device == 0x0800A604
                || device == 0x0900A604
                || device == 0x0A00A604
                || device == 0x0000A604)


            {
                // Byte 1 is 0xA5 or 0xA6, and 0xA5 selects the lighter image. Byte 3 runs from 0
                // to 10, so level is 0–100 in steps of 10; for example, 0x0700A504 shows 70 and
                // 0x0000A604 shows 0.
                byte[] valueBuffer = BitConverter.GetBytes(device);
                bool lighter = (valueBuffer[1] == 0xa5) ? true : false;
                int level = valueBuffer[3] * 10;
                // Bar length on the same 454-at-3836 scale: level 30 on a 1920-wide area gives
                // 1920·30·454 / 383600 = 68 pixels (68.2 truncated).
                var length = level * Screen.PrimaryScreen.WorkingArea.Width * 454 / (100 * 3836);

                if (count > 0)
                {
                    if (timer != null)
                        timer.Dispose();
                    // Repaint path for the keyboard-light level.
                    UpdateLayeredWindowKbLightControl(lighter, length, level);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // Create path: KbLightControl builds, paints and shows the level popup.
                    KbLightControl(lighter, BallLocation, length, level);
                    count++;
                }
            }

            //NumberLock
            else if (device == 0x90)
            {
                // Num Lock popup: status 1 means on and any other value off. Here too the timer is
                // released before the count test.
                if (timer != null)
                    timer.Dispose();
                if (count > 0)
                {
                    // Repaint the existing window with the Num Lock state.
                    UpdateNumberlockWindow(status);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // NumberLock creates and shows the Num Lock popup.
                    NumberLock(status, BallLocation);
                    count++;
                }
            }

            //Scrolllock
            else if (device == 0x91)
            {
                // Scroll Lock popup, same pattern as Num Lock.
                if (timer != null)
                    timer.Dispose();
                if (count > 0)
                {
                    // Repaint the existing window with the Scroll Lock state.
                    UpdateScrolllockWindow(status);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // Scrolllock creates and shows the Scroll Lock popup.
                    Scrolllock(status, BallLocation);
                    count++;
                }
            }

            //CapsLock
            else if (device == 0x14)
            {
                // Caps Lock popup, same pattern as Num Lock.
                if (timer != null)
                    timer.Dispose();
                if (count > 0)
                {
                    // Repaint the existing window with the Caps Lock state.
                    UpdateCapslockWindow(status);
                }
                else
                {
                    var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
                    newX_bright = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    Point BallLocation = new Point(newX_bright, 0);
                    // Capslock creates and shows the Caps Lock popup.
                    Capslock(status, BallLocation);
                    count++;
                }
            }


            // Codes that match no branch arrive here without drawing and without changing count or
            // the timer.
            return keepListening;
        }

        /// <summary>
        /// Switches the whole popup on when device is exactly 1 and off for any other value; status
        /// and osdMain are not consulted. Turning it off neither hides a popup that is already up
        /// nor stops its timer, so that popup still disappears when its timer fires. Returns true
        /// in every case.
        /// </summary>
        public bool OSD_OnOff(UInt32 device, UInt32 status, OSDMain osdMain)
        {
            m_bOSD_OnOff = device == 0x1 ? true : false;
            return true;
        }

        /// <summary>
        /// Stores the OSDMain and sizes dsfont against the background artwork. The background
        /// rectangle is derived from the OSD_4K_BG image size, scaled by the working area and by
        /// the dpiX and dpiY fields as they stand during construction.
        /// </summary>
        public FloatingOSDWindow(OSDMain gOSDMain)
        {
            OSDMain = gOSDMain;
            System.Drawing.Text.PrivateFontCollection pfc = new System.Drawing.Text.PrivateFontCollection();
            // Initial font. The drawing methods replace it with an Arial size chosen by their own
            // fit loops before any text is drawn.
            font = new System.Drawing.Font("myCustomFont", 14);

            Bitmap MyImage = Properties.Resources.OSD_4K_BG;
            Rectangle BallRect = new Rectangle(0, 0, (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * MyImage.Width / 2800280),
               (int)(Screen.PrimaryScreen.WorkingArea.Height * dpiY * MyImage.Height / 362880));

            // Text area inside the background: 280/350 of its width and 20/96 of its height. For a
            // 700 × 192 rectangle that is 560 × 40, and the loop below compares against 3/5 of
            // those, 336 and 24.
            int bg_textAreaWidth = BallRect.Width * 280 / 350;
            int bg_textAreaHeight = BallRect.Height * 20 / 96;
            // Grows the size from 6 points upward with no upper bound. The return inside is the
            // loop's only exit, reached at the first size whose sample is larger than both
            // thresholds.
            for (int i = 6; true; i++)
            {
                dsfont = new System.Drawing.Font("myCustomFont", i);
                // The sample is two lines padded with spaces, so both its measured width and its
                // measured height grow with the point size.
                Size ds_textAreaSize = TextRenderer.MeasureText(string.Format("      Caps Lock{0}            Off", Environment.NewLine), dsfont);

                // Both dimensions must pass. A size that is only too wide or only too tall keeps
                // the loop going.
                if (ds_textAreaSize.Width > bg_textAreaWidth * 3 / 5 && ds_textAreaSize.Height > bg_textAreaHeight * 3 / 5)
                {
                    // Step back one point to the last size that did not exceed both thresholds;
                    // the smallest possible result is 5. The return leaves the constructor.
                    dsfont = new System.Drawing.Font("myCustomFont", i - 1);
                    return;
                }
            }
        }

        /// <summary>
        /// Elapsed handler attached to each auto-hide timer; it can also be called with any sender
        /// that is not a timer. It runs on a thread-pool thread, because the timers are created
        /// without a SynchronizingObject. It tears the popup down: it releases the live timer,
        /// destroys the window handle and zeroes count, so the next notification calls a create
        /// method again.
        /// </summary>
        public void goTimer(Object sender, EventArgs e)
        {
            // Only the live timer may tear the popup down; a callback from a replaced timer that
            // was already queued just releases that timer. A direct call (no timer as sender)
            // tears down with the live timer, if any.
            System.Timers.Timer fired = sender as System.Timers.Timer;
            // CompareExchange writes null into timer only if timer still refers to fired, and it
            // returns whatever timer held. A mismatch therefore means another timer has already
            // replaced this one.
            if (fired != null && System.Threading.Interlocked.CompareExchange(ref timer, null, fired) != fired)
            {
                fired.Dispose();
                return;
            }
            if (fired == null)
                fired = System.Threading.Interlocked.Exchange(ref timer, null);
            if (fired != null)
            {
                // Stop before Dispose so the auto-resetting timer raises no further Elapsed events
                // for this popup.
                fired.Stop();
                fired.Dispose();
            }

            // Destroying the handle removes the layered window from the screen. The create methods
            // test for IntPtr.Zero and build a new window on the next show.
            DestroyHandle();
            // Reset after the handle is gone, so the next dispatch takes the create path.
            count = 0;
        }

        /// <summary>
        /// Hides and destroys the window, then disposes this object. Hide returns early when no
        /// handle exists, so Close also runs cleanly on a popup that has already timed out.
        /// </summary>
        public override void Close()
        {
            Hide();
            Dispose();
        }

        /// <summary>
        /// Hides the popup at once and destroys its handle. Unlike goTimer it leaves count and the
        /// timer alone, so the timer still fires later and goTimer then zeroes count.
        /// </summary>
        public override void Hide()
        {
            // Nothing to hide when no handle exists.
            if (Handle == IntPtr.Zero) return;
            // ShowWindow with 0 (SW_HIDE) takes the window off the screen before the handle is
            // destroyed.
            User32.ShowWindow(Handle, 0);
            DestroyHandle();
        }

        /// <summary>
        /// Constant source alpha passed in every BLENDFUNCTION. At 255 it adds no fade, so the
        /// bitmap's per-pixel alpha is the only transparency.
        /// </summary>
        private byte _alpha = 255;
        /// <summary>
        /// Initial creation size: the whole primary working area, read once when the object is
        /// built. A created window keeps this size only until UpdateLayeredWindow resizes it to the
        /// bitmap.
        /// </summary>
        private Size _size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
        /// <summary>
        /// Creation position, clamped by the create methods so that _location plus _size stays
        /// inside the screen bounds.
        /// </summary>
        private Point _location = new Point(0, 0);

        /// <summary>
        /// Repaints through UpdateLayeredWindow using the window's current Size and Location.
        /// Unlike the Update… methods it does not touch the timer.
        /// </summary>
        protected internal void Invalidate()
        {
            UpdateLayeredWindow();
        }

        /// <summary>
        /// Renders PerformPaint into an ARGB bitmap sized from OSD_4K_BG scaled to the working
        /// area, then pushes it to the layered window at the window's current Size and Location.
        /// </summary>
        private void UpdateLayeredWindow()
        {
            // Scale from the 3836 × 2160 reference to the primary working area. The float casts
            // avoid integer division, so 1920 / 3836 comes out near 0.5005 rather than 0.
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            Bitmap MyImage = Properties.Resources.OSD_4K_BG;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Format32bppArgb keeps an alpha channel, which UpdateLayeredWindow uses below for
            // per-pixel transparency. A new bitmap in this format starts fully transparent.
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                // The paint area is the window's current Size, which may differ from the bitmap's
                // scaled size.
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                // The paint hook draws onto the off-screen bitmap through gs.
                PerformPaint(new PaintEventArgs(gs, rect));

                // GetDC with IntPtr.Zero gives a device context for the whole screen; it is
                // released below with ReleaseDC.
                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                // Memory DC compatible with the screen. The GDI bitmap is selected into it as the
                // source for UpdateLayeredWindow.
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    // GetHbitmap makes a GDI copy of the managed bitmap with a fully transparent
                    // background colour; the copy is freed below with DeleteObject.
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    // SelectObject returns the bitmap previously selected into the DC, which is
                    // kept so it can be put back before cleanup.
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    // New window size for UpdateLayeredWindow; the call resizes the window to it.
                    SIZE newSize = new SIZE();
                    newSize.cx = Size.Width;
                    newSize.cy = Size.Height;

                    // Screen position that the call moves the window to.
                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    // Top-left corner of the source bitmap to copy from.
                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    // Blend settings: source-over, the constant alpha from _alpha, and
                    // AC_SRC_ALPHA so each pixel's own alpha also applies.
                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // ULW_ALPHA makes the call use the BLENDFUNCTION. The colour-key argument, 0
                    // here, only matters with ULW_COLORKEY.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                        ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    // Put the original bitmap back before deleting this one, because GDI does not
                    // delete a bitmap that is still selected into a DC. Then release the screen DC
                    // and free the bitmap and the memory DC.
                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Paint hook called by UpdateLayeredWindow with a Graphics over the off-screen bitmap;
        /// whatever it draws is what Invalidate shows.
        /// </summary>
        protected void PerformPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Repaints the volume popup in place on a window that already exists. status true means
        /// muted: the mute artwork and the mute label are drawn and the bar is not. False draws the
        /// normal artwork and a bar barLength pixels long. number is the level drawn at the right.
        /// The method ends by replacing the auto-hide timer, so each volume change keeps the popup
        /// up for another ComHeader.showTimeMSec milliseconds.
        /// </summary>
        public void UpdateLayeredWindowVol(bool status, int barLength, int number)
        {
            // Orange brush for the level number and the bar, pale grey-blue brush for the title
            // and the mute label.
            SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
            
            Pen pen = new Pen(Color.Transparent);

            // The artwork follows the mute flag, so switching between muted and unmuted while the
            // popup is up swaps the image in place.
            Bitmap MyImage = status == true ? Properties.Resources.h_volume_mute : Properties.Resources.h_volume_background;

            // Scale factors from the 3836 × 2160 reference. The artwork's own size times these
            // gives the popup size, so a 730 × 168 image on a 1920 × 1040 working area would
            // become 365 × 80.
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // The dpiX-based X is replaced two lines down by one that centres the scaled artwork,
            // (working width − targetwidth) / 2; for 365 on 1920 that is 777.
            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;

            Point pt = new Point(newX, 0);
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            // Location is read back when the bitmap is pushed, so it must be set before the
            // UpdateLayeredWindow call below.
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);
                // Bar rectangle at 231/730 of the width and 115/168 of the height, 6/168 tall, all
                // with integer division. At 365 × 80 it starts at (115, 54) and is 2 pixels high.
                Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                    barLength, targetheight * 6 / 168);
                
                // A muted volume shows no bar; the number is still drawn below.
                if (!status)
                {
                    gs.FillRectangle(TextbackgroundBrush, circleRect);
                    gs.DrawRectangle(pen, circleRect);
                }

                int x = 0;
                // Horizontal start for the number by digit count, stepping left as the number
                // widens so its right edge stays near the same place; at width 365 that is 337,
                // 330 or 324. Numbers whose text is not 1–3 characters long, such as 1000 or −100,
                // get no number drawn.
                if (number.ToString().Length == 1)
                {
                    x = BallRect.Width * 675 / 730;
                }
                else if (number.ToString().Length == 2)
                {
                    x = BallRect.Width * 661 / 730;
                }
                else if (number.ToString().Length == 3)
                {
                    x = BallRect.Width * 648 / 730;
                }
                // Text height budget: 36 reference pixels scaled by heightratio, which is 17 at a
                // 1040-high working area.
                int textAreaHeight = (int)(36 * heightratio);
                // Tries Arial from 24 points down and keeps the first size whose measured title
                // height is under the budget. If none fits, the loop ends with font at 1 point,
                // the last size it built.
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.volume, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }
                // Title at 226/730 of the width and 31/168 of the height. The mute label goes
                // below it at 64/168, and the number shares the title's row.
                gs.DrawString(ComHeader.volume, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                // Mute label only when muted; the same fitted font is reused.
                if (status)
                {
                    string s = ComHeader.mute;
                    gs.DrawString(s, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);
                }
                // Digits are drawn in orange on the title's row at the position worked out above.
                if (number.ToString().Length == 1)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                   BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 2)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 3)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                }

                // Same hand-off to UpdateLayeredWindow as in the private UpdateLayeredWindow
                // method, except that the size is the scaled artwork's, so the window is resized
                // to fit the popup.
                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the new bitmap to the existing handle; the window takes Location and
                    // the artwork size.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation, ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    // Restore the DC's old bitmap before freeing the GDI objects.
                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer: stop and dispose any previous one, and clear the field before the
            // new one is stored.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            // Interval in milliseconds from ComHeader.showTimeMSec. Setting Enabled already starts
            // the timer, and Start below leaves it running.
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            // Each new timer gets its own subscription, and goTimer uses the sender to tell the
            // live timer from a replaced one.
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Builds and shows the volume popup in its muted form: mute artwork, volume title, mute
        /// label and the number, with no bar. The window is created and painted only while no
        /// handle exists. If one is already there, the method just sets Location, shows the window
        /// and restarts the timer without repainting. pt supplies the Y, and its X is replaced by a
        /// centred one.
        /// </summary>
        public void VolumeMute(Point pt, int number)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            Bitmap MyImage = Properties.Resources.h_volume_mute;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre horizontally on the scaled artwork; only pt.Y, 0 from VolChange, is kept.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only when there is no window yet; the dispatchers send a second
            // notification to an Update… method instead.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                // Native window parameters for a parentless popup with an internal caption.
                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";
                // Clamp the creation position so that _location plus _size stays within the screen
                // bounds. With _size equal to the working area and _location at (0, 0), a 1920 ×
                // 1080 screen with a 1920 × 1040 working area needs no change.
                int posetX = _location.X , posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if(posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                // The clamped position is stored back, so later create calls start from it.
                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                // No parent: the popup is a top-level window.
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                // WS_POPUP gives a window with no caption bar or border.
                cp.Style = (int)styles;
                // Extended styles: layered so UpdateLayeredWindow can paint it with per-pixel
                // alpha, topmost so it stays above normal windows, tool window so it stays off the
                // taskbar and out of Alt+Tab, transparent so mouse input passes through it, and
                // no-activate so showing it does not take focus.
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );
                
                // CreateHandle builds the window from these parameters at _location with the
                // working-area size. UpdateLayeredWindow below moves and resizes it to Location
                // and the artwork size.
                this.CreateHandle(cp);
                
                // Off-screen ARGB bitmap the size of the scaled artwork; everything is drawn here
                // and then pushed in one call.
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    int x = 0;
                    if (number.ToString().Length == 1)
                    {
                        x = BallRect.Width * 675 / 730;
                    }
                    else if (number.ToString().Length == 2)
                    {
                        x = BallRect.Width * 661 / 730;
                    }
                    else if (number.ToString().Length == 3)
                    {
                        x = BallRect.Width * 648 / 730;
                    }
                    // Same fit from 24 points down against the volume title as in
                    // UpdateLayeredWindowVol; the result is also used for the mute label and the
                    // number.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.volume, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.volume, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                    // Second line: the mute label at 64/168 of the height.
                    string s = ComHeader.mute;
                    gs.DrawString(s, font, VolBackgroundBrush,
                      BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);
                    if (number.ToString().Length == 1)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                       BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 2)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 3)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                    }

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // The first push of content into the new layered window; until this call
                        // it shows nothing.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Replace the auto-hide timer before showing the window.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            // ShowWindow with 4 (SW_SHOWNOACTIVATE) shows the window at its current size and
            // position without activating it; this also reshows a window that already existed.
            User32.ShowWindow(Handle, 4);
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
            
        }

        /// <summary>
        /// Unmuted counterpart of VolumeMute: normal volume artwork, title, level number and a bar
        /// barLength pixels long, with no mute label. Creation, painting, placement and timer
        /// handling follow VolumeMute, except that the window is shown before the old timer is
        /// replaced.
        /// </summary>
        public void VolumeUnmute(Point pt, int barLength, int number)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            Bitmap MyImage = Properties.Resources.h_volume_background;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centred on the scaled artwork, with the Y taken from pt.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists; otherwise the window is only reshown
            // below.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
                Pen pen = new Pen(Color.Transparent);
                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                // Same clamp of the creation position as in VolumeMute.
                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if(posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );
                // Creates the hidden layered window; painting and showing follow.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    // Bar geometry as in UpdateLayeredWindowVol; barLength comes from VolChange,
                    // already scaled to the working area.
                    Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                        barLength, targetheight * 6 / 168);

                    // Drawn unconditionally here, because VolChange calls this method only for an
                    // unmuted volume.
                    gs.FillRectangle(TextbackgroundBrush, circleRect);
                    gs.DrawRectangle(pen, circleRect);

                    int x = 0;
                    if (number.ToString().Length == 1)
                    {
                        x = BallRect.Width * 675 / 730;
                    }
                    else if (number.ToString().Length == 2)
                    {
                        x = BallRect.Width * 661 / 730;
                    }
                    else if (number.ToString().Length == 3)
                    {
                        x = BallRect.Width * 648 / 730;
                    }
                    // Font fitted against the volume title, as in the other volume methods.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.volume, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.volume, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    // Number placed by digit count, as in UpdateLayeredWindowVol.
                    if (number.ToString().Length == 1)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                       BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 2)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 3)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                    }

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Moves, resizes and fills the window with the painted bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then replace the timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            // The new timer runs for ComHeader.showTimeMSec milliseconds and then calls goTimer.
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Builds and shows the brightness popup: off artwork when number is 0 and on artwork
        /// otherwise, the panel_brightness title, the level number and a bar barLength pixels long.
        /// TalkToMe uses it for the panel-brightness, keyboard-light 0x7E and read-back branches.
        /// Creation, placement and timer handling follow VolumeMute; an existing window is only
        /// reshown, not repainted.
        /// </summary>
        public void Bright(Point pt, int barLength, int number)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Zero is the only value that selects the off artwork; the bar is still drawn, with no
            // width.
            Bitmap MyImage = number == 0 ? Properties.Resources.d_brightness_off: Properties.Resources.d_brightness_on;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled brightness artwork and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Build and paint only when no window exists yet.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
                SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
                Pen pen = new Pen(Color.Transparent);

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X , posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                // Clamp the creation position into the screen bounds, as in VolumeMute.
                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window that the bitmap is pushed into below.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    float dx = gs.DpiX;
                    float dy = gs.DpiY;
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    // Bar at the same spot and scale as the volume bar.
                    Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                        barLength, targetheight * 6 / 168);
                    gs.FillRectangle(TextbackgroundBrush, circleRect);
                    gs.DrawRectangle(pen, circleRect);

                    int x = 0;
                    if (number.ToString().Length == 1)
                    {
                        x = BallRect.Width * 675 / 730;
                    }
                    else if (number.ToString().Length == 2)
                    {
                        x = BallRect.Width * 661 / 730;
                    }
                    else if (number.ToString().Length == 3)
                    {
                        x = BallRect.Width * 648 / 730;
                    }
                    // Height budget for the title, 36 reference pixels scaled to the working area.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        // Font fitted against the panel_brightness title.
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.panel_brightness, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.panel_brightness, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    // The level is drawn right-aligned by digit count, as in the volume popup.
                    if (number.ToString().Length == 1)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                       BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 2)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 3)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                    }

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Pushes the bitmap, moving the window to Location and resizing it to the
                        // artwork.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Replace the auto-hide timer, then show the window without activating it.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            User32.ShowWindow(Handle, 4);
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of Bright for a window that is already up: same artwork choice,
        /// title, number and bar, recentred on the artwork and pushed to the existing handle,
        /// followed by a fresh auto-hide timer.
        /// </summary>
        public void UpdateLayeredWindowBright(int barLength, int number)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
            SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
            Pen pen = new Pen(Color.Transparent);

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // A level of 0 swaps in the off artwork even while the popup stays up.
            Bitmap MyImage = number == 0 ? Properties.Resources.d_brightness_off : Properties.Resources.d_brightness_on;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // The dpiX-based X is replaced by the artwork-centred one before Location is set.
            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);
                // Bar at the volume bar's position and scale, barLength pixels long.
                Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                    barLength, targetheight * 6 / 168);

                gs.FillRectangle(TextbackgroundBrush, circleRect);
                gs.DrawRectangle(pen, circleRect);

                int x = 0;
                if (number.ToString().Length == 1)
                {
                    x = BallRect.Width * 675 / 730;
                }
                else if (number.ToString().Length == 2)
                {
                    x = BallRect.Width * 661 / 730;
                }
                else if (number.ToString().Length == 3)
                {
                    x = BallRect.Width * 648 / 730;
                }
                // Font fitted against the panel_brightness title.
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.panel_brightness, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }
                gs.DrawString(ComHeader.panel_brightness, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                if (number.ToString().Length == 1)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                   BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 2)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 3)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                }

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Repaints the existing window in place and moves it to the new Location.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                        ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Builds and shows the touchpad popup: on artwork with "- " plus str_on when input is 1,
        /// and off artwork with "- " plus str_off otherwise, under the touchpad title. It draws no
        /// bar or number. Creation, placement and timer handling follow VolumeMute, except that the
        /// window is shown before the timer is replaced.
        /// </summary>
        public void TouchPadSwitch(UInt32 input, Point pt)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Only exactly 1 counts as on; 0 and every other value give the off state.
            Bitmap MyImage = input == 1 ? Properties.Resources.g_touchpad_on : Properties.Resources.g_touchpad_off;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled touchpad image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";
               
                // Clamp the creation position into the screen bounds.
                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window; the bitmap fills it below.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    
                    // Font fitted against the touchpad title, from 24 points down.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.touchpad, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    // Title at 226/730 of the width and 31/168 of the height.
                    gs.DrawString(ComHeader.touchpad, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    // State line at 64/168 of the height, prefixed with "- ".
                    string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                    gs.DrawString(s, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Moves, resizes and fills the window with the painted touchpad bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without taking focus, then replace the auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of TouchPadSwitch for a window that is already up. A popup of
        /// another kind that is showing is redrawn as the touchpad popup.
        /// </summary>
        public void UpdateTouchPadWindow(UInt32 input)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            // Same state choice as TouchPadSwitch: exactly 1 means on.
            Bitmap MyImage = input == 1 ? Properties.Resources.g_touchpad_on : Properties.Resources.g_touchpad_off;
            
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the touchpad image, since the previous popup may have had a different
            // width.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // size records the chosen point size, or stays 0 if none fits; the drawing below
                // uses font.
                int size = 0;
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.touchpad, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        size = i;
                        break;
                    }
                }
                // Title and state line at the same fractions as in TouchPadSwitch.
                gs.DrawString(ComHeader.touchpad, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                
                string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                gs.DrawString(s, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the new bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                        ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Webcam version of TouchPadSwitch: input 1 selects the on artwork and label and anything
        /// else the off ones, under the cam title. Creation, placement, showing and timer handling
        /// are the same.
        /// </summary>
        public void CamSwitch(UInt32 input, Point pt)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Exactly 1 means on; every other value shows the off state.
            Bitmap MyImage = input == 1 ? Properties.Resources.i_webcam_on : Properties.Resources.i_webcam_off;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled webcam image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );
                // Creates the hidden layered window for the webcam popup.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    
                    // Font fitted against the cam title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.cam, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.cam, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                    // State line under the title, prefixed with "- ".
                    string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                    gs.DrawString(s, font, VolBackgroundBrush,
                                    BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted webcam bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of CamSwitch for a window that is already up.
        /// </summary>
        public void UpdateCamWindow(UInt32 input)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            // Same on/off test as CamSwitch.
            Bitmap MyImage = input == 1 ? Properties.Resources.i_webcam_on : Properties.Resources.i_webcam_off;

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);
            
            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the webcam image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the cam title; size keeps the chosen point size.
                int size = 0;
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.cam, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        size = i;
                        break;
                    }
                }
                // Title and state line at the same fractions as in the other on/off popups.
                gs.DrawString(ComHeader.cam, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                gs.DrawString(s, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);
                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                       ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Wi-Fi version of TouchPadSwitch: input 1 selects the on artwork and label and anything
        /// else the off ones, under the wifi title. Creation, placement, showing and timer handling
        /// are the same.
        /// </summary>
        public void WifiSwitch(UInt32 input, Point pt)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Exactly 1 means on; every other value shows the off state.
            Bitmap MyImage = input == 1 ? Properties.Resources.j_wifi_on : Properties.Resources.j_wifi_off;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled Wi-Fi image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );
                // Creates the hidden layered window for the Wi-Fi popup.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    
                    // Font fitted against the wifi title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.wifi, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.wifi, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    // State line under the title, prefixed with "- ".
                    string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                    gs.DrawString(s, font, VolBackgroundBrush,
                                    BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted Wi-Fi bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of WifiSwitch for a window that is already up.
        /// </summary>
        public void UpdateWifiWindow(UInt32 input)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            // Same on/off test as WifiSwitch.
            Bitmap MyImage = input == 1 ? Properties.Resources.j_wifi_on : Properties.Resources.j_wifi_off;

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the Wi-Fi image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the wifi title; size keeps the chosen point size.
                int size = 0;
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.wifi, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        size = i;
                        break;
                    }
                }
                // Title and state line at the same fractions as in WifiSwitch.
                gs.DrawString(ComHeader.wifi, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                gs.DrawString(s, font, VolBackgroundBrush,
                   BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);
                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                       ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Keyboard backlight popup. status selects the artwork and the second line: 0 off, 1
        /// bright, 3 the same bright artwork with kb_brighter, 2 brightest. Other values leave
        /// MyImage null before its size is read, so only these four may be passed; TalkToMe passes
        /// 0, 1, 2 or 3. Creation, placement, showing and timer handling follow TouchPadSwitch.
        /// </summary>
        public void KBlight(Int32 status, Point pt)
        {
            Bitmap MyImage = null;
            string s = null;

            // Cases are listed 0, 1, 3, 2, so case 3 shares the bright artwork with case 1 and
            // only the label differs.
            switch (status)
            {
                // Only the off state gets the "- " prefix; the brightness labels are drawn as they
                // are.
                case 0: MyImage = Properties.Resources.f_keyboard_backlight_off;
                    s = "- " + ComHeader.str_off; break;
                case 1: MyImage = Properties.Resources.f_keyboard_backlight_bright;
                    s = ComHeader.kb_bright; break;
                case 3: MyImage = Properties.Resources.f_keyboard_backlight_bright;
                    s = ComHeader.kb_brighter; break;
                case 2: MyImage = Properties.Resources.f_keyboard_backlight_brightest;
                    s = ComHeader.kb_brightest; break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled backlight image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window for the backlight popup.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    
                    // Font fitted against the kb title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.kb, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.kb, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                    // Second line at 64/168 of the height: the state text chosen by the switch
                    // above.
                    gs.DrawString(s, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted backlight bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of KBlight for a window that is already up, with the same status
        /// mapping and the same limit to 0–3.
        /// </summary>
        public void UpdateKBlightWindow(Int32 status)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
            
            Bitmap MyImage = null;
            string s = null;


            // Same mapping as in KBlight: 1 and 3 share the bright artwork and differ in label.
            switch (status)
            {
                case 0:
                    MyImage = Properties.Resources.f_keyboard_backlight_off;
                    s = "- " + ComHeader.str_off; break;
                case 1:
                    MyImage = Properties.Resources.f_keyboard_backlight_bright;
                    s = ComHeader.kb_bright; break;
                case 3:
                    MyImage = Properties.Resources.f_keyboard_backlight_bright;
                    s = ComHeader.kb_brighter; break;
                case 2:
                    MyImage = Properties.Resources.f_keyboard_backlight_brightest;
                    s = ComHeader.kb_brightest; break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Size comes from the chosen artwork, so it is read only after the switch has set
            // MyImage.
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the backlight image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the kb title.
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.kb, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }
                gs.DrawString(ComHeader.kb, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                // State text on the second line, as in KBlight.
                gs.DrawString(s, font, VolBackgroundBrush,
                   BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                       ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Caps Lock popup: input 1 selects the on artwork and "- " plus str_on, and anything else
        /// the off ones, under the caps_lock title. Creation, placement, showing and timer handling
        /// follow TouchPadSwitch.
        /// </summary>
        public void Capslock(UInt32 input, Point pt)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Exactly 1 means on; every other value shows the off state.
            Bitmap MyImage = input == 1 ? Properties.Resources.a_caps_lock_on : Properties.Resources.a_caps_lock_off;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled Caps Lock image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window for the Caps Lock popup.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    
                    // Font fitted against the caps_lock title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.caps_lock, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.caps_lock, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                    // State line under the title, prefixed with "- ".
                    string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                    gs.DrawString(s, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted Caps Lock bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of Capslock for a window that is already up.
        /// </summary>
        public void UpdateCapslockWindow(UInt32 input)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            // Same on/off test as Capslock.
            Bitmap MyImage = input == 1 ? Properties.Resources.a_caps_lock_on : Properties.Resources.a_caps_lock_off;

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the Caps Lock image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the caps_lock title; size keeps the chosen point size.
                int size = 0;
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.caps_lock, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        size = i;
                        break;
                    }
                }
                // Title and state line at the same fractions as in Capslock.
                gs.DrawString(ComHeader.caps_lock, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                gs.DrawString(s, font, VolBackgroundBrush,
                   BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                      ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Scroll Lock popup: input 1 selects the on artwork and "- " plus str_on, and anything
        /// else the off ones, under the scroll_lock title. Creation, placement, showing and timer
        /// handling follow TouchPadSwitch.
        /// </summary>
        public void Scrolllock(UInt32 input, Point pt)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Exactly 1 means on; every other value shows the off state.
            Bitmap MyImage = input == 1 ? Properties.Resources.c_scroll_lock_on :Properties.Resources.c_scroll_lock_off;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled Scroll Lock image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );
                // Creates the hidden layered window for the Scroll Lock popup.
                this.CreateHandle(cp);

                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    // Font fitted against the scroll_lock title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.scroll_lock, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.scroll_lock, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                    // State line under the title, prefixed with "- ".
                    string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                    gs.DrawString(s, font, VolBackgroundBrush,
                       BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted Scroll Lock bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of Scrolllock for a window that is already up.
        /// </summary>
        public void UpdateScrolllockWindow(UInt32 input)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            // Same on/off test as Scrolllock.
            Bitmap MyImage = input == 1 ? Properties.Resources.c_scroll_lock_on : Properties.Resources.c_scroll_lock_off;

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the Scroll Lock image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the scroll_lock title; size keeps the chosen point size.
                int size = 0;
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.scroll_lock, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        size = i;
                        break;
                    }
                }
                // Title and state line at the same fractions as in Scrolllock.
                gs.DrawString(ComHeader.scroll_lock, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                gs.DrawString(s, font, VolBackgroundBrush,
                   BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                      ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Num Lock popup: input 1 selects the on artwork and "- " plus str_on, and anything else
        /// the off ones, under the number_lock title. Creation, placement, showing and timer
        /// handling follow TouchPadSwitch.
        /// </summary>
        public void NumberLock(UInt32 input, Point pt)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Exactly 1 means on; every other value shows the off state.
            Bitmap MyImage = input == 1 ? Properties.Resources.b_num_lock_on : Properties.Resources.b_num_lock_off;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled Num Lock image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window for the Num Lock popup.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    
                    // Font fitted against the number_lock title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.number_lock, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.number_lock, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    // State line under the title, prefixed with "- ".
                    string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                    gs.DrawString(s, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted Num Lock bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of NumberLock for a window that is already up.
        /// </summary>
        public void UpdateNumberlockWindow(UInt32 input)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            // Same on/off test as NumberLock.
            Bitmap MyImage = input == 1 ? Properties.Resources.b_num_lock_on : Properties.Resources.b_num_lock_off;

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the Num Lock image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the number_lock title; size keeps the chosen point size.
                int size = 0;
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.number_lock, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        size = i;
                        break;
                    }
                }
                // Title and state line at the same fractions as in NumberLock.
                gs.DrawString(ComHeader.number_lock, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                string s = input == 1 ? "- " + ComHeader.str_on : "- " + ComHeader.str_off;
                gs.DrawString(s, font, VolBackgroundBrush,
                BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                      ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Fan popup: status 0–5 selects the eco, normal, game (labelled fan_power), fixed, dynamic
        /// and turbo artwork and labels, under the fan title. Any other value leaves MyImage null
        /// before its size is read, so callers must stay within 0–5. Creation, placement, showing
        /// and timer handling follow TouchPadSwitch.
        /// </summary>
        public void FanMode(UInt32 status, Point pt)
        {
            Bitmap MyImage = null;
            string s = null;

            // Each case sets both the image and the label, so they always match.
            switch (status)
            {
                case 0:
                    MyImage = Properties.Resources.e_fan_control_eco;
                    s = ComHeader.fan_eco;
                    break;
                case 1:
                    MyImage = Properties.Resources.e_fan_control_normal;
                    s = ComHeader.fan_normal;
                    break;
                case 2:
                    MyImage = Properties.Resources.e_fan_control_game;
                    s = ComHeader.fan_power;
                    break;
                case 3:
                    MyImage = Properties.Resources.e_fan_control_customize_fixed;
                    s = ComHeader.fan_fixed;
                    break;
                case 4:
                    MyImage = Properties.Resources.e_fan_control_customize_dynamic;
                    s = ComHeader.fan_dynamic;
                    break;
                case 5:
                    MyImage = Properties.Resources.e_fan_control_turbo;
                    s = ComHeader.fan_turbo;
                    break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled fan image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window for the fan popup.
                this.CreateHandle(cp);
                
                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);

                    // Font fitted against the fan title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.fan, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.fan, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                    // Mode label on the second line, without a "- " prefix.
                    gs.DrawString(s, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted fan bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of FanMode for a window that is already up, with the same 0–5
        /// mapping and the same need for a mapped status.
        /// </summary>
        public void UpdateFanModeWindow(UInt32 status)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            Bitmap MyImage = null;
            string s = null;

            switch (status)
            {
                case 0:
                    MyImage = Properties.Resources.e_fan_control_eco;
                    s = ComHeader.fan_eco;
                    break;
                case 1:
                    MyImage = Properties.Resources.e_fan_control_normal;
                    s = ComHeader.fan_normal;
                    break;
                case 2:
                    MyImage = Properties.Resources.e_fan_control_game;
                    s = ComHeader.fan_power;
                    break;
                case 3:
                    MyImage = Properties.Resources.e_fan_control_customize_fixed;
                    s = ComHeader.fan_fixed;
                    break;
                case 4:
                    MyImage = Properties.Resources.e_fan_control_customize_dynamic;
                    s = ComHeader.fan_dynamic;
                    break;
                case 5:
                    MyImage = Properties.Resources.e_fan_control_turbo;
                    s = ComHeader.fan_turbo;
                    break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Size is read after the switch, so it follows the chosen fan image.
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the fan image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the fan title.
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.fan, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }
                gs.DrawString(ComHeader.fan, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                // Mode label on the second line, as in FanMode.
                gs.DrawString(s, font, VolBackgroundBrush,
                   BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                      ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// AI mode popup anchored to the bottom-right corner of the working area. Statuses 1–6 pick
        /// a mode image and label, and 8 and 9 the on and off images with str_on and str_off; any
        /// other value leaves MyImage null. Unlike the other popups it has a single centred line of
        /// text and a fixed 730 × 300 reference size.
        /// </summary>
        public void AiMode(UInt32 status, Point pt)
        {
            Bitmap MyImage = null;
            string s = null;

            // Values 0 and 7 have no case, so they leave both MyImage and s null.
            switch (status)
            {
                case 1:
                    MyImage = Properties.Resources.k_ai_creator;
                    s = ComHeader.ai_creator;
                    break;
                case 2:
                    MyImage = Properties.Resources.k_ai_turbo;
                    s = ComHeader.ai_turbo;
                    break;
                case 3:
                    MyImage = Properties.Resources.k_ai_gaming;
                    s = ComHeader.ai_gaming;
                    break;
                case 4:
                    MyImage = Properties.Resources.k_ai_maximum_battery_life;
                    s = ComHeader.ai_battery;
                    break;
                case 5:
                    MyImage = Properties.Resources.k_ai_meeting;
                    s = ComHeader.ai_meeting;
                    break;
                case 6:
                    MyImage = Properties.Resources.k_ai_power_saving_silence;
                    s = ComHeader.ai_saving;
                    break;
                case 8:
                    MyImage = Properties.Resources.k_ai_on;
                    s = ComHeader.str_on;
                    break;
                case 9:
                    MyImage = Properties.Resources.k_ai_off;
                    s = ComHeader.str_off;
                    break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Fixed box from the 730 × 300 reference rather than the image size: 1920 × 1040 gives
            // 365 × 144, and the artwork is stretched into it.
            var targetwidth = (int)(730 * widthratio);
            var targetheight = (int)(300 * heightratio);

            // Bottom-right corner of the working area: with Right at 1920 and Bottom at 1040 the
            // popup sits at (1555, 896).
            pt.X = Screen.PrimaryScreen.WorkingArea.Right - targetwidth;
            pt.Y = Screen.PrimaryScreen.WorkingArea.Bottom - targetheight;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window for the AI popup.
                this.CreateHandle(cp);

                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);

                    int textWidth = 0;
                    int textAreaHeight = (int)(36 * heightratio);

                    // Fits the mode label itself and records its measured width for centring.
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(s, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            textWidth = textAreaSize.Width;
                            break;
                        }
                    }

                    // Centred horizontally at 213/300 of the height: a 120-pixel label in a 365 ×
                    // 144 box starts at x 182 − 60 = 122 and y 102.
                    gs.DrawString(s, font, VolBackgroundBrush,
                        ( BallRect.Width/ 2) - (textWidth/ 2), BallRect.Height * 213 / 300);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills the window and moves it to the bottom-right Location.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of AiMode for a window that is already up. Its size is the chosen
        /// image's scaled size rather than AiMode's fixed 730 × 300 box, and its position is again
        /// the bottom-right corner of the working area.
        /// </summary>
        public void UpdateAiModeWindow(UInt32 status)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            Bitmap MyImage = null;
            string s = null;

            // Same status mapping as AiMode: 1–6, 8 and 9.
            switch (status)
            {
                case 1:
                    MyImage = Properties.Resources.k_ai_creator;
                    s = ComHeader.ai_creator;
                    break;
                case 2:
                    MyImage = Properties.Resources.k_ai_turbo;
                    s = ComHeader.ai_turbo;
                    break;
                case 3:
                    MyImage = Properties.Resources.k_ai_gaming;
                    s = ComHeader.ai_gaming;
                    break;
                case 4:
                    MyImage = Properties.Resources.k_ai_maximum_battery_life;
                    s = ComHeader.ai_battery;
                    break;
                case 5:
                    MyImage = Properties.Resources.k_ai_meeting;
                    s = ComHeader.ai_meeting;
                    break;
                case 6:
                    MyImage = Properties.Resources.k_ai_power_saving_silence;
                    s = ComHeader.ai_saving;
                    break;
                case 8:
                    MyImage = Properties.Resources.k_ai_on;
                    s = ComHeader.str_on;
                    break;
                case 9:
                    MyImage = Properties.Resources.k_ai_off;
                    s = ComHeader.str_off;
                    break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Popup size from the image, so the two methods give the same size when the image is
            // 730 × 300.
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 1150800);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // X and Y both come from the working area's right and bottom edges; the dpiX-based
            // value above is overwritten.
            pt.X = Screen.PrimaryScreen.WorkingArea.Right - targetwidth;
            pt.Y = Screen.PrimaryScreen.WorkingArea.Bottom - targetheight;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // size receives the label's measured width, not a point size.
                var size = 0;
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(s, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        size = textAreaSize.Width;
                        break;
                    }
                }

                // Label centred as in AiMode, using the measured width from the fit loop.
                gs.DrawString(s, font, VolBackgroundBrush,
                    (BallRect.Width / 2) - (size / 2), BallRect.Height * 213 / 300);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap and moves the window to the corner.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                       ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }

            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Keyboard RGB popup driven by the device code's bytes. If byte 1 is 0xA1, it selects the
        /// RGB-effect artwork, the "RGB" title and the effect labels; if byte 1 is 0xA3, it selects
        /// the colour artwork, the color_change title and the colour names. Byte 3 picks the label,
        /// and the kb_7a44_7a41_7a45 flag changes the labels for steps 4–7. Creation, placement,
        /// showing and timer handling follow TouchPadSwitch.
        /// </summary>
        public void RgbModeColor(UInt32 code, Point pt)
        {
            Bitmap MyImage = null;
            string s = null;
            // Little-endian bytes of the code: 0x0500A104 gives { 0x04, 0xA1, 0x00, 0x05 }.
            byte[] valueBuffer = BitConverter.GetBytes(code);

            // Effect family: byte 3 runs from 1 to 13 in the codes TalkToMe routes here.
            if (valueBuffer[1] == 0xA1)
            {
                MyImage = Properties.Resources.osd_rgb_change;

                switch (valueBuffer[3])
                {
                    case 1: s = "- " + ComHeader.rgb1; break;
                    case 2: s = "- " + ComHeader.rgb2; break;
                    case 3: s = "- " + ComHeader.rgb3; break;
                    // Step 4 sets a label only when the flag is set; otherwise s stays null.
                    case 4: if (ComHeader.kb_7a44_7a41_7a45) { s = "- " + ComHeader.rgb7; } break;
                    // With the flag set, step 5 reads a literal "- RGB"; without it, rgb4.
                    case 5: s = ComHeader.kb_7a44_7a41_7a45 ? "- RGB" : "- " + ComHeader.rgb4; break;
                    // Steps 6 and 7 switch between rgb13/rgb14 and rgb5/rgb6 on the same flag.
                    case 6: s = ComHeader.kb_7a44_7a41_7a45 ? "- " + ComHeader.rgb13 : "- " + ComHeader.rgb5; break;
                    case 7: s = ComHeader.kb_7a44_7a41_7a45 ? "- " + ComHeader.rgb14 : "- " + ComHeader.rgb6; break;
                    case 8: s = "- " + ComHeader.rgb7; break;
                    case 9: s = "- " + ComHeader.rgb8; break;
                    case 10: s = "- " + ComHeader.rgb9; break;
                    case 11: s = "- " + ComHeader.rgb10; break;
                    case 12: s = "- " + ComHeader.rgb11; break;
                    case 13: s = "- " + ComHeader.rgb12; break;
                }
            }
            else if (valueBuffer[1] == 0xA3)
            {
                // Colour family: steps 1–8 map to the colour names in ComHeader.
                MyImage = Properties.Resources.osd_color_change;

                switch (valueBuffer[3])
                {
                    case 1: s = "- " + ComHeader.color_red; break;
                    case 2: s = "- " + ComHeader.color_green; break;
                    case 3: s = "- " + ComHeader.color_yellow; break;
                    case 4: s = "- " + ComHeader.color_blue; break;
                    case 5: s = "- " + ComHeader.color_orange; break;
                    case 6: s = "- " + ComHeader.color_purple; break;
                    case 7: s = "- " + ComHeader.color_white; break;
                    case 8: s = "- " + ComHeader.color_cycle; break;
                }
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // MyImage is set only when byte 1 is 0xA1 or 0xA3, which holds for every code TalkToMe
            // sends here.
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled artwork and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window for the RGB popup.
                this.CreateHandle(cp);

                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);

                    int textAreaHeight = (int)(36 * heightratio);
                    string str = null;
                    // The title depends on the same byte 1: the literal "RGB" or
                    // ComHeader.color_change.
                    if (valueBuffer[1] == 0xA1)
                    {
                        str = "RGB";
                    }
                    else if (valueBuffer[1] == 0xA3)
                    {
                        str = ComHeader.color_change;
                    }

                    // Font fitted against the title.
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(str, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(str, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    // Effect or colour name on the second line.
                    gs.DrawString(s, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted RGB bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of RgbModeColor for a window that is already up, decoding the same
        /// two bytes with the same flag-dependent labels.
        /// </summary>
        public void UpdateRgbModeColorWindow(UInt32 code)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            Bitmap MyImage = null;
            string s = null;
            // Byte 1 picks the family and byte 3 the step, as in RgbModeColor.
            byte[] valueBuffer = BitConverter.GetBytes(code);

            if (valueBuffer[1] == 0xA1)
            {
                MyImage = Properties.Resources.osd_rgb_change;

                switch (valueBuffer[3])
                {
                    case 1: s = "- " + ComHeader.rgb1; break;
                    case 2: s = "- " + ComHeader.rgb2; break;
                    case 3: s = "- " + ComHeader.rgb3; break;
                    // As in RgbModeColor, step 4 has a label only when the flag is set.
                    case 4: if (ComHeader.kb_7a44_7a41_7a45) { s = "- " + ComHeader.rgb7; } break;
                    case 5: s = ComHeader.kb_7a44_7a41_7a45 ? "- RGB" : "- " + ComHeader.rgb4; break;
                    case 6: s = ComHeader.kb_7a44_7a41_7a45 ? "- " + ComHeader.rgb13 : "- " + ComHeader.rgb5; break;
                    case 7: s = ComHeader.kb_7a44_7a41_7a45 ? "- " + ComHeader.rgb14 : "- " + ComHeader.rgb6; break;
                    case 8: s = "- " + ComHeader.rgb7; break;
                    case 9: s = "- " + ComHeader.rgb8; break;
                    case 10: s = "- " + ComHeader.rgb9; break;
                    case 11: s = "- " + ComHeader.rgb10; break;
                    case 12: s = "- " + ComHeader.rgb11; break;
                    case 13: s = "- " + ComHeader.rgb12; break;
                }
            }
            else if (valueBuffer[1] == 0xA3)
            {
                // Colour family, steps 1–8.
                MyImage = Properties.Resources.osd_color_change;

                switch (valueBuffer[3])
                {
                    case 1: s = "- " + ComHeader.color_red; break;
                    case 2: s = "- " + ComHeader.color_green; break;
                    case 3: s = "- " + ComHeader.color_yellow; break;
                    case 4: s = "- " + ComHeader.color_blue; break;
                    case 5: s = "- " + ComHeader.color_orange; break;
                    case 6: s = "- " + ComHeader.color_purple; break;
                    case 7: s = "- " + ComHeader.color_white; break;
                    case 8: s = "- " + ComHeader.color_cycle; break;
                }
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // Size comes from whichever artwork byte 1 selected.
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the chosen artwork before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                int textAreaHeight = (int)(36 * heightratio);
                // Title chosen from byte 1, as in RgbModeColor.
                string str = null;
                if (valueBuffer[1] == 0xA1)
                {
                    str = "RGB";
                }
                else if (valueBuffer[1] == 0xA3)
                {
                    str = ComHeader.color_change;
                }
                // Font fitted against that title.
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(str, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }
                gs.DrawString(str, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                gs.DrawString(s, font, VolBackgroundBrush,
                   BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                      ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Light-bar popup: status 0 gives the off artwork with "- " plus str_off, 1 the on artwork
        /// with kb_bright, and 2 the on artwork with kb_brightest, all under the rgb_light title.
        /// TalkToMe passes only these three values. Creation, placement, showing and timer handling
        /// follow TouchPadSwitch.
        /// </summary>
        public void KbLightBar(Int32 status, Point pt)
        {
            Bitmap MyImage = null;
            string s = null;

            // Statuses 1 and 2 share the on artwork and differ only in the label.
            switch (status)
            {
                case 0: MyImage = Properties.Resources.osd_rgb_light_off;
                    s = "- " + ComHeader.str_off;
                    break;
                case 1: MyImage = Properties.Resources.osd_rgb_light_on;
                    s = ComHeader.kb_bright;
                    break;
                case 2: MyImage = Properties.Resources.osd_rgb_light_on;
                    s = ComHeader.kb_brightest;
                    break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled light-bar image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );

                // Creates the hidden layered window for the light-bar popup.
                this.CreateHandle(cp);

                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);

                    // Font fitted against the rgb_light title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.rgb_light, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }
                    gs.DrawString(ComHeader.rgb_light, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    // State label on the second line.
                    gs.DrawString(s, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted light-bar bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Show without activation, then start a fresh auto-hide timer.
            User32.ShowWindow(Handle, 4);
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of KbLightBar for a window that is already up, with the same 0–2
        /// mapping.
        /// </summary>
        public void UpdateKbLightBarWindow(Int32 status)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));

            Bitmap MyImage = null;
            string s = null;

            // Same mapping as KbLightBar.
            switch (status)
            {
                case 0:
                    MyImage = Properties.Resources.osd_rgb_light_off;
                    s = "- " + ComHeader.str_off;
                    break;
                case 1:
                    MyImage = Properties.Resources.osd_rgb_light_on;
                    s = ComHeader.kb_bright;
                    break;
                case 2:
                    MyImage = Properties.Resources.osd_rgb_light_on;
                    s = ComHeader.kb_brightest;
                    break;
            }

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the light-bar image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);

                // Font fitted against the rgb_light title.
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.rgb_light, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }
                gs.DrawString(ComHeader.rgb_light, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);
                 
                // State label on the second line.
                gs.DrawString(s, font, VolBackgroundBrush,
                   BallRect.Width * 226 / 730, BallRect.Height * 64 / 168);

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                      ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// RGB effect-speed popup: fast picks osd_rgb_speed1 over osd_rgb_speed0, with the
        /// rgb_speed title, the level 0–100 as a number and a bar barLength pixels long. Creation
        /// and timer handling follow Bright, so the old timer is replaced before the window is
        /// shown, and an existing window is only reshown, not repainted.
        /// </summary>
        public void EffectSpeed(bool fast, Point pt, int barLength, int number)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // fast comes from byte 1 of the device code in TalkToMe.
            Bitmap MyImage = fast ? Properties.Resources.osd_rgb_speed1 : Properties.Resources.osd_rgb_speed0;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled speed image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
                SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
                Pen pen = new Pen(Color.Transparent);

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );
                // Creates the hidden layered window for the speed popup.
                this.CreateHandle(cp);

                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    float dx = gs.DpiX;
                    float dy = gs.DpiY;
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    // Bar at the volume bar's position; barLength was scaled in TalkToMe from the
                    // level.
                    Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                        barLength, targetheight * 6 / 168);
                    gs.FillRectangle(TextbackgroundBrush, circleRect);
                    gs.DrawRectangle(pen, circleRect);

                    // Number placed by digit count, so 100, 70 and 0 stay roughly right-aligned.
                    int x = 0;
                    if (number.ToString().Length == 1)
                    {
                        x = BallRect.Width * 675 / 730;
                    }
                    else if (number.ToString().Length == 2)
                    {
                        x = BallRect.Width * 661 / 730;
                    }
                    else if (number.ToString().Length == 3)
                    {
                        x = BallRect.Width * 648 / 730;
                    }
                    // Font fitted against the rgb_speed title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.rgb_speed, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }

                    gs.DrawString(ComHeader.rgb_speed, font, VolBackgroundBrush,
                        BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    if (number.ToString().Length == 1)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                       BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 2)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 3)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                    }

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted speed bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Replace the timer first, then show without activation.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            User32.ShowWindow(Handle, 4);
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of EffectSpeed for a window that is already up: same artwork choice,
        /// title, number and bar, recentred and pushed to the existing handle, then a fresh timer.
        /// </summary>
        public void UpdateLayeredWindowEffectSpeed(bool fast, int barLength, int number)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
            SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
            Pen pen = new Pen(Color.Transparent);

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // fast selects the same image as in EffectSpeed.
            Bitmap MyImage = fast ? Properties.Resources.osd_rgb_speed1 : Properties.Resources.osd_rgb_speed0;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the speed image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);
                // Bar at the volume bar's position, barLength pixels long.
                Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                    barLength, targetheight * 6 / 168);

                gs.FillRectangle(TextbackgroundBrush, circleRect);
                gs.DrawRectangle(pen, circleRect);

                int x = 0;
                if (number.ToString().Length == 1)
                {
                    x = BallRect.Width * 675 / 730;
                }
                else if (number.ToString().Length == 2)
                {
                    x = BallRect.Width * 661 / 730;
                }
                else if (number.ToString().Length == 3)
                {
                    x = BallRect.Width * 648 / 730;
                }
                // Font fitted against the rgb_speed title.
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.rgb_speed, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }

                gs.DrawString(ComHeader.rgb_speed, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                // Level digits placed by their count, as in the other bar popups.
                if (number.ToString().Length == 1)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                   BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 2)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 3)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                }

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                       ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Keyboard-light level popup: lighter picks osd_rgb_brightness1 and otherwise
        /// osd_rgb_brightness0, with the rgb_bright title, the level 0–100 and its bar. Creation
        /// and timer handling follow Bright, so the old timer is replaced before the window is
        /// shown, and an existing window is only reshown.
        /// </summary>
        public void KbLightControl(bool lighter, Point pt, int barLength, int number)
        {
            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // lighter comes from byte 1 of the device code in TalkToMe.
            Bitmap MyImage = lighter ? Properties.Resources.osd_rgb_brightness1 : Properties.Resources.osd_rgb_brightness0;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            // Centre on the scaled brightness image and keep pt's Y.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            // Create and paint only while no handle exists.
            if (Handle == IntPtr.Zero)
            {
                SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
                SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
                Pen pen = new Pen(Color.Transparent);

                CreateParams cp = new CreateParams();
                cp.Caption = "FloatingNativeWindow";

                int posetX = _location.X, posetY = _location.Y;
                Screen containedScreen = Screen.FromHandle(Handle);

                if (posetX + _size.Width > containedScreen.Bounds.Width)
                    posetX = containedScreen.Bounds.Width - _size.Width;
                if (posetY + _size.Height > containedScreen.Bounds.Height)
                    posetY = containedScreen.Bounds.Height - _size.Height;

                _location = new Point(posetX, posetY);
                Size size = _size;
                Point location = _location;
                cp.X = posetX;
                cp.Y = posetY;
                cp.Height = size.Height;
                cp.Width = size.Width;
                cp.Parent = IntPtr.Zero;
                var styles = (
                    GdiConstants.WS_POPUP
                    );

                cp.Style = (int)styles;
                cp.ExStyle = (int)(GdiConstants.WS_EX_LAYERED |
                            GdiConstants.WS_EX_TOPMOST |
                            GdiConstants.WS_EX_TOOLWINDOW |
                            GdiConstants.WS_EX_TRANSPARENT |
                            0x08000000 // WS_EX_NOACTIVATE
                        );
                // Creates the hidden layered window for the level popup.
                this.CreateHandle(cp);

                Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
                using (Graphics gs = Graphics.FromImage(target))
                {
                    float dx = gs.DpiX;
                    float dy = gs.DpiY;
                    Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                    gs.DrawImage(MyImage, BallRect);
                    // Bar at the volume bar's position, barLength pixels long.
                    Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                        barLength, targetheight * 6 / 168);
                    gs.FillRectangle(TextbackgroundBrush, circleRect);
                    gs.DrawRectangle(pen, circleRect);

                    // Number placed by digit count.
                    int x = 0;
                    if (number.ToString().Length == 1)
                    {
                        x = BallRect.Width * 675 / 730;
                    }
                    else if (number.ToString().Length == 2)
                    {
                        x = BallRect.Width * 661 / 730;
                    }
                    else if (number.ToString().Length == 3)
                    {
                        x = BallRect.Width * 648 / 730;
                    }
                    // Font fitted against the rgb_bright title.
                    int textAreaHeight = (int)(36 * heightratio);
                    for (int i = 24; i > 0; i--)
                    {
                        font = new System.Drawing.Font("Arial", i);
                        Size textAreaSize = TextRenderer.MeasureText(ComHeader.rgb_bright, font);
                        if (textAreaSize.Height < textAreaHeight)
                        {
                            break;
                        }
                    }

                    gs.DrawString(ComHeader.rgb_bright, font, VolBackgroundBrush,
                            BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                    if (number.ToString().Length == 1)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                       BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 2)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                    }
                    else if (number.ToString().Length == 3)
                    {
                        gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                        BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                    }

                    IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                    IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                    IntPtr hBitmap = IntPtr.Zero;
                    IntPtr hOldBitmap = IntPtr.Zero;

                    try
                    {
                        hBitmap = target.GetHbitmap(Color.FromArgb(0));
                        hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                        SIZE newSize = new SIZE();
                        newSize.cx = BallRect.Width;
                        newSize.cy = BallRect.Height;

                        POINT sourceLocation = new POINT();
                        sourceLocation.x = Location.X;
                        sourceLocation.y = Location.Y;

                        POINT pointSource = new POINT();
                        pointSource.x = 0;
                        pointSource.y = 0;

                        BLENDFUNCTION blend = new BLENDFUNCTION();
                        blend.BlendOp = GdiConstants.AC_SRC_OVER;
                        blend.BlendFlags = GdiConstants.ZERO;
                        blend.SourceConstantAlpha = _alpha;
                        blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                        // Fills and positions the window with the painted level bitmap.
                        User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                            ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                        Gdi32.SelectObject(memDc, hOldBitmap);
                        User32.ReleaseDC(IntPtr.Zero, screenDc);
                        Gdi32.DeleteObject(hBitmap);
                        Gdi32.DeleteDC(memDc);
                    }
                    finally
                    {
                    }
                }
            }
            // Replace the timer first, then show without activation.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            User32.ShowWindow(Handle, 4);
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Repaint counterpart of KbLightControl for a window that is already up, with the same
        /// artwork choice, title, number and bar, followed by a fresh timer.
        /// </summary>
        public void UpdateLayeredWindowKbLightControl(bool lighter, int barLength, int number)
        {
            SolidBrush VolBackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#CAD8DE"));
            SolidBrush TextbackgroundBrush = new SolidBrush(ColorTranslator.FromHtml("#FF6400"));
            Pen pen = new Pen(Color.Transparent);

            float widthratio = Screen.PrimaryScreen.WorkingArea.Width / (float)3836;
            float heightratio = Screen.PrimaryScreen.WorkingArea.Height / (float)2160;

            // lighter selects the same image as in KbLightControl.
            Bitmap MyImage = lighter ? Properties.Resources.osd_rgb_brightness1 : Properties.Resources.osd_rgb_brightness0;
            int targetwidth = (int)(MyImage.Width * widthratio);
            int targetheight = (int)(MyImage.Height * heightratio);

            var width = (int)(Screen.PrimaryScreen.WorkingArea.Width * dpiX * 730 / 644448);
            int newX = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
            Point pt = new Point(newX, 0);
            // Recentre on the brightness image before the push.
            pt.X = (Screen.PrimaryScreen.WorkingArea.Width - targetwidth) / 2;
            Location = pt;
            Bitmap target = new Bitmap(targetwidth, targetheight, PixelFormat.Format32bppArgb);
            using (Graphics gs = Graphics.FromImage(target))
            {
                Rectangle rect = new Rectangle(0, 0, Size.Width, Size.Height);
                Rectangle BallRect = new Rectangle(0, 0, targetwidth, targetheight);
                gs.DrawImage(MyImage, BallRect);
                // Bar at the volume bar's position, barLength pixels long.
                Rectangle circleRect = new Rectangle(targetwidth * 231 / 730, targetheight * 115 / 168,
                    barLength, targetheight * 6 / 168);

                gs.FillRectangle(TextbackgroundBrush, circleRect);
                gs.DrawRectangle(pen, circleRect);

                int x = 0;
                if (number.ToString().Length == 1)
                {
                    x = BallRect.Width * 675 / 730;
                }
                else if (number.ToString().Length == 2)
                {
                    x = BallRect.Width * 661 / 730;
                }
                else if (number.ToString().Length == 3)
                {
                    x = BallRect.Width * 648 / 730;
                }
                // Font fitted against the rgb_bright title.
                int textAreaHeight = (int)(36 * heightratio);
                for (int i = 24; i > 0; i--)
                {
                    font = new System.Drawing.Font("Arial", i);
                    Size textAreaSize = TextRenderer.MeasureText(ComHeader.rgb_bright, font);
                    if (textAreaSize.Height < textAreaHeight)
                    {
                        break;
                    }
                }

                gs.DrawString(ComHeader.rgb_bright, font, VolBackgroundBrush,
                    BallRect.Width * 226 / 730, BallRect.Height * 31 / 168);

                // Level digits placed by their count.
                if (number.ToString().Length == 1)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                   BallRect.Width * 675 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 2)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 661 / 730, BallRect.Height * 31 / 168);
                }
                else if (number.ToString().Length == 3)
                {
                    gs.DrawString(number.ToString(), font, TextbackgroundBrush,
                    BallRect.Width * 648 / 730, BallRect.Height * 31 / 168);
                }

                IntPtr screenDc = User32.GetDC(IntPtr.Zero);
                IntPtr memDc = Gdi32.CreateCompatibleDC(screenDc);
                IntPtr hBitmap = IntPtr.Zero;
                IntPtr hOldBitmap = IntPtr.Zero;

                try
                {
                    hBitmap = target.GetHbitmap(Color.FromArgb(0));
                    hOldBitmap = Gdi32.SelectObject(memDc, hBitmap);

                    SIZE newSize = new SIZE();
                    newSize.cx = BallRect.Width;
                    newSize.cy = BallRect.Height;

                    POINT sourceLocation = new POINT();
                    sourceLocation.x = Location.X;
                    sourceLocation.y = Location.Y;

                    POINT pointSource = new POINT();
                    pointSource.x = 0;
                    pointSource.y = 0;

                    BLENDFUNCTION blend = new BLENDFUNCTION();
                    blend.BlendOp = GdiConstants.AC_SRC_OVER;
                    blend.BlendFlags = GdiConstants.ZERO;
                    blend.SourceConstantAlpha = _alpha;
                    blend.AlphaFormat = GdiConstants.AC_SRC_ALPHA;

                    // Pushes the repainted bitmap to the existing handle.
                    User32.UpdateLayeredWindow(Handle, screenDc, ref sourceLocation,
                        ref newSize, memDc, ref pointSource, 0, ref blend, GdiConstants.ULW_ALPHA);

                    Gdi32.SelectObject(memDc, hOldBitmap);
                    User32.ReleaseDC(IntPtr.Zero, screenDc);
                    Gdi32.DeleteObject(hBitmap);
                    Gdi32.DeleteDC(memDc);
                }
                finally
                {
                }
            }
            // Replace the timer so the popup stays up for another full interval.
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
            timer = new System.Timers.Timer(ComHeader.showTimeMSec);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(goTimer);
            timer.Start();
        }

        /// <summary>
        /// Window procedure override. A WM_TIMER message tears the popup down the way goTimer does:
        /// it stops and disposes the timer, clears the field, destroys the handle and zeroes count.
        /// Every message, WM_TIMER included, is then passed to base.WndProc. The PermissionSet
        /// attribute demands full trust from callers under code access security.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {

            switch (m.Msg)
            {
                // Teardown on WM_TIMER, in the same order as goTimer.
                case GdiConstants.WM_TIMER:
                    // The centring arithmetic repeated: 1920 · 730 / 3836 = 365 and (1920 − 365) /
                    // 2 = 777.
                    var width = Screen.PrimaryScreen.WorkingArea.Width * 730 / 3836;
                    int newX_001 = (Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    timer.Stop();
                    timer.Dispose();
                    timer = null;

                    // Destroying the handle here and resetting count below sends the next
                    // notification down a create path.
                    DestroyHandle();
                    count = 0;
                    break;
            }
            // Default processing for every message, including WM_TIMER after the teardown above.
            base.WndProc(ref m);
        }
    }
}
