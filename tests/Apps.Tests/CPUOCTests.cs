using System;
using System.Runtime.InteropServices;
using ComHeader;
using CPUOC;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 011: CPU.OC applies a stage of the embedded X7PXE5 settings through the YccDrvv3 stand-in (MSR 0x606
    /// units 0x000A0E03: 1/8 W, 1/1024 s). Each test puts back MSR 0x610, its memory mirror and ComData.
    /// </summary>
    public class CPUOCTests : IDisposable
    {
        private const ulong Mirror = 0xFEDC59A0;

        [DllImport("YccDrvv3.dll")]
        private static extern uint ReadMSR(uint idx, out ulong data);

        [DllImport("YccDrvv3.dll")]
        private static extern uint WriteMSR(uint idx, ref ulong data);

        [DllImport("YccDrvv3.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr MapMemEx(ulong address, ulong length);

        private readonly ulong saved = Msr0x610;

        private readonly long savedMirror = Marshal.ReadInt64(MapMemEx(Mirror, 8));

        private static ulong Msr0x610
        {
            get { ulong value; ReadMSR(0x610, out value); return value; }
            set { WriteMSR(0x610, ref value); }
        }

        public CPUOCTests()
        {
            ComData.sBiosModelName = "X7PXE5";
            ComData.CpuType = "i7";
        }

        public void Dispose()
        {
            Msr0x610 = saved;
            Marshal.WriteInt64(MapMemEx(Mirror, 8), savedMirror);
            ComData.sBiosModelName = string.Empty;
            ComData.CpuType = string.Empty;
        }

        [Fact]
        public void OC_WritesTheStagesLimitsInTheUnitsOf0x606_KeepingTheOtherBits()
        {
            // Bits outside PL1 (0-14), the time field (17-23) and PL2 (32-46) stay as they were.
            Msr0x610 = 0x8000800000008000;
            string stage = "Stage1";

            new CPU().OC(ref stage);

            // PL1 45 W / 0.125 = 360, PL2 90 W = 720, time 28 s: 28 % 7 gives Y 96, log2(28 * 1024 / 1.75) = 14.
            ulong expected = 0x8000800000008000 | 360 | (720UL << 32) | ((14UL | 96) << 17);
            Assert.Equal(expected, Msr0x610);
            Assert.Equal((long)expected, Marshal.ReadInt64(MapMemEx(Mirror, 8)));
        }

        [Fact]
        public void OC_LeavesTheProcessorAlone_ForAStageOrCpuTypeTheXmlLacks()
        {
            Msr0x610 = 0x1234;
            foreach (string cpuType in new[] { "i7", "i5" })
            {
                ComData.CpuType = cpuType;
                string stage = cpuType == "i7" ? "Stage9" : "Stage1";
                new CPU().OC(ref stage);
                Assert.Equal(0x1234UL, Msr0x610);
            }

            // A model with no settings has no resource to read.
            ComData.sBiosModelName = "P75XD";
            string any = "Stage1";
            Assert.Throws<ArgumentNullException>(() => new CPU().OC(ref any));
        }
    }
}
