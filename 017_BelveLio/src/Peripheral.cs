/*
 * Wraps a native peripheral handle from InvkGvPeripheral. A constructor gets the handle from
 * GvPerilNew or adopts a given pointer, each instance member passes that handle to a matching
 * GvPeril call, and the finalizer releases it with GvPerilDelete. Most calls store their native
 * status in LastError and return it. Getters pass a fresh struct or int by reference and return
 * what the native side wrote into it. Device info is cached after the first read, the two list
 * methods query a size and then fill an unmanaged buffer, and LODSetting converts to and from the
 * native LOD_SETTING struct.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BelveLio
{
    public class Peripheral
    {
        /// <summary>
        /// Status of the most recent native call that records one; Count, DeviceType and
        /// EnumDevices leave it unchanged.
        /// </summary>
        public int LastError;
        static private int[] K7KeyIndex = { 0, 1, 2, 5, 9, 11, 12, 13, 14, 15, 16, 17, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 
33, 36, 38, 39, 40, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 55, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69, 70, 71, 72, 
73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 
105, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 106, 54, 34 };
        static private int[] K9KeyIndex = { 0, 6, 12, 30, 54, 60, 72, 78, 84, 90, 96, 102, 114, 121, 1, 13, 19, 25, 31, 37, 43, 49, 55, 61, 67, 79, 91, 103, 109, 115, 2, 8, 
14, 20, 26, 32, 38, 44, 50, 56, 62, 68, 80, 104, 110, 116, 123, 3, 9, 15, 21, 27, 33, 39, 45, 51, 57, 63, 69, 74, 81, 87, 93, 99, 105, 
111, 117, 4, 10, 16, 22, 28, 34, 40, 46, 52, 58, 64, 70, 76, 82, 88, 94, 100, 106, 112, 118, 124, 5, 17, 23, 29, 35, 41, 47, 53, 59, 65, 71, 
77, 83, 89, 95, 101, 122 };

        /// <summary>豸LODֵ</summary> 
        public class LODSetting
        {
            public int nSqualMin { get; set; }
            /// <summary>½</summary>
            public int nShutterLower { get; set; }
            /// <summary>Ͻ</summary>
            public int nShutterUpper { get; set; }
            /// <summary>Ƿϻɹ</summary>
            public bool bCompleted { get; set; }
            /// <summary>
            /// Zeroes all three values and leaves bCompleted false; DisableLOD sends exactly this
            /// all-zero setting to the device.
            /// </summary>
            public LODSetting()
            {
                nSqualMin = nShutterLower = nShutterUpper = 0;
                bCompleted = false;
            }
            /// <param name="setting">LODֵ</param>
            public LODSetting(LOD_SETTING setting)
            {
                // Copies the native values and marks the setting complete; in this file it is
                // built from the struct that GetManualCal fills.
                nShutterLower = setting.nShutterLower;
                nShutterUpper = setting.nShutterUpper;
                nSqualMin = setting.nSqualMin;
                bCompleted = true;
            }
            /// <summary>LODֵ溯ݲṹ</summary>
            /// <returns>ָʹݲṹ</returns>
            public LOD_SETTING toVal()
            {
                // bCompleted has no native counterpart and is dropped here.
                return new LOD_SETTING() { nShutterLower = nShutterLower, nShutterUpper = nShutterUpper,  nSqualMin = nSqualMin };
            }
            /// <summary>˽ǳ</summary>
            public LODSetting Clone()
            {
                // Every member is a value type, so this shallow copy does not share state with the
                // original.
                return (LODSetting)MemberwiseClone();
            }
        }        

        uint DeviceId;
        /// <summary>
        /// Cached result of GetInfo; null until the first native read.
        /// </summary>
        private DEVICE_INFO? info; 
        /// <summary>
        /// Native handle released in the finalizer; IntPtr.Zero means no handle.
        /// </summary>
        private IntPtr p = IntPtr.Zero;

        /// <summary>ͨ豸ID豸Ƿ</summary>
        /// <param name="dwVID">豸IDVID</param>
        /// <param name="dwPID">豸IDPID</param>
        public Peripheral(UInt32 dwVID, UInt32 dwPID)
        {
            // Any exception from the native calls is swallowed, which leaves p at IntPtr.Zero;
            // later calls then pass a zero handle, and GetInfo returns an empty DEVICE_INFO.
            try
            {
                if (p != IntPtr.Zero)
                {
                    InvkGvPeripheral.GvPerilDelete(p);
                }
                p = InvkGvPeripheral.GvPerilNew(dwVID, dwPID);
                // Only the PID is kept; the VID is not stored.
                DeviceId = dwPID;
            }catch(Exception)
            {
                 
            }
        }

        /// <summary>ʹָ봴</summary>
        /// <param name="pointer">ָ</param>
        public Peripheral(IntPtr pointer)
        {
            if (p != IntPtr.Zero)
            {
                InvkGvPeripheral.GvPerilDelete(p);
            }
            // The finalizer passes this pointer to GvPerilDelete, so it is deleted when this
            // object is collected.
            p = pointer;
        }

        ~Peripheral()
        {
            // Exceptions from the native delete are swallowed so they cannot escape the finalizer
            // thread.
            try
            {
                if (p != IntPtr.Zero)
                {
                    InvkGvPeripheral.GvPerilDelete(p);
                }
            }
            catch (Exception)
            {

            }
            p = IntPtr.Zero;
        }

        /// <summary>캯ֲͬļֵ</summary>
        /// <param name="nIndex">ֲ</param>
        public int KeyIndex(int nIndex)
        {
            int[] keyIndex = { 0, 1, 2, 5, 9, 10, 12, 13, 14, 15, 16, 17, 19, 20, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 34, 37, 39, 40, 41, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 57, 61, 62, 63, 64, 66, 67, 68, 
69, 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 110, 112, 113, 114, 
115, 116, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 111, 56 };

            // Indexes at or past the end of the table map to 0 instead of throwing; a negative
            // index still throws IndexOutOfRangeException.
            if (nIndex >= keyIndex.Length)
            {
                return 0;
            }
            return keyIndex[nIndex];
        }


        /// <summary>ȡ豸</summary>
        public Int32 Count
        {
            get
            {
                return InvkGvPeripheral.GvPerilGetCount(p);
            }
        }

        /// <summary>ٻ</summary>
        public Int32 Destroy()
        {
            // p stays set after this call, so the finalizer still passes it to GvPerilDelete
            // later.
            return (LastError = InvkGvPeripheral.GvPerilDestroy(p));
        }

        /// <summary>ݵ̳</summary>
        public Int32 LoadMemory()
        {
            return (LastError = InvkGvPeripheral.GvPerilLoadMemory(p, 0));
            
        }

        /// <summary>豸ϢľԼݵķѡӦѰ</summary>
        /// <param name="nIndex">豸</param>
        /// <returns>豸Ϣṹ</returns>
        public DEVICE_INFO GetInfo(int nIndex = 0)
        {
            // This local shadows the cached field and is used only when a native read happens.
            DEVICE_INFO info = new DEVICE_INFO();
            if (p != IntPtr.Zero)
            {
                // A read happens while nothing is cached or the cached sVersion is null or empty,
                // so an incomplete first read is repeated on the next call; the result is cached
                // even if the call failed.
                if (!this.info.HasValue || string.IsNullOrEmpty(this.info.Value.sVersion))
                {
                    LastError = InvkGvPeripheral.GvPerilGetInfo(p, ref info, nIndex);
                    this.info = info;
                }                
            }
            // With a zero handle and no cache, a default DEVICE_INFO is returned and LastError is
            // left untouched.
            if (this.info.HasValue)
            {
                return this.info.Value;
            }
            else
            {
                return new DEVICE_INFO();
            }
        }

        /// <summary>豸ͣȫ״ֵ̬ʾ</summary>
        public DEVICE_TYPE DeviceType
        {
            get
            {
                return InvkGvPeripheral.GvPerilGetType(p);
            }
        }
        /// <summary>豸</summary>
        public int KeyCount
        {
            get
            {
                int key_count = 0;

                // If the native call does not write a count, the initial 0 is returned and
                // LastError holds the status.
                LastError = InvkGvPeripheral.GvPerilGetKeyCount(p, ref key_count, 0);

                return key_count;
            }
        }

        /// <summary>趨豸ǰãԷǵǰü豸ã1-5</summary>
        /// <param name="nProfile">1-5</param>
        public int SetProfile(int nProfile)
        {
            // nProfile is passed unchanged; no range check is done here.
            return (LastError = InvkGvPeripheral.GvPerilSetProfile(p, nProfile, 0));
        }

        /// <summary>ȡ豸ǰ</summary>
        public int profile
        {
            get
            {
                int profile = 0;
                LastError = InvkGvPeripheral.GvPerilGetProfile(p, ref profile, 0);

                return profile;
            }
        }

        /// <summary>趨豸DPIУآֻ漸UIDPIֵźֱӵãֻDPIֵ5600DPI</summary>
        /// <param name="nDpiIndex">0:400DPIֵ1:800DPIֵ2:1600DPIֵ3:3200DPIֵ4:5200DPIֵ</param>
        public int SelDPI(int nDpiIndex)
        {
            // nDpiIndex goes straight to the native call without a range check.
            return (LastError = InvkGvPeripheral.GvPerilSelDPI(p, nDpiIndex, 0));
        }

        /// <summary>趨豸DPIֵ趨ɺ豸DPIֵԶĵǰDPIֵ</summary>
        /// <param name="dpi">豸DPIṹ</param>
        public int SetDPI(DPI_VAL dpi)
        {
            // The current slot is read through the dpi property before the write, so the selection
            // can be restored afterwards.
            int last_dpi_index = this.dpi.nIndex;

            LastError = InvkGvPeripheral.GvPerilSetDPI(p, dpi, 0);

            // Waits 100 ms between the write and the reselect.
            Thread.Sleep(100);

            // SelDPI overwrites LastError, so the value returned is the status of the reselect and
            // not of GvPerilSetDPI.
            SelDPI(last_dpi_index);

            return LastError;
        }

        /// <summary>ȡָDPIõ</summary>
        /// <param name="nDpiIndex">0:400DPIֵ1:800DPIֵ2:1600DPIֵ3:3200DPIֵ4:5200DPIֵ</param>
        /// <returns>DPIýṹ</returns>
        public DPI_VAL GetDPI(int nDpiIndex)
        {
            DPI_VAL dpi = new DPI_VAL();

            // The struct goes in with nIndex set to the requested slot; for example, GetDPI(2)
            // returns a struct with nIndex 2 plus whatever the native call wrote.
            dpi.nIndex = nDpiIndex;

            LastError = InvkGvPeripheral.GvPerilGetDPI(p, ref dpi, 0);

            return dpi;
        }

        /// <summary>ǰ豸DPIֵ</summary>
        public DPI_VAL dpi
        {
            get
            {

                DPI_VAL dpi = new DPI_VAL();

                // Each read queries the device again with no caching, and it changes LastError
                // even though this is a property.
                LastError = InvkGvPeripheral.GvPerilGetCurDPI(p, ref dpi, 0);

                return dpi;
            }
        }

        /// <summary>趨豸</summary>
        /// <param name="sideButton">ȡУзָ</param>
        public int SetSideButton(int sideButton)
        {
            return (LastError = InvkGvPeripheral.GvPerilSetSide_Button(p, sideButton, 0));
        }

        /// <summary>ȡ豸</summary>
        public int GetSideButton()
        {
            int sideButton = 0;

            // The initial 0 is returned if the native call writes nothing.
            LastError = InvkGvPeripheral.GvPerilGetSide_Button(p, ref sideButton, 0);

            return sideButton;
        }

        /// <summary>趨豸ѯ</summary>
        /// <param name="nReportRate">125,250,500,1000</param>
        public int SetReportRate(int nReportRate)
        {
            // nReportRate is not checked against the listed rates; it is passed as given.
            return (LastError = InvkGvPeripheral.GvPerilSetReportRate(p, nReportRate, 0));
        }

        /// <summary>ȡ豸ѯ</summary>
        public int GetReportRate()
        {
            int nReportRate = 0;
            LastError = InvkGvPeripheral.GvPerilGetReportRate(p, ref nReportRate, 0);
            return nReportRate;
        }

        /// <summary>趨ָ豸ܰ</summary>
        /// <param name="fnkey">ܰṹ</param>
        public int SetKeyMapping(KEY_FUN fnkey)
        {
            return (LastError = InvkGvPeripheral.GvPerilSetKeyMapping(p, fnkey, 0));
        }

        /// <summary>ȡָºŵ亯ʹܰ</summary>
        /// <param name="nIndex">豸</param>
        /// <param name="nProfile">ú0ȡ,ȡܰĲźͶΪ˨,Ӧˢ,̬ƴ¼,ʹݶܰ˨ȡ׼ֵ</param>
        /// <returns>ܰṹ</returns>
        public KEY_FUN GetKeyMapping(int nIndex, int nProfile)
        {
            // KEY_FUN is seeded with the key index and profile before the native call fills in the
            // rest.
            KEY_FUN fn = new KEY_FUN(nIndex, nProfile);

            LastError = InvkGvPeripheral.GvPerilGetKeyMapping(p, ref fn, 0);

            return fn;
        }

        /// <summary>趨ֵ</summary>
        /// <param name="nProfile">üa</param>
        public int SetKeyMappingDefault(int nProfile)
        {
            return (LastError = InvkGvPeripheral.GvPerilSetKeyMappingDefault(p, nProfile, 0));
        }
        /// <summary>趨豸</summary>
        /// <param name="macros">ṹ</param>
        public int SetMacrosKey(MACROS macros)
        {
            return (LastError = InvkGvPeripheral.GvPerilSetMacrosKey(p, macros, 0));
        }

        /// <summary>ȡ豸</summary>
        /// <param name="nIndex">豸ţطIndexֽ䱾ݿⲻIndex</param>
        public MACROS GetMacrosKey(int nIndex)
        {
            MACROS mcr = new MACROS();

            // alloc is called on the struct before nIndex is set and the struct is passed by
            // reference to the native read.
            mcr.alloc();

            mcr.nIndex = nIndex;

            LastError = InvkGvPeripheral.GvPerilGetMacrosKey(p, ref mcr, 0);

            return mcr;
        }

        /// <summary>ȡ豸ĺб</summary>
        /// <returns>б</returns>
        public MACROS_ATTR[] GetMacrosList()
        {
            int size = 0;

            // The first call passes a null buffer, so the native side only reports the entry count
            // in size.
            LastError = InvkGvPeripheral.GvPerilGetMacrosList(p, (IntPtr)0, ref size, 0);

            MACROS_ATTR[] attrs = new MACROS_ATTR[size];

            int unit_size = Marshal.SizeOf(typeof(MACROS_ATTR));
            // The buffer holds size entries and is freed after copying; for example, with 3
            // entries of 40 bytes, 120 bytes are allocated and entry 2 is read at offset 80.
            IntPtr attr_ps = Marshal.AllocHGlobal(unit_size * size);
            // The second call fills the buffer and can rewrite size; the loop below uses that
            // value.
            LastError = InvkGvPeripheral.GvPerilGetMacrosList(p, attr_ps, ref size, 0);

            for (int i = 0; i < size; i++)
            {
                IntPtr ptr = (IntPtr)((long)attr_ps + i * unit_size);
                attrs[i] = (MACROS_ATTR)Marshal.PtrToStructure(ptr, typeof(MACROS_ATTR));
            }

            Marshal.FreeHGlobal(attr_ps);

            return attrs;
        }

        /// <summary>豸лУ׼ʼ</summary>
        public int StartLiftCut()
        {
            return (LastError = InvkGvPeripheral.GvPerilStartLiftCut(p, 0));
        }
        /// <summary>趨įֶлУ׼</summary>
        public int SetManualCal(LODSetting setting)
        {
            // bCompleted is not sent; only the three values from toVal reach the device.
            return (LastError = InvkGvPeripheral.GvPerilSetManualCal(p, setting.toVal(), 0));
        }
        /// <summary>رжлУܡ</summary>
        public void DisableLOD()
        {
            // The return values of both calls are dropped, and LastError ends up holding the
            // status of SetLODHeightPercentage.
            LODSetting setting = new LODSetting();
            SetManualCal(setting);
            SetLODHeightPercentage(0);
        }
        /// <summary>ȡжлУֵ</summary>
        public LODSetting GetManualCal()
        {
            LOD_SETTING setting = new LOD_SETTING();

            LastError = InvkGvPeripheral.GvPerilGetManualCal(p, ref setting, 0);

            // The wrapped result has bCompleted true even when the native call failed; only
            // LastError tells the two cases apart.
            return new LODSetting(setting);
        }

        /// <summary>趨ж̧߶Ȱٷֱ֣(0--ر)</summary>
        /// <param name="nLODHeightPercentage">ٷֱΣ0 ~ 100</param>
        public int SetLODHeightPercentage(int nLODHeightPercentage)
        {
            // The percentage is passed without being clamped to 0–100.
            return (LastError = InvkGvPeripheral.GvPerilSetLODHeightPercentage(p, nLODHeightPercentage, 0));
        }

        /// <summary>Ƿָ豸</summary>
        /// <param name="dwVID">豸IDVID</param>
        /// <param name="dwPID">豸IDPID</param>
        public static bool IsDevice(UInt32 dwVID, UInt32 dwPID)
        {
            // This temporary instance's handle is released only when the garbage collector
            // finalizes it.
            Peripheral p = new Peripheral(dwVID, dwPID);
            DEVICE_INFO info = p.GetInfo();

            // Both IDs must match; a failed creation yields an empty DEVICE_INFO, which matches
            // only when both given IDs are 0.
            return (info.uPID == dwPID && info.uVID == dwVID);
        }
        /// <summary>ȫβ豸עḽϢ</summary>
        public static DEVICE_INFO[] EnumDevices()
        {
            int size = 0;

            // This is the same size query with a null buffer as in GetMacrosList; the status codes
            // are ignored, and LastError is not set because the method is static.
            InvkGvPeripheral.GvPerilEnumDevices((IntPtr)0, ref size);

            DEVICE_INFO[] attrs = new DEVICE_INFO[size];

            int unit_size = Marshal.SizeOf(typeof(DEVICE_INFO));
            IntPtr attr_ps = Marshal.AllocHGlobal(unit_size * size);
            InvkGvPeripheral.GvPerilEnumDevices(attr_ps, ref size);

            for (int i = 0; i < size; i++)
            {
                // Entries are read at fixed unit_size strides from the start of the buffer.
                IntPtr ptr = (IntPtr)((long)attr_ps + i * unit_size);
                attrs[i] = (DEVICE_INFO)Marshal.PtrToStructure(ptr, typeof(DEVICE_INFO));
            }

            Marshal.FreeHGlobal(attr_ps);

            return attrs;

        }
    }
}
