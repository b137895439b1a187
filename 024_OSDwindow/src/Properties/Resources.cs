using System.Drawing;
using System.Reflection;

namespace OSDwindow.Properties
{
    /// <summary>
    /// The popup's bitmaps, embedded from src/Resources/&lt;name&gt;.png (blank placeholders of the size the code
    /// draws them at: 730x168, the AI-mode panels 730x300). Each read returns a new Bitmap.
    /// </summary>
    internal class Resources
    {
        private static Bitmap GetBitmap(string name)
        {
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("OSDwindow.Resources." + name + ".png"));
        }

        internal static Bitmap OSD_4K_BG => GetBitmap("OSD_4K_BG");
        internal static Bitmap a_caps_lock_off => GetBitmap("a_caps_lock_off");
        internal static Bitmap a_caps_lock_on => GetBitmap("a_caps_lock_on");
        internal static Bitmap b_num_lock_off => GetBitmap("b_num_lock_off");
        internal static Bitmap b_num_lock_on => GetBitmap("b_num_lock_on");
        internal static Bitmap c_scroll_lock_off => GetBitmap("c_scroll_lock_off");
        internal static Bitmap c_scroll_lock_on => GetBitmap("c_scroll_lock_on");
        internal static Bitmap d_brightness_off => GetBitmap("d_brightness_off");
        internal static Bitmap d_brightness_on => GetBitmap("d_brightness_on");
        internal static Bitmap e_fan_control_customize_dynamic => GetBitmap("e_fan_control_customize_dynamic");
        internal static Bitmap e_fan_control_customize_fixed => GetBitmap("e_fan_control_customize_fixed");
        internal static Bitmap e_fan_control_eco => GetBitmap("e_fan_control_eco");
        internal static Bitmap e_fan_control_game => GetBitmap("e_fan_control_game");
        internal static Bitmap e_fan_control_normal => GetBitmap("e_fan_control_normal");
        internal static Bitmap e_fan_control_turbo => GetBitmap("e_fan_control_turbo");
        internal static Bitmap f_keyboard_backlight_bright => GetBitmap("f_keyboard_backlight_bright");
        internal static Bitmap f_keyboard_backlight_brightest => GetBitmap("f_keyboard_backlight_brightest");
        internal static Bitmap f_keyboard_backlight_off => GetBitmap("f_keyboard_backlight_off");
        internal static Bitmap g_touchpad_off => GetBitmap("g_touchpad_off");
        internal static Bitmap g_touchpad_on => GetBitmap("g_touchpad_on");
        internal static Bitmap h_volume_background => GetBitmap("h_volume_background");
        internal static Bitmap h_volume_mute => GetBitmap("h_volume_mute");
        internal static Bitmap i_webcam_off => GetBitmap("i_webcam_off");
        internal static Bitmap i_webcam_on => GetBitmap("i_webcam_on");
        internal static Bitmap j_wifi_off => GetBitmap("j_wifi_off");
        internal static Bitmap j_wifi_on => GetBitmap("j_wifi_on");
        internal static Bitmap k_ai_creator => GetBitmap("k_ai_creator");
        internal static Bitmap k_ai_gaming => GetBitmap("k_ai_gaming");
        internal static Bitmap k_ai_maximum_battery_life => GetBitmap("k_ai_maximum_battery_life");
        internal static Bitmap k_ai_meeting => GetBitmap("k_ai_meeting");
        internal static Bitmap k_ai_off => GetBitmap("k_ai_off");
        internal static Bitmap k_ai_on => GetBitmap("k_ai_on");
        internal static Bitmap k_ai_power_saving_silence => GetBitmap("k_ai_power_saving_silence");
        internal static Bitmap k_ai_turbo => GetBitmap("k_ai_turbo");
        internal static Bitmap osd_color_change => GetBitmap("osd_color_change");
        internal static Bitmap osd_rgb_brightness0 => GetBitmap("osd_rgb_brightness0");
        internal static Bitmap osd_rgb_brightness1 => GetBitmap("osd_rgb_brightness1");
        internal static Bitmap osd_rgb_change => GetBitmap("osd_rgb_change");
        internal static Bitmap osd_rgb_light_off => GetBitmap("osd_rgb_light_off");
        internal static Bitmap osd_rgb_light_on => GetBitmap("osd_rgb_light_on");
        internal static Bitmap osd_rgb_speed0 => GetBitmap("osd_rgb_speed0");
        internal static Bitmap osd_rgb_speed1 => GetBitmap("osd_rgb_speed1");
    }
}
