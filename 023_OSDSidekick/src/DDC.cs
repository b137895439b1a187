/*
 * Routes monitor OSD reads and writes from the rest of the program to one of four hub classes,
 * choosing the hub by the index field of a DDC.Monitor_Handle: 1 goes to RTK_HUB, 0 and 3 both go
 * to VIA_HUB, 2 goes to Gen_HUB, and 5 goes to MS_HUB in the methods that have that branch. Each
 * call first copies the handle into the chosen hub's own Monitor_Handle type through a
 * HandleConvert method, then forwards the arguments unchanged. Getters start from 0 and keep it
 * when no branch matches, and setters do nothing in that case. The bulk readers AssignValues and
 * AssignValues5051 fetch a whole hub-side settings struct and reinterpret its bytes as UI_Value,
 * while index 5 is read one field at a time with pauses between reads. The file also declares
 * native entry points for several DLLs, lists USB devices through VIA_HUB, and stops or starts a
 * Windows service named MSIV around the DASH off and on calls.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Management;
using System.Threading;
using System.Diagnostics;
using System.ServiceProcess;
using System.Collections.Generic;





namespace OSDSidekick
{
    /// <summary>
    /// DDC declares no fields of its own, so it keeps no state between calls. All routing context
    /// travels in the Monitor_Handle argument, which is passed by value, so no method here can
    /// change the caller's copy.
    /// </summary>
    public class DDC
    {
        #region struct
        /// <summary>
        /// Snapshot of the monitor's settings, filled by AssignValues, AssignValues5051 and
        /// AssignValues_HDMI. CopyStruct fills it by reading the source struct's raw memory as this
        /// type, so fields are matched by position, not by name. The count, order and UInt16 type
        /// of every field must therefore match the struct the hub returns. Inserting or reordering
        /// a field here shifts every later value into the wrong slot.
        /// </summary>
        public struct UI_Value
        {

            //1st tempLCD_BrValue         
            //Refresh On
            public UInt16 CurrentRefreshOn;
            //Counter on Off
            public UInt16 CurrentCounter_OnOff;
            //Timer_Up_Dwon
            public UInt16 CurrentGameTimer_On;
            //SelteviaLocation
            public UInt16 CurrentSelteviaLocation;
           
            //============================================================================================================
            //2nd tempLCD_Value
            //current	AudioInput	
            public UInt16 CurrentAudioInput;            
            //current	BlackEQ	
            public UInt16 CurrentBlackEQ;
            //current	Brightness	
            public UInt16 CurrentBrightness;
            //current	Aimstabilizer	
            public UInt16 CurrentAimstabilizer;
            //current	ColorVibrance	
            public UInt16 CurrentColorVibrance;
            //current	ColorTemperature	
            public UInt16 CurrentColorTemperature;
            //current	Contrast	
            public UInt16 CurrentContrast;
            //current	Counter_UP_Dwon	
            public UInt16 CurrentCounter_UP_Dwon;
            //current	Counter_value	
            public UInt16 CurrentCounter_value;
            //current	Crosshair	
            public UInt16 CurrentCrosshair;
            //current	DASHLocation	
            public UInt16 CurrentDASHLocation;
            //current	DyacOn(Contrast)	
            public UInt16 CurrentDyacOn;
            //current	FreeSync	
            public UInt16 CurrentFreeSync;
            //current	FirmwareVer	
            public UInt16 CurrentFirmwareVer;
            //current	Gamma	
            public UInt16 CurrentGamma;
            //current	GameTimer	
            public UInt16 CurrentGameTimer;
            //current	Input	
            public UInt16 CurrentInput;
            //current	LEDIndicator	
            public UInt16 CurrentLEDIndicator;
            //current	LowBlueLight	
            public UInt16 CurrentLowBlueLight;
            //current	SuperResolution	
            public UInt16 CurrentSuperResolution;
            //current	OverDriver	
            public UInt16 CurrentOverDriver;
            //current	OSDDisplayTime	
            public UInt16 CurrentOSDDisplayTime;
            //-----------------------------------------
            //PIP PBP
            //CurrentPIP_PBP_ON_OFF
            public UInt16 CurrentPIP_PBP_ON_OFF;
            
            //CurrentPBPSouce
            public UInt16 CurrentPBPSouce;
            //CurrentPBPDisplaySW
            public UInt16 CurrentPBPDisplaySW;
            //CurrentPBPAudioSW
            public UInt16 CurrentPBPAudioSW;
            
            // CurrentPIPSize
            public UInt16 CurrentPIPSize;
            // CurrentPIPLocation
            public UInt16 CurrentPIPLocation;
            //QuickSW
            //CurrentQuickSWUp
            public UInt16 CurrentQuickSWUp;
            //CurrentQuickSWDown
            public UInt16 CurrentQuickSWDown;
            //CurrentQuickSWRight
            public UInt16 CurrentQuickSWRight;
            //CurrentQuickSWLeft
            public UInt16 CurrentQuickSWLeft;
            //current	Sharpness	
            public UInt16 CurrentSharpness;
            //current	Trans	
            public UInt16 CurrentTrans;
            //---------------------------------------
            //heavy color
            //current	DASH_OnOff	
            public UInt16 CurrentDASHOn;
            
            
            //ANC
            public UInt16 CurrentNC_Level;
            /// <summary>
            /// AssignValues_HDMI reads none of the three audio fields (CurrentNC_Level above, this
            /// one and CurrentDSP_Mode below), and DDC has no single getter for them, so they only
            /// carry values copied from a hub's bulk struct.
            /// </summary>
            public UInt16 CurrentENC_Mode;
            /// <summary>
            /// Like the field above, it depends entirely on the hub struct's layout lining up at
            /// this position.
            /// </summary>
            public UInt16 CurrentDSP_Mode;
            //HZ_DPI
            public UInt16 CurrentMouseDPI;
            //CPU
            public UInt16 CurrentCPUTemp;
            /// <summary>
            /// DDC has no getters for the CPU slots. The DDC setters for these quantities take a
            /// double, while these slots hold whole numbers from 0 to 65535.
            /// </summary>
            public UInt16 CurrentCPUFreq;
            public UInt16 CurrentCPUFan;
            public UInt16 CurrentCPUUsage;
            //GPU
            public UInt16 CurrentGPUTemp;
            /// <summary>
            /// The GPU slots follow the same pattern as the CPU ones: DDC has setters that take a
            /// double for these quantities, but no matching getter.
            /// </summary>
            public UInt16 CurrentGPUFreq;
            public UInt16 CurrentGPUFan;
            public UInt16 CurrentGPUUsage;
            /// <summary>
            /// DDC has neither a setter nor a getter for CurrentFPS, so this slot holds only what a
            /// hub's bulk struct puts here.
            /// </summary>
            public UInt16 CurrentFPS;
            //new_add
            //local dimming
            public UInt16 CurrentLocalDimming;
            /// <summary>
            /// GetOverClock reads this one value on its own and, unlike most of the enhance and
            /// colour getters, also answers for index 5 through MS_HUB.
            /// </summary>
            public UInt16 CurrentOverClock;

            /// <summary>
            /// Light, colour and dark enhance each have a Get and a Set method in DDC. None of
            /// those methods reaches MS_HUB; for index 5 the getters return 0 and the setters do
            /// nothing.
            /// </summary>
            public UInt16 CurrentLightEnhance;
            public UInt16 CurrentColorEnhance;
            public UInt16 CurrentDarkEnhance;

            /// <summary>
            /// First of six Saturation/Hue pairs for R, G, B, C, M and Y. Each pair has single
            /// getters and setters further down. The getters answer index 5 with 0 and the setters
            /// have no index-5 branch.
            /// </summary>
            public UInt16 CurrentRSaturation;
            public UInt16 CurrentRHue;

            /// <summary>
            /// Second pair, same rules as the R pair above it. The position after CurrentRHue
            /// matters for CopyStruct.
            /// </summary>
            public UInt16 CurrentGSaturation;
            public UInt16 CurrentGHue;

            /// <summary>
            /// Third pair. Keep it between the G and C pairs so that the byte offsets still match
            /// the hub struct.
            /// </summary>
            public UInt16 CurrentBSaturation;
            public UInt16 CurrentBHue;

            /// <summary>
            /// Fourth pair, named C as it stands. It follows the same routing as the other colour
            /// pairs.
            /// </summary>
            public UInt16 CurrentCSaturation;
            public UInt16 CurrentCHue;

            /// <summary>
            /// Fifth pair, named M as it stands. It is read by GetMSaturation and GetMHue and
            /// written by the matching setters.
            /// </summary>
            public UInt16 CurrentMSaturation;
            public UInt16 CurrentMHue;


            /// <summary>
            /// Last colour pair, followed only by CurrentPivot. Any new field added after it must
            /// also exist at the same offset in the hub's struct.
            /// </summary>
            public UInt16 CurrentYSaturation;
            public UInt16 CurrentYHue;
            //new 20190618
            public UInt16 CurrentPivot;
        }

        /// <summary>
        /// Routing key plus backend handles passed to every OSD method. Only index decides which
        /// hub is called. The other fields are copied into that hub's handle type by a
        /// HandleConvert method and used on the hub side.
        /// </summary>
        public struct Monitor_Handle
        {
            /// <summary>
            /// Besides the values in the trailing note, the dispatch code also uses 3 (the same
            /// VIA_HUB path as 0) and 5 (MS_HUB, only in methods with that branch). Any index that
            /// no branch matches gets 0 from getters and no action from setters.
            /// </summary>
            public Int32 index;  //0 VIA 1 Realtek 2 Genesys
            /// <summary>
            /// Native pointer. VIA_Device_Close passes this field alone to VIA_HUB.VIA_Close, and
            /// VIA_NovaFlash builds a handle holding only this field.
            /// </summary>
            public IntPtr VIA;
            /// <summary>
            /// MTKFlash builds a VIA_HUB handle holding only this field from its dev argument.
            /// </summary>
            public IntPtr MTK;
            /// <summary>
            /// Unlike the VIA and MTK fields, this is an Int32, not a pointer. Every HandleConvert
            /// method copies it unchanged.
            /// </summary>
            public Int32 Realtek;
            /// <summary>
            /// Int32 like Realtek, and copied the same way into all four hub handle types.
            /// </summary>
            public Int32 Genesys;
            /// <summary>
            /// Only HandleConvertVIA and HandleConvertHDMI carry this field over; the RTK and Gen
            /// conversions leave it out.
            /// </summary>
            public IntPtr MS_Handle;
        }
        /// <summary>
        /// Has the same six fields, in the same order and of the same types, as Monitor_Handle.
        /// </summary>
        public struct HDMI_Handle
        {
            public Int32 index;  //0 VIA 1 Realtek 2 Genesys
            public IntPtr VIA;
            public IntPtr MTK;
            public Int32 Realtek;
            public Int32 Genesys;
            public IntPtr MS_Handle;
        }
        #endregion

        #region DLL_API
        /// <summary>
        /// Called by dpi_support_func before dllexp_SupportMouseDPI. dpi_support_func keeps the
        /// returned status in a local and does not act on it.
        /// </summary>
        [DllImport("MouseDPILib.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_InitialMouseDPI")]
        public static extern UInt32 dllexp_InitialMouseDPI();

        /// <summary>
        /// Writes the support flag through the pointer, so the caller must pass the address of a
        /// live bool, as dpi_support_func does with a stack local.
        /// </summary>
        [DllImport("MouseDPILib.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_SupportMouseDPI")]
        public static extern unsafe UInt32 dllexp_SupportMouseDPI(bool* bSupportDPI);

        /// <summary>
        /// Returns the X and Y values through two int pointers, so a caller needs unsafe code and
        /// two locals whose addresses stay valid for the whole call. Nothing in DDC calls it.
        /// </summary>
        [DllImport("MouseDPILib.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_GetMouseDPI")]
        public static extern unsafe UInt32 dllexp_GetMouseDPI(int* iMouseDPIX, int* iMouseDPIY);

        /// <summary>
        /// Win32 hot-key registration. The id must be unique for the given window, and a later
        /// UnregisterHotKey with the same hWnd and id removes the key.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        /// <summary>
        /// Counterpart of RegisterHotKey. It returns false when no hot key with that window and id
        /// is registered.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// The CMCtl entries are declared Cdecl. This must match how the exports were built;
        /// otherwise the runtime can report a stack imbalance.
        /// </summary>
        [DllImport("CMCtl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_LibInitial")]
        public static extern UInt32 dllexp_LibInitial();

        /// <summary>
        /// Takes no arguments and returns nothing, so a shutdown failure is invisible to the
        /// caller.
        /// </summary>
        [DllImport("CMCtl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_ExitLib")]
        public static extern void dllexp_ExitLib();

        /// <summary>
        /// The register number is a single byte, so only registers 0 to 255 can be addressed
        /// through this call.
        /// </summary>
        [DllImport("CMCtl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_GetRegValue")]
        public static extern UInt32 dllexp_GetRegValue(Byte Reg);

        /// <summary>
        /// Sends a 16-bit value for a one-byte register number. The UInt32 result comes back to the
        /// caller unchanged.
        /// </summary>
        [DllImport("CMCtl.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "dllexp_SetRegValue")]
        public static extern UInt32 dllexp_SetRegValue(Byte Reg, UInt16 pData);

        //**********************************************************************
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_Check")]
        public static extern bool IGO_Check();
        //**********************************************************************

        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_ANC_OnOff")]
        public static extern bool IGO_ANC_OnOff(int on_off);


        /// <summary>
        /// Getter paired with IGO_ANC_OnOff. The int result is returned as is. The bool-returning
        /// IGO setters use the default marshalling of a four-byte Win32 BOOL.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_ANC_OnOff_Get")]
        public static extern int IGO_ANC_OnOff_Get();

        /// <summary>
        /// Sets a level passed as a plain int. Nothing on the managed side checks the range before
        /// the native call.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_VOICE_STR")]
        public static extern bool IGO_VOICE_STR(int level);

        /// <summary>
        /// Reads back the value written by IGO_VOICE_STR, as a plain int.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_VOICE_STR_Get")]
        public static extern int IGO_VOICE_STR_Get();

        /// <summary>
        /// Same plain-int setter shape as IGO_VOICE_STR, with a bool success result.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_LEVEL_INT")]
        public static extern bool IGO_LEVEL_INT(int level);
        /// <summary>
        /// Getter for the value written by IGO_LEVEL_INT.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_LEVEL_INT_Get")]
        public static extern int IGO_LEVEL_INT_Get();

        /// <summary>
        /// Setter with the same shape as IGO_LEVEL_INT. The level is passed as an int without
        /// checks.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_LEVEL_EXT")]
        public static extern bool IGO_LEVEL_EXT(int level);
        /// <summary>
        /// Getter for the value written by IGO_LEVEL_EXT.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_LEVEL_EXT_Get")]
        public static extern int IGO_LEVEL_EXT_Get();

        /// <summary>
        /// Returns an int rather than a bool, so callers receive the native result value unchanged.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_FLASH_OP")]
        public static extern int IGO_FLASH_OP(int val);
        /* step 3*/
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_MIC_TYPE_Get")]
        public static extern int IGO_MIC_TYPE_Get();
        /* step 4*/
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_UL_TX_EN_Get")]
        public static extern int IGO_UL_TX_EN_Get();
        /// <summary>
        /// Setter paired with IGO_UL_TX_EN_Get. in_ext is forwarded as a plain int with a bool
        /// result.
        /// </summary>
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "IGO_UL_TX_EN_Set")]
        public static extern bool IGO_UL_TX_EN_Set(int in_ext);

        //**********************************************************************      
        //reset igo
        [DllImport("IGO.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "CloseDevice")]
        public static extern bool CloseDevice();

        //xp temp
        [DllImport("MFCCPU.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FreqOSD")]
        public static extern int FreqOSD();

        //via USB
        public static unsafe List<IntPtr> GET_VIA_USB_Device(UInt16 VID, UInt16 PID)
        {
            // A new list is built so the caller gets a List<IntPtr> rather than the array returned
            // by VIA_HUB.
            var monitorList = new List<IntPtr>();
            // vlist is indexed until it hits an IntPtr.Zero entry, so the returned array must end
            // with a zero handle. If no device is found, the first entry is zero and an empty list
            // comes back.
            var vlist = VIA_HUB.Check_VIA_USB_Device(VID, PID);

            // The loop stops at the first zero entry, so any handle placed after a zero is never
            // added.
            for (int _item = 0; vlist[_item] != IntPtr.Zero; _item = _item + 1)
            {
                // Handles are added in the order the lookup returned them; nothing is sorted or
                // de-duplicated here.
                monitorList.Add(vlist[_item]);
            }
            // The caller now holds the raw device pointers. Closing them is left to calls such as
            // VIA_Device_Close.
            return monitorList;
        }

        //mtk USB
        public static unsafe List<IntPtr> GET_MTK_USB_Device(UInt16 VID,UInt16 PID)
        {
            var monitorList = new List<IntPtr>();
            var vlist = VIA_HUB.Check_VIA_USB_Device(0x2109, 0x8886);

            // The same zero-terminated walk as GET_VIA_USB_Device, over the array returned by the
            // same VIA_HUB lookup.
            for (int _item = 0; vlist[_item] != IntPtr.Zero; _item = _item + 1)
            {
                monitorList.Add(vlist[_item]);
            }
            // An empty list means the first entry of the lookup was zero.
            return monitorList;
        }


        /// <summary>
        /// Reports whether the mouse DPI library says DPI reading is supported. If the call fails
        /// it returns false instead of throwing, for instance when MouseDPILib.dll or one of its
        /// entry points cannot be loaded.
        /// </summary>
        public static unsafe bool dpi_support_func()
        {
            try
            {
                // Initialisation runs first. The support query below runs whatever status rest
                // holds.
                uint rest = dllexp_InitialMouseDPI();
                // Starts as false, so a library that leaves the flag untouched reads as no
                // support.
                bool resul = false;

                // Passes the address of a stack local. Locals are never moved by the garbage
                // collector, so the pointer stays valid for the whole call.
                dllexp_SupportMouseDPI(&resul);

                return resul;
            }
            catch
            {
                // Any exception, including DllNotFoundException or EntryPointNotFoundException, is
                // reported as no DPI support.
                return false;
            }
        }
        #endregion
        #region Handle convert
        /// <summary>
        /// Builds the VIA_HUB handle field by field, because the two struct types are different.
        /// Any field added to DDC.Monitor_Handle must also be copied here, or VIA_HUB calls will
        /// see its default value.
        /// </summary>
        public static VIA_HUB.Monitor_Handle HandleConvertVIA(DDC.Monitor_Handle m_handle)
        {
            VIA_HUB.Monitor_Handle h_handle = new VIA_HUB.Monitor_Handle();
            h_handle.index = m_handle.index;
            h_handle.MTK = m_handle.MTK;
            h_handle.Realtek = m_handle.Realtek;
            h_handle.VIA = m_handle.VIA;
            h_handle.Genesys = m_handle.Genesys;
            // VIA_HUB calls receive MS_Handle too, unlike RTK_HUB and Gen_HUB calls.
            h_handle.MS_Handle = m_handle.MS_Handle;

            return h_handle;
        }
        /// <summary>
        /// The same field copy as for VIA_HUB, except that MS_Handle is not carried over.
        /// </summary>
        public static RTK_HUB.Monitor_Handle HandleConvertRTK(DDC.Monitor_Handle m_handle)
        {
            RTK_HUB.Monitor_Handle h_handle = new RTK_HUB.Monitor_Handle();
            h_handle.index = m_handle.index;
            h_handle.MTK = m_handle.MTK;
            h_handle.Realtek = m_handle.Realtek;
            h_handle.VIA = m_handle.VIA;
            h_handle.Genesys = m_handle.Genesys;
            // Returned by value, so each dispatch call works on a fresh copy built at call time.
            return h_handle;
        }

        /// <summary>
        /// Copies index and the four backend fields for Gen_HUB; MS_Handle is not copied.
        /// </summary>
        public static Gen_HUB.Monitor_Handle HandleConvertGen(DDC.Monitor_Handle m_handle)
        {
            Gen_HUB.Monitor_Handle h_handle = new Gen_HUB.Monitor_Handle();
            h_handle.index = m_handle.index;
            h_handle.MTK = m_handle.MTK;
            h_handle.Realtek = m_handle.Realtek;
            h_handle.VIA = m_handle.VIA;
            h_handle.Genesys = m_handle.Genesys;
            return h_handle;
        }
        /// <summary>
        /// Feeds MS_HUB, which is reached only for index 5. It copies all six fields, MS_Handle
        /// included.
        /// </summary>
        public static MS_HUB.Monitor_Handle HandleConvertHDMI(DDC.Monitor_Handle m_handle)
        {
            MS_HUB.Monitor_Handle h_handle = new MS_HUB.Monitor_Handle();
            h_handle.index = m_handle.index;
            h_handle.MTK = m_handle.MTK;
            h_handle.Realtek = m_handle.Realtek;
            h_handle.VIA = m_handle.VIA;
            h_handle.Genesys = m_handle.Genesys;
            h_handle.MS_Handle = m_handle.MS_Handle;
            return h_handle;
        }
        #endregion

        #region OSD_API
        /// <summary>
        /// Reads the local dimming value from the hub chosen by index. For example, a handle with
        /// index 3 fails the tests for 1, 0 and 2 and returns VIA_HUB.GetLocalDimming's result.
        /// Index 5 and an unknown value such as 4 both return 0, so a caller cannot tell "not
        /// available" from a real reading of 0.
        /// </summary>
        public static UInt16 GetLocalDimming(DDC.Monitor_Handle m_handle)
        {
            // Default result, returned for any index that no branch below matches.
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetLocalDimming(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetLocalDimming(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetLocalDimming(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                // Index 3 shares the VIA_HUB path with index 0. HandleConvertVIA copies the index
                // itself, so VIA_HUB still sees 3 in its handle.
                re = VIA_HUB.GetLocalDimming(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                // Gives the same 0 as the default. MS_HUB is not asked here, although
                // AssignValues_HDMI does call MS_HUB.GetLocalDimming.
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Unlike the neighbouring enhance and colour getters, this one really queries MS_HUB for
        /// index 5. Its setter SetOverClock also covers index 5.
        /// </summary>
        public static UInt16 GetOverClock(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetOverClock(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetOverClock(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetOverClock(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetOverClock(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                // HandleConvertHDMI is the conversion that hands MS_Handle to the MS_HUB call.
                re = MS_HUB.GetOverClock(HandleConvertHDMI(m_handle));           
            }
            return re;
        }
        /// <summary>
        /// Returns the hub's UInt16 unchanged. Index 5 gets 0 with no device traffic, and
        /// SetLightEnhance has no index-5 branch either, so light enhance can only be read and
        /// written for indexes 0 to 3.
        /// </summary>
        public static UInt16 GetLightEnhance(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetLightEnhance(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetLightEnhance(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetLightEnhance(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetLightEnhance(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Same four-hub read as GetLightEnhance. For index 5, the 0 returned is a placeholder, not
        /// a value read from the device.
        /// </summary>
        public static UInt16 GetColorEnhance(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetColorEnhance(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetColorEnhance(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetColorEnhance(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetColorEnhance(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Paired with SetDarkEnhance. Both reach VIA_HUB for index 0 or 3, RTK_HUB for 1 and
        /// Gen_HUB for 2, and neither touches MS_HUB.
        /// </summary>
        public static UInt16 GetDarkEnhance(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetDarkEnhance(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetDarkEnhance(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetDarkEnhance(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetDarkEnhance(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }

        /// <summary>
        /// First of twelve Saturation/Hue getters (R, G, B, C, M and Y, each with a Saturation and
        /// a Hue) that share one shape: four hub branches plus an index-5 branch that returns 0.
        /// </summary>
        public static UInt16 GetRSaturation(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetRSaturation(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetRSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetRSaturation(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetRSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Hue for R. It is written back with SetRHue, whose Byte parameter limits what can be sent
        /// to 255, while this getter returns a UInt16 that can hold up to 65535.
        /// </summary>
        public static UInt16 GetRHue(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetRHue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetRHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetRHue(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetRHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// A result of 0 here has three possible meanings: the device's setting, the default for
        /// index 5, or the default for an index outside 0 to 3 and 5.
        /// </summary>
        public static UInt16 GetGSaturation(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetGSaturation(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetGSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetGSaturation(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetGSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// The handle is converted again on every call, so a caller that changes its m_handle
        /// between calls reaches the new hub at once.
        /// </summary>
        public static UInt16 GetGHue(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetGHue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetGHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetGHue(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetGHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Single-value counterpart of the CurrentBSaturation field, which the bulk readers fill
        /// from a hub's struct instead of calling this method.
        /// </summary>
        public static UInt16 GetBSaturation(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetBSaturation(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetBSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetBSaturation(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetBSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Same routing as the other colour getters. Index 3 reads through VIA_HUB exactly as index
        /// 0 does.
        /// </summary>
        public static UInt16 GetBHue(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetBHue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetBHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetBHue(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetBHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Saturation for the pair named C, read from the hub chosen by index. Index 5 gets 0.
        /// </summary>
        public static UInt16 GetCSaturation(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetCSaturation(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetCSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetCSaturation(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetCSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Hue for the C pair. It has the same branch order as the other getters: 1, 0, 2, 3 and
        /// then 5.
        /// </summary>
        public static UInt16 GetCHue(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetCHue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetCHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetCHue(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetCHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Saturation for the M pair. Its setter SetMSaturation takes a Byte.
        /// </summary>
        public static UInt16 GetMSaturation(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetMSaturation(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetMSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetMSaturation(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetMSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Hue for the M pair. A hub that returns more than 255 here passes that value through,
        /// even though the setter cannot send it back.
        /// </summary>
        public static UInt16 GetMHue(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetMHue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetMHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetMHue(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetMHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Saturation for the Y pair. Unlike GetYHue, it comes before the rotate pair in this file,
        /// but the routing is the same.
        /// </summary>
        public static UInt16 GetYSaturation(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetYSaturation(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetYSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetYSaturation(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetYSaturation(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }

        /// <summary>
        /// Reads the rotation setting. Index 5 gets 0, and its setter SetRotate has no index-5
        /// branch.
        /// </summary>
        public static UInt16 GetRotate(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetRotate(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetRotate(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetRotate(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetRotate(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Forwards x unchanged. For index 5 or any index outside 0 to 3, the method returns
        /// without acting, and since it is void the caller gets no sign of this.
        /// </summary>
        public static void SetRotate(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetRotate(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetRotate(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetRotate(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetRotate(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// Hue for the Y pair, placed after the rotate pair. It follows the colour-getter shape and
        /// returns 0 for index 5.
        /// </summary>
        public static UInt16 GetYHue(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetYHue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetYHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetYHue(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetYHue(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Takes a double and forwards it without rounding or scaling; any conversion to what the
        /// monitor shows is left to the hub. There is no MS_HUB branch, so index 5 ignores the
        /// reading.
        /// </summary>
        public static void SetCPU_Temp(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPU_Temp(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPU_Temp(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPU_Temp(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPU_Temp(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// Same pass-through as SetCPU_Temp. A value such as 3.6 reaches the hub as exactly 3.6,
        /// because nothing in DDC converts it.
        /// </summary>
        public static void SetCPU_Freq(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPU_Freq(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPU_Freq(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPU_Freq(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPU_Freq(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// No range check is done. A negative or very large double goes to the hub as given.
        /// </summary>
        public static void SetCPU_Fan(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPU_Fan(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPU_Fan(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPU_Fan(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPU_Fan(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// Usage is forwarded as is, so a value of 150.0 or -1.0 is not clamped here.
        /// </summary>
        public static void SetCPU_Usage(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPU_Usage(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPU_Usage(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPU_Usage(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPU_Usage(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// Takes an Int32, unlike the double sensor setters, and forwards it unchanged.
        /// dllexp_GetMouseDPI, the declared DPI reader, is not called anywhere in DDC.
        /// </summary>
        public static void SetMouse_DPI(DDC.Monitor_Handle m_handle, Int32 x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMouse_DPI(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMouse_DPI(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMouse_DPI(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMouse_DPI(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// GPU counterpart of SetCPU_Temp. It passes the double through and has no index-5 branch.
        /// </summary>
        public static void SetGPU_Temp(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPU_Temp(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPU_Temp(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPU_Temp(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPU_Temp(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// Forwards the frequency double unchanged to the hub chosen by index.
        /// </summary>
        public static void SetGPU_Freq(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPU_Freq(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPU_Freq(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPU_Freq(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPU_Freq(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// The same pass-through as SetCPU_Fan, for the GPU.
        /// </summary>
        public static void SetGPU_Fan(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPU_Fan(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPU_Fan(HandleConvertVIA(m_handle), x);
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPU_Fan(HandleConvertGen(m_handle), x);
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPU_Fan(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// Last of the eight sensor setters. None of them covers index 5, and none returns a
        /// status.
        /// </summary>
        public static void SetGPU_Usage(DDC.Monitor_Handle m_handle, double x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPU_Usage(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPU_Usage(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPU_Usage(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPU_Usage(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// One of the setters with all five branches, so brightness can be written on index-5
        /// devices through MS_HUB. The Byte type caps the value at 255: a caller casting the int
        /// 300 without checked arithmetic would send 44.
        /// </summary>
        public static void SetBrightness(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetBrightness(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetBrightness(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetBrightness(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetBrightness(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetBrightness(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// Returns the hub's value as UInt16. For index 5 it asks MS_HUB, the same call
        /// AssignValues_HDMI makes for CurrentBrightness.
        /// </summary>
        public static UInt16 GetBrightness(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetBrightness(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetBrightness(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetBrightness(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetBrightness(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetBrightness(HandleConvertHDMI(m_handle));
            }
            return re;

        }
        /// <summary>
        /// DDC has no GetSharpness, so the current sharpness comes back only through the bulk
        /// readers' CurrentSharpness field.
        /// </summary>
        public static void SetSharpness(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSharpness(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSharpness(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSharpness(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSharpness(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSharpness(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// The Byte is passed unchanged, and its meaning is set by the hub. DDC has no single
        /// getter for it; the value comes back as CurrentColorTemperature after a bulk read.
        /// </summary>
        public static void SetColorTemperature(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetColorTemperature(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetColorTemperature(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetColorTemperature(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetColorTemperature(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetColorTemperature(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// Write-only at this layer, like sharpness. The value is read back through CurrentGamma
        /// after a bulk read.
        /// </summary>
        public static void SetGamma(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGamma(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGamma(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGamma(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGamma(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetGamma(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// Covers all five branches. Its read-back is CurrentColorVibrance, which AssignValues_HDMI
        /// fills from MS_HUB.GetColorVibrance.
        /// </summary>
        public static void SetColorVibrance(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetColorVibrance(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetColorVibrance(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetColorVibrance(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetColorVibrance(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetColorVibrance(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// Called OverDrive here, while UI_Value names the field CurrentOverDriver.
        /// AssignValues_HDMI fills that field from MS_HUB.GetOverDrive.
        /// </summary>
        public static void SetOverDrive(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetOverDrive(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetOverDrive(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetOverDrive(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetOverDrive(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetOverDrive(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// The Byte goes to whichever of the four hubs the index selects, including MS_HUB for
        /// index 5.
        /// </summary>
        public static void SetLowBlueLight(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetLowBlueLight(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetLowBlueLight(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetLowBlueLight(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetLowBlueLight(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetLowBlueLight(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// Takes no value: on and off are separate calls. A caller toggling the feature picks this
        /// method or SetFreeSyncON based on CurrentFreeSync.
        /// </summary>
        public static void SetFreeSyncOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetFreeSyncOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetFreeSyncOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetFreeSyncOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetFreeSyncOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetFreeSyncOFF(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The on half of the FreeSync pair. It has the same five branches as SetFreeSyncOFF.
        /// </summary>
        public static void SetFreeSyncON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetFreeSyncON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetFreeSyncON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetFreeSyncON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetFreeSyncON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetFreeSyncON(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// All five branches are present, but DDC has no single getter; the current value arrives
        /// as CurrentSuperResolution in a bulk read.
        /// </summary>
        public static void SetSuperResolution(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSuperResolution(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSuperResolution(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSuperResolution(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSuperResolution(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSuperResolution(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// None of the PIP/PBP calls below has an MS_HUB branch, so each of them silently does
        /// nothing for index 5.
        /// </summary>
        public static void SetPIP_PBP2PBP(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPIP_PBP2PBP(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPIP_PBP2PBP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPIP_PBP2PBP(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPIP_PBP2PBP(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Switches the mode to PIP through the hub. Like its PBP sibling, it takes no value.
        /// </summary>
        public static void SetPIP_PBP2PIP(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPIP_PBP2PIP(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPIP_PBP2PIP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPIP_PBP2PIP(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPIP_PBP2PIP(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Turns the PIP/PBP mode off. For index 5 nothing happens.
        /// </summary>
        public static void SetPIP_PBPOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPIP_PBPOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPIP_PBPOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPIP_PBPOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPIP_PBPOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The spelling Souce matches the hub methods it calls, so renaming it here alone would
        /// break those calls.
        /// </summary>
        public static void SetPBPSouce(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPBPSouce(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPBPSouce(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPBPSouce(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPBPSouce(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Forwards the Byte unchanged to one of the three hub classes used by indexes 0 to 3.
        /// </summary>
        public static void SetPBPDisplaySW(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPBPDisplaySW(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPBPDisplaySW(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPBPDisplaySW(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPBPDisplaySW(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// There are two pairs of audio-switch calls, _M/_S and Main/Sub. Each one forwards to a
        /// different hub method of the same name, so at this layer they are not aliases of each
        /// other.
        /// </summary>
        public static void SetPBPAudioSW_M(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPBPAudioSW_M(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPBPAudioSW_M(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPBPAudioSW_M(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPBPAudioSW_M(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The _S half of the first pair. It has no value and no index-5 branch.
        /// </summary>
        public static void SetPBPAudioSW_S(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPBPAudioSW_S(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPBPAudioSW_S(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPBPAudioSW_S(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPBPAudioSW_S(HandleConvertVIA(m_handle));

            }
        }

        /// <summary>
        /// The Main half of the second pair. It routes exactly as SetPBPAudioSW_M does but calls a
        /// different hub method.
        /// </summary>
        public static void SetPBPAudioSWMain(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPBPAudioSWMain(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPBPAudioSWMain(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPBPAudioSWMain(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPBPAudioSWMain(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The Sub half of the second pair. It is a no-op for index 5.
        /// </summary>
        public static void SetPBPAudioSWSub(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPBPAudioSWSub(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPBPAudioSWSub(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPBPAudioSWSub(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPBPAudioSWSub(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The size is sent as a Byte. DDC has no single getter; CurrentPIPSize is filled only by a
        /// hub's bulk struct.
        /// </summary>
        public static void SetPIPSize(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPIPSize(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPIPSize(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPIPSize(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPIPSize(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// The location is sent as a Byte. Like the size, it is read back only through the bulk
        /// readers.
        /// </summary>
        public static void SetPIPLocation(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPIPLocation(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPIPLocation(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPIPLocation(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPIPLocation(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Forwards to the hub without a value. There is no index-5 branch, as with SetDASHON and
        /// SetDASHOFF.
        /// </summary>
        public static void SetDASHLocationUP(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetDASHLocationUP(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetDASHLocationUP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetDASHLocationUP(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetDASHLocationUP(HandleConvertVIA(m_handle));

            }
        }


        /// <summary>
        /// The down half of the DASH location pair, routed the same way.
        /// </summary>
        public static void SetDASHLocationDOWN(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetDASHLocationDOWN(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetDASHLocationDOWN(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetDASHLocationDOWN(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetDASHLocationDOWN(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// First of six fixed-position calls used instead of one method with a position argument.
        /// All six have an MS_HUB branch, and CurrentSelteviaLocation reads the position back.
        /// </summary>
        public static void SetSelteviaLocationRightBottom(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSelteviaLocationRightBottom(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSelteviaLocationRightBottom(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSelteviaLocationRightBottom(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSelteviaLocationRightBottom(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSelteviaLocationRightBottom(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Same five-way routing as RightBottom; only the hub method name differs.
        /// </summary>
        public static void SetSelteviaLocationRightCenter(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSelteviaLocationRightCenter(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSelteviaLocationRightCenter(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSelteviaLocationRightCenter(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSelteviaLocationRightCenter(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSelteviaLocationRightCenter(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The top position on the right side.
        /// </summary>
        public static void SetSelteviaLocationRightTop(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSelteviaLocationRightTop(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSelteviaLocationRightTop(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSelteviaLocationRightTop(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSelteviaLocationRightTop(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSelteviaLocationRightTop(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The bottom position on the left side; it reaches MS_HUB for index 5 as well.
        /// </summary>
        public static void SetSelteviaLocationLeftBottom(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSelteviaLocationLeftBottom(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSelteviaLocationLeftBottom(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSelteviaLocationLeftBottom(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSelteviaLocationLeftBottom(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSelteviaLocationLeftBottom(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The centre position on the left side.
        /// </summary>
        public static void SetSelteviaLocationLeftCenter(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSelteviaLocationLeftCenter(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSelteviaLocationLeftCenter(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSelteviaLocationLeftCenter(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSelteviaLocationLeftCenter(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSelteviaLocationLeftCenter(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Last of the six position calls.
        /// </summary>
        public static void SetSelteviaLocationLeftTop(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSelteviaLocationLeftTop(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSelteviaLocationLeftTop(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSelteviaLocationLeftTop(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSelteviaLocationLeftTop(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSelteviaLocationLeftTop(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// All five branches. A caller can confirm the write with GetContrast, which also covers
        /// index 5.
        /// </summary>
        public static void SetContrast(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetContrast(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetContrast(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetContrast(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetContrast(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetContrast(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// Single read of contrast. AssignValues_HDMI calls the same MS_HUB getter twice and keeps
        /// the second result.
        /// </summary>
        public static UInt16 GetContrast(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetContrast(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetContrast(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetContrast(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetContrast(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetContrast(HandleConvertHDMI(m_handle));

            }
            return re;
        }
        /// <summary>
        /// One of the few getters that really queries MS_HUB for index 5 rather than returning 0.
        /// </summary>
        public static UInt16 GetBlackEQ(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetBlackEQ(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetBlackEQ(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetBlackEQ(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetBlackEQ(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetBlackEQ(HandleConvertHDMI(m_handle));

            }
            return re;
        }
        /// <summary>
        /// Setter paired with GetBlackEQ. Both cover all five indexes.
        /// </summary>
        public static void SetBlackEQ(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetBlackEQ(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetBlackEQ(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetBlackEQ(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetBlackEQ(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetBlackEQ(HandleConvertHDMI(m_handle), x);

            }
        }
        /// <summary>
        /// Turns the feature on without a level. GetAIM reads the state back and also covers index
        /// 5.
        /// </summary>
        public static void SetAIMON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetAIMON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetAIMON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetAIMON(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetAIMON(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetAIMON(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Off half of the AIM pair. It is safe to call on any index, since unmatched indexes just
        /// return.
        /// </summary>
        public static void SetAIMOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetAIMOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetAIMOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetAIMOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetAIMOFF(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetAIMOFF(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Reads the state that SetAIMON and SetAIMOFF change. AssignValues_HDMI stores the same
        /// MS_HUB result in CurrentAimstabilizer.
        /// </summary>
        public static UInt16 GetAIM(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetAIM(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetAIM(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetAIM(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetAIM(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetAIM(HandleConvertHDMI(m_handle));
            }
            return re;
        }
        /// <summary>
        /// One of four numbered crosshair calls plus SetCrosshairOFF. GetCrosshair reads the state
        /// back, and all five methods cover index 5.
        /// </summary>
        public static void SetCrosshair1ON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCrosshair1ON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCrosshair1ON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCrosshair1ON(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCrosshair1ON(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCrosshair1ON(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Crosshair 2. It has the same routing as crosshair 1.
        /// </summary>
        public static void SetCrosshair2ON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCrosshair2ON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCrosshair2ON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCrosshair2ON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCrosshair2ON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCrosshair2ON(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Crosshair 3, with all five branches.
        /// </summary>
        public static void SetCrosshair3ON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCrosshair3ON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCrosshair3ON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCrosshair3ON(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCrosshair3ON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCrosshair3ON(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Crosshair 4, the last numbered one.
        /// </summary>
        public static void SetCrosshair4ON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCrosshair4ON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCrosshair4ON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCrosshair4ON(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCrosshair4ON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCrosshair4ON(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Turns the crosshair off. It goes through the same hub chain as the on calls.
        /// </summary>
        public static void SetCrosshairOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCrosshairOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCrosshairOFF(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCrosshairOFF(HandleConvertGen(m_handle));
            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCrosshairOFF(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCrosshairOFF(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Reads the state that SetRefreshON and SetRefreshOFF change. Index 5 is answered by
        /// MS_HUB.
        /// </summary>
        public static UInt16 GetRefreshOn(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetRefreshOn(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetRefreshOn(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetRefreshOn(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetRefreshOn(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetRefreshOn(HandleConvertHDMI(m_handle));
            }
            return re;
        }
        /// <summary>
        /// The on half of the refresh pair.
        /// </summary>
        public static void SetRefreshON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetRefreshON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetRefreshON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetRefreshON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetRefreshON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetRefreshON(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The off half of the refresh pair.
        /// </summary>
        public static void SetRefreshOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetRefreshOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetRefreshOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetRefreshOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetRefreshOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetRefreshOFF(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The counter calls (ON, OFF, value) have no index-5 branch, yet AssignValues_HDMI reads
        /// CurrentCounter_OnOff from MS_HUB. So for index 5 the counter state can be read in bulk
        /// but cannot be changed through DDC.
        /// </summary>
        public static void SetCounterOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCounterOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCounterOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCounterOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCounterOFF(HandleConvertVIA(m_handle));

            }

        }
        /// <summary>
        /// Returns 0 for index 5, because no branch matches it.
        /// </summary>
        public static UInt16 GetCounter_value(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetCounter_value(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetCounter_value(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetCounter_value(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetCounter_value(HandleConvertVIA(m_handle));

            }
            return re;
        }
        /// <summary>
        /// The value is a Byte, so the counter value sent is limited to 0 to 255.
        /// </summary>
        public static void SetCounter_value(DDC.Monitor_Handle m_handle, Byte value)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCounter_value(HandleConvertRTK(m_handle), value);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCounter_value(HandleConvertVIA(m_handle), value);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCounter_value(HandleConvertGen(m_handle), value);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCounter_value(HandleConvertVIA(m_handle), value);

            }
        }
        /// <summary>
        /// The on half of the counter calls. It has no index-5 branch.
        /// </summary>
        public static void SetCounterON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCounterON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCounterON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCounterON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCounterON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Minutes and seconds are sent as two separate bytes with no conversion. For 5 min 30 s a
        /// caller passes min 5 and sec 30, not 330 seconds. Neither value is range-checked here, so
        /// sec 75 reaches the hub as 75.
        /// </summary>
        public static void SetGamingTimer(DDC.Monitor_Handle m_handle, Byte min, Byte sec)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGamingTimer(HandleConvertRTK(m_handle), min, sec);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGamingTimer(HandleConvertVIA(m_handle), min, sec);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGamingTimer(HandleConvertGen(m_handle), min, sec);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGamingTimer(HandleConvertVIA(m_handle), min, sec);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetGamingTimer(HandleConvertHDMI(m_handle), min, sec);

            }
        }
        /// <summary>
        /// Switches the gaming timer off. It covers index 5.
        /// </summary>
        public static void SetGamingTimerOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGamingTimerOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGamingTimerOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGamingTimerOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGamingTimerOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetGamingTimerOFF(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Pauses the timer. GetGameTimerPauseContinue reads the state that this and
        /// SetGamingTimerContinue change.
        /// </summary>
        public static void SetGamingTimerPause(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGamingTimerPause(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGamingTimerPause(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGamingTimerPause(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGamingTimerPause(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetGamingTimerPause(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Sets counting down. GetTimer_UP_DOWN reads the state that this and SetGamingTimerUP
        /// change.
        /// </summary>
        public static void SetGamingTimerDOWN(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGamingTimerDOWN(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGamingTimerDOWN(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGamingTimerDOWN(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGamingTimerDOWN(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetGamingTimerDOWN(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Resumes a paused timer on the chosen hub.
        /// </summary>
        public static void SetGamingTimerContinue(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGamingTimerContinue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGamingTimerContinue(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGamingTimerContinue(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGamingTimerContinue(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetGamingTimerContinue(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Reads the pause/continue state, with all five branches.
        /// </summary>
        public static UInt16 GetGameTimerPauseContinue(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetGameTimerPauseContinue(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetGameTimerPauseContinue(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetGameTimerPauseContinue(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetGameTimerPauseContinue(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetGameTimerPauseContinue(HandleConvertHDMI(m_handle));
            }
            return re;
        }
        /// <summary>
        /// AssignValues_HDMI stores the MS_HUB result of this same getter in CurrentGameTimer_On,
        /// not in a field named after up/down.
        /// </summary>
        public static UInt16 GetTimer_UP_DOWN(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetTimer_UP_DOWN(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetTimer_UP_DOWN(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetTimer_UP_DOWN(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetTimer_UP_DOWN(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetTimer_UP_DOWN(HandleConvertHDMI(m_handle));
            }
            return re;
        }
        /// <summary>
        /// The up half of the timer-direction pair, routed to all five hubs.
        /// </summary>
        public static void SetGamingTimerUP(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGamingTimerUP(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGamingTimerUP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGamingTimerUP(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGamingTimerUP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetGamingTimerUP(HandleConvertHDMI(m_handle));
            }
        }

        //SERVICE
        #region kill service
        public static void SetDASHOFF(DDC.Monitor_Handle m_handle)
        {
            #region kill service
            // Any failure in the service step, such as no service named MSIV being installed
            // (reading Status then throws InvalidOperationException) or lacking rights to stop it,
            // is swallowed, so the monitor command below still runs.
            try
            {
                // The constructor only creates a controller object; the service is not queried
                // until Status is read.
                ServiceController service = new ServiceController("MSIV");
                // Stop is requested only while the service is running or still starting. A service
                // that is already stopping or stopped is left alone.
                if ((service.Status.Equals(ServiceControllerStatus.Running)) || (service.Status.Equals(ServiceControllerStatus.StartPending)))
                {
                    // Stop sends the request and returns without waiting for the Stopped state.
                    service.Stop();
                }
                // A fixed one-second pause gives the first request time to take effect before the
                // state is checked again.
                Thread.Sleep(1000);

                // Second and last check. After it the method goes on to the hub call, whatever
                // state the service is in.
                if ((service.Status.Equals(ServiceControllerStatus.Running)) || (service.Status.Equals(ServiceControllerStatus.StartPending)))
                {
                    service.Stop();
                }

            }
            catch
            {

            }
            #endregion

            // The service step has already run for every index, including ones with no branch
            // here. Index 5 has no branch in this method, so for it only the service is affected.
            if (m_handle.index == 1)
            {
                RTK_HUB.SetDASHOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetDASHOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetDASHOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetDASHOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Starts name with arg and returns true. It waits 100 ms but does not wait for the process
        /// to exit or read its exit code, so true only means Start did not throw; if Start does
        /// throw, the exception reaches the caller.
        /// </summary>
        public static bool RunProcess(string name, string arg)
        {
            Process p = new Process();
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.FileName = name;
            processInfo.Arguments = arg;
            processInfo.CreateNoWindow = true;
            // CreateNoWindow only takes effect when UseShellExecute is false, so the two settings
            // go together.
            processInfo.UseShellExecute = false;
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo = processInfo;
            p.Start();
            // Short fixed pause. SetDASHON then sleeps another second before using the result.
            Thread.Sleep(100);
            return true;
        }
        #endregion
        public static void SetDASHON(DDC.Monitor_Handle m_handle)
        {

            #region run service
            // Location is the full path of the running assembly file. For C:\Tools\app.exe,
            // LastIndexOf below returns 8, Substring(0, 9) gives C:\Tools\, and the path becomes
            // C:\Tools\msiv.exe.
            string startupPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // If the path held no backslash, x would be -1, and Substring(0, 0) would leave an
            // empty prefix, making msiv.exe a bare relative name.
            int x = startupPath.LastIndexOf(@"\");
            startupPath = startupPath.Substring(0, x + 1);

            // msiv.exe is expected in the same folder as the running assembly.
            startupPath = startupPath + "msiv.exe";


            // Builds the argument string for SC.exe. The path is wrapped in escaped double quotes
            // so that a folder with spaces stays one token.
            string serviceName = "create msiv binpath=" + "\"" + startupPath + "\"";

            try
            {

                // Lists the installed services and runs the create command only when none has the
                // ServiceName "MSIV".
                if (ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == "MSIV") == null)
                {                    
                    // SC.exe is started hidden through RunProcess, which returns after 100 ms.
                    RunProcess("SC.exe", serviceName);
                    // A further second passes before the controller below looks up the service.
                    Thread.Sleep(1000);
                }

                // The service is opened by name whether or not the create step ran. If it still
                // does not exist, reading Status throws and the catch skips the start.
                ServiceController service = new ServiceController("MSIV");
                // Start is requested only from Stopped or StopPending. A service that is running
                // or starting is left as it is.
                if ((service.Status.Equals(ServiceControllerStatus.Stopped)) || (service.Status.Equals(ServiceControllerStatus.StopPending)))
                {
                    // Start does not wait for the Running state, so the hub call below follows at
                    // once.
                    service.Start();  
                }
            }
            catch
            {

            }
            #endregion

            // The monitor command is sent even when the service step failed, because the catch
            // above swallows every error. There is no index-5 branch.
            if (m_handle.index == 1)
            {
                RTK_HUB.SetDASHON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetDASHON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetDASHON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetDASHON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Reads the state that SetDASHON and SetDASHOFF send to the hub. There is no index-5
        /// branch, so index 5 reads 0.
        /// </summary>
        public static UInt16 GetDASHOn(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetDASHOn(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetDASHOn(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetDASHOn(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetDASHOn(HandleConvertVIA(m_handle));
            }
            return re;
        }
        /// <summary>
        /// First of the _AOR preset calls; a parallel _GBT set follows further down. None takes a
        /// value. GetPictureMode reads the current mode back, and every preset call covers index 5.
        /// </summary>
        public static void SetReader_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetReader_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetReader_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetReader_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetReader_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetReader_AOR(HandleConvertHDMI(m_handle));
            }
        }

        /// <summary>
        /// The Standard preset in the _AOR set. It is routed like Reader_AOR.
        /// </summary>
        public static void SetStandard_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetStandard_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetStandard_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetStandard_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetStandard_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetStandard_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The RTS preset in the _AOR set.
        /// </summary>
        public static void SetRTS_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetRTS_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetRTS_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetRTS_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetRTS_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetRTS_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The Movie preset in the _AOR set. It reaches MS_HUB for index 5.
        /// </summary>
        public static void SetMovie_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMovie_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMovie_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMovie_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMovie_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetMovie_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The FPS preset in the _AOR set.
        /// </summary>
        public static void SetFPS_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetFPS_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetFPS_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetFPS_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetFPS_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetFPS_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The SELTEVIA preset in the _AOR set.
        /// </summary>
        public static void SetSELTEVIA_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetSELTEVIA_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetSELTEVIA_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetSELTEVIA_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetSELTEVIA_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetSELTEVIA_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// First of three numbered custom presets in the _AOR set.
        /// </summary>
        public static void SetCustom1_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCustom1_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCustom1_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCustom1_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCustom1_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCustom1_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Custom preset 2 in the _AOR set.
        /// </summary>
        public static void SetCustom2_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCustom2_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCustom2_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCustom2_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCustom2_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCustom2_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Custom preset 3, the last numbered _AOR call.
        /// </summary>
        public static void SetCustom3_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCustom3_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCustom3_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCustom3_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCustom3_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCustom3_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// First of the _GBT custom presets. Its routing is identical to the _AOR calls; only the
        /// hub method name differs.
        /// </summary>
        public static void SetCustom1_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCustom1_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCustom1_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCustom1_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCustom1_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCustom1_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Custom preset 2 in the _GBT set.
        /// </summary>
        public static void SetCustom2_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCustom2_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCustom2_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCustom2_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCustom2_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCustom2_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Custom preset 3 in the _GBT set.
        /// </summary>
        public static void SetCustom3_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCustom3_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCustom3_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCustom3_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCustom3_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetCustom3_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The FPS preset in the _GBT set.
        /// </summary>
        public static void SetFPS_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetFPS_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetFPS_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetFPS_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetFPS_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetFPS_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Selects the DP input. GetInput reads the active input back, and all four input calls
        /// cover index 5.
        /// </summary>
        public static void SetInput_DP(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetInput_DP(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetInput_DP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetInput_DP(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetInput_DP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetInput_DP(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Reads the active input. AssignValues_HDMI stores the same MS_HUB result in CurrentInput.
        /// </summary>
        public static UInt16 GetInput(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetInput(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetInput(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetInput(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetInput(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetInput(HandleConvertHDMI(m_handle));
            }
            return re;
        }
        /// <summary>
        /// Selects HDMI1 through the hub chosen by index.
        /// </summary>
        public static void SetInput_HDMI1(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetInput_HDMI1(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetInput_HDMI1(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetInput_HDMI1(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetInput_HDMI1(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetInput_HDMI1(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Selects HDMI2 through the hub chosen by index.
        /// </summary>
        public static void SetInput_HDMI2(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetInput_HDMI2(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetInput_HDMI2(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetInput_HDMI2(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetInput_HDMI2(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetInput_HDMI2(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Selects the TYPEC input. This is the last of the four input calls.
        /// </summary>
        public static void SetInput_TYPEC(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetInput_TYPEC(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetInput_TYPEC(HandleConvertVIA(m_handle));
            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetInput_TYPEC(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetInput_TYPEC(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetInput_TYPEC(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Audio input is sent as a Byte. Unlike the video input calls, there is no index-5 branch.
        /// </summary>
        public static void SetAudioInput(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetAudioInput(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetAudioInput(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetAudioInput(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetAudioInput(HandleConvertVIA(m_handle), x);

            }          
        }
        /// <summary>
        /// The value for Trans goes to all five hubs. AssignValues_HDMI reads it back as
        /// CurrentTrans.
        /// </summary>
        public static void SetTrans(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetTrans(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetTrans(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetTrans(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetTrans(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetTrans(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// The OSD display time is sent as a Byte, capped at 255.
        /// </summary>
        public static void SetOSDDisplayTime(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetOSDDisplayTime(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetOSDDisplayTime(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetOSDDisplayTime(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetOSDDisplayTime(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetOSDDisplayTime(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// Covers index 5. AssignValues_HDMI reads the value back into CurrentLEDIndicator.
        /// </summary>
        public static void SetLEDIndicator(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetLEDIndicator(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetLEDIndicator(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetLEDIndicator(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetLEDIndicator(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetLEDIndicator(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// First of four quick-switch setters, one per direction. Each covers all five indexes and
        /// has a matching CurrentQuickSW field read in bulk.
        /// </summary>
        public static void SetQuickSWUp(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetQuickSWUp(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetQuickSWUp(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetQuickSWUp(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetQuickSWUp(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetQuickSWUp(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// Quick-switch value for the down direction.
        /// </summary>
        public static void SetQuickSWDown(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetQuickSWDown(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetQuickSWDown(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetQuickSWDown(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetQuickSWDown(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetQuickSWDown(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// Quick-switch value for the right direction.
        /// </summary>
        public static void SetQuickSWRight(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetQuickSWRight(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetQuickSWRight(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetQuickSWRight(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetQuickSWRight(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetQuickSWRight(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// Quick-switch value for the left direction.
        /// </summary>
        public static void SetQuickSWLeft(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetQuickSWLeft(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetQuickSWLeft(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetQuickSWLeft(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetQuickSWLeft(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetQuickSWLeft(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// The title calls from here on have no index-5 branch. GetMouseDPITitle reads the state
        /// that this method and SetMouseDPITitleON change.
        /// </summary>
        public static void SetMouseDPITitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMouseDPITitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMouseDPITitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMouseDPITitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMouseDPITitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the mouse DPI title pair.
        /// </summary>
        public static void SetMouseDPITitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMouseDPITitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMouseDPITitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMouseDPITitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMouseDPITitleON(HandleConvertVIA(m_handle));

            }
        }
        public static void SetCPUTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMouseDPITitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMouseDPITitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMouseDPITitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMouseDPITitleOFF(HandleConvertVIA(m_handle));

            }

        }
        /// <summary>
        /// The Reader preset in the _GBT set, with all five branches.
        /// </summary>
        public static void SetReader_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetReader_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetReader_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetReader_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetReader_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetReader_GBT(HandleConvertHDMI(m_handle));
            }
        }

        /// <summary>
        /// The Standard preset in the _GBT set.
        /// </summary>
        public static void SetStandard_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetStandard_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetStandard_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetStandard_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetStandard_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetStandard_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The RTS preset in the _GBT set.
        /// </summary>
        public static void SetRTS_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetRTS_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetRTS_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetRTS_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetRTS_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetRTS_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The Movie preset in the _GBT set.
        /// </summary>
        public static void SetMovie_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMovie_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMovie_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMovie_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMovie_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetMovie_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The sRGB preset in the _GBT set.
        /// </summary>
        public static void SetsRGB_GBT(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetsRGB_GBT(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetsRGB_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetsRGB_GBT(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetsRGB_GBT(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetsRGB_GBT(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// The sRGB preset in the _AOR set, placed here next to its _GBT twin.
        /// </summary>
        public static void SetsRGB_AOR(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetsRGB_AOR(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetsRGB_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetsRGB_AOR(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetsRGB_AOR(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetsRGB_AOR(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Sends the R component as a Byte, 0 to 255. SetG and SetB follow the same pattern, and
        /// all three cover index 5.
        /// </summary>
        public static void SetR(DDC.Monitor_Handle m_handle, Byte value)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetR(HandleConvertRTK(m_handle), value);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetR(HandleConvertVIA(m_handle), value);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetR(HandleConvertGen(m_handle), value);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetR(HandleConvertVIA(m_handle), value);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetR(HandleConvertHDMI(m_handle), value);
            }
        }
        /// <summary>
        /// The G component, sent as a Byte.
        /// </summary>
        public static void SetG(DDC.Monitor_Handle m_handle, Byte value)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetG(HandleConvertRTK(m_handle), value);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetG(HandleConvertVIA(m_handle), value);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetG(HandleConvertGen(m_handle), value);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetG(HandleConvertVIA(m_handle), value);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetG(HandleConvertHDMI(m_handle), value);
            }
        }
        /// <summary>
        /// The B component, sent as a Byte.
        /// </summary>
        public static void SetB(DDC.Monitor_Handle m_handle, Byte value)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetB(HandleConvertRTK(m_handle), value);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetB(HandleConvertVIA(m_handle), value);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetB(HandleConvertGen(m_handle), value);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetB(HandleConvertVIA(m_handle), value);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetB(HandleConvertHDMI(m_handle), value);
            }
        }
        /// <summary>
        /// The CPU and GPU title setters come in ON/OFF pairs, each reaching its own hub method of
        /// the matching name for indexes 0 to 3 only.
        /// </summary>
        public static void SetCPUTempTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUTempTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUTempTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUTempTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUTempTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the CPU temperature title pair.
        /// </summary>
        public static void SetCPUTempTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUTempTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUTempTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUTempTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUTempTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The off half of the CPU frequency title pair.
        /// </summary>
        public static void SetCPUFreqTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUFreqTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUFreqTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUFreqTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUFreqTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the CPU frequency title pair.
        /// </summary>
        public static void SetCPUFreqTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUFreqTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUFreqTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUFreqTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUFreqTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The off half of the CPU fan title pair.
        /// </summary>
        public static void SetCPUFanTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUFanTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUFanTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUFanTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUFanTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the CPU fan title pair.
        /// </summary>
        public static void SetCPUFanTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUFanTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUFanTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUFanTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUFanTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the CPU usage title pair.
        /// </summary>
        public static void SetCPUUsageTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUUsageTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUUsageTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUUsageTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUUsageTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The off half of the CPU usage title pair.
        /// </summary>
        public static void SetCPUUsageTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCPUUsageTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCPUUsageTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCPUUsageTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCPUUsageTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The off half of the GPU temperature title pair.
        /// </summary>
        public static void SetGPUTempTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUTempTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUTempTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUTempTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUTempTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the GPU temperature title pair.
        /// </summary>
        public static void SetGPUTempTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUTempTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUTempTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUTempTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUTempTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the GPU frequency title pair.
        /// </summary>
        public static void SetGPUFreqTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUFreqTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUFreqTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUFreqTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUFreqTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The off half of the GPU frequency title pair.
        /// </summary>
        public static void SetGPUFreqTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUFreqTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUFreqTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUFreqTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUFreqTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the GPU fan title pair.
        /// </summary>
        public static void SetGPUFanTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUFanTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUFanTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUFanTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUFanTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The off half of the GPU fan title pair.
        /// </summary>
        public static void SetGPUFanTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUFanTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUFanTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUFanTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUFanTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The on half of the GPU usage title pair.
        /// </summary>
        public static void SetGPUUsageTitleON(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUUsageTitleON(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUUsageTitleON(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUUsageTitleON(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUUsageTitleON(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// The off half of the GPU usage title pair, the last of the title setters.
        /// </summary>
        public static void SetGPUUsageTitleOFF(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGPUUsageTitleOFF(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGPUUsageTitleOFF(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGPUUsageTitleOFF(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGPUUsageTitleOFF(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Whole-picture reset, sent to all five hubs.
        /// </summary>
        public static void Picture_Reset(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.Picture_Reset(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.Picture_Reset(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.Picture_Reset(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.Picture_Reset(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.Picture_Reset(HandleConvertHDMI(m_handle));
            }
        }
        /// <summary>
        /// Forwards x unchanged for indexes 0 to 3. For index 5 it does nothing.
        /// </summary>
        public static void SetNumber(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetNumber(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetNumber(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetNumber(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetNumber(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Reset for a single item chosen by x, which goes straight to the hub. There is no index-5
        /// branch.
        /// </summary>
        public static void SetPictureSingleReset(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetPictureSingleReset(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetPictureSingleReset(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetPictureSingleReset(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetPictureSingleReset(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Selects B on the KVM switch. GetKVM_BC reads the choice back, and returns 0 for index 5.
        /// </summary>
        public static void SetKVM_B(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVM_B(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVM_B(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVM_B(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVM_B(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Selects C on the KVM switch, with the same routing as SetKVM_B.
        /// </summary>
        public static void SetKVM_C(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVM_C(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVM_C(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVM_C(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVM_C(HandleConvertVIA(m_handle));

            }
        }

        /// <summary>
        /// Sets the DP input for KVM B. GetKVMB_Input reads the result back.
        /// </summary>
        public static void SetKVMB_Input_DP(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMB_Input_DP(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMB_Input_DP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMB_Input_DP(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMB_Input_DP(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Sets the TYPEC input for KVM B.
        /// </summary>
        public static void SetKVMB_Input_TYPEC(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMB_Input_TYPEC(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMB_Input_TYPEC(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMB_Input_TYPEC(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMB_Input_TYPEC(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Sets the HDMI1 input for KVM B.
        /// </summary>
        public static void SetKVMB_Input_HDMI1(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMB_Input_HDMI1(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMB_Input_HDMI1(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMB_Input_HDMI1(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMB_Input_HDMI1(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Sets the HDMI2 input for KVM B.
        /// </summary>
        public static void SetKVMB_Input_HDMI2(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMB_Input_HDMI2(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMB_Input_HDMI2(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMB_Input_HDMI2(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMB_Input_HDMI2(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Sets the DP input for KVM C. GetKVMC_Input reads the result back.
        /// </summary>
        public static void SetKVMC_Input_DP(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMC_Input_DP(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMC_Input_DP(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMC_Input_DP(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMC_Input_DP(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Sets the TYPEC input for KVM C.
        /// </summary>
        public static void SetKVMC_Input_TYPEC(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMC_Input_TYPEC(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMC_Input_TYPEC(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMC_Input_TYPEC(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMC_Input_TYPEC(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Sets the HDMI1 input for KVM C.
        /// </summary>
        public static void SetKVMC_Input_HDMI1(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMC_Input_HDMI1(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMC_Input_HDMI1(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMC_Input_HDMI1(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMC_Input_HDMI1(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// Sets the HDMI2 input for KVM C. None of the eight KVM input calls covers index 5.
        /// </summary>
        public static void SetKVMC_Input_HDMI2(DDC.Monitor_Handle m_handle)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetKVMC_Input_HDMI2(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetKVMC_Input_HDMI2(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetKVMC_Input_HDMI2(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetKVMC_Input_HDMI2(HandleConvertVIA(m_handle));

            }
        }
        /// <summary>
        /// No index-5 branch, consistent with GetLocalDimming returning 0 for index 5.
        /// </summary>
        public static void SetLocalDimming(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetLocalDimming(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetLocalDimming(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetLocalDimming(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetLocalDimming(HandleConvertVIA(m_handle), x);
            }
        }
        /// <summary>
        /// Unlike the enhance setters after it, this one has an MS_HUB branch, matching
        /// GetOverClock.
        /// </summary>
        public static void SetOverClock(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetOverClock(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetOverClock(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetOverClock(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetOverClock(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 5)
            {
                MS_HUB.SetOverClock(HandleConvertHDMI(m_handle), x);
            }
        }
        /// <summary>
        /// Writes light enhance for indexes 0 to 3 only.
        /// </summary>
        public static void SetLightEnhance(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetLightEnhance(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetLightEnhance(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetLightEnhance(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetLightEnhance(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Writes colour enhance for indexes 0 to 3 only.
        /// </summary>
        public static void SetColorEnhance(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetColorEnhance(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetColorEnhance(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetColorEnhance(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetColorEnhance(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Writes dark enhance for indexes 0 to 3 only.
        /// </summary>
        public static void SetDarkEnhance(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetDarkEnhance(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetDarkEnhance(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetDarkEnhance(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetDarkEnhance(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// First of twelve colour Saturation/Hue setters. Each takes a Byte and skips index 5.
        /// </summary>
        public static void SetRSaturation(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetRSaturation(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetRSaturation(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetRSaturation(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetRSaturation(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Hue for R, sent as a Byte.
        /// </summary>
        public static void SetRHue(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetRHue(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetRHue(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetRHue(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetRHue(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Saturation for G, routed like the R setters.
        /// </summary>
        public static void SetGSaturation(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGSaturation(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGSaturation(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGSaturation(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGSaturation(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Hue for G.
        /// </summary>
        public static void SetGHue(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetGHue(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetGHue(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetGHue(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetGHue(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Saturation for B.
        /// </summary>
        public static void SetBSaturation(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetBSaturation(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetBSaturation(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetBSaturation(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetBSaturation(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Hue for B.
        /// </summary>
        public static void SetBHue(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetBHue(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetBHue(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetBHue(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetBHue(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Saturation for the C pair.
        /// </summary>
        public static void SetCSaturation(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCSaturation(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCSaturation(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCSaturation(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCSaturation(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Hue for the C pair.
        /// </summary>
        public static void SetCHue(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetCHue(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetCHue(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetCHue(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetCHue(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Saturation for the M pair.
        /// </summary>
        public static void SetMSaturation(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMSaturation(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMSaturation(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMSaturation(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMSaturation(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Hue for the M pair.
        /// </summary>
        public static void SetMHue(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetMHue(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetMHue(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetMHue(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetMHue(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Saturation for the Y pair.
        /// </summary>
        public static void SetYSaturation(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetYSaturation(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetYSaturation(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetYSaturation(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetYSaturation(HandleConvertVIA(m_handle), x);

            }
        }

        /// <summary>
        /// Hue for the Y pair, the last colour setter.
        /// </summary>
        public static void SetYHue(DDC.Monitor_Handle m_handle, Byte x)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.SetYHue(HandleConvertRTK(m_handle), x);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.SetYHue(HandleConvertVIA(m_handle), x);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.SetYHue(HandleConvertGen(m_handle), x);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.SetYHue(HandleConvertVIA(m_handle), x);

            }
        }
        /// <summary>
        /// Passes all five extra arguments through unchanged, including the IntPtr little_pic. DDC
        /// neither reads nor frees that pointer, so the caller keeps ownership of whatever it
        /// points to. There is no index-5 branch.
        /// </summary>
        public static void preview_crosshair(DDC.Monitor_Handle m_handle, byte style_number, byte y, IntPtr little_pic, int color_index, int tm_i)
        {
            if (m_handle.index == 1)
            {
                RTK_HUB.preview_crosshair(HandleConvertRTK(m_handle), style_number, y, little_pic, color_index, tm_i);
            }
            else if (m_handle.index == 0)
            {
                VIA_HUB.preview_crosshair(HandleConvertVIA(m_handle), style_number, y, little_pic, color_index, tm_i);

            }
            else if (m_handle.index == 2)
            {
                Gen_HUB.preview_crosshair(HandleConvertGen(m_handle), style_number, y, little_pic, color_index, tm_i);

            }
            else if (m_handle.index == 3)
            {
                VIA_HUB.preview_crosshair(HandleConvertVIA(m_handle), style_number, y, little_pic, color_index, tm_i);

            }
        }
        /// <summary>
        /// Reads the crosshair state, with all five branches. AssignValues_HDMI uses the same
        /// MS_HUB getter.
        /// </summary>
        public static UInt16 GetCrosshair(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetCrosshair(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetCrosshair(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetCrosshair(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetCrosshair(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetCrosshair(HandleConvertHDMI(m_handle));
            }
            return re;
        }
        /// <summary>
        /// No index-5 branch, so index 5 reads 0, matching the DPI title setters, which also skip
        /// it.
        /// </summary>
        public static UInt16 GetMouseDPITitle(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetMouseDPITitle(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetMouseDPITitle(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetMouseDPITitle(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetMouseDPITitle(HandleConvertVIA(m_handle));

            }
            return re;
        }
        /// <summary>
        /// Reads back the mode set by the _AOR and _GBT preset calls. It covers index 5.
        /// </summary>
        public static UInt16 GetPictureMode(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetPictureMode(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetPictureMode(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetPictureMode(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetPictureMode(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = MS_HUB.GetPictureMode(HandleConvertHDMI(m_handle));
            }
            return re;
        }
        /// <summary>
        /// Returns 0 for index 5 without asking MS_HUB, while AssignValues_HDMI does call
        /// MS_HUB.GetFirmwareVer for CurrentFirmwareVer.
        /// </summary>
        public static UInt16 GetFirmwareVer(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetFirmwareVer(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetFirmwareVer(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetFirmwareVer(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetFirmwareVer(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Reads the KVM B/C choice. Index 5 gets 0.
        /// </summary>
        public static UInt16 GetKVM_BC(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetKVM_BC(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetKVM_BC(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetKVM_BC(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetKVM_BC(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Reads the KVM B input for indexes 0 to 3. Index 5 gets 0.
        /// </summary>
        public static UInt16 GetKVMB_Input(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetKVMB_Input(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetKVMB_Input(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetKVMB_Input(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetKVMB_Input(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }
        /// <summary>
        /// Reads the KVM C input for indexes 0 to 3. Index 5 gets 0.
        /// </summary>
        public static UInt16 GetKVMC_Input(DDC.Monitor_Handle m_handle)
        {
            UInt16 re = 0;
            if (m_handle.index == 1)
            {
                re = RTK_HUB.GetKVMC_Input(HandleConvertRTK(m_handle));
            }
            else if (m_handle.index == 0)
            {
                re = VIA_HUB.GetKVMC_Input(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 2)
            {
                re = Gen_HUB.GetKVMC_Input(HandleConvertGen(m_handle));

            }
            else if (m_handle.index == 3)
            {
                re = VIA_HUB.GetKVMC_Input(HandleConvertVIA(m_handle));

            }
            else if (m_handle.index == 5)
            {
                re = 0;
            }
            return re;
        }


        /// <summary>
        /// Reinterprets the memory of a boxed value as T. It pins the box so that its address
        /// cannot move, builds a new T from the bytes at that address with PtrToStructure, then
        /// releases the pin. Pinning throws ArgumentException for a non-blittable type. Fields are
        /// matched by position, so with all-UInt16 layouts the tenth source field lands in T's
        /// tenth field.
        /// </summary>
        private static T CopyStruct<T>(ref object s1)
        {
            // Copy each field from s1 to s2
            System.Runtime.InteropServices.GCHandle gch = System.Runtime.InteropServices.GCHandle.Alloc(s1, System.Runtime.InteropServices.GCHandleType.Pinned);

            //将内存区块Marshal编组至T结构
            T stuT = (T)System.Runtime.InteropServices.Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(T));

            //// 释放内存区块
            gch.Free();

            // stuT is a new struct built from the bytes, so later changes to s1 do not reach it.
            return stuT;
        }


        /// <summary>
        /// Bulk read variant. For index 0 and 3 it waits 300 ms before and after
        /// VIA_HUB.AssignValues5051, while index 1 and 2 call their hub's AssignValues5051 at once.
        /// Index 5 falls back to the per-field AssignValues_HDMI, and any other index returns an
        /// all-zero UI_Value.
        /// </summary>
        public static UI_Value AssignValues5051(DDC.Monitor_Handle m_handle)
        {
            UI_Value device = new UI_Value();

            if (m_handle.index == 1)
            {
                // The hub returns its own struct as object. CopyStruct then treats that struct's
                // bytes as a UI_Value.
                object result = RTK_HUB.AssignValues5051(HandleConvertRTK(m_handle));

                device = CopyStruct<UI_Value>(ref result);
            }
            else if (m_handle.index == 0)
            {
                #region read fail debug
                // With the pause after the call, this adds 600 ms to every index-0 or index-3
                // read.
                Thread.Sleep(300);
                object result = VIA_HUB.AssignValues5051(HandleConvertVIA(m_handle));
                Thread.Sleep(300);
                #endregion
                // The layout of the VIA_HUB result must match UI_Value field for field, or values
                // land in the wrong fields.
                device = CopyStruct<UI_Value>(ref result);

            }
            else if (m_handle.index == 2)
            {
                object result = Gen_HUB.AssignValues5051(HandleConvertGen(m_handle));

                device = CopyStruct<UI_Value>(ref result);
            }
            else if (m_handle.index == 3)
            {
                #region read fail debug
                // The same 300 ms before and after as the index-0 branch, because index 3 uses the
                // VIA_HUB path too.
                Thread.Sleep(300);
                object result = VIA_HUB.AssignValues5051(HandleConvertVIA(m_handle));
                Thread.Sleep(300);
                #endregion
                device = CopyStruct<UI_Value>(ref result);

            }
            else if (m_handle.index == 5)
            {
                // For index 5 the whole read takes at least 6.7 seconds in sleeps alone; see
                // AssignValues_HDMI.
                device = AssignValues_HDMI(m_handle);
            }
            return device;
        }
        /// <summary>
        /// Reads 28 settings one at a time through MS_HUB getters into an MS_HUB.UI_Value, then
        /// reads Contrast a second time. The sleeps add up to 6.7 s (two of 500 ms, twenty-seven of
        /// 200 ms, one of 300 ms), so the calling thread is blocked for at least that long. Fields
        /// not assigned here keep their initial values. The handle is converted again for every
        /// call.
        /// </summary>
        public static UI_Value AssignValues_HDMI(DDC.Monitor_Handle m_handle)
        {
            MS_HUB.UI_Value result = new MS_HUB.UI_Value();

            Thread.Sleep(500);
            // First Contrast read. It is replaced by the second read at the end.
            result.CurrentContrast = MS_HUB.GetContrast(HandleConvertHDMI(m_handle));

            Thread.Sleep(500);
            result.CurrentBrightness = MS_HUB.GetBrightness(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentSharpness = MS_HUB.GetSharpness(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);

            result.CurrentBlackEQ = MS_HUB.GetBlackEQ(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentColorTemperature = MS_HUB.GetColorTemperature(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentGamma = MS_HUB.GetGamma(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentColorVibrance = MS_HUB.GetColorVibrance(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            // The UI_Value field name CurrentOverDriver differs from the getter name GetOverDrive;
            // the pairing is by this line, not by name.
            result.CurrentOverDriver = MS_HUB.GetOverDrive(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentAimstabilizer = MS_HUB.GetAIM(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentLowBlueLight = MS_HUB.GetLowBlueLight(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentFreeSync = MS_HUB.GetFreeSync(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentRefreshOn = MS_HUB.GetRefreshOn(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            // CurrentGameTimer_On is filled from GetTimer_UP_DOWN, not from a getter of the same
            // name.
            result.CurrentGameTimer_On = MS_HUB.GetTimer_UP_DOWN(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentCounter_OnOff = MS_HUB.GetCounter_OnOff(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentSelteviaLocation = MS_HUB.GetSelteviaLocation(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentInput = MS_HUB.GetInput(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentTrans = MS_HUB.GetTrans(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentOSDDisplayTime = MS_HUB.GetOSDDisplayTime(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentQuickSWUp = MS_HUB.GetQuickSWUp(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentQuickSWDown = MS_HUB.GetQuickSWDown(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentQuickSWRight = MS_HUB.GetQuickSWRight(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentQuickSWLeft = MS_HUB.GetQuickSWLeft(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            result.CurrentCrosshair = MS_HUB.GetCrosshair(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            // DDC.GetFirmwareVer returns 0 for index 5, but this bulk path asks MS_HUB directly.
            result.CurrentFirmwareVer = MS_HUB.GetFirmwareVer(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);
            // Likewise, DDC.GetLocalDimming returns 0 for index 5, while this bulk path queries
            // MS_HUB.
            result.CurrentLocalDimming = MS_HUB.GetLocalDimming(HandleConvertHDMI(m_handle));                       
            Thread.Sleep(200);
            result.CurrentSuperResolution = MS_HUB.GetSuperResolution(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);  
            result.CurrentLEDIndicator = MS_HUB.GetLEDIndicator(HandleConvertHDMI(m_handle));
            Thread.Sleep(200);  			
            result.CurrentGameTimer = MS_HUB.GetGameTimer(HandleConvertHDMI(m_handle));
            // With the 300 ms that follows, there is a 500 ms gap before the final Contrast read.
            Thread.Sleep(200);

            Thread.Sleep(300);
            // Second Contrast read. It overwrites the value taken first, so the struct holds the
            // later reading.
            result.CurrentContrast = MS_HUB.GetContrast(HandleConvertHDMI(m_handle));

            // Boxed because CopyStruct takes a ref object. The copy reads the MS_HUB struct's
            // bytes as DDC.UI_Value, so the two must share field order and types.
            object result1 = result;
            return CopyStruct<UI_Value>(ref result1);
        }
        /// <summary>
        /// Same routing as AssignValues5051, but it calls each hub's AssignValues and has no pauses
        /// on the VIA branches. Index 5 still goes through the slow AssignValues_HDMI, so both bulk
        /// readers return the same data for index 5.
        /// </summary>
        public static UI_Value AssignValues(DDC.Monitor_Handle m_handle)
        {
            UI_Value device = new UI_Value();
            if (m_handle.index == 1)
            {
                object result = RTK_HUB.AssignValues(HandleConvertRTK(m_handle));

                device = CopyStruct<UI_Value>(ref result);
            }
            else if (m_handle.index == 0)
            {
                object result = VIA_HUB.AssignValues(HandleConvertVIA(m_handle));

                // The VIA_HUB result is copied positionally into UI_Value, as in the other
                // branches.
                device = CopyStruct<UI_Value>(ref result);
            }
            else if (m_handle.index == 2)
            {
                object result = Gen_HUB.AssignValues(HandleConvertGen(m_handle));

                device = CopyStruct<UI_Value>(ref result);
            }
            else if (m_handle.index == 3)
            {
                // Index 3 reads through VIA_HUB with no pause, unlike the same branch in
                // AssignValues5051.
                object result = VIA_HUB.AssignValues(HandleConvertVIA(m_handle));
                device = CopyStruct<UI_Value>(ref result);

            }
            else if (m_handle.index == 5)
            {
                device = AssignValues_HDMI(m_handle);
            }
            return device;
        }
        #endregion
        #region hdmi
              
        /// <summary>
        /// Forwards to RTK_HUB.DLL_init and returns its bool unchanged. No other hub is initialised
        /// here.
        /// </summary>
        public static bool DLL_init()
        {
            return (RTK_HUB.DLL_init());
        }
        /// <summary>
        /// Passes both IDs to RTK_HUB and returns its int as is. DDC neither validates the IDs nor
        /// interprets the result.
        /// </summary>
        public static int RTK_Get_MultiHID(UInt16 vendor_id, UInt16 product_id)
        {
            return (RTK_HUB.RTK_Get_MultiHID(vendor_id, product_id));

        }
        /// <summary>
        /// mutiHIDindex goes to RTK_HUB unchanged, and the int result is returned unchanged.
        /// </summary>
        public static int RTK_Open_mutiHID(int mutiHIDindex)
        {
            return (RTK_HUB.RTK_Open_mutiHID(mutiHIDindex));
        }
        #endregion
        #region VIA
        /// <summary>
        /// Forwards to VIA_HUB.VIA_find_Device and returns its int without interpreting it.
        /// </summary>
        public static int VIA_find_Device()
        {

            return (VIA_HUB.VIA_find_Device());
        }

        /// <summary>
        /// Closes using only the VIA pointer from the converted handle. The index is not checked,
        /// so for any handle this passes whatever the VIA field holds.
        /// </summary>
        public static void VIA_Device_Close(DDC.Monitor_Handle m_handle)
        {
            VIA_HUB.VIA_Close(HandleConvertVIA(m_handle).VIA);
        }

        /// <summary>
        /// str is a buffer the caller allocates and the hub fills. No length is passed here, so the
        /// hub sees only the array itself.
        /// </summary>
        public static void GetSocModel_VIA(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            VIA_HUB.GetSocModel_VIA(HandleConvertVIA(m_handle), str);
        }

        /// <summary>
        /// Same buffer rule as GetSocModel_VIA, for the product ID.
        /// </summary>
        public static void GetSocProductID_VIA(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            VIA_HUB.GetSocProductID_VIA(HandleConvertVIA(m_handle), str);
        }

        /// <summary>
        /// Calls Gen_HUB.GetSocModel_Genesys; the DDC method name is shorter than the hub's.
        /// </summary>
        public static void GetSocModel_Gen(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            Gen_HUB.GetSocModel_Genesys(HandleConvertGen(m_handle), str);
        }

        /// <summary>
        /// Calls Gen_HUB.GetSocProductID_Genesys with the converted handle and the caller's buffer.
        /// </summary>
        public static void GetSocProductID_Gen(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            Gen_HUB.GetSocProductID_Genesys(HandleConvertGen(m_handle), str);
        }

        /// <summary>
        /// Realtek variant, reached through RTK_HUB with the RTK conversion, so MS_Handle is not
        /// passed along.
        /// </summary>
        public static void GetSocModel_Realtek(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            RTK_HUB.GetSocModel_Realtek(HandleConvertRTK(m_handle), str);
        }

        /// <summary>
        /// Fills the caller's buffer with the product ID through RTK_HUB.
        /// </summary>
        public static void GetSocProductID_Realtek(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            RTK_HUB.GetSocProductID_Realtek(HandleConvertRTK(m_handle), str);
        }

        /// <summary>
        /// The MTK query goes through VIA_HUB and HandleConvertVIA, not through a separate hub.
        /// </summary>
        public static void GetSocModel_MTK(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            VIA_HUB.GetSocModel_MTK(HandleConvertVIA(m_handle), str);
        }

        /// <summary>
        /// Product ID for MTK, also through VIA_HUB.
        /// </summary>
        public static void GetSocProductID_MTK(DDC.Monitor_Handle m_handle, Byte[] str)
        {
            VIA_HUB.GetSocProductID_MTK(HandleConvertVIA(m_handle), str);
        }

        #endregion
        #region flash VIA


        /// <summary>
        /// Builds a fresh VIA_HUB handle only to hold dev, then passes mon_handle.VIA, which is dev
        /// itself. The call therefore receives the same pointer as if dev were passed directly.
        /// ISPFlash and Model are forwarded unchanged and the int result is returned as is.
        /// </summary>
        public static int VIA_NovaFlash(IntPtr dev, string filename, int ISPFlash, int Model)
        {
            VIA_HUB.Monitor_Handle mon_handle = new VIA_HUB.Monitor_Handle();
            mon_handle.VIA = dev;
            return VIA_HUB.VIA_NovaFlash(mon_handle.VIA, filename, ISPFlash, Model);

        }
        /// <summary>
        /// Same pattern as VIA_NovaFlash, but through the MTK field. filename reaches
        /// VIA_HUB.MTKFlash unchecked.
        /// </summary>
        public static int MTKFlash(IntPtr dev, string filename)
        {
            VIA_HUB.Monitor_Handle mon_handle = new VIA_HUB.Monitor_Handle();
            mon_handle.MTK = dev;
            return VIA_HUB.MTKFlash(mon_handle.MTK, filename);
        }

        #endregion
        #region flash Realtek
        /// <summary>
        /// Passes its six arguments, in the same order, to RTK_HUB.fnNewFlashBIOS and returns the
        /// UInt32 result. FilePath is not checked here.
        /// </summary>
        public static UInt32 RTK_fnNewFlashBIOS(int srcType, int id, UInt16 vid, UInt16 pid, bool BootCode, string FilePath)
        {

            return (RTK_HUB.fnNewFlashBIOS(srcType, id, vid, pid, BootCode, FilePath));

        }
        #endregion
    }
}
