/*
 * Drives the zone and addressable LEDs of a monitor-attached HID controller. The constructor reads
 * a 64-byte info report, matches the attached display's hardware ID to a model (which sets the LED
 * count and the number of zones), and loads speed tables from sp.xml. SetAllLedColor and Apply
 * turn colors, JSON zone settings or effect modes into a DataFormat_8297 block, which write_to_mcu
 * sends as a zone command and inner_Apply follows with an apply report. Effects the controller
 * does not run itself are rendered in software: Init_DLED_Effect builds frame buffers from
 * embedded scenario XML, and inner_Apply starts two background threads. One thread swaps frames
 * into strip0_display_buff; the other streams that buffer to the device in 57-byte chunks every 50
 * ms. SetLedEffect serialises its work under lockObj3, the display buffer is guarded by
 * display_buff_token, and SetLedEffect and inner_Apply refuse to run once the constructor's read
 * has failed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml;
using RGBFI;
using RgbCommon;

namespace RgbMonitor
{
    public class RGB_Monitor : IRGBDev
    {
        /// <summary>
        /// Win32-style status codes returned by the uint methods; SUCCEEDED maps them to the
        /// HRESULT values S_OK and E_FAIL below.
        /// </summary>
        private const uint ERROR_SUCCESS = 0u;
        private const uint ERROR_INVALID_OPERATION = 4317u;
        private const int S_OK = 0;
        private const int E_FAIL = -2147467259;
        /// <summary>
        /// Bit values of DISPLAY_DEVICE.StateFlags; GetDisplayName tests the same values 1 and 8 as
        /// literals.
        /// </summary>
        private const int DISPLAY_DEVICE_ACTIVE = 1;
        private const int DISPLAY_DEVICE_MIRRORING_DRIVER = 8;
        /// <summary>
        /// Breathing timing per speed level, one row per level from 0 to 9, slowest first; the
        /// columns are wtBase0, wtBase1 and wtBase2 and can be replaced from sp.xml. SetLedEffect
        /// does not send these values directly but derives the firmware time bases from them.
        /// </summary>
        private int[,] PluseTiming = { {1600,1600,200}, {1400,1400,200}, {1200,1200,200}, {1000,1000,200}, {900,900,200}, 
                                           { 800, 800, 200 }, { 700, 700, 200 }, { 600, 600, 200 }, { 500, 500, 200 }, { 400, 400, 200 } };
        /// <summary>
        /// Flash timing per speed level: two 100 ms phases and a gap that shrinks from 2400 to 600
        /// as the level rises. The three columns go straight into wTime_base0..2.
        /// </summary>
        private int[,] FlashTiming = { { 100, 100, 2400 }, { 100, 100, 2200 }, { 100, 100, 2000 }, { 100, 100, 1800 }, { 100, 100, 1600 }, 
                                           { 100, 100, 1400 }, { 100, 100, 1200 }, { 100, 100, 1000 }, { 100, 100, 800 }, { 100, 100, 600 } };
        /// <summary>
        /// Double-flash timing, the same shape as FlashTiming with a 200 ms longer gap at every
        /// level; it is sent with the flash Mode_Sel and CtrlOem0 = 2.
        /// </summary>
        private int[,] DFlashTiming = { { 100, 100, 2600 }, { 100, 100, 2400 }, { 100, 100, 2200 }, { 100, 100, 2000 }, { 100, 100, 1800 }, 
                                            { 100, 100, 1600 }, { 100, 100, 1400 }, { 100, 100, 1200 }, { 100, 100, 1000 }, { 100, 100, 800 } };
        /// <summary>
        /// Color-cycle timing per level; only the two columns wtBase0 and wtBase1 exist here and in
        /// the matching sp.xml section.
        /// </summary>
        private int[,] CycleTiming = { { 2400, 2200 }, { 1100, 900 }, { 1000, 800 }, { 900, 700 }, { 800, 600 }, { 700, 500 }, 
                                           { 600, 400 }, { 500, 300 }, { 400, 200 }, { 300, 100 } };
        /// <summary>
        /// The tables from here to ColorRainTiming hold one value per level 0–9 for the
        /// software-rendered strip effects. The value becomes the frame delay in milliseconds of
        /// udpate_frame_thread, so smaller values animate faster. These tables are indexed by the
        /// raw speed argument, so that argument must be 0–9 for them.
        /// </summary>
        private int[] WaveTiming = { 300, 250, 205,165, 130, 100, 75, 55, 40, 30 };
        private int[] StarSlideTiming = { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };
        private int[] MeteorTiming = { 150, 130, 110, 90, 70, 50, 35, 20, 15, 10 };
        private int[] ShakingTiming = { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };
        private int[] ExplodeTiming = { 1800, 1600, 1400, 1200, 1000, 800, 700, 600, 500, 400 };
        private int[] RecoverTiming = { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };
        private int[] DoubleMeteorTiming = { 150, 130, 110, 90, 70, 50, 35, 20, 15, 10 };
        private int[] ColorStackTiming = { 230, 185, 145, 110, 80, 55, 35, 20, 15, 10 };
        private int[] ColorRainTiming = { 140, 125, 110, 95, 80, 70, 60, 50, 40, 30 };
        private UInt16 m_vid = 0x48d;
        private UInt16 m_pid = 0x8295;
        private UInt16 devUp = 0xFF89;
        /// <summary>
        /// Report ID placed in byte 0 of every output and feature report this class builds.
        /// </summary>
        private byte m_reportId = 0xCC;
        /// <summary>
        /// Maps a brightness level 0–9 to the MaxBrightness percentage; level 9 gives 100 and the
        /// fallback level 6 from IsValid_Brightness gives 70.
        /// </summary>
        private byte[] LedBrightness = {15,20,30,40,50,60,70,80,90,100 };
        /// <summary>
        /// Shared 64-byte report buffer reused by every write_to_mcu call; SetLedEffect holds
        /// lockObj3 while it is filled and sent.
        /// </summary>
        private byte[] setting_buf = new byte[64];
        /// <summary>
        /// Stays 0 when the constructor's device read fails, and Apply then refuses every option.
        /// Otherwise it is set from the matched display name, and 0xC2702 also shifts zone indexes
        /// by one in set_divis_color and AdvnacedSetMode.
        /// </summary>
        public int DevId { get; private set; }
        /// <summary>
        /// Describes one software strip effect: the strip, the mode, and a delay in milliseconds
        /// taken from a timing table (not the 0–9 level). It is passed boxed to both frame threads,
        /// so each thread unboxes its own copy, and it is kept in paramStrip0 so inner_Apply can
        /// restart the effect.
        /// </summary>
        private struct ModeParam
        {    
            public LED_Strip ledstrip;
            public LMode_8297 mode;
            public int speed;
            public ModeParam(LED_Strip _lstrip, LMode_8297 _m, int _sp)
            {
                this.ledstrip = _lstrip;
                this.mode = _m;
                this.speed = _sp;
            }
        }
        /// <summary>
        /// Managed layout of the Win32 DISPLAY_DEVICE structure used with EnumDisplayDevices. The
        /// ByValTStr sizes fix the inline string buffers at 32 and 128 characters, and cb must hold
        /// the marshalled size before each call.
        /// </summary>
        private struct DISPLAY_DEVICE
        {
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
            /// <summary>
            /// Fills every string with spaces of its marshalled length and records the requested
            /// state flags.
            /// </summary>
            public DISPLAY_DEVICE(int flags)
            {
                cb = 0;
                StateFlags = flags;
                DeviceName = new string(' ', 32);
                DeviceString = new string(' ', 128);
                DeviceID = new string(' ', 128);
                DeviceKey = new string(' ', 128);
                // Computed after every field is assigned, because a struct constructor cannot pass
                // this to a method before then; the result depends only on the layout, not on the
                // string contents.
                cb = Marshal.SizeOf<DISPLAY_DEVICE>(this);
            }
        }
        //IRGBDev interface implement
        public string DeviceName { get; private set; }
        /// <summary>
        /// JSON array of LEDParam entries consumed by Apply option 3; the entry at index i
        /// configures zone i, or zone i+1 on DevId 0xC2702.
        /// </summary>
        public string sInfo { get; set; } = null;
        /// <summary>
        /// Per-zone colors used by Apply option 1; the constructor fills it with one or two red
        /// entries depending on the model.
        /// </summary>
        public IRGBValCollection RGBs { get; set; }
        //private variable
        private bool bFirstRun = true;
        /// <summary>
        /// True while the last SetLedEffect call set up a software strip effect. inner_Apply then
        /// sends apply bit 1 and restarts the frame threads; it is cleared at the start of every
        /// SetLedEffect call.
        /// </summary>
        private bool bSetDigitalMode_0 = false;
        private byte controlTarget;
        private byte FeatureLength;
        /// <summary>
        /// Strip control bits sent with report command 0x32; bit 0 belongs to strip 0, and a value
        /// of 0 also stops the frame threads.
        /// </summary>
        private byte strip_ctrl_bit;
        /// <summary>
        /// Last accepted speed level, always 0–5 because only Valid_Speed assigns it; out-of-range
        /// speeds reuse it, starting from 5.
        /// </summary>
        private int sp_level = 5;
        /// <summary>
        /// Current frame for strip 0, STRIP0_MAX_DATA_BYTES long. udpate_frame_thread or
        /// CopyWaveData writes it and show_frame_thread reads it, always through
        /// access_display_buffer.
        /// </summary>
        private byte[] strip0_display_buff;
        /// <summary>
        /// Number of whole scenario groups that fit on the strip and the LEDs left over; e.g. 11
        /// LEDs in groups of 4 give 2 and 3.
        /// </summary>
        private int out_times;
        private int led_remainder;
        /// <summary>
        /// Number of full 57-byte packets per frame and the byte length of the final packet; e.g.
        /// 120 bytes give 2 and 6.
        /// </summary>
        private int times1;
        private int iLed2;
        /// <summary>
        /// LEDs per group in the current scenario, read from its group_led_count attribute.
        /// </summary>
        private int group_led_count;
        /// <summary>
        /// Non-zero reverses each scenario group before tiling it along the strip.
        /// </summary>
        private int iDirection;
        /// <summary>
        /// Frame size in bytes, three per LED; set by Init_DLED_Effect from STRIP0_MAX_LED_COUNT.
        /// </summary>
        private int STRIP0_MAX_DATA_BYTES;
        private enum MonitorModel
        { 
            Unknown,
            Inch_27,
            Inch_25,
            Curved_27,
            Inch_32,
        }
        /// <summary>
        /// Set to ERROR_INVALID_OPERATION when the constructor cannot read the info report;
        /// SetLedEffect and inner_Apply then return at once.
        /// </summary>
        private uint uConnected;
        private uint uFwVer=0;
        /// <summary>
        /// LEDs on strip 0, chosen by the Configuration methods: 30, 11, 46 or 40. The gbt3207
        /// branch leaves it at 0.
        /// </summary>
        private uint STRIP0_MAX_LED_COUNT = 0;
        private string CurrentPath = "";
        /// <summary>
        /// Full path of sp.xml, built by appending "sp.xml" directly to the path passed to the
        /// constructor, so that path must end with a separator.
        /// </summary>
        private string spXml2 = "";
        private string m_ProductString = "";
        private bool bSpXmlLoaded2 = false;
        /// <summary>
        /// When true, the rainbow-index characters in a scenario string take the foreground color
        /// instead, giving one-color versions of the stack and rain scenarios.
        /// </summary>
        private bool bColorToMonoc = false;
        /// <summary>
        /// ThreadStop ends both frame loops after their current sleep, and Thread0 is their loop
        /// condition. Start_DLED_Effect sets them to false and true, and StopFrameThread sets them
        /// to true and false.
        /// </summary>
        private bool ThreadStop = false;
        private bool bDModeByFw=false;
        private bool Thread0;
        private System.Threading.Thread ShowFrameThd;
        private System.Threading.Thread UpdateFrameThd;
        private System.Reflection.Assembly _assembly;
        /// <summary>
        /// lockObj3 serialises whole SetLedEffect calls, including setting_data and setting_buf;
        /// display_buff_token only guards the copies into and out of strip0_display_buff.
        /// </summary>
        private object lockObj3 = new object();
        private object display_buff_token = new object();
        /// <summary>
        /// Selects which embedded scenario XML is read and how the EB/EC monitor modes are tuned;
        /// each constructor branch overwrites it.
        /// </summary>
        private MonitorModel mModel = MonitorModel.Inch_27;
        private IT8297_Info it8297_info;
        private DataFormat_8297 setting_data;
        /// <summary>
        /// Precomputed frames of the current scenario, each a full strip buffer;
        /// udpate_frame_thread plays them in order and wraps around.
        /// </summary>
        private List<byte[]> lstDLedScene = new List<byte[]>();
        /// <summary>
        /// Seven rainbow colors at indexes 0–6, which the digits '0' to '6' in scenario strings
        /// refer to; built by InitRainbowColorData.
        /// </summary>
        private List<myColorObj_Old> lstRainbow = new List<myColorObj_Old>(7);
        /// <summary>
        /// Last software effect set on strip 0, used by inner_Apply to restart the frame threads.
        /// </summary>
        private ModeParam paramStrip0;
        private List<LEDParam> m_lstAdvSetting = new List<LEDParam>();
        private WaveObject DStrip0_WavObj = new WaveObject();
        /// <summary>
        /// hIdx serves both as the device index for the HID calls and as the index into the list of
        /// attached gbt displays, so both lists must line up. featureLen is the report length
        /// passed to every write.
        /// </summary>
        public RGB_Monitor(byte hIdx, ushort featureLen, string _cur_path)
        {         
            CurrentPath = _cur_path;
            controlTarget = hIdx;
            FeatureLength = (byte)featureLen;           
            RGBs = new RGBValCollection();
            // The info request is command 0x60 under report ID 0xCC; the same buffer receives the
            // reply that ByteArray_To_IT8297_Info parses.
            byte[] data = new byte[64];
            Array.Clear(data, 0, data.Length);
            data[0] = 0xCC;
            data[1] = 0x60;
            if (InvkGHidApi.ReadDataFromDevice(m_vid, m_pid, controlTarget, data, 64) > 0)
            {
                if (spXml2 == "")
                {
                    spXml2 = CurrentPath + "sp.xml";
                }
                // Parsing must come first, because GetFwVersion reads it8297_info and the
                // calibration values feed every myColorObj_Old built later.
                ByteArray_To_IT8297_Info(data);
                GetFwVersion();
                List<string> lstName = GetDisplayName();
                // Throws ArgumentOutOfRangeException when fewer gbt displays are found than hIdx +
                // 1; nothing in the constructor catches it.
                DeviceName = lstName[hIdx];

                LogFile.wrLog("[msg_051]: Monitor name is "+DeviceName);

                // Each known display name fixes the model, LED count, zone count and DevId. Any
                // other name, including gbt displays not listed, is treated as the 27-inch model
                // with DevId 0xC2701.
                switch (DeviceName)
                {
                    case "gbt2400":
                        Configuration1();
                        DevId = 0xC2400;
                        break;
                    case "gbt2401":
                        Configuration1();
                        DevId = 0xC2401;
                        break;
                    case "gbt2702":
                        Configuration2(1);
                        DevId = 0xC2702;
                        break;
                    case "gbt2703":
                        Configuration2(2);
                        DevId = 0xC2703;
                        break;
                    case "gbt2704":
                        Configuration2(2);
                        DevId = 0xC2704;
                        break;
                    case "gbt2705":
                        Configuration2(2);
                        DevId = 0xC2705;
                        break;
                    case "gbt3201":
                        Configuration3();
                        DevId = 0xC3201;
                        break;
                    case "gbt3202":
                        Configuration3();
                        DevId = 0xC3202;
                        break;
                    // The firmware renders the strip effects for this model, so SetLedEffect fills
                    // in firmware mode numbers instead of starting the software threads. No
                    // Configuration method runs, so STRIP0_MAX_LED_COUNT stays 0.
                    case "gbt3207":
                        bDModeByFw = true;
                        DevId = 0xC3207;
                        mModel = MonitorModel.Inch_32;
                        InitRGBs(2);
                        break;
                    default:
                        Configuration4();
                        DevId = 0xC2701;
                        break;
                }
                // Needed before any software effect starts, because Init_DLED_Effect reads its
                // scenario XML from this assembly's embedded resources.
                _assembly = System.Reflection.Assembly.GetExecutingAssembly();

                // Runs after the model is chosen; a missing or bad sp.xml only leaves the built-in
                // timing tables in place.
                LoadSpeedValFromXml();
            }
            else
            {
                uConnected = ERROR_INVALID_OPERATION;
            }
        }

        #region RGBFusion interface
        /// <summary>
        /// Sets every zone to one static color at full brightness and applies it at once. Divisions
        /// -1 writes both zones and turns off software strip control, and bApplyNow sends the apply
        /// report with bits 3.
        /// </summary>
        public int SetAllLedColor(uint rgb_val){
            uint ret = 0;
            ret = SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, (int)rgb_val, 0,9,-1,true);
            return this.SUCCEEDED(ret);
        }

        public void QueryInfo(int Option)
        {
           
        }

        /// <summary>
        /// Option 1 writes RGBs as static zone colors, option 3 applies the JSON in sInfo, and
        /// options 2 and 4 only resend the apply report. Any other option sends nothing and returns
        /// E_FAIL.
        /// </summary>
        public int Apply(int Option)
        {
            uint ret = ERROR_INVALID_OPERATION;
            bool bExcuteNow = true;
            // DevId 0 means the constructor never identified a display, so nothing is sent.
            if (DevId == 0)
            {
                return this.SUCCEEDED(ERROR_INVALID_OPERATION);
            }
            switch (Option)
            {
                // Only the last zone's result is kept, and the inner_Apply call below overwrites
                // it anyway.
                case 1:
                    for (int index = 0; index < RGBs.Count; index++)
                    {
                        ret = set_divis_color(index, RGBs[index].RGBtoUInt32());
                    }
                    break;
                case 3:
                    ret = AdvnacedSetMode(sInfo);
                    break;
                case 2:
                    break;
                case 4:
                    break;
                // With no work done, ret is still ERROR_INVALID_OPERATION, so unknown options
                // report E_FAIL.
                default:
                    bExcuteNow = false;
                    break;
            }
            if (bExcuteNow)
            {
                // -1 makes inner_Apply send apply bits 3 even when a software effect is active;
                // the effect threads are still restarted in that case.
                ret=inner_Apply(-1);
            }
            return this.SUCCEEDED(ret);
        }

        #endregion
        /// <summary>
        /// Builds one DataFormat_8297 block for the given mode, writes it to one zone (Divisions 0
        /// or 1) or to both (Divisions -1), and optionally applies it. Software strip effects are
        /// also set up here, but their threads start only in inner_Apply. iColor -1 and Brightness
        /// -1 keep the mode's defaults, and speed is a 0–5 level for firmware modes but a 0–9 table
        /// index for software effects.
        /// </summary>
        public uint SetLedEffect(LMode_8297 mode, int iColor, int speed, int Brightness, int Divisions = -1,bool bApplyNow=false)
        {
            uint ret =0;
            int Apply_bit = 0;
            bool bSet = false;
            bool bWriteCmd = true;
            LED_Strip strp = LED_Strip.Strip_0;
            
            if (uConnected == ERROR_INVALID_OPERATION)
            {
                return ERROR_INVALID_OPERATION;
            }

            // Everything from resetting setting_data to writing setting_buf runs under this lock,
            // so concurrent calls cannot mix fields from two modes.
            lock (lockObj3)
            {
                // Reset on every call, so only the most recent call decides whether inner_Apply
                // treats a software effect as active.
                bSetDigitalMode_0 = false;

                // Starting from an all-zero block means every field a mode does not set is sent as
                // 0.
                setting_data = default(DataFormat_8297);
                // Writing to all zones first turns off software strip control, which also stops
                // any running frame threads once the control bits reach 0.
                if (Divisions == -1)
                {
                    Enable_DLedStripCtrl(0, false);
                    bSetDigitalMode_0 = false;
                }
                else
                {
                    switch (Divisions)
                    {
                        case 0:
                            bSet = true;
                            break;
                        // Zone 1 is written only for firmware-rendered modes, or for modes outside
                        // the BLA_FF..BLA_JL range of the enum. For a software strip effect on
                        // zone 1, only the local strip setup below takes place.
                        case 1:
                            if (bDModeByFw || mode < LMode_8297.CM_LIGHT_CTRL_BLA_FF || mode > LMode_8297.CM_LIGHT_CTRL_BLA_JL)
                            {
                                //borad will switch to divis_0 base on zonesel0 = 0.
                                //so need to disable this function in the cases.
                                bSetDigitalMode_0 = false;
                                Enable_DLedStripCtrl(0, false);
                                bSet = true;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Example: speed 3 gives level 3, while speed 7 or -1 keeps the previous level (5
                // on the first call).
                sp_level = Valid_Speed(speed);
                switch (mode)
                {
                    // Sent as static black at full brightness, which is how the app's OFF pattern
                    // turns a zone dark; the color override below skips this mode.
                    case LMode_8297.CM_LIGHT_CTRL_MPU_NEON:
                        setting_data.Mode_Sel = (byte)LMode_8297.CM_LIGHT_CTRL_STATIC;
                        setting_data.dwColor0 = 0x00000000;
                        setting_data.MaxBrightness = 100;
                        setting_data.wTime_base0 = 0;
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_STATIC:
                        setting_data.Mode_Sel = (byte)mode;
                        setting_data.wTime_base0 = 0;
                        // Brightness -1 leaves MaxBrightness at 0 from the reset block.
                        if (Brightness == -1)
                        {
                            break;
                        }
                        Brightness = IsValid_Brightness(Brightness);
                        setting_data.MaxBrightness = LedBrightness[Brightness];
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BREATHING:
                        // Half of the first table column, computed as a - a/2 so odd values round
                        // up. With the default level 5 row {800,800,200}, this gives 400, tmp
                        // becomes 800 - 400 = 400, and _cnt below becomes 400 - 220 = 180.
                        ushort led_cnt_offset = (ushort)((PluseTiming[sp_level, 0] - PluseTiming[sp_level, 0] / 2));
                        ushort tmp = (ushort)(PluseTiming[sp_level, 1] - PluseTiming[sp_level, 0] / 2);
                        ushort _cnt=0;
                        // The subtracted amount depends on the level; any table edit must keep
                        // led_cnt_offset above it, or the ushort result wraps to a large value.
                        switch (sp_level)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                                _cnt = (ushort)(led_cnt_offset - 220);
                                break;
                            case 8:
                                _cnt = (ushort)(led_cnt_offset - 120);
                                break;
                            default:
                                _cnt = (ushort)(led_cnt_offset - 100);
                                break;
                        }

                        // Continuing the level 5 example: wTime_base0 = 400, wTime_base1 = 400 -
                        // 180 = 220, and wTime_base2 = 400 + 180/2 = 490.
                        setting_data.Mode_Sel = (byte)mode;
                        setting_data.wTime_base0 = led_cnt_offset;
                        setting_data.wTime_base1 = (ushort)(tmp - _cnt);
                        setting_data.wTime_base2 = (ushort)(led_cnt_offset + _cnt / 2);
                        setting_data.MaxBrightness = 100;
                        setting_data.MinBrightness = 0;
                        setting_data.CtrlVal0 = 0;
                        setting_data.CtrlVal1 = 1;
                        break;
                    // The three flash timings are copied from the table row as they stand, e.g.
                    // level 5 gives 100, 100 and 1400.
                    case LMode_8297.CM_LIGHT_CTRL_FLASH:
                        setting_data.Mode_Sel = (byte)mode;
                        sp_level = Valid_Speed(speed);
                        setting_data.wTime_base0 = (ushort)FlashTiming[sp_level, 0];
                        setting_data.wTime_base1 = (ushort)FlashTiming[sp_level, 1];
                        setting_data.wTime_base2 = (ushort)FlashTiming[sp_level, 2];
                        LogFile.wrLog(string.Format("[msg_57]: iDiv = {0}, tBase0 = {1}, tBase1 = {2}, tBase2 = {3}, sp_level = {4}", Divisions, setting_data.wTime_base0, setting_data.wTime_base1, setting_data.wTime_base2, sp_level), false);
                        if(Brightness != -1)
                        {
                            Brightness = this.IsValid_Brightness(Brightness);
                            setting_data.MaxBrightness = LedBrightness[Brightness];
                        }
                        setting_data.CtrlVal0 = 0;
                        setting_data.CtrlVal1 = 1;
                        setting_data.CtrlOem0 = 1;
                        break;
                    // Double flash shares the flash Mode_Sel and is told apart only by CtrlOem0 =
                    // 2 instead of 1.
                    case LMode_8297.CM_LIGHT_CTRL_DFLASH:
                        setting_data.Mode_Sel = (byte)LMode_8297.CM_LIGHT_CTRL_FLASH;
                        setting_data.wTime_base0 = (ushort)DFlashTiming[sp_level, 0];
                        setting_data.wTime_base1 = (ushort)DFlashTiming[sp_level, 1];
                        setting_data.wTime_base2 = (ushort)DFlashTiming[sp_level, 2];
                        LogFile.wrLog(string.Format("[msg_58]: iDiv = {0}, tBase0 = {1}, tBase1 = {2}, tBase2 = {3}, sp_level = {4}", Divisions, setting_data.wTime_base0, setting_data.wTime_base1, setting_data.wTime_base2, sp_level), false);
                        if(Brightness != -1)
                        {
                            Brightness = IsValid_Brightness(Brightness);
                            setting_data.MaxBrightness = LedBrightness[Brightness];
                        }
                        setting_data.CtrlVal0 = 0;
                        setting_data.CtrlVal1 = 1;
                        setting_data.CtrlOem0 = 2;
                        break;
                    // No color is sent by the pattern path (AdvnacedSetMode passes -1), so
                    // dwColor0 stays 0 and only the two timings and CtrlVal0 = 7 describe the
                    // cycle.
                    case LMode_8297.CM_LIGHT_CTRL_CYCLE:
                        setting_data.Mode_Sel = (byte)mode;
                        setting_data.wTime_base0 = (ushort)CycleTiming[sp_level, 0];
                        setting_data.wTime_base1 = (ushort)CycleTiming[sp_level, 1];
                        if (Brightness != -1)
                        {
                            Brightness = IsValid_Brightness(Brightness);
                            setting_data.MaxBrightness = LedBrightness[Brightness];
                        }
                        setting_data.CtrlVal0 = 7;
                        break;
                    // Fixed mode 8 with its own colors; the iColor override below skips this mode,
                    // so the color written here is always sent.
                    case LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EA:
                        setting_data.Mode_Sel = 8;
                        setting_data.MaxBrightness = 100;
                        setting_data.dwColor0 = 0xFF4000;
                        setting_data.dwColor1 = 0x00000;
                        setting_data.wTime_base0 = 200;
                        setting_data.wTime_base1 = 200;
                        setting_data.wTime_base2 = 10;
                        setting_data.CtrlVal0 = 0;
                        break;
                    // The curved 27-inch model uses 80 percent brightness and a longer third time
                    // base (64 here, 80 for EC) than the 16 used on the others.
                    case LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EB:
                        setting_data.Mode_Sel = 9;
                        setting_data.dwColor0 = 0x00000;
                        setting_data.wTime_base0 = 400;
                        setting_data.wTime_base1 = 400;
                        if (this.mModel == MonitorModel.Curved_27)
                        {
                            setting_data.MaxBrightness = 80;
                            setting_data.wTime_base2 = 64;
                        }
                        else
                        {
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base2 = 16;
                        }
                        setting_data.CtrlVal0 = 7;
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EC:
                        setting_data.Mode_Sel = 9;
                        setting_data.dwColor0 = 0x00000;
                        setting_data.wTime_base0 = 400;
                        setting_data.wTime_base1 = 400;
                        if (this.mModel == MonitorModel.Curved_27)
                        {
                            setting_data.MaxBrightness = 80;
                            setting_data.wTime_base2 = 80;
                        }
                        else
                        {
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base2 = 16;
                        }
                        setting_data.CtrlVal0 = 7;
                        break;
                    // Static mode with a time base set; no brightness is set, so MaxBrightness
                    // stays 0 unless the reset block changes.
                    case LMode_8297.CM_LIGHT_CTRL_MPU_CHK:
                        setting_data.Mode_Sel = (byte)LMode_8297.CM_LIGHT_CTRL_STATIC;
                        setting_data.wTime_base0 = 800;
                        break;
                    // Starts the software wave effect with black colors on strip 0; the timing
                    // comes from WaveTiming at the raw speed index.
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FF:
                        Set_Digital_LED_Strip(strp, mode, Color.Black, Color.Black, Brightness, WaveTiming[speed], 0);
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FN:
                        // On firmware-driven models the strip modes become firmware mode numbers 5
                        // and 11–16 over zone mask 0x1FFFE, with time bases from LEDTiming at
                        // sp_level. bWriteCmd false keeps write_to_mcu from replacing byte 2 of
                        // the report with a zone bit.
                        if (bDModeByFw)
                        {
                            LogFile.wrLog("[msg_1020]: Set to Monitor_ Mode_A control by FW", false);
                            bWriteCmd = false;
                            setting_data.Zone_Sel0 = 0x1FFFE;
                            setting_data.Mode_Sel = 5;
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base0 = (UInt16)LEDTiming.Mode_A_Timing[sp_level];
                        }
                        else
                        {
                            Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, StarSlideTiming[speed], 0);
                        }
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FF_OF:
                        if (bDModeByFw)
                        {
                            LogFile.wrLog("[msg_1021]: Set to Monitor_ Mode_B control by FW", false);
                            bWriteCmd = false;
                            setting_data.Zone_Sel0 = 0x1FFFE;
                            setting_data.Mode_Sel = 11;
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base0 = (UInt16)LEDTiming.Mode_B_Timing[sp_level, 0];
                            setting_data.wTime_base1 = (UInt16)LEDTiming.Mode_B_Timing[sp_level, 1];
                            setting_data.wTime_base2 = 20;
                            setting_data.wTime_base3 = 512;

                        }
                        else
                        {
                            Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, MeteorTiming[speed], 0);
                        }
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FF_RL:
                        if (bDModeByFw)
                        {
                            LogFile.wrLog("[msg_1022]: Set to Monitor_ Mode_C control by FW", false);
                            bWriteCmd = false;
                            setting_data.Zone_Sel0 = 0x1FFFE;
                            setting_data.Mode_Sel = 12;
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base0 = (UInt16)LEDTiming.Mode_C_Timing[sp_level, 0];
                            setting_data.wTime_base1 = (UInt16)LEDTiming.Mode_C_Timing[sp_level, 1];
                            setting_data.wTime_base2 = 100;
                            setting_data.wTime_base3 = 100;
                        }
                        else
                        {
                            Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, ShakingTiming[speed], 0);
                        }
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FE:
                        if (bDModeByFw)
                        {
                            LogFile.wrLog("[msg_1023]: Set to Monitor_ Mode_D control by FW", false);
                            bWriteCmd = false;
                            setting_data.Zone_Sel0 = 0x1FFFE;
                            setting_data.Mode_Sel = 13;
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base0 = (UInt16)LEDTiming.Mode_D_Timing[sp_level, 0];
                            setting_data.wTime_base1 = (UInt16)LEDTiming.Mode_D_Timing[sp_level, 1];
                            setting_data.wTime_base2 = 100;
                            setting_data.wTime_base3 = 100;
                        }
                        else
                        {
                            Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, RecoverTiming[speed], 0);
                        }
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FN_EN:
                        if (bDModeByFw)
                        {
                            LogFile.wrLog("[msg_1024]: Set to Monitor_ Mode_E control by FW", false);
                            bWriteCmd = false;
                            setting_data.Zone_Sel0 = 0x1FFFE;
                            setting_data.Mode_Sel = 14;
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base0 = (UInt16)LEDTiming.Mode_E_Timing[sp_level, 0];
                            // Mode E puts its second timing value into wTime_base3, not
                            // wTime_base1.
                            setting_data.wTime_base3 = (UInt16)LEDTiming.Mode_E_Timing[sp_level, 1];
                        }
                        else
                        {
                            Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, DoubleMeteorTiming[speed], 0);
                        }
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FE_RE:
                        if (bDModeByFw)
                        {
                            LogFile.wrLog("[msg_1025]: Set to Monitor_ Mode_F control by FW", false);
                            bWriteCmd = false;
                            setting_data.Zone_Sel0 = 0x1FFFE;
                            setting_data.Mode_Sel = 15;
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base0 = (UInt16)LEDTiming.Mode_F_Timing[sp_level];
                        }
                        else
                        {
                            Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, ColorStackTiming[speed], 0);
                        }
                        break;
                    // This mode and BLA_JL always render in software, even on firmware-driven
                    // models; they are the one-color variants of the stack and rain scenarios.
                    case LMode_8297.CM_LIGHT_CTRL_BLA_JL_IL:
                        Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, ColorStackTiming[speed],0);
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_FE_SC:
                        if (bDModeByFw)
                        {
                            LogFile.wrLog("[msg_1026]: Set to Monitor_ Mode_G control by FW", false);
                            bWriteCmd = false;
                            setting_data.Zone_Sel0 = 0x1FFFE;
                            setting_data.Mode_Sel = 16;
                            setting_data.MaxBrightness = 100;
                            setting_data.wTime_base0 = (UInt16)LEDTiming.Mode_G_Timing[sp_level];
                            setting_data.wTime_base1 = 64;
                            setting_data.CtrlVal0 = 7;
                            setting_data.CtrlVal1 = 1;
                        }
                        else
                        {
                            Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, ColorRainTiming[speed], 0);
                        }
                        break;
                    case LMode_8297.CM_LIGHT_CTRL_BLA_JL:
                        Set_Digital_LED_Strip(strp, mode, UIntToColor((uint)iColor), Color.Black, Brightness, ColorRainTiming[speed], 0);
                        break;
                    // These modes leave the block at its reset values; only a color, if given, is
                    // added before writing.
                    case LMode_8297.CM_LIGHT_CTRL_MPU_OFF:
                    case LMode_8297.CM_LIGHT_CTRL_MPU_SYNC:
                    case LMode_8297.CM_LIGHT_CTRL_MPU_DEMO:
                        break;
                    // Returning here leaves the lock and sends nothing.
                    default:
                        return ERROR_INVALID_OPERATION;
                }
                if (iColor != -1)
                {
                    if (mode != LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EA && mode != LMode_8297.CM_LIGHT_CTRL_MPU_NEON)
                    {
                        // Only the low 24 bits are kept, e.g. 0xFF112233 is sent as 0x112233.
                        setting_data.dwColor0 = (uint)(iColor & 0x00FFFFFF);
                    }
                }
                // Divisions -1 writes both zones; zone 0 or 1 is written only when bSet was set
                // above, and other zone numbers write nothing.
                if (Divisions == -1)
                {
                    ret = write_to_mcu();
                }
                else
                {
                    if (bSet)
                    {
                        ret = write_to_mcu(bWriteCmd, Divisions);
                    }
                }
                // The apply result replaces the write result, so a failed zone write followed by a
                // successful apply reports success.
                if (bApplyNow)
                {
                    Apply_bit = 3;
                    ret = inner_Apply(Apply_bit);
                }
            }

            return ret;
        }

        /// <summary>
        /// Sends report command 0x28 with the apply bits in byte 2. -1 becomes 3; any other value
        /// becomes 1 while a software effect is active, e.g. 3 from SetLedEffect goes out as 1.
        /// When a software effect is active the frame threads are always restarted from
        /// paramStrip0, since they stop whenever strip control is turned off.
        /// </summary>
        public uint inner_Apply(int iApplyBit)
        {
            byte[] data = new byte[64];

            if(uConnected == ERROR_INVALID_OPERATION)
            {
                return ERROR_INVALID_OPERATION;
            }
            
            data[0] = m_reportId;
            data[1] = 0x28;

            if (iApplyBit == -1)
            {
                iApplyBit = 3;
            }else if (bSetDigitalMode_0)
            {
                iApplyBit = 1;
            }
            //-----------reboot------Apply---User----Flash---
            //   bit7     bit6      bit2  bit1    bit0  bit4

            data[2] = (byte)iApplyBit;
            // The result is checked only after the threads are restarted, so a failed apply still
            // leaves the effect running.
            int n=InvkGHidApi.WriteDataToDevice(m_vid, m_pid, controlTarget, data, FeatureLength);
            if(bSetDigitalMode_0)
            {
                //incase light is suspend by event of os.
                StopFrameThread(paramStrip0.ledstrip);
                Start_DLED_Effect(paramStrip0.ledstrip,paramStrip0.mode, paramStrip0.speed);
            }

            if (n == 0)
            {
                return ERROR_INVALID_OPERATION;
            }
            return ERROR_SUCCESS;
        }
        /// <summary>
        /// Maps 0 to S_OK and every other status to E_FAIL.
        /// </summary>
        private int SUCCEEDED(uint _u)
        {
            if (_u == 0)
            {
                return S_OK;
            }
            else
            {
                return E_FAIL;
            }
        }

        /// <summary>
        /// Keeps strip_ctrl_bit and sends it with command 0x32. The first call always sends. After
        /// that a report goes out only when the requested bit changes, e.g. enabling bit 0 twice
        /// sends once and the second call just returns true. Returns false only when a send fails.
        /// </summary>
        private bool Enable_DLedStripCtrl(byte CtrlBit, bool bEnable)
        {
            bool ret=false;
            byte[] buff = new byte[64];
            if (CtrlBit < 0 && CtrlBit > 2)
            {
                return false;
            }
            // On the first call enable sets the byte to CtrlBit + 1 outright, replacing any
            // earlier bits, and disable clears only the requested bits.
            if (bFirstRun)
            {
                ret = true;
                if (bEnable)
                {
                    this.strip_ctrl_bit = (byte)(CtrlBit + 1);
                }
                else
                {
                    switch (CtrlBit)
                    {
                        case 0:
                            this.strip_ctrl_bit &= (byte)254;
                            break;
                        case 1:
                            this.strip_ctrl_bit &= (byte)253;
                            break;
                        case 2:
                            this.strip_ctrl_bit &= (byte)252;
                            break;
                    }
                }
                this.bFirstRun = false;
            }
            else if (bEnable)
            {
                switch (CtrlBit)
                {
                    case 0:
                        if ((this.strip_ctrl_bit & 1) == 0)
                        {
                            this.strip_ctrl_bit = (byte)(this.strip_ctrl_bit | 1);
                            ret = true;
                        }
                        break;
                    case 1:
                        if ((this.strip_ctrl_bit & 2) == 0)
                        {
                            this.strip_ctrl_bit = (byte)(this.strip_ctrl_bit | 2);
                            ret = true;
                        }
                        break;
                    // CtrlBit 2 tests and changes bits 0 and 1 together (mask 3), not a separate
                    // third bit.
                    case 2:
                        if ((this.strip_ctrl_bit & 3) == 0)
                        {
                            this.strip_ctrl_bit = (byte)(this.strip_ctrl_bit | 3);
                            ret = true;
                        }
                        break;
                }
            }
            else
            {
                switch (CtrlBit)
                {
                    case 0:
                        if ((this.strip_ctrl_bit & 1) != 0)
                        {
                            this.strip_ctrl_bit = (byte)(this.strip_ctrl_bit & (byte)254);
                            ret = true;
                        }
                        break;
                    case 1:
                        if ((this.strip_ctrl_bit & 2) != 0)
                        {
                            this.strip_ctrl_bit = (byte)(this.strip_ctrl_bit & (byte)253);
                            ret = true;
                        }
                        break;
                    case 2:
                        if ((this.strip_ctrl_bit & 3) != 0)
                        {
                            this.strip_ctrl_bit = (byte)(this.strip_ctrl_bit & (byte)252);
                            ret = true;
                        }
                        break;
                }
            }

            if (ret)
            {
                // Once no strip is under software control, the frame threads are stopped before
                // the device is told.
                if (strip_ctrl_bit == 0)
                {
                    StopFrameThread(LED_Strip.Strip_0);
                }
                buff[0] = m_reportId;
                buff[1] = 0x32;
                buff[2] = strip_ctrl_bit;
                if (InvkGHidApi.WriteDataToDevice(m_vid, m_pid, controlTarget, buff, FeatureLength)!=1)
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Pins the raw info reply and reads it as an IT8297_Info struct, then takes the product
        /// string and the strip calibration. The calibration bytes go into static fields of
        /// myColorObj_Old, so they apply to every color object created afterwards. On failure the
        /// struct stays at its default and the error is only logged.
        /// </summary>
        private void ByteArray_To_IT8297_Info(byte[] ary)
        {
            GCHandle handle = GCHandle.Alloc(ary, GCHandleType.Pinned);
            try
            {
                this.it8297_info = (IT8297_Info)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(IT8297_Info));

                this.m_ProductString = Encoding.ASCII.GetString(this.it8297_info.ProductString).TrimEnd('\0');
                // CalStrip1 holds red in bits 16–23, green in 8–15 and blue in 0–7, e.g.
                // 0x00FF8040 gives 0xFF, 0x80 and 0x40.
                myColorObj_Old.R_Cal = (byte)((this.it8297_info.CalStrip1 >> 16) & byte.MaxValue);
                myColorObj_Old.G_Cal = (byte)((this.it8297_info.CalStrip1 >> 8) & byte.MaxValue);
                myColorObj_Old.B_Cal = (byte)((this.it8297_info.CalStrip1) & byte.MaxValue);

            }
            catch (Exception e)
            {
                LogFile.wrLog("[ex257]: Conver to IT8297_Info fail, " + e.Message);
            }
            finally
            {
                handle.Free();
            }
        }

        /// <summary>
        /// Reverses the byte order of the reported firmware version. On a little-endian machine
        /// FW_Ver 0x04030201 yields uFwVer 0x01020304.
        /// </summary>
        private bool GetFwVersion()
        {
            bool ret = true;
            try
            {
                byte[] data = BitConverter.GetBytes(it8297_info.FW_Ver);
                Array.Reverse(data);
                uFwVer = BitConverter.ToUInt32(data, 0);

            }
            catch (Exception e)
            {
                LogFile.wrLog("[ex624]: GetFwVersion() fail, " + e.Message,true);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Win32 call used twice: with a null device name it lists adapters by index, and with an
        /// adapter name it lists the monitors on that adapter. It returns false once the index is
        /// past the end.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnumDisplayDevices")]
        private static extern bool EnumDisplayDevices(
            string lpDevice,                              // device name
            uint iDevNum,                                // display device
            ref DISPLAY_DEVICE lpDisplayDevice,       // device information
            uint dwFlags);                                // reserved

        /// <summary>
        /// Builds the list of attached display IDs that contain "gbt", in enumeration order, so an
        /// index into it matches the hIdx used by the constructor. Any exception ends the search
        /// quietly and returns the names collected so far.
        /// </summary>
        private List<string> GetDisplayName()
        {
            List<string> _disName = new List<string>();
            try
            {
                uint adapterIndex = 0u;
                
                string GbtName;
                // EnumDisplayDevices requires cb to hold the structure size on input, so it is set
                // before the first call and again after every call.
                DISPLAY_DEVICE DispDev = default(DISPLAY_DEVICE);
                DispDev.cb = Marshal.SizeOf<DISPLAY_DEVICE>(DispDev);
                while (EnumDisplayDevices(null, adapterIndex, ref DispDev, 0u))
                {
                    DISPLAY_DEVICE DispDev2 = default(DISPLAY_DEVICE);
                    DispDev2.cb = Marshal.SizeOf<DISPLAY_DEVICE>(DispDev2);
                    uint monitorIndex = 0u;
                    while (EnumDisplayDevices(DispDev.DeviceName, monitorIndex, ref DispDev2, 0u))
                    {
                        // Only active, non-mirroring monitors count; these are the same values as
                        // DISPLAY_DEVICE_ACTIVE and DISPLAY_DEVICE_MIRRORING_DRIVER.
                        bool bIsActive = Convert.ToBoolean(DispDev2.StateFlags & 1);
                        bool bIsMirror = Convert.ToBoolean(DispDev2.StateFlags & 8);

                        if (bIsActive && !bIsMirror)
                        {
                            GbtName = DispDev2.DeviceID;
                            int _index = 0;
                            // Drops the first 8 characters and everything from the next backslash
                            // on, then lowercases. A monitor ID of the form
                            // MONITOR\GBT2702\{...}\0001 therefore gives "gbt2702". An ID without
                            // a further backslash makes Remove throw, which ends the search.
                            GbtName = GbtName.Substring(8);
                            _index = GbtName.IndexOf("\\");
                            GbtName = GbtName.Remove(_index, GbtName.Length - _index);
                            GbtName = GbtName.ToLower();
                            if (GbtName.Contains("gbt"))
                            {
                                _disName.Add(GbtName);
                            }
                        }
                        monitorIndex++;
                        DispDev2.cb = Marshal.SizeOf<DISPLAY_DEVICE>(DispDev2);
                    }
                    adapterIndex++;
                    DispDev.cb = Marshal.SizeOf<DISPLAY_DEVICE>(DispDev);
                }
                
            }
            catch
            {
            }
            return _disName;
        }

        /// <summary>
        /// Overwrites the timing tables from sp.xml, one section per table under
        /// html/Monitor_IT8295. Each sp node whose attributes all parse fills the next row; nodes
        /// that do not parse are skipped without using a row. A missing attribute or more than 10
        /// valid nodes throws, keeping the sections already loaded and leaving the rest at their
        /// defaults.
        /// </summary>
        private uint LoadSpeedValFromXml()
        {
            uint ret = ERROR_SUCCESS;
            int row;
            XmlDocument xd = new XmlDocument();
            // Without the file the built-in tables stay in use and the caller gets
            // ERROR_INVALID_OPERATION.
            if (!File.Exists(spXml2))
            {
                LogFile.wrLog("[warr_173]: sp.xml is not found. Path = "+this.spXml2);
                return ERROR_INVALID_OPERATION;
            }
            try
            {
                xd.Load(spXml2);
                XmlNodeList xnl = xd.SelectNodes("html/Monitor_IT8295/Breathing/sp");
                row = 0;
                foreach (XmlNode node in xnl)
                {
                    int t1 = 0, t2 = 0, t3 = 0;
                    string strT1 = node.Attributes["wtBase0"].Value;
                    string strT2 = node.Attributes["wtBase1"].Value;
                    string strT3 = node.Attributes["wtBase2"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    bool b2 = int.TryParse(strT2, out t2);
                    bool b3 = int.TryParse(strT3, out t3);
                    // The row advances only for fully parsed nodes, so the nth valid node fills
                    // level n-1.
                    if (b1 && b2 && b3)
                    {
                        this.PluseTiming[row, 0] = t1;
                        this.PluseTiming[row, 1] = t2;
                        this.PluseTiming[row, 2] = t3;
                        row++;
                    }
                }

                XmlNodeList xnl2 = xd.SelectNodes("html/Monitor_IT8295/Flash/sp");
                row = 0;
                foreach (XmlNode node2 in xnl2)
                {
                    int t1 = 0, t2 = 0, t3 = 0;
                    string strT1 = node2.Attributes["wtBase0"].Value;
                    string strT2 = node2.Attributes["wtBase1"].Value;
                    string strT3 = node2.Attributes["wtBase2"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    bool b2 = int.TryParse(strT2, out t2);
                    bool b3 = int.TryParse(strT3, out t3);
                    if (b1 && b2 && b3)
                    {
                        this.FlashTiming[row, 0] = t1;
                        this.FlashTiming[row, 1] = t2;
                        this.FlashTiming[row, 2] = t3;
                        row++;
                    }
                }

                XmlNodeList xnl3 = xd.SelectNodes("html/Monitor_IT8295/DFlash/sp");
                row = 0;
                foreach (XmlNode node3 in xnl3)
                {
                    int t1 = 0, t2 = 0, t3 = 0;
                    string strT1 = node3.Attributes["wtBase0"].Value;
                    string strT2 = node3.Attributes["wtBase1"].Value;
                    string strT3 = node3.Attributes["wtBase2"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    bool b2 = int.TryParse(strT2, out t2);
                    bool b3 = int.TryParse(strT3, out t3);
                    if (b1 && b2 && b3)
                    {
                        this.DFlashTiming[row, 0] = t1;
                        this.DFlashTiming[row, 1] = t2;
                        this.DFlashTiming[row, 2] = t3;
                        row++;
                    }
                }

                // Cycle entries carry only wtBase0 and wtBase1; t3 stays unused here.
                XmlNodeList xnl4 = xd.SelectNodes("html/Monitor_IT8295/Cycle/sp");
                row = 0;
                foreach (XmlNode node4 in xnl4)
                {
                    int t1 = 0, t2 = 0, t3 = 0;
                    string strT1 = node4.Attributes["wtBase0"].Value;
                    string strT2 = node4.Attributes["wtBase1"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    bool b2 = int.TryParse(strT2, out t2);
                    if (b1 && b2)
                    {
                        this.CycleTiming[row, 0] = t1;
                        this.CycleTiming[row, 1] = t2;
                        row++;
                    }
                }

                // The single-column sections from here on fill one value per valid node.
                XmlNodeList xnl5 = xd.SelectNodes("html/Monitor_IT8295/Wave/sp");
                row = 0;
                foreach (XmlNode node5 in xnl5)
                {
                    int t1 = 0;
                    string strT1 = node5.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.WaveTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl6 = xd.SelectNodes("html/Monitor_IT8295/StarSlide/sp");
                row = 0;
                foreach (XmlNode node6 in xnl6)
                {
                    int t1 = 0;
                    string strT1 = node6.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.StarSlideTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl7 = xd.SelectNodes("html/Monitor_IT8295/Meteor/sp");
                row = 0;
                foreach (XmlNode node7 in xnl7)
                {
                    int t1 = 0;
                    string strT1 = node7.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.MeteorTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl8 = xd.SelectNodes("html/Monitor_IT8295/Shaking/sp");
                row = 0;
                foreach (XmlNode node8 in xnl8)
                {
                    int t1 = 0;
                    string strT1 = node8.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.ShakingTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl9 = xd.SelectNodes("html/Monitor_IT8295/Explode/sp");
                row = 0;
                foreach (XmlNode node9 in xnl9)
                {
                    int t1 = 0;
                    string strT1 = node9.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.ExplodeTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl10 = xd.SelectNodes("html/Monitor_IT8295/Recover/sp");
                row = 0;
                foreach (XmlNode node10 in xnl10)
                {
                    int t1 = 0;
                    string strT1 = node10.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.RecoverTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl11 = xd.SelectNodes("html/Monitor_IT8295/DoubleMeteor/sp");
                row = 0;
                foreach (XmlNode node11 in xnl11)
                {
                    int t1 = 0;
                    string strT1 = node11.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.DoubleMeteorTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl12 = xd.SelectNodes("html/Monitor_IT8295/ColorStack/sp");
                row = 0;
                foreach (XmlNode node12 in xnl12)
                {
                    int t1 = 0;
                    string strT1 = node12.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.ColorStackTiming[row] = t1;
                        row++;
                    }
                }

                XmlNodeList xnl13 = xd.SelectNodes("html/Monitor_IT8295/ColorRain/sp");
                row = 0;
                foreach (XmlNode node13 in xnl13)
                {
                    int t1 = 0;
                    string strT1 = node13.Attributes["wtBase0"].Value;
                    bool b1 = int.TryParse(strT1, out t1);
                    if (b1)
                    {
                        this.ColorRainTiming[row] = t1;
                        row++;
                    }
                }

                // Set only after every section is read without an exception.
                this.bSpXmlLoaded2 = true;
            }
            catch (Exception e)
            {
                LogFile.wrLog("[ex527]: LoadSpeedVal(), " + e.Message);
                ret = ERROR_INVALID_OPERATION;
            }

            return ret;
        }

        /// <summary>
        /// Adds one red entry per zone to RGBs; Apply option 1 sends one static color per entry.
        /// </summary>
        private void InitRGBs(int _zone)
        {
            for(int i=0; i<_zone; i++)
            {
                RGBs.Add(new RGBVal(0xff, 0, 0));
            }
        }

        /// <summary>
        /// 25-inch model with 30 strip LEDs and two zones.
        /// </summary>
        private void Configuration1()
        {
            this.mModel = MonitorModel.Inch_25;
            this.STRIP0_MAX_LED_COUNT = 30;
            InitRGBs(2);
        }

        /// <summary>
        /// Curved 27-inch model with 11 strip LEDs. gbt2702 passes 1 zone, and its single entry is
        /// shifted to zone 1 by set_divis_color.
        /// </summary>
        private void Configuration2(int iZone)
        {
            this.mModel = MonitorModel.Curved_27;
            this.STRIP0_MAX_LED_COUNT = 11;
            InitRGBs(iZone);
        }

        /// <summary>
        /// 32-inch model with 46 strip LEDs and two zones.
        /// </summary>
        private void Configuration3()
        {
            this.mModel = MonitorModel.Inch_32;
            this.STRIP0_MAX_LED_COUNT = 46;
            InitRGBs(2);
        }

        /// <summary>
        /// Fallback 27-inch model with 40 strip LEDs and two zones.
        /// </summary>
        private void Configuration4()
        {
            this.mModel = MonitorModel.Inch_27;
            this.STRIP0_MAX_LED_COUNT = 40;
            InitRGBs(2);
        }

        /// <summary>
        /// Any level outside 0–9 falls back to 6, e.g. 12 gives LedBrightness[6] = 70 percent.
        /// </summary>
        private int IsValid_Brightness(int bri)
        {
            if (bri < 0 || bri > 9)
            {
                return 6;
            }
            else
            {
                return bri;
            }
        }

        /// <summary>
        /// Accepts 0–5 and otherwise returns the current sp_level, so out-of-range values keep the
        /// last speed instead of resetting it.
        /// </summary>
        private int Valid_Speed(int _sp)
        {
            if(_sp < 0 || _sp>=6)
            {
                return sp_level;
            }
            else
            {
                return _sp;
            }
        }

        /// <summary>
        /// Splits a packed 0xAARRGGBB value, e.g. 0x00FF8000 gives A 0, R 255, G 128 and B 0. Only
        /// R, G and B are used by the strip code.
        /// </summary>
        private Color UIntToColor(uint _uColor)
        {
            byte A = (byte)(_uColor >> 24);
            byte R = (byte)(_uColor >> 16);
            byte G = (byte)(_uColor >> 8);
            byte B = (byte)(_uColor);

            return Color.FromArgb(A, R, G, B);
        }
        /// <summary>
        /// Applies one zone setting per JSON entry through SetLedEffect without applying; Apply
        /// sends the apply report afterwards. Any exception, including a bad or null JSON string or
        /// an out-of-range speed index, is logged and ends the loop early. The method always
        /// returns ERROR_SUCCESS.
        /// </summary>
        private uint AdvnacedSetMode(string jsStr)
        {
            uint ret = ERROR_SUCCESS;
            try
            {
                this.m_lstAdvSetting.Clear();
                this.m_lstAdvSetting = JsonSerializer.Deserialize<List<LEDParam>>(jsStr);

                for(int i=0; i<m_lstAdvSetting.Count; i++)
                {
                    int _div = i;
                    PatternType patt = (PatternType)m_lstAdvSetting[i].ledMode;
                    // This model uses zone 1 for its only zone, so entry 0 is written to zone 1.
                    if (this.DevId == 0xC2702)
                    {
                        _div += 1;
                    }
                    
                    switch (patt)
                    {
                        // These patterns are accepted but change nothing on this device.
                        case PatternType.Disable_SP:
                        case PatternType.Disable_Full_SP:
                        case PatternType.Mic_Onoff:
                        case PatternType.Mic_SP_Off:
                        case PatternType.Mic_SP_On:
                        case PatternType.Disable_SP_OF:
                        case PatternType.Disable_Full_SP_6:
                            break;
                        // Turns the zone off with static black.
                        case PatternType.OFF: //App off
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_MPU_NEON, 0, 0, 0, _div);
                            break;
                        case PatternType.Static:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, m_lstAdvSetting[i].ledColor0, 0, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Breathing:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BREATHING, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Flash:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_FLASH, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Double_Flash:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_DFLASH, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        // Color -1 keeps dwColor0 at 0, and the controller cycles colors on its
                        // own.
                        case PatternType.Cycle:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_CYCLE, -1, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        // The monitor modes ignore the entry's values: -1 speed keeps sp_level, -1
                        // color and brightness keep the mode's fixed settings.
                        case PatternType.Monitor_Mode_EA:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EA, -1, -1, -1, _div);
                            break;
                        case PatternType.Monitor_Mode_EB:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EB, -1, -1, -1, _div);
                            break;
                        case PatternType.Monitor_Mode_EC:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_MONITOR_MODE_EC, -1, -1, -1, _div);
                            break;
                        // Strip patterns pass spLv unchanged; in software rendering it indexes a
                        // 10-entry timing table, so it must be 0–9 there.
                        case PatternType.Star_Slide:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FN, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Meteor:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FF_OF, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Shaking:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FF_RL, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Recover:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FE, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Double_Meteor:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FN_EN, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Color_Stacking:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FE_RE, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        case PatternType.Color_Cycle:
                            SetLedEffect(LMode_8297.CM_LIGHT_CTRL_BLA_FE_SC, m_lstAdvSetting[i].ledColor0, m_lstAdvSetting[i].spLv, m_lstAdvSetting[i].briLv, _div);
                            break;
                        default:
                            break;
                    }
                }
            }
            catch(Exception e)
            {
                LogFile.wrLog("[ex572]: AdvnacedSetMode(), "+e.Message);
            }
            return ret;
        }

        /// <summary>
        /// Writes one zone as static color at full brightness without applying; zone indexes shift
        /// by one on DevId 0xC2702.
        /// </summary>
        private uint set_divis_color(int divis, uint _color)
        {
            if (this.DevId == 0xC2702)
            {
                divis += 1;
            }
            return SetLedEffect(LMode_8297.CM_LIGHT_CTRL_STATIC, (int)_color, 0, 9, divis);
        }

        /// <summary>
        /// Only strip 0 has threads. Both flags are cleared before the threads are aborted, so a
        /// loop that is not interrupted still exits after its current sleep.
        /// </summary>
        private void StopFrameThread(LED_Strip strip)
        {
            if (strip == LED_Strip.Strip_0)
            {
                ThreadStop = true;
                if (ShowFrameThd != null && ShowFrameThd.IsAlive)
                {
                    ShowFrameThd.Abort();
                    ShowFrameThd = null;
                }
                if (UpdateFrameThd != null && UpdateFrameThd.IsAlive)
                {
                    UpdateFrameThd.Abort();
                    UpdateFrameThd = null;
                }
                Thread0 = false;
            }
        }
        /// <summary>
        /// Prepares a software strip effect: it marks digital mode, enables strip 0 control, stops
        /// running threads, builds the frames and stores the parameters. The threads are not
        /// started here; inner_Apply starts them. The result does not reflect a failure inside
        /// Init_DLED_Effect.
        /// </summary>
        private uint Set_Digital_LED_Strip(LED_Strip strip, LMode_8297 mode, Color fgColor, Color bgColor, int Brightness, int Speed, int Direction)
        {
            uint ret = ERROR_SUCCESS;
            // Both colors carry the requested brightness; scenario characters with a digit
            // override it per LED.
            myColorObj_Old FormMain_myColorObj_FG = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, Brightness);
            myColorObj_Old FormMain_myColorObj_BG = new myColorObj_Old(bgColor.R, bgColor.G, bgColor.B, Brightness);
            if (strip == LED_Strip.Strip_0)
            {
                this.bSetDigitalMode_0 = true;
                //128 enable, turn on led_strip
                //256 enable, turn on led_strip
                //run it only one time
                Enable_DLedStripCtrl(0, true);
            }


            // Frames are rebuilt while no thread reads them, then shared with threads started
            // later.
            StopFrameThread(strip);
            iDirection = Direction;
            switch (mode)
            {
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FN:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF_OF:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF_RL:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FN_EN:
                case LMode_8297.CM_LIGHT_CTRL_BLA_JL_IL:
                case LMode_8297.CM_LIGHT_CTRL_BLA_JL:
                    Init_DLED_Effect(strip, mode, Brightness, FormMain_myColorObj_FG, FormMain_myColorObj_BG);
                    SetDStripParam(strip, mode, Speed);
                    break;
                // The rainbow scenarios need lstRainbow filled before their strings are decoded.
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE_RE:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE_SC:
                    InitRainbowColorData(Brightness);
                    Init_DLED_Effect(strip, mode, Brightness, FormMain_myColorObj_FG, FormMain_myColorObj_BG);
                    SetDStripParam(strip, mode, Speed);
                    break;

                default:
                    return ERROR_INVALID_OPERATION;
            }

            return ret;
        }

        /// <summary>
        /// Builds the frames for one strip effect. The wave mode (BLA_FF) fills the display buffer
        /// from the wave object and returns. Other modes read the model's embedded scenario XML,
        /// decode each content string into one group of LEDs, and tile that group along the strip
        /// into one frame per string. Also sets the buffer and packet sizes that Out_LED and
        /// show_frame_thread depend on.
        /// </summary>
        private uint Init_DLED_Effect(LED_Strip _strip, LMode_8297 _LMode, int _Brightness, myColorObj_Old fgColor, myColorObj_Old bgColor)
        {
            uint ret = ERROR_SUCCESS;
            int iMaxByte=0;
            string _Name = "";
            StreamReader st;
            XmlReaderSettings setting = new XmlReaderSettings();
            XmlDocument xd = new XmlDocument();
            List<string> strTemp = new List<string>();
            List<myColorObj_Old> Led_obj = new List<myColorObj_Old>();
            if (_strip == LED_Strip.Strip_0)
            {
                iMaxByte = (int)STRIP0_MAX_LED_COUNT;
                if (this.lstDLedScene.Count>0)
                {
                    this.lstDLedScene.Clear();
                }
            }
            else
            {
                return ERROR_INVALID_OPERATION;
            }
            // Three bytes per LED, e.g. 40 LEDs give 120 bytes.
            STRIP0_MAX_DATA_BYTES = iMaxByte * 3;
            this.bColorToMonoc = false;
            switch (_LMode)
            {
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF:
                    if (_strip == LED_Strip.Strip_0)
                    {
                        RGBCalibration rgbCal = new RGBCalibration(myColorObj_Old.R_Cal, myColorObj_Old.G_Cal, myColorObj_Old.B_Cal);
                        strip0_display_buff = new byte[STRIP0_MAX_DATA_BYTES];
                        // 57 bytes fit after the 5-byte header in a 64-byte report. 120 bytes give
                        // times1 = 2 full packets and iLed2 = 6 bytes in the last one.
                        times1 = STRIP0_MAX_DATA_BYTES / 57;
                        iLed2 = STRIP0_MAX_DATA_BYTES % 57;
                        // The wave object is given the strip's calibration; its first frame is
                        // copied into the display buffer right away.
                        this.DStrip0_WavObj.Init_Data(0, _Brightness,0, rgbCal);
                        CopyWaveData(0);
                    }
                    else
                    {
                        return ERROR_INVALID_OPERATION;
                    }
                    return ret;
                case LMode_8297.CM_LIGHT_CTRL_BLA_FN:
                    _Name = "scenario/mode_B_star_slide";
                    break;
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF_OF:
                    _Name = "scenario/mode_D_meteor";
                    break;
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF_RL:
                    _Name = "scenario/mode_E_shaking";
                    break;
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE:
                    _Name = "scenario/mode_F_recover";
                    break;
                case LMode_8297.CM_LIGHT_CTRL_BLA_FN_EN:
                    _Name = "scenario/mode_G_double_meteor";
                    break;
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE_RE:
                    _Name = "scenario/mode_H_color_stack";
                    break;
                // Shares the color-stack strings, but bColorToMonoc paints every rainbow slot with
                // the foreground color.
                case LMode_8297.CM_LIGHT_CTRL_BLA_JL_IL:
                    _Name = "scenario/mode_H_color_stack";
                    this.bColorToMonoc = true;
                    break;
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE_SC:
                    _Name = "scenario/mode_J_color_rain";
                    break;
                case LMode_8297.CM_LIGHT_CTRL_BLA_JL:
                    _Name = "scenario/mode_J_color_rain";
                    this.bColorToMonoc = true;
                    break;
                default:
                    return ERROR_INVALID_OPERATION;
            }
            try
            {
                // Each model has its own scenario file under the same XPath names; an unknown
                // model returns without building frames.
                switch (this.mModel)
                {
                    case MonitorModel.Inch_25:
                        st = new StreamReader(this._assembly.GetManifestResourceStream("RgbMonitor.XmlResource.Scenario_AorMonitor25.xml"));
                        break;
                    case MonitorModel.Inch_27:
                        st = new StreamReader(this._assembly.GetManifestResourceStream("RgbMonitor.XmlResource.Scenario_AorMonitor.xml"));
                        break;
                    case MonitorModel.Curved_27:
                        st = new StreamReader(this._assembly.GetManifestResourceStream("RgbMonitor.XmlResource.Scenario_AorCurMnt27.xml"));
                        break;
                    case MonitorModel.Inch_32:
                        st = new StreamReader(this._assembly.GetManifestResourceStream("RgbMonitor.XmlResource.Scenario_AorMonitor32.xml"));
                        break;
                    default:
                        return ERROR_INVALID_OPERATION;
                }

                // Comments are skipped so every child node of a scenario element is an XmlElement
                // with a content attribute.
                setting.IgnoreComments = true;
                using(var reader = XmlReader.Create(st, setting))
                {
                    xd.Load(reader);
                    XmlNode folder = xd.SelectSingleNode(_Name);
                    string group_count = ((XmlElement)folder).GetAttribute("group_led_count");
                    group_led_count = int.Parse(group_count);
                    foreach (XmlNode node in folder.ChildNodes)
                    {
                        string content = ((XmlElement)node).GetAttribute("content");
                        strTemp.Add(content);
                    }
                }
            }
            catch(Exception e)
            {
                ret = ERROR_INVALID_OPERATION;
                LogFile.wrLog("[ex542]: Get_LED_Scenario(), " + e.Message);
            }

            // A group size below 1 stops here before it is used as a divisor.
            if(group_led_count < 1)
            {
                return ERROR_INVALID_OPERATION;
            }
            
            // Example: 11 LEDs in groups of 4 give out_times 2 and led_remainder 3, so each frame
            // holds two full groups plus the first 3 LEDs of a third, 33 bytes in all.
            out_times = iMaxByte / group_led_count;
            led_remainder = iMaxByte % group_led_count;
            strip0_display_buff = new byte[STRIP0_MAX_DATA_BYTES];
            times1 = STRIP0_MAX_DATA_BYTES / 57;
            iLed2 = STRIP0_MAX_DATA_BYTES % 57;

            foreach (string obj in strTemp)
            {
                int index = 0;
                int j=0;
                int i2 = 0;
                int i3 = 0;
                Led_obj.Clear();
                // Each LED takes two characters of the content string, so a string must hold at
                // least 2 × group_led_count characters or Substring throws.
                for (j = 0; j < group_led_count; j++, index += 2)
                {
                    string strVal = obj.Substring(index, 2);
                    char c1 = strVal[0];
                    char c2 = strVal[1];
                    int _bri = 0;


                    // The first character picks the color: 'f' foreground, 'g' background, '0' to
                    // '6' a rainbow slot (or the foreground in one-color mode). A second character
                    // 0–9 sets that LED's brightness level, and anything else keeps the color's
                    // own brightness. Example: "f3g-" gives a foreground LED at level 3 followed
                    // by a background LED.
                    switch(c1)
                    {
                        case 'f':
                            if(c2 != '-' && c2 >= '0' && c2 <= '9')
                            {
                                _bri = (int)char.GetNumericValue(c2);
                                myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                Led_obj.Add(_obj);
                            }
                            else
                            {
                                Led_obj.Add(fgColor);
                            }
                            break;
                        case 'g':
                            if (c2 != '-' && c2 >= '0' && c2 <= '9')
                            {
                                _bri = (int)char.GetNumericValue(c2);
                                myColorObj_Old _obj = new myColorObj_Old(bgColor.R, bgColor.G, bgColor.B, _bri);
                                Led_obj.Add(_obj);
                            }
                            else
                            {
                                Led_obj.Add(bgColor);
                            }
                            break;
                        case '0':
                            if (bColorToMonoc)
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(fgColor);
                                }
                            }
                            else
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(this.lstRainbow[0].R, this.lstRainbow[0].G, this.lstRainbow[0].B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(this.lstRainbow[0]);
                                }
                            }
                            break;
                        case '1':
                            if(this.bColorToMonoc)
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(fgColor);
                                }
                            }
                            else
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(this.lstRainbow[1].R, this.lstRainbow[1].G, this.lstRainbow[1].B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(this.lstRainbow[1]);
                                }
                            }
                            break;
                        case '2':
                            if(bColorToMonoc)
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(fgColor);
                                }
                            }
                            else
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(this.lstRainbow[2].R, this.lstRainbow[2].G, this.lstRainbow[2].B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(this.lstRainbow[2]);
                                }
                            }
                            break;
                        case '3':
                            if(bColorToMonoc)
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(fgColor);
                                }
                            }
                            else
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(this.lstRainbow[3].R, this.lstRainbow[3].G, this.lstRainbow[3].B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(this.lstRainbow[3]);
                                }
                            }
                            break;
                        case '4':
                            if (bColorToMonoc)
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(fgColor);
                                }
                            }
                            else
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(this.lstRainbow[4].R, this.lstRainbow[4].G, this.lstRainbow[4].B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(this.lstRainbow[4]);
                                }
                            }
                            break;
                        case '5':
                            if (bColorToMonoc)
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(fgColor);
                                }
                            }
                            else
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(this.lstRainbow[5].R, this.lstRainbow[5].G, this.lstRainbow[5].B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(this.lstRainbow[5]);
                                }
                            }
                            break;
                        case '6':
                            if (bColorToMonoc)
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(fgColor.R, fgColor.G, fgColor.B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(fgColor);
                                }
                            }
                            else
                            {
                                if (c2 != '-' && c2 >= '0' && c2 <= '9')
                                {
                                    _bri = (int)char.GetNumericValue(c2);
                                    myColorObj_Old _obj = new myColorObj_Old(this.lstRainbow[6].R, this.lstRainbow[6].G, this.lstRainbow[6].B, _bri);
                                    Led_obj.Add(_obj);
                                }
                                else
                                {
                                    Led_obj.Add(this.lstRainbow[6]);
                                }
                            }
                            break;
                        // An unknown first character adds no LED, which shortens the group and
                        // shifts the LEDs after it.
                        default:
                            break;
                    }
                }

                byte[] led_stream = new byte[Led_obj.Count * 3];
                // Direction 0 keeps the string's order; any other value writes the group back to
                // front.
                if(iDirection == 0)
                {
                    for(i2 = 0; i2 < Led_obj.Count; i2++)
                    {
                        Array.Copy(Led_obj[i2].GetArray(), 0, led_stream, i2 * 3, 3);
                    }
                }
                else
                {
                    i3 = 0;
                    i2 = Led_obj.Count - 1;
                    while(i2 > -1)
                    {
                        Array.Copy(Led_obj[i2].GetArray(), 0, led_stream, i3 * 3, 3);
                        i2--;
                        i3++;
                    }
                }

                
                byte[] _data = new byte[STRIP0_MAX_DATA_BYTES];
                i3 = 0;
                // Whole groups are laid back to back, then the leftover LEDs are taken from the
                // start of the group.
                for(i2=0; i2<out_times; i2++)
                {
                    Array.Copy(led_stream, 0, _data, i3, led_stream.Length);
                    i3 += led_stream.Length;
                }

                if(led_remainder != 0)
                {
                    Array.Copy(led_stream, 0, _data, i3, led_remainder * 3);
                }

                
                if (_strip == LED_Strip.Strip_0)
                {
                    this.lstDLedScene.Add(_data);
                }
            }

            return ret;
        }

        /// <summary>
        /// Tiles the wave object's current data along strip 0 in blocks of 7 LEDs and writes the
        /// result into the display buffer. For 40 LEDs whole_count is 5 and cont_cnt is 5, so five
        /// full copies are followed by the first 15 bytes of another.
        /// </summary>
        private void CopyWaveData(int sel_strip)
        {
            int whole_count = 0;
            int cont_cnt = 0;
            int cour_index = 0;
            int i;
            int wLength;
            byte[] iMode = new byte[8];
            byte[] _StripData = new byte[STRIP0_MAX_DATA_BYTES];

            whole_count = (int)STRIP0_MAX_LED_COUNT / 7;
            cont_cnt = (int)STRIP0_MAX_LED_COUNT % 7;
            byte[] _data = DStrip0_WavObj.GetWaveData();
            wLength = _data.Length;
            for (i = 0; i < whole_count; i++)
            {
                Array.Copy(_data, 0, _StripData, cour_index, wLength);
                cour_index += wLength;
            }

            Array.Copy(_data, 0, _StripData, cour_index, cont_cnt * 3);

            // rw 1 writes into the display buffer; iMode only fills the ref parameter and is not
            // read.
            access_display_buffer(LED_Strip.Strip_0, 1, _StripData, ref iMode);
        }
        //sel_strip = 0
        private void access_display_buffer(LED_Strip Strip, int rw, byte[] InData, ref byte[] OutData)
        {
            // rw 0 copies the display buffer out and any other value copies InData in, always
            // STRIP0_MAX_DATA_BYTES bytes under display_buff_token. The lock keeps the sending
            // thread from reading a half-written frame. The strip argument is ignored because only
            // strip 0 has a buffer.
            lock (this.display_buff_token)
            {
                if (rw == 0)
                {
                    Array.Copy(this.strip0_display_buff, OutData, this.STRIP0_MAX_DATA_BYTES);
                }
                else
                {
                    Array.Copy(InData, this.strip0_display_buff, this.STRIP0_MAX_DATA_BYTES);
                }
            }
        }
        /// <summary>
        /// Sends one frame as consecutive reports. Byte 1 is the strip value, bytes 2–3 the byte
        /// offset in little-endian order, byte 4 the length, and the payload starts at byte 5. For
        /// 120 bytes the offsets are 0 and 57 with 57 bytes each, then 114 with 6. Because 57 is a
        /// multiple of 3, each full packet carries exactly 19 LEDs. Write results are not checked.
        /// </summary>
        private void Out_LED(LED_Strip lstrip, byte[] lBuf)
        {
            int led_index_addr = 0;
            int k;

            byte[] buff = new byte[64];
            for(k = 0; k < times1; k++)
            {
                Array.Clear(buff, 0, buff.Length);
                buff[0] = m_reportId;
                buff[1] = (byte)lstrip;
                buff[2] = (byte)(led_index_addr & 0xFF);
                buff[3] = (byte)((led_index_addr >> 8) & 0xFF);
                buff[4] = 57;
                Array.Copy(lBuf, led_index_addr, buff, 5, 57);
                InvkGHidApi.WriteDataToDevice(m_vid, m_pid, controlTarget, buff, FeatureLength);
                led_index_addr += 57;
            }

            // The final packet is always sent, even with a length of 0 when the frame size is a
            // multiple of 57.
            Array.Clear(buff, 0, buff.Length);
            buff[0] = m_reportId;
            buff[1] = (byte)lstrip;
            buff[2] = (byte)(led_index_addr & 0xFF);
            buff[3] = (byte)((led_index_addr >> 8) & 0xFF);
            buff[4] = (byte)iLed2;
            Array.Copy(lBuf, led_index_addr, buff, 5, iLed2);
            InvkGHidApi.WriteDataToDevice(m_vid, m_pid, controlTarget, buff, FeatureLength);
        }

        /// <summary>
        /// Only strip 0 is kept; inner_Apply reads it to restart the effect.
        /// </summary>
        private void SetDStripParam(LED_Strip _strip, LMode_8297 _LMode, int iSp)
        {
            if (_strip == LED_Strip.Strip_0)
            {
                this.paramStrip0 = new ModeParam(_strip, _LMode, iSp);
            }
        }
        /// <summary>
        /// Rebuilds the seven colors at the given brightness in a fixed order, so the digits '0' to
        /// '6' in scenario strings map to red, orange, yellow, green, blue, indigo and violet.
        /// </summary>
        private void InitRainbowColorData(int _brightness)
        {
            if(lstRainbow.Count > 0)
            {
                lstRainbow.Clear();
            }

            myColorObj_Old color_red = new myColorObj_Old(0xFF, 0x00, 0x00, _brightness);
            lstRainbow.Add(color_red);

            myColorObj_Old color_orange = new myColorObj_Old(0xFF, 0x7F, 0x00, _brightness);
            lstRainbow.Add(color_orange);

            myColorObj_Old color_yel = new myColorObj_Old(0xFF, 0xFF, 0x00, _brightness);
            lstRainbow.Add(color_yel);

            myColorObj_Old color_green = new myColorObj_Old(0x00, 0xFF, 0x00, _brightness);
            lstRainbow.Add(color_green);

            myColorObj_Old color_blue = new myColorObj_Old(0x00, 0x00, 0xFF, _brightness);
            lstRainbow.Add(color_blue);

            myColorObj_Old color_indigo = new myColorObj_Old(0x4B, 0x00, 0x82, _brightness);
            lstRainbow.Add(color_indigo);

            myColorObj_Old color_violet = new myColorObj_Old(0x94, 0x00, 0xD3, _brightness);
            lstRainbow.Add(color_violet);
        }

        /// <summary>
        /// Marshals setting_data into setting_buf from byte 2, after report ID 0xCC, and sends it
        /// as command 0x20 plus the zone. With iDivis -1 it sends zone 0 (command 0x20, byte 2 = 1)
        /// and then zone 1 (0x21, byte 2 = 2). Otherwise it sends one zone, e.g. iDivis 1 gives
        /// command 0x21 and byte 2 = 2. Only the last write's result decides the return value.
        /// </summary>
        private uint write_to_mcu(bool bChgZoneSel = true, int iDivis = -1)
        {
            uint ret = ERROR_SUCCESS;
            int wLen = 0;

            try
            {
                // The struct must fit in the 62 bytes after the two header bytes, or Array.Copy
                // below throws and the write is reported as failed.
                int iSize = Marshal.SizeOf(typeof(DataFormat_8297));
                byte[] baData = new byte[iSize];
                IntPtr pBuffer = Marshal.AllocHGlobal(iSize);

                Marshal.StructureToPtr(setting_data, pBuffer, true);
                Marshal.Copy(pBuffer, baData, 0, iSize);
                Marshal.FreeHGlobal(pBuffer);

                Array.Clear(setting_buf, 0, setting_buf.Length);
                setting_buf[0] = 0xcc;
                Array.Copy(baData, 0, setting_buf, 2, baData.Length);

                if (iDivis == -1)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        setting_buf[1] = (byte)(0x20 + i);
                        // Byte 2 is overwritten with the zone bit, replacing the first byte of the
                        // marshalled block.
                        setting_buf[2] = (byte)(1 << i);
                        wLen = InvkGHidApi.WriteDataToDevice(m_vid, m_pid, controlTarget, setting_buf, FeatureLength);
                    }
                }
                else
                {
                    setting_buf[1] = (byte)(0x20 + iDivis);
                    // With bChgZoneSel false, byte 2 keeps the first byte of the marshalled block,
                    // which the firmware-driven modes fill through Zone_Sel0.
                    if (bChgZoneSel)
                    {
                        setting_buf[2] = (byte)Math.Pow(2, (float)iDivis);
                    }
                    wLen = InvkGHidApi.WriteDataToDevice(m_vid, m_pid, controlTarget, setting_buf, FeatureLength);
                }
                if (wLen != 1)
                {
                    ret = ERROR_INVALID_OPERATION;
                }
            }
            catch (Exception obj)
            {
                LogFile.wrLog("[ex258]: write_to_mcu(), " + obj.Message);
                ret = ERROR_INVALID_OPERATION;
            }
            return ret;

        }

        /// <summary>
        /// Starts the sending and updating threads for a software strip effect on strip 0. Both are
        /// background threads, so they do not keep the process alive. Thread0 is set before they
        /// start, so their loops run from the first check. Other modes start nothing and return
        /// ERROR_INVALID_OPERATION.
        /// </summary>
        private uint Start_DLED_Effect(LED_Strip _strip, LMode_8297 _mode, int _Speed)
        {
            uint ret = ERROR_SUCCESS;
            switch (_mode)
            {
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FN:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF_OF:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FF_RL:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FN_EN:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE_RE:
                case LMode_8297.CM_LIGHT_CTRL_BLA_JL_IL:
                case LMode_8297.CM_LIGHT_CTRL_BLA_FE_SC:
                case LMode_8297.CM_LIGHT_CTRL_BLA_JL:
                    if (_strip == LED_Strip.Strip_0)
                    {
                        ThreadStop = false;
                        ShowFrameThd = new System.Threading.Thread(new ParameterizedThreadStart(show_frame_thread));
                        ShowFrameThd.IsBackground = true;
                        UpdateFrameThd = new System.Threading.Thread(new ParameterizedThreadStart(udpate_frame_thread));
                        UpdateFrameThd.IsBackground = true;
                        ModeParam _obj = new ModeParam(_strip, _mode, _Speed);
                        Thread0 = true;
                        ShowFrameThd.Start(_obj);
                        UpdateFrameThd.Start(_obj);
                    }
                    break;
                default:
                    return ERROR_INVALID_OPERATION;
            }
            return ret;
        }

        /// <summary>
        /// Every 50 ms it copies the display buffer under its lock and sends it with Out_LED, until
        /// Thread0 goes false or ThreadStop is set. The local buffer is sized from
        /// STRIP0_MAX_LED_COUNT, so it matches the STRIP0_MAX_DATA_BYTES copied into it.
        /// </summary>
        private void show_frame_thread(object _obj)
        {
            int iLedCount = 0;
            ModeParam _objTemp = (ModeParam)_obj;
            byte[] _temp = new byte[8];

            if (_objTemp.ledstrip == LED_Strip.Strip_0)
            {
                iLedCount = (int)STRIP0_MAX_LED_COUNT;
            }
            else
            {
                return;
            }
            byte[] _data1 = new byte[iLedCount * 3];
            while (Thread0)
            {
                access_display_buffer(_objTemp.ledstrip, 0, _temp, ref _data1);
                Out_LED(_objTemp.ledstrip, _data1);
                Thread.Sleep(50);
                if (ThreadStop)
                    break;
            }
        }
        /// <summary>
        /// Advances the animation: the wave mode regenerates its data each tick, and the other
        /// modes copy the next precomputed scene into the display buffer, wrapping after the last.
        /// The tick is the millisecond value carried in ModeParam, doubled on the curved 27-inch
        /// model, e.g. 110 ms becomes 220 ms. It relies on Init_DLED_Effect having filled
        /// lstDLedScene.
        /// </summary>
        private void udpate_frame_thread(object _obj)
        {
            ModeParam _objTemp = (ModeParam)_obj;
            int wSpeedTemp = _objTemp.speed;
            int iCount = 0;
            byte[] iMode = new byte[8];

            if(this.mModel == MonitorModel.Curved_27)
            {
                wSpeedTemp *= 2;
            }
            while (Thread0)
            {
                if (_objTemp.mode == LMode_8297.CM_LIGHT_CTRL_BLA_FF)
                {
                    CopyWaveData(0);
                }
                else
                {
                    byte[] MyArray = this.lstDLedScene[iCount];
                    access_display_buffer(_objTemp.ledstrip,1, MyArray,ref iMode);

                    // With 3 scenes the order is 0, 1, 2, 0, 1 and so on.
                    if (iCount < this.lstDLedScene.Count - 1)
                    {
                        ++iCount;
                    }
                    else
                    {
                        iCount = 0;
                    }
                }

                // The stop flag is checked only after the sleep, so stopping can take up to one
                // tick unless the thread is aborted.
                Thread.Sleep(wSpeedTemp);
                if (ThreadStop)
                    break;
            }
        }

    }
}
