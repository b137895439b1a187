using System.Collections.Generic;

namespace RGBFI
{
    /// <summary>
    /// A lighting device as the lighting host drives it: a colour for every LED, one colour per
    /// zone (RGBs), or a setting in sInfo, applied by Apply(option).
    /// </summary>
    public interface IRGBDev
    {
        string DeviceName { get; }

        string sInfo { get; set; }

        IRGBValCollection RGBs { get; set; }

        int SetAllLedColor(uint rgb_val);

        void QueryInfo(int Option);

        int Apply(int Option);
    }

    /// <summary>
    /// The zone colours of a device, in zone order.
    /// </summary>
    public interface IRGBValCollection
    {
        int Count { get; }

        RGBVal this[int index] { get; }

        void Add(RGBVal val);
    }

    public class RGBValCollection : IRGBValCollection
    {
        private readonly List<RGBVal> vals = new List<RGBVal>();

        public int Count
        {
            get { return vals.Count; }
        }

        public RGBVal this[int index]
        {
            get { return vals[index]; }
        }

        public void Add(RGBVal val)
        {
            vals.Add(val);
        }
    }

    /// <summary>
    /// One colour. The devices take it as the word 0x00RRGGBB.
    /// </summary>
    public class RGBVal
    {
        private readonly byte r;
        private readonly byte g;
        private readonly byte b;

        public RGBVal(byte r, byte g, byte b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public uint RGBtoUInt32()
        {
            return ((uint)r << 16) | ((uint)g << 8) | b;
        }
    }
}
