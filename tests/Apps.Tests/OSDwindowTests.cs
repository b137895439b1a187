using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using OSDwindow;
using OSDwindow.Models;
using Xunit;
using OsdSettings = OSDwindow.ComHeader;

namespace Apps.Tests
{
    /// <summary>
    /// 024: the popups as the program joins them (OSDMain and its FloatingOSDWindow), read back from the
    /// screen under Xvfb, where the user32/gdi32 stand-ins put the layered window.
    /// </summary>
    public class OSDwindowTests : IDisposable
    {
        // The colour of the blank placeholder images.
        private static readonly Color Blank = Color.FromArgb(0x26, 0x2B, 0x33);
        private readonly int showTime = OsdSettings.showTimeMSec;
        private readonly OSDMain main;

        public OSDwindowTests()
        {
            // Sixty seconds, so that no hide fires while a test is still capturing.
            // Popup_HidesAfterShowTime lowers it for itself.
            OsdSettings.showTimeMSec = 60000;
            main = new OSDMain();
        }

        public void Dispose()
        {
            // Teardown order is hide timer, popup window, OSDMain, then the shared static setting.
            // xUnit builds a new instance for each test, so each test starts with a fresh OSDMain.
            main._osd.timer?.Dispose();
            main._osd.Close();
            main.Dispose();
            OsdSettings.showTimeMSec = showTime;
        }

        /// <summary>Where a popup drawn from a 730-wide reference image of this height lands.</summary>
        private static Rectangle Popup(int height, bool bottomRight = false)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Scales from a 3836x2160 reference. For a 1918x1080 working area, w = 730 * 0.5 = 365
            // and h = 168 * 0.5 = 84. The default popup is centred across the top; the AI one sits
            // in the bottom-right corner.
            int w = (int)(730 * (area.Width / (float)3836)), h = (int)(height * (area.Height / (float)2160));
            return bottomRight ? new Rectangle(area.Right - w, area.Bottom - h, w, h) : new Rectangle((area.Width - w) / 2, 0, w, h);
        }

