/*
 * Declares P/Invoke entry points into a native LED library, grouped by device family, plus a
 * helper that maps device IDs to display strings and a hook for device connection callbacks. The
 * initial calls report a device count and fill a caller-supplied ID array. The other calls take an
 * index and usually a configuration struct, which is copied by value. Every import uses the cdecl
 * convention and an exact "dllexp_"-prefixed entry name, and returns a uint. The two structs at
 * the end mirror native layouts field by field.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace BelveLio
{
    /// <summary>
    /// All imports are static and are called through the type name with no instance; GetModelName
    /// is the one instance member, and it is private.
    /// </summary>
    public class InvkGvLedApi
    {
        /// <summary>
        /// Every import names this constant, so relocating the library means changing only this
        /// string. The native loader resolves it at the first call to any import, and a missing
        /// file surfaces there as DllNotFoundException.
        /// </summary>
        private const string ModuleName = @"GvDll\GkLedLib.dll";

        /// <summary>
        /// 以初始化GvLed裝置、取得裝置ID（本支函式僅需觸發一次）
        /// </summary>
        /// <param name="iDeviceCount">裝置偵數（輸出）</param>
        /// <param name="iDeviceIdArray">
        ///     在使用GvLedSet前，請確認此裝置ID為可用。 
        ///     if array[x] &gt; 0, GvLedSet(x) is available
        /// </param>
        /// <param name="iSyncMBLed">If enter 1, panel synced with MB led. Otherwise should be 0.</param>
        /// <param name="iK7InitLater">Only use for XK700（FW xxx.001 ~ xxx.008）</param>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedInitial", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedInitial(ref int iDeviceCount, int[] iDeviceIdArray, int iSyncMBLed, int iK7InitLater);

        /// <summary>
        /// Has the same count and ID-array outputs as GvLedInitial, but its third argument is
        /// iInitType in place of the 0-or-1 sync flag. The int[] is blittable, so it is pinned for
        /// the call and the IDs the native side writes land in the caller's array, which must
        /// already be long enough.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedInitial2", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedInitial2(ref int iDeviceCount, int[] iDeviceIdArray, int iInitType, int iK7InitLater);

        // Series 1	 

        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetDevicies", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetDevicies(ref int iDeviceCount, int[] iDeviceIdArray);

        /// <summary>
        /// Each ref int is marshalled as a pointer to the caller's variable, so the major and minor
        /// numbers are written straight into it.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVersion", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVersion(ref int iMajorVersion, ref int iMinorVersion);

        /// <summary>
        /// config goes by ref, so the native side fills the caller's GVLED_CFG_V1 in place.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGet(int nIndex, ref GVLED_CFG_V1 config);

        /// <summary>
        /// Unlike GvLedGet, config goes by value, so the native side gets a copy and nothing it
        /// changes reaches the caller. A call that omits iSyncN30Panel passes 0 through the C#
        /// default value.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedSet(int nIndex, GVLED_CFG_V1 config, int iSyncN30Panel = 0);

        /// <summary>
        /// Has GvLedSet's by-value signature minus the sync flag, so a struct prepared for GvLedSet
        /// can be passed here unchanged.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedSave", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedSave(int nIndex, GVLED_CFG_V1 config);

        /// <summary>
        /// 指定顯示器Panel的效果。
        /// </summary>
        /// <param name="nIndex">View GvLedInitial() function more detail.  </param>
        /// <param name="config">" LED config.  "</param>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvVGAN20LedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvVGAN20LedSet(int nIndex, GVLED_VCFG_N20 config);

        /// <param name="nIndex">View GvLedInitial() function more detail.  </param>
        /// <param name="iMajorVersion">輸出Major版號</param>
        /// <param name="iMinorVersion"> 輸出Minor版號</param>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvVGAN20FWVer", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvVGAN20FWVer(int nIndex, ref int iMajorVersion, ref int iMinorVersion);

        // M5

        [DllImport(ModuleName, EntryPoint = "dllexp_GvM5LedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvM5LedSet(int nIndex, GVLED_M5CFG config);

        /// <summary>
        /// Takes the same GVLED_M5CFG type as GvM5LedSet, so one value can be passed to both.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvM5LedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvM5LedApply(int nIndex, GVLED_M5CFG config);

        // KKB

        [DllImport(ModuleName, EntryPoint = "dllexp_GvKKBInitProfile", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvKKBInitProfile(int nIndex);

        /// <param name="nIndex">View GvLedInitial() function more detail.  </param>
        /// <param name="config">" LED config only to KKB."</param>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvKKBLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvKKBLedSet(int nIndex, GVLED_KCFG2 config);

        /// <param name="nIndex">View GvLedInitial() function more detail.  </param>
        /// <param name="config">" LED config only to KKB."</param>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvKKBLedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvKKBLedApply(int nIndex, GVLED_KCFG2 config);

        // ATC800
        [DllImport(ModuleName, EntryPoint = "dllexp_GvATC800Monitor", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvATC800Monitor(int nIndex, int iOn, int iRange, int iLedCount);

        /// <summary>
        /// GVLED_ATC800CFG is shared by five imports: this one, GvAIOLedSet, both 208TIXEB calls
        /// and GvAIOV2LedSet. A change to that struct's layout affects all five.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvATC800LedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvATC800LedSet(int nIndex, GVLED_ATC800CFG config);

        /// <summary>
        /// Reuses the ATC800 struct type rather than having one of its own.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAIOLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAIOLedSet(int nIndex, GVLED_ATC800CFG config);

        /// <summary>
        /// model_name is a caller-allocated buffer. A byte[] is pinned for the call, so bytes
        /// written by the native side appear in the same array. The signature carries no length,
        /// and GetModelName passes 200 bytes.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetAIOModelName", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetAIOModelName(int nIndex, byte[] model_name);

        /// <summary>
        /// Takes no device index, unlike the AIO name call. The Card2 to Card4 imports share this
        /// signature and differ only in entry point.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaModelName", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaModelName(byte[] modeName);

        /// <summary>
        /// Returns three readings through ref ints in one call, whereas GvLedGetVgaInfo2 returns a
        /// single reading chosen by nInfoType.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaInfo", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaInfo(ref int iGpuTemp, ref int iGpuUsage, ref int iFanSpeed);
        // return: success:0, others: failed

        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaModelNameCard2", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaModelNameCard2(byte[] modeName);

        /// <summary>
        /// Same signature as GvLedGetVgaModelName; GetModelName never calls this one.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaModelNameCard3", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaModelNameCard3(byte[] modeName);

        /// <summary>
        /// Same signature again, and also not reached from GetModelName.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaModelNameCard4", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaModelNameCard4(byte[] modeName);

        /// <summary>
        /// Writes the one reading selected by nInfoType into nInfo.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaInfo2", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaInfo2(int nInfoType, ref int nInfo);

        /// <summary>
        /// Card2 counterpart of GvLedGetVgaInfo, with identical parameters and outputs.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaInfoCard2", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaInfoCard2(ref int iGpuTemp, ref int iGpuUsage, ref int iFanSpeed);
        // return: success:0, others: failed

        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetVgaInfo2Card2", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetVgaInfo2Card2(int nInfoType, ref int nInfo);

        // 208TIXEB
        [DllImport(ModuleName, EntryPoint = "dllexp_Gv208TIXEBLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Gv208TIXEBLedSet(int nIndex, GVLED_ATC800CFG config);

        /// <summary>
        /// Takes the same ATC800 struct type as the set call above, so one prepared value serves
        /// both.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_Gv208TIXEBLedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Gv208TIXEBLedApply(int nIndex, GVLED_ATC800CFG config);

        // GV-N208SAORUSX LED
        [DllImport(ModuleName, EntryPoint = "dllexp_Gv208SAORUSXLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Gv208SAORUSXLedSet(int nIndex, GVLED_VCFG_N208SAX config);

        /// <summary>
        /// Pairs with the set call above through the shared GVLED_VCFG_N208SAX type.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_Gv208SAORUSXLedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint Gv208SAORUSXLedApply(int nIndex, GVLED_VCFG_N208SAX config);

        // GV-ATC700G
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAC700GLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAC700GLedSet(int nIndex, GVLED_AC700G_CFG config);

        /// <summary>
        /// Shares GVLED_AC700G_CFG with GvAC700GLedSet.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAC700GLedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAC700GLedApply(int nIndex, GVLED_AC700G_CFG config);

        /// <summary>
        /// iConnected is an output written by the native side, separate from the uint returned.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAC700GCheckMBLed", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAC700GCheckMBLed(int nIndex, ref int iConnected);

        /// <summary>
        /// iSource goes by value here. The getter below reads the same setting back through a ref
        /// int.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAC700GSetLedSource", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAC700GSetLedSource(int nIndex, int iSource);

        /// <summary>
        /// Reads back through a ref int the source that GvAC700GSetLedSource sets.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAC700GGetLedSource", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAC700GGetLedSource(int nIndex, ref int iSource);

        // GV-N30BNG,GV-N11
        [DllImport(ModuleName, EntryPoint = "dllexp_GvVGAN30PanelAreaSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvVGAN30PanelAreaSet(int nIndex, int nArea, GVLED_N30_CFG cfg, uint BackColor);

        /// <summary>
        /// Mode and display item come back through two ref ints; GvAIOV2GetPanelMode has the same
        /// shape.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvVGAN30GetPanelMode", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvVGAN30GetPanelMode(int nIndex, ref int iMode, ref int iDisplayItem);

        /// <summary>
        /// Takes VCFG_N30_LED_CFG, a different struct from the GVLED_N30_CFG used by the panel-area
        /// call above.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvVGAN30LedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvVGAN30LedSet(int nIndex, VCFG_N30_LED_CFG cfg);

        /// <summary>
        /// Unlike the other apply calls, this one takes only the index and no config.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvVGAN30LedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvVGAN30LedApply(int nIndex);

        /// <summary>
        /// GVLED_N30WATER_CFG is also used by the GvN307Seltevia pair below, so its layout must
        /// suit all four imports.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvN30WATERLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvN30WATERLedSet(int nIndex, GVLED_N30WATER_CFG cfg);

        /// <summary>
        /// Takes the same struct type as GvN30WATERLedSet.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvN30WATERLedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvN30WATERLedApply(int nIndex, GVLED_N30WATER_CFG cfg);

        /// <summary>
        /// Reuses the N30WATER struct type rather than having a type of its own.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvN307SelteviaLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvN307SelteviaLedSet(int nIndex, GVLED_N30WATER_CFG cfg);

        /// <summary>
        /// Apply half of the pair, with a signature identical to the set call above.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvN307SelteviaLedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvN307SelteviaLedApply(int nIndex, GVLED_N30WATER_CFG cfg);

        /// <summary>
        /// Panel settings go as five scalars here rather than as a struct. GvAIOV2PanelSet below
        /// drops speed and brightness.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAIOPanelSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAIOPanelSet(int nIndex, int iMode, int iSpeed, int iBright, uint uColor1, uint uColor2);

        //NEW AIO Structure

        [DllImport(ModuleName, EntryPoint = "dllexp_GvAIOV2LedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAIOV2LedSet(int nIndex, GVLED_ATC800CFG config);

        /// <summary>
        /// The fan count goes by value; GvAIOV2LedFanCountGet reads it back through a ref int.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAIOV2LedFanCountSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAIOV2LedFanCountSet(int nIndex, int iFanCount);

        /// <summary>
        /// Output-only ref int; the native side writes the count into the caller's variable.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAIOV2LedFanCountGet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAIOV2LedFanCountGet(int nIndex, ref int iFanCount);

        /// <summary>
        /// Takes only a mode and two packed uint colours, with no speed or brightness.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAIOV2PanelSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAIOV2PanelSet(int nIndex, int iMode, uint uColor1, uint uColor2);

        /// <summary>
        /// Same ref-int output pair as GvVGAN30GetPanelMode.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvAIOV2GetPanelMode", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvAIOV2GetPanelMode(int nIndex, ref int iMode, ref int iDisplayItem);

        /// <summary>
        /// Same shape as GvLedGetAIOModelName. GetModelName calls it for ID 16402 and passes the ID
        /// as nIndex.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedGetAIOV2ModelName", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedGetAIOV2ModelName(int nIndex, byte[] model_name);

        /// <summary>
        /// Takes a single uint colour and no config struct.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvSetRealTimeColor", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvSetRealTimeColor(int nIndex, uint uColor);

        /// <summary>
        /// The Comm pair is uneven: the set call takes a GVLED_COMM_CFG struct.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvCommLedSet", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvCommLedSet(int nIndex, GVLED_COMM_CFG cfg);

        /// <summary>
        /// The apply half takes only a uint colour, not the struct used by GvCommLedSet.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvCommLedApply", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvCommLedApply(int nIndex, uint uColor);

        /// <summary>
        /// Maps a device ID to a string by range. Below 4096, 4608 to 8191, and 8257 to 12287 give
        /// "Unknown". 4096 to 4351 and 4352 to 4607 read the name through the first and second VGA
        /// name calls. Four bands from 8192 to 8256 give fixed keyboard strings. 12289 to 12293 and
        /// 16385 to 16402 match exactly. Anything else, such as 12288 or 16403, ends in "UnKnown",
        /// which is spelled differently from "Unknown".
        /// </summary>
        private string GetModelName(int nDevId)
        {
            // Example: 8230 fails every test up to and including "< 8225" and is below 8241, so it
            // returns the third keyboard string.
            if (nDevId < 4096)
                return "Unknown";
            else if (nDevId < 4352)//MB
            {
                // The new array is zeroed, so if the native call writes nothing, the result below
                // becomes an empty string.
                var modeName = new byte[200];
                GvLedGetVgaModelName(modeName);
                // Decodes all 200 bytes as UTF-8, then deletes every NUL, not just a terminator,
                // so the zero padding after the name disappears.
                return System.Text.Encoding.UTF8.GetString(modeName).Replace("\0", "");
            }
            else if (nDevId < 4608)//VGA card 2
            {
                // Same buffer handling as the branch above, but through the Card2 entry point.
                var modeName = new byte[200];
                GvLedGetVgaModelNameCard2(modeName);
                return System.Text.Encoding.UTF8.GetString(modeName).Replace("\0", "");
            }
            else if (nDevId < 8192)
                return "Unknown";
            else if (nDevId < 8209)//keyboard
                return "GK-XK700";
            else if (nDevId < 8225)//keyboard
                return "GK-SELTEVIA K7";
            else if (nDevId < 8241)//keyboard
                return "GK-SELTEVIA K9";
            else if (nDevId < 8257)//keyboard
                return "GK-SELTEVIA K1";
            else if (nDevId < 12288)
                return "Unknown";
            else if (nDevId == 12289)//mouse
                return "GM-XM300";
            else if (nDevId == 12290)//mouse
                return "GM-SELTEVIA M3";
            else if (nDevId == 12291)//mouse
                return "GM-SELTEVIA M5";
            else if (nDevId == 12292)//mouse
                return "GM-SELTEVIA M2";
            else if (nDevId == 12293)//mouse
                return "GM-SELTEVIA M4";

            else if (nDevId == 16385)//GVLED_N30BNG1
                return "GC-N1070IXEB-8GD";
            else if (nDevId == 16386)//GVLED_N30BNG2
                return "GC-N1080IXEB-8GD";
            else if (nDevId == 16387)//GVLED_N30BNG3
                return "GP-XTC700";
            else if (nDevId == 16388)//GVLED_N30BNG4
                return "GP-XC300W";
            else if (nDevId == 16389)//GVLED_N30BNG5
                return "GP-XC700W";
            else if (nDevId == 16390)//GVLED_N30BNG6
                return "GP-XH300";
            else if (nDevId == 16391)//GVLED_N30BNG7
                return "GP-SELTEVIA H5";
            else if (nDevId == 16392)//GVLED_BGA_AC300W
                return "GB-AC300W";
            else if (nDevId == 16393)//GVLED_BGA_ATC700
                return "GB-ATC700";
            else if (nDevId == 16394)//GVLED_BGA_P7
                return "GP-SELTEVIA P7";
            else if (nDevId == 16395)//GVLED_BGA_C3000W LITE
                return "GB-AC300W LITE";
            else if (nDevId == 16396)//GVLED_BGA_ATC800
                return "GP-ATC800";
            else if (nDevId == 16397)//GAMING BOX
                return "GAMING BOX";
            else if (nDevId == 16398)//GVLED_BGA_AIO //other AIO
            {
                var modeName = new byte[200];
                // Here the device ID itself is passed as the index, whereas the VGA branches call
                // imports that take no index.
                GvLedGetAIOModelName(nDevId, modeName);
                return System.Text.Encoding.UTF8.GetString(modeName).Replace("\0", "");
            }
            else if (nDevId == 16399)//GVLED_BGA_AMP900
                return "GP-AMP900";
            else if (nDevId == 16400)//GVLED_N208TIXEB11GC
                return "GC-N208TIXEB-11GC";
            else if (nDevId == 16401)//GVLED_ATC700G
                return "GB-AC700G";
            else if (nDevId == 16402)//GVLED_AIO_NEW
            {
                var modeName = new byte[200];
                // Same handling as the 16398 branch, but through the AIOV2 name call.
                GvLedGetAIOV2ModelName(nDevId, modeName);
                return System.Text.Encoding.UTF8.GetString(modeName).Replace("\0", "");
            }
            else
                return "UnKnown";
        }

        /// <summary>
        /// Marshalled as a cdecl function pointer; the callback receives a connection state and a
        /// device ID.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void GvDeviceStateChanged(int iConntState, int iDeviceID);

        /// <summary>
        /// The native side keeps only a raw function pointer, so the caller must hold a reference
        /// to the delegate for as long as callbacks can arrive. If the garbage collector reclaims
        /// it, a later callback jumps into freed code.
        /// </summary>
        [DllImport(ModuleName, EntryPoint = "dllexp_GvLedSetDeviceStateChangeCallbackFunc", ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern uint GvLedSetDeviceStateChangeCallbackFunc([MarshalAs(UnmanagedType.FunctionPtr)] GvDeviceStateChanged DevsStateChanged);

    }

    /// <summary>
    /// As a C# struct it gets sequential layout by default, and its constructor assigns both int
    /// fields.
    /// </summary>
    public struct GVLEDSDK_VER
    {
        public int MajorVer;
        public int MinroVer;
        public GVLEDSDK_VER(int _majVer, int _minVer)
        {
            this.MajorVer = _majVer;
            this.MinroVer = _minVer;
        }
    }

    /// <summary>
    /// Mirrors the native config read by GvLedGet and sent by GvLedSet and GvLedSave. It has eleven
    /// 4-byte fields, 44 bytes in all, in C#'s default sequential struct layout, so adding,
    /// removing or reordering a field shifts every later field as the native side reads it.
    /// </summary>
    public struct GVLED_CFG_V1
    {
        public int nType;
        public int nSpeed;
        /// <summary>
        /// The three time values are taken from the constructor arguments in order.
        /// </summary>
        public uint dwTime1;
        public uint dwTime2;
        public uint dwTime3;
        public int nMinBright;
        public int nMaxBright;
        /// <summary>
        /// A packed uint that the constructor copies unchanged from its color argument.
        /// </summary>
        public uint dwColor;
        public int nAngle;
        public int nOn;
        public int nSync;

        /// <summary>
        /// Assigns all eleven fields. For example, new GVLED_CFG_V1(2, 100, 200, 300, 255,
        /// 0xFF0000) gives nType 2, times 100, 200 and 300, nMaxBright 255 and dwColor 0xFF0000.
        /// Speed, minimum brightness and angle are fixed at 0, and nOn and nSync at 1, whatever the
        /// arguments.
        /// </summary>
        public GVLED_CFG_V1(int mode, uint time1, uint time2, uint time3, int maxBrig, uint color)
        {
            this.nType = mode;
            this.nSpeed = 0;
            this.dwTime1 = time1;
            this.dwTime2 = time2;
            this.dwTime3 = time3;
            this.nMinBright = 0;
            this.nMaxBright = maxBrig;
            this.dwColor = color;
            this.nAngle = 0;
            this.nOn = 1;//黑電源預設為關閉,配合lib設定為1
            // There is no parameter for this, so a caller needing 0 must set the field after
            // construction.
            this.nSync = 1;
        }
    }
}
