using System.Collections;
using System.Collections.Generic;

// Stand-in for RGB.NET.Core: a colour, the DRAM device type and LED ids, an LED and a device
// whose LEDs keep the colour set on them.
namespace RGB.NET.Core
{
    public struct Color
    {
        public Color(int r, int g, int b)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }
    }

    public enum RGBDeviceType
    {
        None = 0,
        DRAM = 1 << 5
    }

    public enum LedId
    {
        Invalid = -1,
        DRAM1 = 0x00100001
    }

    public class Led
    {
        public Led(LedId id)
        {
            Id = id;
        }

        public LedId Id { get; }

        public Color Color { get; set; }
    }

    public class RGBDeviceInfo
    {
        public RGBDeviceInfo(RGBDeviceType deviceType)
        {
            DeviceType = deviceType;
        }

        public RGBDeviceType DeviceType { get; }
    }

    public interface IRGBDevice : IEnumerable<Led>
    {
        RGBDeviceInfo DeviceInfo { get; }

        Led this[LedId ledId] { get; }

        void Update(bool flushLeds = false);
    }
}
