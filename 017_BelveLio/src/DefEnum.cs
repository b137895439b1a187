using System;
using System.Runtime.InteropServices;

namespace BelveLio
{
    /// <summary>
    /// The numeric values are kept explicit. Inserting a member would shift any stored values that
    /// follow it.
    /// </summary>
    public enum FUN_TYPE : int
    {
        DEFAULT = 0, // 出廠預設
        NONE = 1, // 停用
        MOUSE = 2, // 滑鼠按鍵
        KEYBOARD = 3, // 鍵盤按鍵
        MOUSELOOP = 4, //滑鼠連點
        SCROLL = 5, // 滾輪捲動
        MACROSONCE = 6, //巨集執行
        MACROSLOOP = 7, //巨集連點
        MACROSFIRE = 8, // 巨集壓放執行
        PLUSDPI = 9, // +DPI  
        SUBDPI = 10, // -DPI  
        LOOPDPI = 11, // DPI層級 循環切換 
        SWITCHPRO = 12, // 配置切換
        MEDIA = 13, //多媒體
    }
    public enum DEVICE_TYPE : UInt32
    {
        DEVICE_TYPE_KEYBOARD = 0,//鍵盤  
        DEVICE_TYPE_MOUSE,       //滑鼠  
        DEVICE_TYPE_HEADSET,     //耳機  
        DEVICE_TYPE_POWER,       //電源  
        DEVICE_TYPE_CHASSIS,     //機箱  
        DEVICE_TYPE_GAMEBOX,     //遊戲盒  
        DEVICE_TYPE_MOUSEPAD     //滑鼠墊 
    }

    public enum GVLED_RESULT : UInt32
    {
        GV_LED_API_OK = 0,                  //!< Everything is OK
        GV_LED_API_FAIL = 1,                //!< FAIL 一般性错误
        GV_LED_API_DEVICE_NOT_AVAILABLE = 2 //!< Device is unavailable 设备不可用
    };

    /// <summary>
    /// Values are single bits, so several types can be OR-ed together, for example VGA | MOUSE =
    /// 0x5.
    /// </summary>
    enum LedType
    {
        VGA = 0x0000001,
        KEYBOARD = 0x0000002,
        MOUSE = 0x0000004,
        COOLER = 0x0000008,
        POWER = 0x0000010,
        PERIPHERY = 0x0000020
    };

    public enum MACROS_RUN : int
    {
        EXEC = 0,
        LOOP,
        FIRE,
    }

    public enum MACROS_TIME : int //動作時間
    {
        AUTO = 0, // 自定義 
        FIXEDTIME, // 輸入固定值
        NONE  //實時 
    }

    public enum MACROS_TYPE : int
    {
        KEYBOARDUP = 0,
        KEYBOARDOWN,
        MEDIAUP,
        MEDIADOWN,
        MOUSEUP,
        MOUSEDOWN,
        MOUSEX,
        MOUSEY,
        SCROLLUP,
        SCROLLDOWN,
        DELAY
    }

    /// <summary>
    /// The trailing hex in each comment is the key code for that function. QTY is the count of real
    /// keys and must stay last, one past MUTE.
    /// </summary>
    public enum MEDIA_KEY : int
    {
        BROWSER = 0, //網頁首頁      0xAC

        VOLUP = 1, // 調高音量        0xAF

        VOLDOWN = 2, //調低音量        0xAE

        CACULATOR = 3, // 小算盤        0xB5

        PLAY = 4, // 播放/暫停        0xB3

        STOP = 5, //停止            0xB2

        NEXT = 6, // 向後軌道        0xB0

        PREV = 7, // 向前軌道        0xB1

        EMAIL = 8, // 啟動郵件        0xB4

        COMPUTER = 9, // 我的電腦        0xB7

        MEDIAPLAYER = 10, // 開啟媒體播放程式  0xB6

        SLEEP = 11, // 進入睡眠模式     0x5F

        MUTE = 12, // 靜音          0xAD

        QTY = 13 //數量基数
    }

    /// <summary>
    /// Bit flags so buttons can be combined, for example LEFT | RIGHT = 0x03.
    /// </summary>
    public enum MOUSE_KEY : int
    {
        LEFT = 0x01, RIGHT = 0x02, MIDDLE = 0x04,
        KEY4 = 0x08, KEY5 = 0x10
    }

    /// <summary>
    /// mouse, keyboard and hid all start at offset 8 and overlap. Only the member matching dwType
    /// holds valid data.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct RID_DEVICE_INFO
    {
        [FieldOffset(0)]
        public int cbSize;//sizeof(RID_DEVICE_INFO) = 32  
        [FieldOffset(4)]
        public RawInputDeviceType dwType;//设备类型
        [FieldOffset(8)]
        public RID_DEVICE_INFO_MOUSE mouse;
        [FieldOffset(8)]
        public RID_DEVICE_INFO_KEYBOARD keyboard;
        [FieldOffset(8)]
        public RID_DEVICE_INFO_HID hid;
    }

