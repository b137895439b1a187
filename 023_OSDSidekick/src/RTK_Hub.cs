using System;
using System.Runtime.InteropServices;


namespace OSDSidekick
{
    /// <summary>
    /// Managed wrapper over the native monitor-control library of the Realtek HID hubs (handle index 1),
    /// in the form of Gen_HUB: every entry point uses Cdecl and takes this class's Monitor_Handle by value.
    /// Only the functions DDC and OSD_Interface call are declared.
    /// </summary>
    public class RTK_HUB
    {
        /// <summary>
        /// Same layout as Gen_HUB.Monitor_Handle: passed by value to the native calls.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Monitor_Handle
        {
            /// <summary>
            /// Passed by value to every native call, so field order and types must match the native
            /// struct. On x64, index takes 4 bytes plus 4 bytes of padding before VIA, so the
            /// struct is 4+4+8+8+4+4+8 = 40 bytes. Each call works on a copy, and nothing the
            /// library writes into it comes back to the caller.
            /// </summary>
            public int index;
            public IntPtr VIA;
            public IntPtr MTK;
            public Int32 Realtek;
            public Int32 Genesys;
            public IntPtr MS_Handle;
        }

        /// <summary>
        /// The library is loaded at the first call of any method in this class, not when the class
        /// loads. A missing file therefore shows up there as DllNotFoundException. A 32-bit process
        /// cannot load an x64 library. The bool result is marshalled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool DLL_init();

        /// <summary>
        /// vendor_id and product_id are the 16-bit USB ids. The method name is the export name the
        /// runtime looks up, so names such as RTK_Open_mutiHID, SetPBPSouce and the Seltevia
        /// setters must keep their spelling.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 RTK_Get_MultiHID(UInt16 vendor_id, UInt16 product_id);

        /// <summary>
        /// Takes an index, not a Monitor_Handle. Which device is open is held inside the library
        /// rather than in the managed handle.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 RTK_Open_mutiHID(Int32 mutiHIDindex);

        /// <summary>
        /// Neither close nor release takes a handle or an index. What they end is state held inside
        /// the native library, so they affect every handle at once.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RTK_HID_Close();

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RTK_HND_Release();

        /// <summary>
        /// ary is pinned and passed as a raw pointer with no length. The array must be at least as
        /// large as whatever the library writes, and the text is read back from the same array
        /// after the call.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSocModel_Realtek(Monitor_Handle m_handle, byte[] ary);

        /// <summary>
        /// Same rule as GetSocModel_Realtek: the caller sizes str, because no length goes to the
        /// library.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSocProductID_Realtek(Monitor_Handle m_handle, byte[] str);

        /// <summary>
        /// FilePath goes out as an ANSI char string by default, so characters outside the system
        /// code page do not reach the library unchanged. BootCode is marshalled as a 4-byte BOOL.
        /// vid and pid are the 16-bit USB ids, passed here instead of a Monitor_Handle.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt32 fnNewFlashBIOS(Int32 srcType, Int32 id, UInt16 vid, UInt16 pid, bool BootCode, String FilePath);

        /// <summary>
        /// Getters return 16 bits but setters take one byte. A value above 255 must be brought into
        /// range before the call, because an unchecked cast keeps only the low byte: (byte)300 is
        /// 44.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetLocalDimming(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLocalDimming(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetOverClock(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOverClock(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetLightEnhance(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLightEnhance(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetColorEnhance(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetColorEnhance(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetDarkEnhance(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDarkEnhance(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetRSaturation(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRSaturation(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetRHue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRHue(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetGSaturation(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGSaturation(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetGHue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGHue(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetBSaturation(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBSaturation(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetBHue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBHue(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetCSaturation(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCSaturation(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetCHue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCHue(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetMSaturation(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMSaturation(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetMHue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMHue(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetYSaturation(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetYSaturation(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetYHue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetYHue(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetRotate(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRotate(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetBrightness(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBrightness(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetContrast(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetContrast(Monitor_Handle m_handle, byte x);

        /// <summary>
        /// No getter for sharpness is declared here. The current value is read back only through
        /// UI_Value.CurrentSharpness from AssignValues.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSharpness(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetBlackEQ(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetBlackEQ(Monitor_Handle m_handle, byte x);

        /// <summary>
        /// No getter for colour temperature is declared. The value is read back through
        /// UI_Value.CurrentColorTemperature.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetColorTemperature(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetR(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetG(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetB(Monitor_Handle m_handle, byte x);

        /// <summary>
        /// No getter for gamma is declared. The value is read back through UI_Value.CurrentGamma.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamma(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetColorVibrance(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOverDrive(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetAIM(Monitor_Handle m_handle);

        /// <summary>
        /// ON and OFF are separate exports with no value argument. The state is chosen by which
        /// entry point is called, and GetAIM reads it back as a number.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAIMON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAIMOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLowBlueLight(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFreeSyncOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFreeSyncON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSuperResolution(Monitor_Handle m_handle, byte x);

        /// <summary>
        /// The three PIP/PBP states are three exports. There is no setter that takes the state as a
        /// number.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPIP_PBPOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPIP_PBP2PIP(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPIP_PBP2PBP(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPBPSouce(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPBPDisplaySW(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPBPAudioSW_M(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPBPAudioSW_S(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPBPAudioSWMain(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPBPAudioSWSub(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPIPSize(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPIPLocation(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetDASHOn(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDASHON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDASHOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDASHLocationUP(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDASHLocationDOWN(Monitor_Handle m_handle);