        private static Bitmap Capture(Rectangle area)
        {
            // The caller disposes the returned bitmap.
            var shot = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(shot))
            {
                g.CopyFromScreen(area.Location, Point.Empty, area.Size);
            }
            return shot;
        }

        /// <summary>
        /// `part` is in the shot's coordinates and must lie inside it. An empty rectangle counts 0.
        /// </summary>
        private static int Count(Bitmap shot, Rectangle part, Func<Color, bool> test)
        {
            int n = 0;
            for (int y = part.Top; y < part.Bottom; y++)
                for (int x = part.Left; x < part.Right; x++)
                    n += test(shot.GetPixel(x, y)) ? 1 : 0;
            return n;
        }

        /// <summary>
        /// The thresholds separate the text colour from the Blank background (0x26, 0x2B, 0x33).
        /// </summary>
        private static bool Light(Color c) => c.R > 150 && c.G > 150 && c.B > 150;     // label text, #CAD8DE
        private static bool Orange(Color c) => c.R > 200 && c.G < 160 && c.B < 100;    // bar and number, #FF6400

        /// <summary>The popup's image fills the rectangle, and its label lines (from x 226/730) carry text.</summary>
        private static void AssertShowsImageAndLabel(Rectangle popup, int lines = 2)
        {
            using (Bitmap shot = Capture(popup))
            {
                // Corners one pixel in from the edge check that the image covers the whole popup,
                // not just its middle.
                Assert.Equal(Blank.ToArgb(), shot.GetPixel(1, 1).ToArgb());
                Assert.Equal(Blank.ToArgb(), shot.GetPixel(popup.Width - 2, popup.Height - 2).ToArgb());
                // At 365x84 this gives x = 113, line1 = 15 and line2 = 32.
                int x = popup.Width * 226 / 730, line1 = popup.Height * 31 / 168, line2 = popup.Height * 64 / 168;
                // Needing more than 10 light pixels keeps a stray pixel from passing as text.
                Assert.True(Count(shot, Rectangle.FromLTRB(x, line1, popup.Width, line2), Light) > 10, "first label line is blank");
                // Pass lines: 1 for layouts where a bar takes the lower part.
                Assert.True(lines < 2 || Count(shot, Rectangle.FromLTRB(x, line2, popup.Width, popup.Height), Light) > 10, "second label line is blank");
            }
        }

        private static Color At(Point point)
        {
            using (Bitmap shot = Capture(new Rectangle(point, new Size(1, 1))))
                return shot.GetPixel(0, 0);
        }

        [Fact]
        public void TouchpadOffAndWifiOn_OpenThePopupWithImageAndLabel()
        {
            // As SabreWatcherAsync hands the touchpad code to OSDMain ...
            main.Invoke(main.TouchpadDelegate, new object[] { 0u });
            // A non-zero handle means the layered window was created. count is the number of
            // popups up.
            Assert.NotEqual(IntPtr.Zero, main._osd.Handle);
            Assert.Equal(1, main._osd.count);
            AssertShowsImageAndLabel(Popup(168));

            // A null sender stands in for the hide timer's Elapsed.
            main._osd.goTimer(null, EventArgs.Empty);
            Assert.Equal(0, main._osd.count);

            // ... and EventWatcherAsync a device code through TalkDelegate.
            object keepListening = main.Invoke(new TalkDelegate(main._osd.TalkToMe), 0x7C000004u, 1u, main);
            // Invoke returns the boxed bool from TalkToMe, so this compares against a boxed true.
            Assert.Equal(true, keepListening);
            Assert.Equal(1, main._osd.count);
            AssertShowsImageAndLabel(Popup(168));
        }

        [Fact]
        public void AReplacedTimersQueuedCallback_LeavesTheUpdatedPopupUp()
        {
            main._osd.TalkToMe(0x81000004, 0, main);
            System.Timers.Timer first = main._osd.timer;
            Assert.NotNull(first);
            // A second key press while the popup is up replaces the hide timer ...
            main._osd.TalkToMe(0x81000004, 1, main);
            System.Timers.Timer second = main._osd.timer;
            Assert.NotSame(first, second);

            // ... and the first timer's Elapsed, already queued on a pool thread, runs afterwards.
            main._osd.goTimer(first, EventArgs.Empty);
            // The stale timer's callback must leave the popup, its handle and the new timer alone.
            Assert.Equal(1, main._osd.count);
            Assert.NotEqual(IntPtr.Zero, main._osd.Handle);
            Assert.Same(second, main._osd.timer);

            // The live timer's callback hides it.
            main._osd.goTimer(second, EventArgs.Empty);
            Assert.Equal(0, main._osd.count);
            Assert.Equal(IntPtr.Zero, main._osd.Handle);
            // Hiding also clears the timer reference.
            Assert.Null(main._osd.timer);
        }

        [Fact]
        public void BrightnessFanAndAiCodes_UpdateTheOpenPopup()
        {
            // The popup must already be open so the later codes update it instead of opening it.
            main._osd.TalkToMe(0x81000004, 1, main);
            Rectangle popup = Popup(168);
            // The bar starts 231/730 across and 115/168 down: 40 % of 454 pixels at the 3836-wide reference.
            var bar = new Rectangle(popup.Width * 231 / 730, popup.Height * 115 / 168,
                Screen.PrimaryScreen.WorkingArea.Width * 40 * 454 / (100 * 3836), Math.Max(1, popup.Height * 6 / 168));

            main._osd.TalkToMe(0x7D000004, 40, main);
            using (Bitmap shot = Capture(popup))
                Assert.True(Count(shot, bar, Orange) > bar.Width / 2, "no brightness bar");
            AssertShowsImageAndLabel(popup, lines: 1);

            // Fan-boost only on AC (the power stand-in's answer), as EventWatcherAsync asks before its code.
            var power = new CPOWERAPI.SystemPowerStatus();
            Assert.True(CPOWERAPI.GetPowerSource(ref power));
            Assert.Equal(CPOWERAPI.PowerLineStatus.Online, power.PowerLineStatus);
            main._osd.TalkToMe(0x84000004, 1, main);
            using (Bitmap shot = Capture(popup))
                Assert.Equal(0, Count(shot, bar, Orange));
            AssertShowsImageAndLabel(popup);

            // The AI-mode popup moves to the working area's bottom-right corner, at its 730x300 size.
            main._osd.TalkToMe(0x88000004, 1, main);
            Rectangle ai = Popup(300, bottomRight: true);
            // Still one popup, so the same window moved rather than a second one opening.
            Assert.Equal(1, main._osd.count);
            Assert.Equal(ai.Location, main._osd.Location);
            Assert.Equal(Blank.ToArgb(), At(new Point(ai.Left + 1, ai.Top + 1)).ToArgb());
            Assert.Equal(Blank.ToArgb(), At(new Point(ai.Right - 2, ai.Bottom - 2)).ToArgb());
            // The top-centre spot no longer shows the image.
            Assert.NotEqual(Blank.ToArgb(), At(new Point(popup.Left + 1, popup.Top + 1)).ToArgb());
        }

        /// <summary>Hands the popup a volume notification as Core Audio does, through OSDMain's callback.</summary>
        private void Notify(bool muted, float volume)
        {
            var data = new FloatingOSDWindow.AUDIO_VOLUME_NOTIFICATION_DATA { bMuted = muted, fMasterVolume = volume, nChannels = 1, afChannelVolumes = volume };
            IntPtr pNotify = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            // false, because the freshly allocated block holds no earlier structure to free.
            Marshal.StructureToPtr(data, pNotify, false);
            // 0 is S_OK.
            Assert.Equal(0, ((IAudioEndpointVolumeCallback)main).OnNotify(pNotify));
            Marshal.FreeHGlobal(pNotify);
        }

        [Fact]
        public void VolumeNotification_UnmutedDrawsTheBar_MutedDrawsTheMutedLayout()
        {
            Rectangle popup = Popup(168);
            // x is where the bar starts, 231/730 across.
            int line1 = popup.Height * 31 / 168, line2 = popup.Height * 64 / 168, x = popup.Width * 231 / 730;
            // The bar's top row, 115/168 down: 73 % of 454 pixels at the 3836-wide reference.
            var barRow = new Rectangle(x, popup.Height * 115 / 168, popup.Width - x, 1);
            // At 1918 wide this is 1918*73*454/383600 = 165 pixels.
            int length = Screen.PrimaryScreen.WorkingArea.Width * 73 * 454 / (100 * 3836);

            Notify(false, 0.73f);
            AssertShowsImageAndLabel(popup, lines: 1);
            using (Bitmap shot = Capture(popup))
            {
                // The level number sits right of 661/730, on the first label line.
                Assert.True(Count(shot, Rectangle.FromLTRB(popup.Width * 661 / 730, line1, popup.Width, line2), Orange) > 5, "no level");
                // On the bar's top row, exactly `length` pixels must be orange.
                Assert.Equal(length, Count(shot, barRow, Orange));
                // The unmuted layout leaves the band between the second line and the bar empty.
                Assert.Equal(0, Count(shot, Rectangle.FromLTRB(popup.Width * 226 / 730, line2, popup.Width, barRow.Top), Light));
            }

            // Muted: two label lines and the level, but no bar.
            Notify(true, 0.4f);
            AssertShowsImageAndLabel(popup);
            using (Bitmap shot = Capture(popup))
            {
                Assert.True(Count(shot, Rectangle.FromLTRB(popup.Width * 661 / 730, line1, popup.Width, line2), Orange) > 5, "no level");
                Assert.Equal(0, Count(shot, barRow, Orange));
            }
        }

        [Fact]
        public void OsdOff_AndUnknownCodes_ShowNothingAndKeepListening()
        {
            // Unknown codes still return true, so the watcher keeps listening, and open nothing.
            Assert.True(main._osd.TalkToMe(0x12345678, 1, main));
            Assert.Equal(IntPtr.Zero, main._osd.Handle);
            Assert.Equal(0, main._osd.count);

            // 0 turns the OSD off. Codes and volume changes are still accepted but show nothing.
            main._osd.OSD_OnOff(0, 0, main);
            Assert.True(main._osd.TalkToMe(0x81000004, 0, main));
            Assert.True(main._osd.VolChange(false, 40, main));
            Assert.Equal(IntPtr.Zero, main._osd.Handle);
            Assert.Equal(0, main._osd.count);
            Assert.NotEqual(Blank.ToArgb(), At(new Point(Popup(168).Left + 1, 1)).ToArgb());

            // 1 turns it back on, and the same code opens a popup again.
            main._osd.OSD_OnOff(1, 0, main);
            main._osd.TalkToMe(0x81000004, 0, main);
            Assert.Equal(1, main._osd.count);
        }

        [Fact]
        public void Popup_HidesAfterShowTime()
        {
            // Set before the popup is shown.
            OsdSettings.showTimeMSec = 200;
            main._osd.TalkToMe(0x7C000004, 1, main);
            Point inside = new Point(Popup(168).Left + 1, 1);
            Assert.Equal(Blank.ToArgb(), At(inside).ToArgb());

            // A five-second limit makes a hide that never happens fail the test instead of hanging
            // it.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (main._osd.count > 0 && DateTime.Now < end)
            {
                // Pumps the test thread's messages so that work posted to it can run.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal(0, main._osd.count);
            Assert.Equal(IntPtr.Zero, main._osd.Handle);
            Assert.NotEqual(Blank.ToArgb(), At(inside).ToArgb());
        }
    }
}