    public struct RID_DEVICE_INFO_HID
    {
        public int dwVendorId;
        public int dwProductId;
        public int dwVersionNumber;
        public UInt16 usUsagePage;
        public UInt16 usUsage;
    }

    public struct RID_DEVICE_INFO_KEYBOARD
    {
        public int dwType;
        public int dwSubType;
        public int dwKeyboardMode;
        public int dwNumberOfFunctionKeys;
        public int dwNumberOfIndicators;
        public int dwNumberOfKeysTotal;
    }

    public struct RID_DEVICE_INFO_MOUSE
    {
        public int dwId;
        public int dwNumberOfButtons;
        public int dwSampleRate;
        /// <summary>
        /// A managed bool marshals as a 4-byte Win32 BOOL, which keeps the layout aligned.
        /// </summary>
        public bool fHasHorizontalWheel;
    }

    public enum RawInputDeviceInformationCommand : int
    {
        RIDI_DEVICENAME = 0x20000007,
        RIDI_DEVICEINFO = 0x2000000b,
        RIDI_PREPARSEDDATA = 0x20000005
    };

    public enum RawInputDeviceType : int
    {
        RIM_TYPEMOUSE = 0,
        RIM_TYPEKEYBOARD = 1,
        RIM_TYPEHID = 2
    }

    public enum SCROLL_DICT : int
    {
        /// <summary>
        /// Values start at 1, so 0 is not a direction.
        /// </summary>
        UP = 0x01,
        DOWN = 0x02,
        LEFT = 0x03,
        RIGHT = 0x04
    }

    public struct DPI_VAL
    {
        public Int32 nIndex;
        public Int32 nX;
        public Int32 nY;
    }

    public struct GVDEV_INFO
    {
        public IntPtr hidDevice;
        public UInt16 InputReportLen;
        public UInt16 OutputReportLen;
    };

    public struct KEY_FUN_VAL
    {
        public MOUSE_FUN mouse;
        public KEYBOARD_FUN keyboard;
        public MOUSELOOP_FUN mouseloop;
        public SCROLL_FUN scroll;
        public MACROS_FUN macros;
        public MEDIA_FUN media;
    };

    public struct LOD_SETTING
    {
        public int nSqualMin;
        public int nShutterLower;
        public int nShutterUpper;
    };

    public struct MOUSELOOP_FUN
    {
        public MOUSE_KEY msbutton;
        /// <summary>
        /// A byte caps both the repeat count and the delay at 255.
        /// </summary>
        public byte times;
        public byte delay;
    }

    // The structs below are the data Peripheral.cs and HidDriver.cs hand to the native peripheral
    // and HID libraries (InvkGvPeripheral, InvkGvHidDriver), in the layout those libraries read.

    public struct MOUSE_FUN
    {
        public MOUSE_KEY msbutton;
    }

    public struct KEYBOARD_FUN
    {
        public byte modifier;
        public byte keycode;
    }

    public struct SCROLL_FUN
    {
        public SCROLL_DICT dict;
    }

    public struct MACROS_FUN
    {
        public int nIndex;
        public MACROS_RUN run;
        public byte times;
    }

    public struct MEDIA_FUN
    {
        public MEDIA_KEY key;
    }

    /// <summary>
    /// One key's function in one profile: type says which member of val holds the data.
    /// </summary>
    public struct KEY_FUN
    {
        public int nIndex;
        public int nProfile;
        public FUN_TYPE type;
        public KEY_FUN_VAL val;

        public KEY_FUN(int nIndex, int nProfile)
        {
            this.nIndex = nIndex;
            this.nProfile = nProfile;
            type = FUN_TYPE.DEFAULT;
            val = new KEY_FUN_VAL();
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DEVICE_INFO
    {
        public uint uVID;
        public uint uPID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sVersion;
    }

    /// <summary>
    /// One macro: nCount steps, step i is type[i] with value[i] (key code, button, distance or
    /// delay in ms).
    /// </summary>
    public struct MACROS
    {
        public const int MAX_STEPS = 64;

        public int nIndex;
        public int nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STEPS)]
        public MACROS_TYPE[] type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STEPS)]
        public int[] value;

        public void alloc()
        {
            type = new MACROS_TYPE[MAX_STEPS];
            value = new int[MAX_STEPS];
        }
    }

    /// <summary>
    /// One entry of the device's macro list.
    /// </summary>
    public struct MACROS_ATTR
    {
        public int nIndex;
        public int nCount;
    }

    /// <summary>
    /// The search key of HidDriver.Search.
    /// </summary>
    public struct GVHID_INFO
    {
        public ushort VID;
        public ushort PID;
    }

}
