using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using IXTELIO_RGB_Sync_Ani;
using UIEffect.WPF_Color_wheel;
using Xunit;
using static IXTELIO_RGB_Sync_Ani.RGBAni;

namespace Apps.Tests
{
    /// <summary>010: the sync page's animation (its library), set up as RGB_Sync_UI.Start_Pattern does.</summary>
    public class BelteFenTests
    {
        private const int TopSpeed = 10;   // slider 5 * 2

        /// <summary>Runs the pattern until count frames arrived; each frame as (0xAARRGGBB, ms since start).</summary>
        private static List<(uint Color, long Ms)> Frames(Ani_Pattern_Class pattern, int count)
        {
            var frames = new List<(uint, long)>();
            var done = new ManualResetEventSlim();
            var ani = new Ani_Class();
            var clock = Stopwatch.StartNew();
            // Frames arrive on the animation's thread, so the list is locked both here and when it
            // is copied out.
            ani.Color_Change += hsl =>
            {
                var c = ((HSLColor)hsl).Color;
                lock (frames)
                {
                    // The cast to uint keeps ToArgb's bits, so opaque red compares as 0xFFFF0000.
                    frames.Add(((uint)c.ToArgb(), clock.ElapsedMilliseconds));
                    if (frames.Count == count)
                    {
                        done.Set();
                    }
                }
            };
            ani.Start_Ani(pattern);
            // Frames that arrive after count and before Stop_Ani are still added, so the copy may
            // hold more than count.
            Assert.True(done.Wait(10000));
            ani.Stop_Ani();
            Assert.False(ani.Ani_flag);
            lock (frames)
            {
                return frames.ToList();
            }
        }

        [Fact]
        public void Pulse_FadesToDarkAndBack_InStepsOverTheSpeedsTimes()
        {
            // Ten steps down and ten steps up. Frame 5 is 0x80 on the way down but frame 15 is
            // 0x7F on the way up, and frame 21 (0xE6) starts the next fade.
            var frames = Frames(new Ani_Pattern_Class
            {
                Mode = (int)SP_Mode.Pulse, From_Color = 0xFFFF0000, To_Color = 0xFF000000, Steps = 10,
                wtBase0 = Ani_Time_Table_Class.PluseTiming[TopSpeed, 0], wtBase1 = Ani_Time_Table_Class.PluseTiming[TopSpeed, 1],
            }, 22);

            uint[] colors = frames.Select(f => f.Color).ToArray();
            Assert.Equal(0xFFFF0000, colors[0]);
            Assert.Equal(0xFF800000, colors[5]);
            Assert.Equal(0xFF000000, colors[10]);
            Assert.Equal(0xFF7F0000, colors[15]);
            Assert.Equal(0xFFFF0000, colors[20]);
            Assert.Equal(0xFFE60000, colors[21]);
            // Each of frames 1 to 10 has less red than the one before it.
            Assert.True(colors.Skip(1).Take(10).Zip(colors, (next, prev) => (next & 0xFF0000) < (prev & 0xFF0000)).All(x => x));
            // 20 steps of (400 + 400) / 20 ms.
            Assert.InRange(frames[20].Ms, 700, 3000);
        }

        [Fact]
        public void ColorCycle_AndFlash_StepThroughTheirColours()
        {
            // Six steps between neighbouring entries of mColors, so every sixth frame lands on the
            // next entry. Frame 3, halfway to mColors[1], is 0xFF7F00.
            var cycle = Frames(new Ani_Pattern_Class
            {
                Mode = (int)SP_Mode.Color_Cycle, From_Color = mColors[0], Steps = 6, wtBase0 = Ani_Time_Table_Class.CycleTiming[TopSpeed],
            }, 37);
            Assert.Equal(0xFFFF0000, cycle[0].Color);
            Assert.Equal(0xFFFF7F00, cycle[3].Color);
            for (int i = 1; i <= 6; i++)
            {
                Assert.Equal(mColors[i % mColors.Length], cycle[i * 6].Color);
            }

            // Double flash: Flash mode with two flashes, then the pause.
            var flash = Frames(new Ani_Pattern_Class
            {
                Mode = (int)SP_Mode.Flash, From_Color = 0xFF00FF00, To_Color = 0xFF000000, Steps = 2,
                wtBase0 = Ani_Time_Table_Class.DFlashTiming[TopSpeed, 0], wtBase1 = Ani_Time_Table_Class.DFlashTiming[TopSpeed, 1],
                wtBase2 = Ani_Time_Table_Class.DFlashTiming[TopSpeed, 2],
            }, 6);
            Assert.Equal(new uint[] { 0xFF00FF00, 0xFF000000, 0xFF00FF00, 0xFF000000, 0xFF00FF00, 0xFF000000 }, flash.Select(f => f.Color));
            // The gap after the second flash's off frame includes the pause, so it must exceed the
            // gap between the flashes by more than 150 ms.
            long offGap = flash[2].Ms - flash[1].Ms, pauseGap = flash[4].Ms - flash[3].Ms;
            Assert.True(pauseGap > offGap + 150, $"off {offGap} ms, pause {pauseGap} ms");
        }

