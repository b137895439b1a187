/*
 * Declares the managed bindings to a native lighting SDK: two static classes with identical
 * P/Invoke signatures that differ only in the module file they load, so a caller can route each
 * call to the class matching the process bitness. It also declares the callback delegate, struct
 * and enums those signatures use. Every entry point returns CorsairError, where CE_Success = 0
 * means success. Enum values cross to native code as plain integers, so each member's number,
 * whether explicit or implied by its position, is part of the contract and must not shift.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Norrano.ULightingEffects.Devices.CorsairV4.Native
{
    [Serializable]
    [SuppressUnmanagedCodeSecurity]
    internal static class CUENativeX64Methods
    {
        /// <summary>
        /// DllImport resolves this constant lazily: the module is loaded on the first call into
        /// this class, and if the file cannot be found, that call throws DllNotFoundException.
        /// </summary>
        [NonSerialized]
        public const string ModuleName = "iCUESDK.x64_2019.dll";

        /// <summary>
        /// ExactSpelling stops the runtime from probing A/W-suffixed export names, and both it and
        /// Cdecl must match how the module exports these functions. The delegate is turned into a
        /// native function pointer, so the caller must keep that delegate instance referenced for
        /// as long as state changes can still arrive, or the garbage collector may free it while
        /// native code holds the pointer.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairConnect(CorsairSessionStateChangedHandler onStateChanged, IntPtr context);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetSessionDetails(IntPtr details);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairDisconnect();

        /// <summary>
        /// The IntPtr is passed untouched, so the caller allocates room for sizeMax entries, frees
        /// it afterwards and reads only as many entries as size reports; CorsairGetLedPositions
        /// uses the same pattern.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetDevices(NmCorsairDeviceFilter filter, int sizeMax, IntPtr devices, out int size);

        /// <summary>
        /// No CharSet is set on these imports, so deviceId strings use the default ANSI string
        /// marshalling.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetDeviceInfo(string deviceId, NmCorsairDeviceInfo deviceInfo);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetLedPositions(string deviceId, int sizeMax, IntPtr ledPositions, out int size);

        /// <summary>
        /// size is the number of color entries the caller has laid out at ledColors; the marshaller
        /// copies nothing, so the buffer must stay valid until the call returns.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairSetLedColors(string deviceId, int size, IntPtr ledColors);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetLedColors(string deviceId, int size, IntPtr ledColors);

        /// <summary>
        /// accessLevel crosses as the integer position of the CorsairAccessLevel member, from 0 for
        /// Shared to 3.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairRequestControl(string deviceId, CorsairAccessLevel accessLevel);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairReleaseControl(string deviceId);

        /// <summary>
        /// The two out parameters report how a property is typed and flagged, which a caller can
        /// check before sizing the buffer passed to CorsairReadDeviceProperty.
        /// </summary>
        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetDevicePropertyInfo(string deviceId, CorsairDevicePropertyId propertyId, uint index, out CorsairDataType dataType, out CorsairPropertyFlag flags);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairReadDeviceProperty(string deviceId, CorsairDevicePropertyId propertyId, uint index, IntPtr property);
    }

    /// <summary>
    /// Mirror of CUENativeX64Methods with only ModuleName changed; any signature edit has to be
    /// repeated here, or the two bitness paths will disagree.
    /// </summary>
    [Serializable]
    [SuppressUnmanagedCodeSecurity]
    internal static class CUENativeX86Methods
    {
        [NonSerialized]
        public const string ModuleName = "iCUESDK_2019.dll";

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairConnect(CorsairSessionStateChangedHandler onStateChanged, IntPtr context);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetSessionDetails(IntPtr details);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairDisconnect();

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetDevices(NmCorsairDeviceFilter filter, int sizeMax, IntPtr devices, out int size);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetDeviceInfo(string deviceId, NmCorsairDeviceInfo deviceInfo);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetLedPositions(string deviceId, int sizeMax, IntPtr ledPositions, out int size);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairSetLedColors(string deviceId, int size, IntPtr ledColors);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetLedColors(string deviceId, int size, IntPtr ledColors);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairRequestControl(string deviceId, CorsairAccessLevel accessLevel);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairReleaseControl(string deviceId);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairGetDevicePropertyInfo(string deviceId, CorsairDevicePropertyId propertyId, uint index, out CorsairDataType dataType, out CorsairPropertyFlag flags);

        [DllImport(ModuleName, CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern CorsairError CorsairReadDeviceProperty(string deviceId, CorsairDevicePropertyId propertyId, uint index, IntPtr property);
    }

    internal delegate void CorsairSessionStateChangedHandler(IntPtr context, NmCorsairSessionStateChanged eventData);

    /// <summary>
    /// Without a StructLayout attribute a C# struct gets sequential layout, so type must stay
    /// before value to keep the native field order.
    /// </summary>
    internal struct NmCorsairProperty
    {
        internal CorsairDataType type;
        internal NmCorsairDataValue value;
    }

    public enum CorsairError
    {
        CE_Success = 0,
        CE_NotConnected = 1,
        CE_NoControl = 2,
        CE_IncompatibleProtocol = 3,
        CE_InvalidArguments = 4,
        CE_InvalidOperation = 5,
        CE_DeviceNotFound = 6,
        CE_NotAllowed = 7
    }

    public enum CorsairSessionState
    {
        Invalid = 0,
        Closed = 1,
        Connecting = 2,
        Timeout = 3,
        ConnectionRefused = 4,
        ConnectionLost = 5,
        Connected = 6
    }

    /// <summary>
    /// The members have implied values 0 to 3 in declaration order, so reordering them changes the
    /// level that CorsairRequestControl asks for.
    /// </summary>
    public enum CorsairAccessLevel
    {
        Shared,
        ExclusiveLightingControl,
        ExclusiveKeyEventsListening,
        ExclusiveLightingControlAndKeyEventsListening,
    }

    /// <summary>
    /// Each array type is its scalar type plus 16: Int32 = 1 gives Int32Array = 17, and String = 3
    /// gives StringArray = 19.
    /// </summary>
    public enum CorsairDataType
    {
        Boolean = 0,
        Int32 = 1,
        Float64 = 2,
        String = 3,
        BooleanArray = 16,
        Int32Array = 17,
        Float64Array = 18,
        StringArray = 19
    }

    /// <summary>
    /// Only the first six members are numbered explicitly, and the rest count on from Mousemat = 5:
    /// Headset is 6, GraphicsCard is 10, DIY_Channel1 to DIY_Channel3 are 11 to 13 and Touchbar is
    /// 14. Inserting a member shifts every member after it.
    /// </summary>
    public enum CorsairLedGroup
    {
        //Keyboard
        Keyboard = 0,
        KeyboardGKeys = 1,
        KeyboardEdge = 2,
        KeyboardOem = 3,

        //Mouse
        Mouse = 4,
        //Mousemat
        Mousemat = 5,

        //Headset
        Headset,
        //Headset stand
        HeadsetStand,

        //Memory module
        MemoryModule,

        //Motherboard
        Motherboard,
        //GPU
        GraphicsCard,

        DIY_Channel1,
        DIY_Channel2,
        DIY_Channel3,

        Touchbar
    }

    /// <summary>
    /// Numbered by position from Invalid = 0, so Escape is 1, F1 is 2 and F12 is 13; adding or
    /// moving a key renumbers everything after it.
    /// </summary>
    public enum CorsairLedIdKeyboard
    {
        Invalid = 0,
        Escape,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12,
        GraveAccentAndTilde,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Zero,
        MinusAndUnderscore,
        EqualsAndPlus,
        Backspace,
        Tab,
        Q,
        W,
        E,
        R,
        T,
        Y,
        U,
        I,
        O,
        P,
        BracketLeft,
        BracketRight,
        CapsLock,
        A,
        S,
        D,
        F,
        G,
        H,
        J,
        K,
        L,
        SemicolonAndColon,
        ApostropheAndDoubleQuote,
        Backslash,
        Enter,
        LeftShift,
        NonUsBackslash,
        Z,
        X,
        C,
        V,
        B,
        N,
        M,
        CommaAndLessThan,
        PeriodAndBiggerThan,
        SlashAndQuestionMark,
        RightShift,
        LeftCtrl,
        LeftGui,
        LeftAlt,
        Space,
        RightAlt,
        RightGui,
        Application,
        RightCtrl,
        LedProgramming,
        Lang1,
        Lang2,
        International1,
        International2,
        International3,
        International4,
        International5,
        PrintScreen,
        ScrollLock,
        PauseBreak,
        Insert,
        Home,
        PageUp,
        Delete,
        End,
        PageDown,
        UpArrow,
        LeftArrow,
        DownArrow,
        RightArrow,

        NonUsTilde,
        Brightness,
        WinLock,
        Mute,
        Stop,
        ScanPreviousTrack,
        PlayPause,
        ScanNextTrack,
        NumLock,
        KeypadSlash,
        KeypadAsterisk,
        KeypadMinus,
        Keypad7,
        Keypad8,
        Keypad9,
        KeypadPlus,
        Keypad4,
        Keypad5,
        Keypad6,
        Keypad1,
        Keypad2,
        Keypad3,
        KeypadComma,
        KeypadEnter,
        Keypad0,
        KeypadPeriodAndDelete,

        VolumeUp,
        VolumeDown,

        MR,
        M1,
        M2,
        M3,
        Fn
    }

    /// <summary>
    /// Implicit numbering runs from FanHD = 1 through EightLedSeriesFan = 6, then Strip = 7, DAP =
    /// 8, Pump = 9, DRAM = 10 and WaterBlock = 11.
    /// </summary>
    public enum CorsairChannelDeviceType
    {
        Invalid = 0,

        //Fan types
        FanHD,
        FanSP,
        FanLL,
        FanML,
        FanQL,
        EightLedSeriesFan,

        //Strip types
        Strip,
        DAP,

        //AIOs & coolers
        Pump,

        //Ram stick
        DRAM,

        //GPU
        WaterBlock
    }

    public enum CorsairDevicePropertyId
    {
        Invalid = 0,

        PropertyArray = 1,
        MicEnabled = 2,
        SurroundSoundEnabled = 3,
        SidetoneEnabled = 4,
        EqualizerPreset = 5,
        PhysicalLayout = 6,
        LogicalLayout = 7,
        MacroKeyArray = 8,
        BatteryLevel = 9,
        ChannelLedCount = 10,
        ChannelDeviceCount = 11,
        ChannelDeviceLedCountArray = 12,
        ChannelDeviceTypeArray = 13,
    }

    /// <summary>
    /// Each type owns one bit, so filters combine with |, and Keyboard | Mouse is 3. All sets every
    /// bit of the uint and so covers bits not named here as well, while Unknown sets none.
    /// </summary>
    [Flags]
    public enum CorsairDeviceType : uint
    {
        Unknown = 0,
        Keyboard = 1,
        Mouse = 1 << 1,
        Mousemat = 1 << 2,
        Headset = 1 << 3,
        HeadsetStand = 1 << 4,
        FanLedController = 1 << 5,
        LedController = 1 << 6,
        MemoryModule = 1 << 7,
        Cooler = 1 << 8,
        Motherboard = 1 << 9,
        GraphicsCard = 1 << 10,
        Touchbar = 1 << 11,
        All = uint.MaxValue
    }

    /// <summary>
    /// The flags combine, so a readable indexed property carries CanRead | Indexed, which is 5.
    /// </summary>
    [Flags]
    public enum CorsairPropertyFlag
    {
        None = 0,
        CanRead = 1 << 0,
        CanWrite = 1 << 1,
        Indexed = 1 << 2
    }
}
