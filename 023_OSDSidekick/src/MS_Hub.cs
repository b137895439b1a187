using System;
using System.Runtime.InteropServices;


namespace OSDSidekick
{
    /// <summary>
    /// Managed wrapper over the native monitor-control library of the monitors reached through their Windows handle (handle index 5),
    /// in the form of Gen_HUB: every entry point uses Cdecl and takes this class's Monitor_Handle by value.
    /// Only the functions DDC and OSD_Interface call are declared.
    /// </summary>
    public class MS_HUB
    {
        /// <summary>
        /// Same layout as Gen_HUB.Monitor_Handle: passed by value to the native calls.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Monitor_Handle
        {
            /// <summary>
            /// Field order and types must match Gen_HUB.Monitor_Handle, because the native side
            /// reads this struct by position.
            /// </summary>
            public int index;
            /// <summary>
            /// Padding follows index up to IntPtr size. In a 64-bit process VIA is at 8, MTK 16,
            /// Realtek 24, Genesys 28 and MS_Handle 32, 40 bytes in all; in a 32-bit process the
            /// offsets are 4, 8, 12, 16 and 20, 24 bytes in all.
            /// </summary>
            public IntPtr VIA;
            public IntPtr MTK;
            /// <summary>
            /// Realtek and Genesys are 4-byte Int32, not pointer-sized. Turning either into IntPtr
            /// moves MS_Handle in a 64-bit process.
            /// </summary>
            public Int32 Realtek;
            public Int32 Genesys;
            public IntPtr MS_Handle;
        }

        /// <summary>
        /// The handle goes by value, so the native side works on a copy and cannot change the
        /// caller's Monitor_Handle. Without an EntryPoint, each method name must match its export
        /// exactly, spelling included.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetLocalDimming(Monitor_Handle m_handle);

        /// <summary>
        /// The DLL is loaded on the first call to any of these. A missing MSLib_x64.dll shows up as
        /// DllNotFoundException at that call, not when MS_HUB is used as a type.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetOverClock(Monitor_Handle m_handle);

        /// <summary>
        /// Setters that take a value carry one byte, so the caller must bring the value into 0..255
        /// before the call. Getters return it widened to 16 bits.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOverClock(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetBrightness(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBrightness(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetContrast(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetContrast(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetSharpness(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSharpness(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetBlackEQ(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBlackEQ(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetColorTemperature(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetColorTemperature(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetR(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetG(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetB(Monitor_Handle m_handle, byte x);

        /// <summary>
        /// GetGamma is the only getter that returns a single Byte, not UInt16. Its declared type
        /// must stay as it is.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Byte GetGamma(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamma(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetColorVibrance(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetColorVibrance(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetOverDrive(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOverDrive(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetAIM(Monitor_Handle m_handle);

        /// <summary>
        /// AIM has no setter with a value: on and off are separate calls, and GetAIM reports which
        /// one is in force.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAIMON(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAIMOFF(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetLowBlueLight(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLowBlueLight(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetFreeSync(Monitor_Handle m_handle);

        /// <summary>
        /// FreeSync is likewise read as one value but set through separate off and on calls.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFreeSyncOFF(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFreeSyncON(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetSuperResolution(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSuperResolution(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetRefreshOn(Monitor_Handle m_handle);

        /// <summary>
        /// Refresh follows the same pattern: GetRefreshOn reads it, SetRefreshON and SetRefreshOFF
        /// set it.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRefreshON(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRefreshOFF(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetTimer_UP_DOWN(Monitor_Handle m_handle);

        /// <summary>
        /// The timer is read as one value and set through three calls, up, down and off.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerUP(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerDOWN(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerOFF(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetGameTimer(Monitor_Handle m_handle);

        /// <summary>
        /// Minutes and seconds are separate bytes, each limited to 0..255 on this side.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimer(Monitor_Handle m_handle,byte min, byte sec);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetGameTimerPauseContinue(Monitor_Handle m_handle);

        /// <summary>
        /// Pause and continue are read together through GetGameTimerPauseContinue but set by two
        /// calls.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerContinue(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerPause(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetCounter_OnOff(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetSelteviaLocation(Monitor_Handle m_handle);

        /// <summary>
        /// Six positions, each with its own setter. GetSelteviaLocation reads the position back as
        /// one value.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationLeftTop(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationLeftCenter(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationLeftBottom(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationRightTop(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationRightCenter(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationRightBottom(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetPictureMode(Monitor_Handle m_handle);

        /// <summary>
        /// Most picture modes come as a _GBT and an _AOR setter. SetSELTEVIA_AOR has no _GBT twin
        /// here, and GetPictureMode reads the current mode back.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetStandard_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetStandard_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSELTEVIA_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFPS_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFPS_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRTS_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRTS_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMovie_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMovie_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetReader_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetReader_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetsRGB_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetsRGB_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom1_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom1_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom2_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom2_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom3_GBT(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom3_AOR(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetInput(Monitor_Handle m_handle);

