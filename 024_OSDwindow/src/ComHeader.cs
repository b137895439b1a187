/*
 * Holds process-wide settings and display text as public static fields on one static class, so any
 * code can read or replace them without an instance. Only a few values get defaults here:
 * showTimeMSec is 2000, the boolean flags are false, and every string field starts as null.
 * Nothing in this file assigns the strings, so anything that reads one must expect null until
 * other code fills it.
 */
using OSDwindow.Properties;
using System.Management;
using System.Windows.Forms;
using static OSDwindow.OS;

namespace OSDwindow
{
    public static class ComHeader
    {
        //OSD 自動關閉顯示的時間
        public static int showTimeMSec = 2000;
        //是否啟用快捷鍵
        public static bool kb_7a44_7a41_7a45 = false;
        /// <summary>
        /// Off by default; nothing in this class reads or changes it.
        /// </summary>
        public static bool g_bQWMI = false;

        /// <summary>
        /// Each string from here down defaults to null. Concatenation treats null as empty, but
        /// calling a method on one of these fields throws until it is assigned.
        /// </summary>
        public static string str_off = null;
        public static string str_on = null;
        public static string caps_lock = null;
        public static string number_lock = null;
        public static string scroll_lock = null;
        public static string panel_brightness = null;
        public static string fan = null;
        public static string fan_dynamic = null;
        public static string fan_fixed = null;
        public static string fan_eco = null;
        public static string fan_power = null;
        public static string fan_normal = null;
        public static string fan_turbo = null;
        public static string kb = null;
        public static string kb_bright = null;
        public static string kb_brighter = null;
        public static string kb_brightest = null;
        public static string touchpad = null;
        public static string volume = null;
        public static string mute = null;
        public static string cam = null;
        public static string wifi = null;
        public static string ai_creator = null;
        public static string ai_gaming = null;
        public static string ai_battery = null;
        public static string ai_meeting = null;
        public static string ai_saving = null;
        public static string ai_turbo = null;
        /// <summary>
        /// The only flag among the text fields; it defaults to false.
        /// </summary>
        public static bool FnSpaceGen2 = false;
        public static string rgb_light = null;
        public static string color_change = null;
        public static string color_red = null;
        public static string color_green = null;
        public static string color_yellow = null;
        public static string color_blue = null;
        public static string color_orange = null;
        public static string color_purple = null;
        public static string color_white = null;
        public static string color_cycle = null;
        /// <summary>
        /// Fourteen numbered entries, rgb1 to rgb14, all starting as null.
        /// </summary>
        public static string rgb1 = null;
        public static string rgb2 = null;
        public static string rgb3 = null;
        public static string rgb4 = null;
        public static string rgb5 = null;
        public static string rgb6 = null;
        public static string rgb7 = null;
        public static string rgb8 = null;
        public static string rgb9 = null;
        public static string rgb10 = null;
        public static string rgb11 = null;
        public static string rgb12 = null;
        public static string rgb13 = null;
        public static string rgb14 = null;
        public static string rgb_speed = null;
        public static string rgb_bright = null;

    }
}
