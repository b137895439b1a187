using System;
using System.Runtime.InteropServices;

namespace RgbMonitor
{
    /// <summary>
    /// Each value selects one LED strip, 0x58 for strip 0 and 0x59 for strip 1.
    /// </summary>
    enum LED_Strip : byte
    {
        Strip_0 = 0x58,
        Strip_1 = 0x59,
    }

    /// <summary>
    /// Field order and widths set the byte layout. ProductString needs exactly 28 bytes when
    /// marshalled, so reordering or resizing fields shifts every later offset.
    /// </summary>
    struct IT8297_Info
    {
        public byte ReportId;
        public byte Product;
        public byte DeviceNum;
        public byte StripDetect;
        public uint FW_Ver;
        public ushort Strip_Ctrl_Length0;
        public ushort Reserve0;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        public byte[] ProductString;
        public uint CalStrip3;
        public uint CalStrip0;
        public uint CalStrip1;
        public uint CalStrip2;
        public uint ChipId;
        public uint Reserve1;
    }
    /// <summary>
    /// Field order is the command byte layout, so fields must not be reordered or resized.
    /// </summary>
    struct DataFormat_8297
    {
        public UInt32 Zone_Sel0;        //bit map:0:None, 1:strip 0(CPU fan), 2:strip 1(Sys fan1), 3:strip2(Sys fan2), TBD...
        public UInt32 Zone_Sel1;        //bit map TBD
        public byte Reserve0;          //Reserve
        public byte Mode_Sel;           //6:Static, 0:Breathing, 1:RainbowParticleStorm, 2:TimeDisplay, 3:NumberDisplay, 5:WaterColor, 4:custom
        public byte MaxBrightness;      //Lv0-100% Lv1-90% Lv2-80% Lv3-70% Lv4-60% Lv5-50%
        public byte MinBrightness;      //Lv0-0% Lv1-10% Lv2-20% Lv3-30% Lv4-40% Lv5-50%
        /// <summary>
        /// Bytes are ordered blue, green, red, the reverse of the usual RGB order.
        /// </summary>
        public UInt32 dwColor0;          //color0, Blue, Green, Red.
        public UInt32 dwColor1;          //color1, Blue, Green, Red.
        public UInt16 wTime_base0;      //0-500ms/unit Time division0, change rate of mode 0
        /// <summary>
        /// Values are counts of units, not milliseconds.
        /// </summary>
        public UInt16 wTime_base1;      //0-500ms/unit Time division1 (T3-T)
        public UInt16 wTime_base2;      //0-500ms/unit Time division2 (T3-T)
        public UInt16 wTime_base3;      //0-500ms/unit Time division3 (Toff)
        public byte CtrlVal0;          //Speed control value (TBD)
        public byte CtrlVal1;          //Direction control value (TBD)
        public byte CtrlOem0;          //OEM dedicate reserved DATA 0 (TBD)
        public byte CtrlOem1;          //OEM dedicate reserved DATA 0 (TBD)
    }
}