        /// <summary>
        /// Each input source has its own setter, while GetInput returns the active input as one
        /// value.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_HDMI1(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_HDMI2(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_DP(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_TYPEC(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetTrans(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTrans(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetOSDDisplayTime(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOSDDisplayTime(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetLEDIndicator(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLEDIndicator(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetQuickSWUp(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWUp(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetQuickSWDown(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWDown(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetQuickSWRight(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWRight(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetQuickSWLeft(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWLeft(Monitor_Handle m_handle, byte x);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetCrosshair(Monitor_Handle m_handle);

        /// <summary>
        /// Crosshair is one off call plus four styles, read back through GetCrosshair.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshairOFF(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair1ON(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair2ON(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair3ON(Monitor_Handle m_handle);

        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair4ON(Monitor_Handle m_handle);

        /// <summary>
        /// There is no setter for the firmware version; it is read only.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetFirmwareVer(Monitor_Handle m_handle);

        /// <summary>
        /// Acts on the monitor only: any UI_Value copy the caller holds keeps its old values until
        /// the settings are read again.
        /// </summary>
        [DllImport("MSLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Picture_Reset(Monitor_Handle m_handle);

        /// <summary>
        /// Same layout as Gen_HUB.UI_Value and DDC.UI_Value (DDC.CopyStruct reinterprets it by layout).
        /// </summary>
        public struct UI_Value
        {
            /// <summary>
            /// A C# struct is sequential without an attribute: 70 UInt16 fields, 140 bytes, no
            /// padding. DDC.CopyStruct copies by layout, so adding, removing or reordering a field
            /// shifts every later value.
            /// </summary>
            public UInt16 CurrentRefreshOn;
            public UInt16 CurrentCounter_OnOff;
            public UInt16 CurrentGameTimer_On;
            public UInt16 CurrentSelteviaLocation;
            public UInt16 CurrentAudioInput;
            public UInt16 CurrentBlackEQ;
            /// <summary>
            /// A field's byte offset is 2 x its position. CurrentBrightness is field 6 counting
            /// from 0, so it sits at byte 12.
            /// </summary>
            public UInt16 CurrentBrightness;
            public UInt16 CurrentAimstabilizer;
            public UInt16 CurrentColorVibrance;
            public UInt16 CurrentColorTemperature;
            public UInt16 CurrentContrast;
            public UInt16 CurrentCounter_UP_Dwon;
            public UInt16 CurrentCounter_value;
            public UInt16 CurrentCrosshair;
            public UInt16 CurrentDASHLocation;
            public UInt16 CurrentDyacOn;
            public UInt16 CurrentFreeSync;
            public UInt16 CurrentFirmwareVer;
            public UInt16 CurrentGamma;
            public UInt16 CurrentGameTimer;
            public UInt16 CurrentInput;
            public UInt16 CurrentLEDIndicator;
            public UInt16 CurrentLowBlueLight;
            public UInt16 CurrentSuperResolution;
            public UInt16 CurrentOverDriver;
            public UInt16 CurrentOSDDisplayTime;
            public UInt16 CurrentPIP_PBP_ON_OFF;
            public UInt16 CurrentPBPSouce;
            public UInt16 CurrentPBPDisplaySW;
            public UInt16 CurrentPBPAudioSW;
            public UInt16 CurrentPIPSize;
            public UInt16 CurrentPIPLocation;
            public UInt16 CurrentQuickSWUp;
            public UInt16 CurrentQuickSWDown;
            public UInt16 CurrentQuickSWRight;
            public UInt16 CurrentQuickSWLeft;
            public UInt16 CurrentSharpness;
            public UInt16 CurrentTrans;
            public UInt16 CurrentDASHOn;
            public UInt16 CurrentNC_Level;
            public UInt16 CurrentENC_Mode;
            public UInt16 CurrentDSP_Mode;
            public UInt16 CurrentMouseDPI;
            /// <summary>
            /// The CPU, GPU, FPS and mouse fields sit between monitor values, and they count toward
            /// every later offset just the same.
            /// </summary>
            public UInt16 CurrentCPUTemp;
            public UInt16 CurrentCPUFreq;
            public UInt16 CurrentCPUFan;
            public UInt16 CurrentCPUUsage;
            public UInt16 CurrentGPUTemp;
            public UInt16 CurrentGPUFreq;
            public UInt16 CurrentGPUFan;
            public UInt16 CurrentGPUUsage;
            public UInt16 CurrentFPS;
            public UInt16 CurrentLocalDimming;
            public UInt16 CurrentOverClock;
            public UInt16 CurrentLightEnhance;
            public UInt16 CurrentColorEnhance;
            public UInt16 CurrentDarkEnhance;
            public UInt16 CurrentRSaturation;
            public UInt16 CurrentRHue;
            public UInt16 CurrentGSaturation;
            public UInt16 CurrentGHue;
            public UInt16 CurrentBSaturation;
            public UInt16 CurrentBHue;
            public UInt16 CurrentCSaturation;
            public UInt16 CurrentCHue;
            public UInt16 CurrentMSaturation;
            public UInt16 CurrentMHue;
            public UInt16 CurrentYSaturation;
            public UInt16 CurrentYHue;
            /// <summary>
            /// CurrentPivot is field 69 counting from 0: byte 138, ending the struct at 140.
            /// </summary>
            public UInt16 CurrentPivot;
        }

    }
}
