using System;
using System.Runtime.InteropServices;

namespace BelveLio
{
    /// <summary>
    /// Each family starts at its own base: keyboards 0x2xxx, mice 0x3xxx, others 0x4xxx. Keyboard
    /// variants count up from the base, for example K_XK700_105 = 0x2002 and K_XK700_109 = 0x2004.
    /// </summary>
    public enum DEVICE_ID : int
    {
        K_XK700_104 = 0x2001, K_XK700_105, K_XK700_106, K_XK700_109,
        K_K7_104 = 0x2011, K_K7_105, K_K7_106, K_K7_109,
        K_K9_104 = 0x2021, K_K9_105,
        K_K1_104 = 0x2031, K_K1_105,
        M_XM300 = 0x3001,
        M_M3 = 0x3002,
        M_M5 = 0x3003,
        M_M2 = 0x3004,
        M_M4 = 0x3005,
        X_1070IXEB = 0x4001,
        X_1080IXEB = 0x4002,
        X_XTC700 = 0x4003,
        X_XC300W = 0x4004,
        X_XC700W = 0x4005,
        X_XH300 = 0x4006,
        X_H5 = 0x4007,
        X_AC300W = 0x4008,
        X_ATC700 = 0x4009,
        X_P7 = 0x400A,
        X_AC300W_LITE = 0x400B,
        X_ATC800 = 0x400C,
        X_GAMINGBOX = 0x400D,
        X_AIO = 0x400E,
        X_AMP900 = 0x400F,
        X_208TIXEB = 0x4010,
        X_AC700G = 0x4011,
        X_AIOV2 = 0x4012,
        X_AIO_NO_LED = 0x4013,
        X_P1200W = 0x4014,
        X_AIOV2H = 0x4015,
        X_AIOV2EX = 0x4016,
    }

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

    public enum LED_TYPE : int
    {
        UNKNOWN = -1,
        VGA,
        KEYBOARD,
        MOUSE,
        POWER,
        CASE,
        COOLER,
        SINGLE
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

}
