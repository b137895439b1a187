using System;
using System.Linq;
using System.Windows;
using Brushes = System.Windows.Media.Brushes;
using PointF = System.Drawing.PointF;
using SizeF = System.Drawing.SizeF;

#nullable disable
namespace BelveLio;

/// <summary>
/// Single color config data.
/// </summary>
public class LedCfg
{
    /// <summary>
    /// Device ID.
    /// </summary>
    public ushort DeviceId { get; set; }

    /// <summary>
    /// Lighting style.
    /// </summary>
    public int Style { get; set; }

    /// <summary>
    /// Lighting speed.
    /// </summary>
    public int Speed { get; set; }

    /// <summary>
    /// Brightness.
    /// </summary>
    public int Bright { get; set; }
    /// <summary>
    /// Color.
    /// </summary>
    public uint Color { get; set; }

    /// <summary>
    /// Global color.
    /// </summary>
    public bool GlobalClr { get; set; }

    /// <summary>
    /// If the lighting is on.
    /// </summary>
    public bool On { get; set; }

    /// <summary>
    /// Lighting start way.
    /// </summary>
    public bool StartWay { get; set; }

    /// <summary>
    /// Lighting times.
    /// </summary>
    public int Times { get; set; }
    /// <summary>
    /// Lighting width.
    /// </summary>
    public int Width { get; set; }

    /// <summary>
    /// Lighting angle.
    /// </summary>
    public int Angle { get; set; }

    /// <summary>
    /// Lighting mode.
    /// </summary>
    public int Mode { get; set; }

    /// <summary>
    /// Lighting area.
    /// </summary>
    public int Area { get; set; }

    /// <summary>
    /// Color style.
    /// </summary>
    public int CmbIndex { get; set; }

    /// <summary>
    /// Color index.
    /// </summary>
    public int ColorIndex { get; set; }

    /// <summary>
    /// MultiColor color count.
    /// </summary>
    public int ClrCount { get; set; }

    /// <summary>
    /// MultiColor colors.
    /// </summary>
    public uint[] clrArray { get; set; }

    /// <summary>
    /// Fan colors.
    /// </summary>
    public uint[] fanClrArray { get; set; }

    /// <summary>
    /// Keys color.
    /// </summary>
    public int[] EachKeyArr { get; set; }

    /// <summary>
    /// Clone.
    /// </summary>
    /// <returns></returns>
    public LedCfg Clone()
    {
        // MemberwiseClone copies array references, so the arrays are replaced below to keep the
        // clone independent. fanClrArray is not replaced and stays shared with the source.
        LedCfg cfg = (LedCfg)MemberwiseClone();
        if (this.clrArray != null)
            cfg.clrArray = (new ArraySegment<uint>(this.clrArray, 0, this.clrArray.Length)).ToArray<uint>();
        if (this.EachKeyArr != null)
            cfg.EachKeyArr = (new ArraySegment<int>(this.EachKeyArr, 0, this.EachKeyArr.Length)).ToArray<int>();
        return cfg;
    }
}
