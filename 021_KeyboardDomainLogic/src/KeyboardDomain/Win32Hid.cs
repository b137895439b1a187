using System.Runtime.InteropServices;
using VideoFocusDLL.DomainModel;

namespace KeyboardDomain
{
    /// <summary>
    /// The user32 RAWINPUT layout that HotKeyManagerWpf reads: the header followed by the mouse, keyboard or
    /// HID data at the same place. For a HID report, keyboard.Makecode overlays the low half of dwSizeHid and
    /// keyboard.Message the first four report bytes.
    /// </summary>
    public static class Win32Hid
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct InputData
        {
            public RAWINPUTHEADER header;
            public RawData data;
        }

        [StructLayout(LayoutKind.Explicit)]
        public struct RawData
        {
            [FieldOffset(0)]
            public RawMouse mouse;
            [FieldOffset(0)]
            public RawKeyboard keyboard;
        }

        /// <summary>RAWKEYBOARD.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RawKeyboard
        {
            public ushort Makecode;
            public ushort Flags;
            public ushort Reserved;
            public ushort VKey;
            public uint Message;
            public uint ExtraInformation;
        }

        /// <summary>RAWMOUSE; ulButtons holds usButtonFlags (low half) and usButtonData (high half).</summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct RawMouse
        {
            [FieldOffset(0)]
            public ushort usFlags;
            [FieldOffset(4)]
            public uint ulButtons;
            [FieldOffset(8)]
            public uint ulRawButtons;
            [FieldOffset(12)]
            public int lLastX;
            [FieldOffset(16)]
            public int lLastY;
            [FieldOffset(20)]
            public uint ulExtraInformation;
        }
    }
}