        /// <summary>
        /// The sensor setters take a double, not a byte. Fractional readings reach the library
        /// unchanged, and the byte range rule of the settings does not apply.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPU_Temp(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPU_Freq(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPU_Fan(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPU_Usage(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPU_Temp(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPU_Freq(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPU_Fan(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPU_Usage(Monitor_Handle m_handle, double x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetRefreshOn(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRefreshON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRefreshOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetTimer_UP_DOWN(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerUP(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerDOWN(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerOFF(Monitor_Handle m_handle);

        /// <summary>
        /// Minutes and seconds are separate bytes, so a duration in seconds is split first: 150 s
        /// gives min 2, sec 30. Each byte holds at most 255.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimer(Monitor_Handle m_handle,byte min, byte sec);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetGameTimerPauseContinue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerContinue(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGamingTimerPause(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCounterON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCounterOFF(Monitor_Handle m_handle);

        /// <summary>
        /// Read as 16 bits but written as one byte through SetCounter_value, so a counter above 255
        /// cannot be set back as read.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetCounter_value(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCounter_value(Monitor_Handle m_handle, byte value);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationLeftTop(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationLeftCenter(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationLeftBottom(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationRightTop(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationRightCenter(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSelteviaLocationRightBottom(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetPictureMode(Monitor_Handle m_handle);

        /// <summary>
        /// Each picture mode has its own export with no argument. GetPictureMode returns a number,
        /// and this class holds no map from that number to these entry points.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetStandard_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetStandard_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSELTEVIA_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFPS_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFPS_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRTS_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRTS_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMovie_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMovie_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetReader_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetReader_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetsRGB_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetsRGB_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom1_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom1_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom2_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom2_AOR(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom3_GBT(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCustom3_AOR(Monitor_Handle m_handle);

        /// <summary>
        /// The input is read as a number but set through one export per input. KVM B and KVM C
        /// below each have their own separate set of input exports.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetInput(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_HDMI1(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_HDMI2(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_DP(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetInput_TYPEC(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetAudioInput(Monitor_Handle m_handle,byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTrans(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOSDDisplayTime(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetLEDIndicator(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWUp(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWDown(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWRight(Monitor_Handle m_handle, byte x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetQuickSWLeft(Monitor_Handle m_handle, byte x);

        /// <summary>
        /// little_pic is a raw pointer that the marshaller neither copies nor pins. The caller must
        /// pass pinned or unmanaged memory that stays valid for the whole call and is freed by the
        /// caller afterwards.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void preview_crosshair(Monitor_Handle m_handle, byte style_number, byte y, IntPtr little_pic, int color_index,int tm_i);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetCrosshair(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshairOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair1ON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair2ON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair3ON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCrosshair4ON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetFirmwareVer(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetMouseDPITitle(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMouseDPITitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMouseDPITitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUTempTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUTempTitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUFreqTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUFreqTitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUFanTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUFanTitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUUsageTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCPUUsageTitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUTempTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUTempTitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUFreqTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUFreqTitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUFanTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUFanTitleOFF(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUUsageTitleON(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGPUUsageTitleOFF(Monitor_Handle m_handle);

        /// <summary>
        /// The only setter in this class that takes a full int instead of a byte, so a DPI above
        /// 255 passes without truncation.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMouse_DPI(Monitor_Handle m_handle,int x);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Picture_Reset(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetNumber(Monitor_Handle m_handle,byte number);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetPictureSingleReset(Monitor_Handle m_handle, byte number);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetKVM_BC(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVM_B(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVM_C(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetKVMB_Input(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMB_Input_HDMI1(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMB_Input_HDMI2(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMB_Input_DP(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMB_Input_TYPEC(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt16 GetKVMC_Input(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMC_Input_HDMI1(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMC_Input_HDMI2(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMC_Input_DP(Monitor_Handle m_handle);

        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetKVMC_Input_TYPEC(Monitor_Handle m_handle);

        /// <summary>
        /// Same layout as Gen_HUB.UI_Value and DDC.UI_Value (DDC.CopyStruct reinterprets it by layout).
        /// </summary>
        public struct UI_Value
        {
            /// <summary>
            /// No StructLayout is given, but a C# struct is sequential by default. The 70 UInt16
            /// fields therefore sit in declared order with no padding: 140 bytes, with CurrentPivot
            /// at offset 138. Inserting, removing or reordering a field shifts every later field,
            /// both for the native copy and for DDC.CopyStruct.
            /// </summary>
            public UInt16 CurrentRefreshOn;
            public UInt16 CurrentCounter_OnOff;
            public UInt16 CurrentGameTimer_On;
            public UInt16 CurrentSelteviaLocation;
            public UInt16 CurrentAudioInput;
            public UInt16 CurrentBlackEQ;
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
            public UInt16 CurrentPivot;
        }

        /// <summary>
        /// Returns every current value in one call, by value. Under the x64 convention a 140-byte
        /// struct comes back through a buffer supplied by the caller, which the marshaller sets up.
        /// A layout mismatch with the native struct shows as shifted values, not as an error.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UI_Value AssignValues(Monitor_Handle m_handle);

        /// <summary>
        /// Returns the same struct with the same layout as AssignValues, so both entry points must
        /// agree with that one native definition.
        /// </summary>
        [DllImport("RTKLib_x64.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UI_Value AssignValues5051(Monitor_Handle m_handle);

    }
}