        [Fact]
        public void StillSendsOnce_AndAStopFromTheFrameHandlerEndsTheAnimation()
        {
            var ani = new Ani_Class();
            var seen = new List<uint>();
            ani.Color_Change += hsl => { lock (seen) seen.Add((uint)((HSLColor)hsl).Color.ToArgb()); };
            ani.Start_Ani(new Ani_Pattern_Class { Mode = (int)SP_Mode.Still, From_Color = 0xFF123456 });
            // Still sends one frame and ends by itself, so Ani_flag is already false.
            Thread.Sleep(200);
            Assert.Equal(new uint[] { 0xFF123456 }, seen);
            Assert.False(ani.Ani_flag);

            // RGB_Sync_UI.Set_to_Device stops the animation from its frame handler when no device is left.
            var stopping = new Ani_Class();
            int count = 0;
            // A Stop_Ani called inside the handler must end the loop before a second frame.
            stopping.Color_Change += hsl => { Interlocked.Increment(ref count); stopping.Stop_Ani(); };
            stopping.Start_Ani(new Ani_Pattern_Class { Mode = (int)SP_Mode.Pulse, From_Color = 0xFFFFFFFF, To_Color = 0xFF000000, Steps = 2, wtBase0 = 20, wtBase1 = 20 });
            Thread.Sleep(200);
            Assert.Equal(1, count);
            Assert.False(stopping.Ani_flag);
        }

        [Fact]
        public void SpeedTables_HoldElevenRows_AndLoadFromSpXml()
        {
            // The tables are static. Pulse and cycle are restored in finally, and flash is
            // asserted unchanged.
            int[,] pulse = (int[,])Ani_Time_Table_Class.PluseTiming.Clone();
            int[,] flash = (int[,])Ani_Time_Table_Class.FlashTiming.Clone();
            int[] cycle = (int[])Ani_Time_Table_Class.CycleTiming.Clone();
            // The trailing separator lets the path be joined with "sp.xml" by plain concatenation.
            string dir = Path.Combine(Path.GetTempPath(), "beltefen_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            try
            {
                Assert.Equal(11, Ani_Time_Table_Class.PluseTiming.GetLength(0));
                Assert.Equal(11, Ani_Time_Table_Class.FlashTiming.GetLength(0));
                Assert.Equal(11, Ani_Time_Table_Class.DFlashTiming.GetLength(0));
                Assert.Equal(11, Ani_Time_Table_Class.CycleTiming.Length);

                // No sp.xml: the tables stay.
                Ani_Time_Table_Class.LoadSpeedValFromXml("IT8295", dir);
                Assert.Equal(pulse, Ani_Time_Table_Class.PluseTiming);

                // Twelve rows: wtBase0 1000 to 1011 and wtBase1 2000 to 2011, so row 10 gets 1010
                // and 2010.
                string rows = string.Concat(Enumerable.Range(0, 12).Select(i => $"<sp wtBase0=\"{1000 + i}\" wtBase1=\"{2000 + i}\"/>"));
                File.WriteAllText(dir + "sp.xml",
                    "<html><IT8295><Breathing><sp wtBase0=\"x\" wtBase1=\"1\"/>" + rows + "</Breathing>" +
                    "<Cycle><sp wtBase0=\"77\"/></Cycle></IT8295>" +
                    "<Other><Flash><sp wtBase0=\"1\" wtBase1=\"2\" wtBase2=\"3\"/></Flash></Other></html>");
                Ani_Time_Table_Class.LoadSpeedValFromXml("IT8295", dir);

                // The bad node is skipped, rows 0..10 take the next eleven, the twelfth is left out.
                Assert.Equal(1000, Ani_Time_Table_Class.PluseTiming[0, 0]);
                Assert.Equal(2010, Ani_Time_Table_Class.PluseTiming[TopSpeed, 1]);
                // A Cycle node sets only row 0, and the other rows keep their values.
                Assert.Equal(77, Ani_Time_Table_Class.CycleTiming[0]);
                Assert.Equal(cycle[1], Ani_Time_Table_Class.CycleTiming[1]);
                // The Flash section under Other belongs to no IT8295 node and is not read.
                Assert.Equal(flash, Ani_Time_Table_Class.FlashTiming);
            }
            finally
            {
                Array.Copy(pulse, Ani_Time_Table_Class.PluseTiming, pulse.Length);
                Array.Copy(cycle, Ani_Time_Table_Class.CycleTiming, cycle.Length);
                Directory.Delete(dir, true);
            }
        }
    }
}
