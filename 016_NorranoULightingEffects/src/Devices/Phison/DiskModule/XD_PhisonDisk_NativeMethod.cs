/*
 * Declares the native entry points of Phison.dll and the LED_RGB color struct passed by value to
 * them. Every import uses the cdecl convention with ExactSpelling, so each export name must match
 * its method name exactly. The disk device calls scan_driver and get_fw_version to detect the
 * drive. It calls set_giga_static for each color it writes and reset for the wave effect.
 */
using System;
using System.Runtime.InteropServices;

namespace Norrano.ULightingEffects.Devices.Phison.DiskModule
{
    #region PhisonLed Method
    #region Librariy
    /// <summary>
    /// Native methods of the Phison LED library.
    /// </summary>
    public class PhisonNativeMethods
    {
        #region Methods fields
        /// <summary>
        /// One module name is shared by every import. The library is located and loaded at the
        /// first call, so a missing DLL surfaces as an exception from that call.
        /// </summary>
        private const string ModuleName = "Phison.dll";
        #endregion

        #region Methods Members
        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int scan_driver();
        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int reset();

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_sdk_version(ref byte major, ref byte minor);
        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int get_fw_version(ref byte Byte, ref byte minor);

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_msi_colorring(LED_RGB rgb, byte bright, byte switch2_time);

        // ++ light control functions
        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_giga_static(LED_RGB rgb, byte bright);

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_giga_blink(LED_RGB rgb, byte bright, byte on_time, byte off_time);

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_giga_twoblink(LED_RGB rgb, byte bright, byte on_time, byte off_time, byte on2_time, byte off2_time);

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_giga_breath(LED_RGB rgb, byte bright, byte switch3_time);

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_giga_off();

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_giga_realtimecolor(LED_RGB rgb1, LED_RGB rgb2, LED_RGB rgb3, LED_RGB rgb4, LED_RGB rgb5, LED_RGB rgb6);

        [DllImport(ModuleName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int set_giga_realtimebright(byte bright1, byte bright2, byte bright3, byte bright4, byte bright5, byte bright6);
        #endregion

    }
    #endregion

    #region Led Structure
    /// <summary>
    /// Passed by value to the native calls. As a C# struct it has sequential layout, so the R, G, B
    /// field order sets the order of the three bytes the library receives.
    /// </summary>
    [Serializable]
    public struct LED_RGB
    {
        public byte ledR;
        public byte ledG;
        public byte ledB;

        /// <summary>
        /// Gives callers a one-line way to build a color; the device code sets the fields directly
        /// instead.
        /// </summary>
        public LED_RGB(byte r, byte g, byte b)
        {
            this.ledR = r;
            this.ledG = g;
            this.ledB = b;
        }
    };
    #endregion
    #endregion
}
