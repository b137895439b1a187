using System;
using System.Runtime.InteropServices;

namespace BelveLio
{
    /// <summary>
    /// The native peripheral library (mouse and keyboard settings). Every call but GvPerilNew,
    /// GvPerilDelete, GvPerilGetType and GvPerilEnumDevices returns a GVLED_RESULT code; the last
    /// argument is the device index, 0 for the first device behind the handle.
    /// </summary>
    internal static class InvkGvPeripheral
    {
        /// <summary>
        /// No extension is given, so Windows appends .dll when loading.
        /// </summary>
        private const string Lib = "GvPeripheral";

        [DllImport(Lib)]
        public static extern IntPtr GvPerilNew(uint dwVID, uint dwPID);

        [DllImport(Lib)]
        public static extern void GvPerilDelete(IntPtr p);

        [DllImport(Lib)]
        public static extern int GvPerilGetCount(IntPtr p);

        [DllImport(Lib)]
        public static extern int GvPerilDestroy(IntPtr p);

        [DllImport(Lib)]
        public static extern int GvPerilLoadMemory(IntPtr p, int nDevIndex);

        /// <summary>
        /// Passed by ref so the library writes into the caller's struct. DEVICE_INFO must keep the
        /// native field layout.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilGetInfo(IntPtr p, ref DEVICE_INFO info, int nDevIndex);

        [DllImport(Lib)]
        public static extern DEVICE_TYPE GvPerilGetType(IntPtr p);

        /// <summary>
        /// Getters hand their result back through the ref argument; the return value carries only
        /// the GVLED_RESULT.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilGetKeyCount(IntPtr p, ref int nCount, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilSetProfile(IntPtr p, int nProfile, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetProfile(IntPtr p, ref int nProfile, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilSelDPI(IntPtr p, int nDpiIndex, int nDevIndex);

        /// <summary>
        /// DPI_VAL goes by value here but by ref in the getters, so one layout must serve both.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilSetDPI(IntPtr p, DPI_VAL dpi, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetDPI(IntPtr p, ref DPI_VAL dpi, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetCurDPI(IntPtr p, ref DPI_VAL dpi, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilSetSide_Button(IntPtr p, int nSideButton, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetSide_Button(IntPtr p, ref int nSideButton, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilSetReportRate(IntPtr p, int nReportRate, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetReportRate(IntPtr p, ref int nReportRate, int nDevIndex);

        /// <summary>
        /// KEY_FUN is passed by value here and by ref in GvPerilGetKeyMapping; its layout must
        /// match in both directions.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilSetKeyMapping(IntPtr p, KEY_FUN fnkey, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetKeyMapping(IntPtr p, ref KEY_FUN fnkey, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilSetKeyMappingDefault(IntPtr p, int nProfile, int nDevIndex);

        /// <summary>
        /// MACROS is passed by value here and by ref in GvPerilGetMacrosKey; its layout must match
        /// in both directions.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilSetMacrosKey(IntPtr p, MACROS macros, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetMacrosKey(IntPtr p, ref MACROS macros, int nDevIndex);

        /// <summary>
        /// With a null buffer only the entry count is written to nSize; otherwise up to nSize
        /// entries are copied and nSize becomes the number copied.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilGetMacrosList(IntPtr p, IntPtr pAttrs, ref int nSize, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilStartLiftCut(IntPtr p, int nDevIndex);

        /// <summary>
        /// LOD_SETTING is passed by value here and by ref in GvPerilGetManualCal; its layout must
        /// match in both directions.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilSetManualCal(IntPtr p, LOD_SETTING setting, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilGetManualCal(IntPtr p, ref LOD_SETTING setting, int nDevIndex);

        [DllImport(Lib)]
        public static extern int GvPerilSetLODHeightPercentage(IntPtr p, int nPercentage, int nDevIndex);

        /// <summary>
        /// Same count-then-fill use of the buffer as GvPerilGetMacrosList.
        /// </summary>
        [DllImport(Lib)]
        public static extern int GvPerilEnumDevices(IntPtr pInfos, ref int nSize);
    }
}
