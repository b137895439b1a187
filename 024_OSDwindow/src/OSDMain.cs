using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ComData = ComHeader.ComData;
using MANUFACTURE = ComHeader.MANUFACTURE;

namespace OSDwindow
{
    /// <summary>
    /// The program's hidden main form: it owns the popup (_osd), gives the popup its display strings, and
    /// starts the watcher of the BIOS's WMI events that fits the machine; the watchers call back on its thread. It
    /// also registers itself for the default render endpoint's volume notifications (OnNotify).
    /// </summary>
    public class OSDMain : Form, IAudioEndpointVolumeCallback
    {
        public FloatingOSDWindow _osd;
        /// <summary>
        /// Nonzero suppresses the next fan-boost popup (EventWatcherAsync resets it).
        /// </summary>
        public int iDisableFanMaxOSD = 0;
        public Action<uint> TouchpadDelegate;
        public Action<uint> CameraDelegate;

        private EventWatcherAsync _eventWatcher;
        private SabreWatcherAsync _sabreWatcher;
        // Held so the registration lives as long as the form.
        private IAudioEndpointVolume _endpointVolume;

        public OSDMain()
        {
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            // The watchers Invoke on this form, which needs its handle before any event arrives.
            CreateHandle();
            SetDisplayStrings();

            _osd = new FloatingOSDWindow(this);
            TouchpadDelegate = status => _osd.TalkToMe(0x81000004, status, this);
            CameraDelegate = status => _osd.TalkToMe(0x83000004, status, this);

            if (ComData.Manufacture == MANUFACTURE.GARNELIA)
                _sabreWatcher = new SabreWatcherAsync(_osd, this);
            else
                _eventWatcher = new EventWatcherAsync(_osd, this);

            try
            {
                // eRender (0), eMultimedia (1); CLSCTX_ALL (23).
                IMMDevice device = ((IMMDeviceEnumerator)new MMDeviceEnumerator()).GetDefaultAudioEndpoint(0, 1);
                Guid iid = typeof(IAudioEndpointVolume).GUID;
                _endpointVolume = (IAudioEndpointVolume)device.Activate(ref iid, 23, IntPtr.Zero);
                _endpointVolume.RegisterControlChangeNotify(this);
            }
            catch (Exception er)
            {
                Console.WriteLine(
                "Exception {0} Trace {1}", er.Message, er.StackTrace);
            }
        }

        /// <summary>
        /// Core Audio calls this on its own thread for each volume or mute change; the popup is drawn on this
        /// form's thread.
        /// </summary>
        public int OnNotify(IntPtr pNotify)
        {
            var data = (FloatingOSDWindow.AUDIO_VOLUME_NOTIFICATION_DATA)Marshal.PtrToStructure(pNotify,
                typeof(FloatingOSDWindow.AUDIO_VOLUME_NOTIFICATION_DATA));
            Invoke(new Action(() => _osd.VolChange(data.bMuted, (int)Math.Round(data.fMasterVolume * 100), this)));
            return 0;
        }

        /// <summary>
        /// The form stays hidden: Application.Run asks to show it, and only the popup is ever shown.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(false);
        }

        private static void SetDisplayStrings()
        {
            ComHeader.str_off = "Off";
            ComHeader.str_on = "On";
            ComHeader.caps_lock = "Caps Lock";
            ComHeader.number_lock = "Num Lock";
            ComHeader.scroll_lock = "Scroll Lock";
            ComHeader.panel_brightness = "Panel Brightness";
            ComHeader.fan = "Fan";
            ComHeader.fan_dynamic = "Customize (Dynamic)";
            ComHeader.fan_fixed = "Customize (Fixed)";
            ComHeader.fan_eco = "Eco";
            ComHeader.fan_power = "Power";
            ComHeader.fan_normal = "Normal";
            ComHeader.fan_turbo = "Turbo";
            ComHeader.kb = "Keyboard Backlight";
            ComHeader.kb_bright = "Bright";
            ComHeader.kb_brighter = "Brighter";
            ComHeader.kb_brightest = "Brightest";
            ComHeader.touchpad = "Touchpad";
            ComHeader.volume = "Volume";
            ComHeader.mute = "Mute";
            ComHeader.cam = "Camera";
            ComHeader.wifi = "Wi-Fi";
            ComHeader.ai_creator = "Creator";
            ComHeader.ai_gaming = "Gaming";
            ComHeader.ai_battery = "Maximum Battery Life";
            ComHeader.ai_meeting = "Meeting";
            ComHeader.ai_saving = "Power Saving";
            ComHeader.ai_turbo = "Turbo";
            ComHeader.rgb_light = "RGB Light";
            ComHeader.color_change = "Color";
            ComHeader.color_red = "Red";
            ComHeader.color_green = "Green";
            ComHeader.color_yellow = "Yellow";
            ComHeader.color_blue = "Blue";
            ComHeader.color_orange = "Orange";
            ComHeader.color_purple = "Purple";
            ComHeader.color_white = "White";
            ComHeader.color_cycle = "Color Cycle";
            ComHeader.rgb1 = "Static";
            ComHeader.rgb2 = "Breathing";
            ComHeader.rgb3 = "Wave";
            ComHeader.rgb4 = "Fade on Keypress";
            ComHeader.rgb5 = "Marquee";
            ComHeader.rgb6 = "Ripple";
            ComHeader.rgb7 = "Flash on Keypress";
            ComHeader.rgb8 = "Neon";
            ComHeader.rgb9 = "Rainbow Marquee";
            ComHeader.rgb10 = "Raindrop";
            ComHeader.rgb11 = "Circle Marquee";
            ComHeader.rgb12 = "Hedge";
            ComHeader.rgb13 = "Rotate";
            ComHeader.rgb14 = "Custom";
            ComHeader.rgb_speed = "Effect Speed";
            ComHeader.rgb_bright = "Brightness";
        }
    }
}
