using System;
using System.Runtime.InteropServices;
using ComHeader;

namespace Examples
{
    /// <summary>
    /// 011: `CPUOC &lt;stage&gt;` sets the model (X7PXE5) and CPU type (i7) in ComData, applies the stage's power
    /// limits and prints what the processor stand-in then holds: MSR 0x606 (units), MSR 0x610 and its memory mirror.
    /// </summary>
    public static class CPUOCExample
    {
        [DllImport("YccDrvv3.dll")]
        private static extern uint ReadMSR(uint idx, out ulong data);

        [DllImport("YccDrvv3.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MapMemEx(ulong address, ulong length);

        public static int Run(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Examples CPUOC <stage>");
                return 2;
            }
            ComData.sBiosModelName = "X7PXE5";
            ComData.CpuType = "i7";
            string stage = args[0];
            new CPUOC.CPU().OC(ref stage);

            ulong units, limits;
            ReadMSR(0x606, out units);
            ReadMSR(0x610, out limits);
            long mirror = Marshal.ReadInt64(MapMemEx(0xFEDC59A0, 8));
            double power = Math.Pow(0.5, units & 0xF);
            Console.WriteLine("MSR 0x606 = 0x{0:X16} (power unit {1} W)", units, power);
            Console.WriteLine("MSR 0x610 = 0x{0:X16}: PL1 {1} W, PL2 {2} W, time field 0x{3:X2}",
                limits, (limits & 0x7FFF) * power, ((limits >> 32) & 0x7FFF) * power, (limits >> 17) & 0x7F);
            Console.WriteLine("mirror 0xFEDC59A0 = 0x{0:X16}", mirror);
            return 0;
        }
    }
}
