/*
 * Exercises the lighting, mouse, HID and raw-input wrappers against fixed test devices. Lighting
 * tests run their actions inside Record, which points GVLEDAPI_LOG at a temp file, parses every
 * logged native call into a Call and then deletes the file. The assertions compare call order
 * through Names and single config words by offset. Cfg builds every LedCfg with speed 3 and
 * brightness 7, so those numbers recur in the expected words. Mouse and HID tests change settings
 * on the one present device and write the earlier values back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BelveLio;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 017: lighting through the GvLedApi stand-in (keyboard 31276, mouse 31286, graphics card 0x0C; it logs
    /// the config bytes it receives), mouse settings through GvPeripheral and HID transfers through
    /// GvHidDriver (one mouse, VID 0x048D PID 0x7A36), raw-input info through user32.
    /// </summary>
    public class BelveLioTests
    {
        private const uint Vid = 0x048D, Pid = 0x7A36;

        private sealed class Call
        {
            public string Name;
            public int Device;
            public Dictionary<string, string> Args = new Dictionary<string, string>();
            /// <summary>
            /// Stays empty for logged calls that carry no bytes.
            /// </summary>
            public int[] Words = new int[0];
        }

        /// <summary>The GvLedApi calls that the action makes, read from the stand-in's log; each config as 4-byte words.</summary>
        private static List<Call> Record(Action action)
        {
            // The variable is cleared in finally even when the action throws, so it names this
            // file only while the action runs; the log is read after that.
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("GVLEDAPI_LOG", log);
            try
            {
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GVLEDAPI_LOG", null);
            }
            var calls = new List<Call>();
            foreach (string line in File.ReadAllLines(log))
            {
                // A line splits at " bytes=". The head gives the call name as its second token and
                // key=value arguments after it, and a line without a device argument throws at the
                // parse below.
                string[] parts = line.Split(new[] { " bytes=" }, StringSplitOptions.None);
                string[] head = parts[0].Split(' ');
                var call = new Call { Name = head[1] };
                foreach (string[] pair in head.Skip(2).Select(a => a.Split('=')))
                {
                    call.Args[pair[0]] = pair[1];
                }
                call.Device = int.Parse(call.Args["device"]);
                if (parts.Length > 1)
                {
                    // Hex bytes after the first colon become 4-byte words through BitConverter in
                    // machine byte order, and a tail shorter than 4 bytes is dropped. On
                    // little-endian hardware, bytes 02 00 00 00 07 00 00 00 give the words 2 and
                    // 7.
                    byte[] bytes = parts[1].Split(':')[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray();
                    call.Words = Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToInt32(bytes, i * 4)).ToArray();
                }
                calls.Add(call);
            }
            File.Delete(log);
            return calls;
        }

        /// <summary>
        /// Speed 3 and brightness 7 are fixed, clrArray holds just the given colour, and the fan
        /// and per-key arrays have 24 and 132 entries.
        /// </summary>
        private static LedCfg Cfg(uint color, int style = 1, bool on = true, int area = 0, int mode = 1, bool global = false)
        {
            return new LedCfg
            {
                Style = style, Speed = 3, Bright = 7, Color = color, On = on, GlobalClr = global, Area = area, Mode = mode,
                ClrCount = 1, clrArray = new uint[] { color }, fanClrArray = new uint[24], EachKeyArr = new int[132],
            };
        }

        /// <summary>
        /// Joins name:device pairs in call order, so one string assertion checks both the order and
        /// the routing.
        /// </summary>
        private static string Names(IEnumerable<Call> calls)
        {
            return string.Join(" ", calls.Select(c => c.Name + ":" + c.Device));
        }

        [Fact]
        public void Init_ListsTheDevices_AndSplitsGraphicsCardsFromPeripherals()
        {
            // With GVLEDAPI_DEVICES unset, Init(true) returns 0 and lists the keyboard, the mouse
            // and card 0x0C.
            Assert.Equal(0u, LedApi.Init(true));
            Assert.Equal(new[] { 31276, 31286, 0x0C }, LedApi.GetAllLedDevices());
            Assert.Equal(new[] { 0x0C }, LedApi.GetVgaDevices());
            Assert.Equal(new[] { 31276, 31286 }, LedApi.GetPeripheralDevices());

            Environment.SetEnvironmentVariable("GVLEDAPI_DEVICES", "0x105,0x10A,0x10C,0x2000,0x7A36");
            try
            {
                // Plain Init still reports three devices, and only Init(true) picks up the five
                // ids from the variable. Then 0x105 and 0x10A fall in neither list and 0x2000 in
                // both.
                LedApi.Init();
                Assert.Equal(3, LedApi.GetAllLedDevices().Length);
                LedApi.Init(true);
                Assert.Equal(new[] { 0x10C, 0x2000 }, LedApi.GetVgaDevices());
                Assert.Equal(new[] { 0x2000, 0x7A36 }, LedApi.GetPeripheralDevices());
            }
            finally
            {
                Environment.SetEnvironmentVariable("GVLEDAPI_DEVICES", null);
                // Reinitialised after the variable is cleared so the remaining tests see the
                // default three devices.
                LedApi.Init(true);
            }
        }

        [Fact]
        public void SetByPid_LightsKeyboardAndMouseThroughTheirOwnCalls()
        {
            List<Call> calls = Record(() =>
            {
                new LedApi(31276u).Set(Cfg(0x00FF00, style: 2));
                var mouse = new LedApi(31286u);
                mouse.Set(Cfg(0x0000FF, style: 2));
                // Set with true sends only the apply call, not another set, as the expected names
                // show.
                mouse.Set(Cfg(0x0000FF, style: 2, on: false), true);
            });

            Assert.Equal("GvKKBLedSet:31276 GvM5LedSet:31286 GvM5LedApply:31286", Names(calls));
            // GVLED_KCFG2: type, bright, speed, global, on, start way, times, width, angle, count, colours.
            Assert.Equal(new[] { 2, 7, 3, 0, 1, 0, 0, 0, 0, 1, 0x00FF00 }, calls[0].Words.Take(11));
            // 608 bytes is 152 words; only the first 11 are checked.
            Assert.Equal(608, calls[0].Words.Length * 4);
            // GVLED_M5CFG: bright, speed, colour, type, global; off sends type 1 at brightness 0.
            Assert.Equal(new[] { 7, 3, 0xFF, 2, 0 }, calls[1].Words.Take(5));
            // The off config sends brightness 0 and type 1 although its style is 2, and keeps the
            // speed and colour.
            Assert.Equal(new[] { 0, 3, 0xFF, 1, 0 }, calls[2].Words.Take(5));
        }

        [Fact]
        public void SetByPid_MouseConfigWithoutAKeyArray_IsStillSent()
        {
            LedCfg cfg = Cfg(0x0000FF, style: 2);
            cfg.EachKeyArr = null;
            List<Call> calls = Record(() => new LedApi(31286u).Set(cfg));

            Assert.Equal("GvM5LedSet:31286", Names(calls));
            Assert.Equal(new[] { 7, 3, 0xFF, 2, 0 }, calls[0].Words.Take(5));
            // The 23 words after the first five are zero, so a null key array leaves the rest of
            // the 28-word block empty.
            Assert.Equal(new int[23], calls[0].Words.Skip(5));
        }

        [Fact]
        public void SetByPid_RoutesEachDeviceType()
        {
            List<Call> calls = Record(() =>
            {
                var m3 = new LedApi(31272u);
                m3.Set(Cfg(0x123456));
                m3.Set(Cfg(0x123456, on: false), true);
                var single = new LedApi(31265u);
                single.Set(Cfg(0x010203));
                single.Set(Cfg(0x010203), true);
                var box = new LedApi(31308u);
                box.Set(Cfg(0x040506));
                box.Set(Cfg(0x040506), true);
                new LedApi(31302u).Set(Cfg(0x070809));
                new LedApi(1234u).Set(Cfg(0x070809));
            });

            // 31272 saves on both Set and Set with true; 31265 saves, then applies with
            // GvLedApply_ex; 31302 and 1234 log nothing.
            Assert.Equal("GvLedSave:31272 GvLedSave:31272 GvLedSave:31265 GvLedApply_ex:31265 GvAC700GLedSet:31308 GvAC700GLedApply:31308",
                Names(calls));
            // GVLED_CFG_V1: min bright, max bright, speed, on, type, colour, sync.
            Assert.Equal(new[] { 0, 7, 3, 1, 1, 0x123456, 0 }, calls[0].Words);
            // Off zeroes both the max brightness and the on flag.
            Assert.Equal(new[] { 0, 0, 3, 0, 1, 0x123456, 0 }, calls[1].Words);
            // calls[3] is the apply of 31265 and carries the same words as its save.
            Assert.Equal(new[] { 0, 7, 3, 1, 1, 0x010203, 0 }, calls[3].Words);
            Assert.Equal(new[] { 7, 3, 0x040506, 1, 0 }, calls[4].Words.Take(5));
        }

        [Fact]
        public void SetVga_Protocol12_SendsOneZoneOrSeveral()
        {
            // One config on card 0x0C becomes a single all-zones set with nAllControl 1.
            List<Call> single = Record(() => new LedApi(0x0C).Set(Cfg(0x112233, style: 2)));
            Call all = Assert.Single(single);
            Assert.Equal("GvVGAN30LedSet", all.Name);
            // nAllControl, then AllCfg: type, speed, bright x10, direction, colour index, count, colours.
            Assert.Equal(new[] { 1, 2, 3, 70, 0, 0, 1, 0x112233 }, all.Words.Take(8));

            List<Call> zones = Record(() =>
            {
                var card = new LedApi(0x0C);
                // Areas 1 and 4 go into the zone set, area 6 with mode 2 goes to
                // GvVGAN30PanelAreaSet, and area 7 with mode 3 adds no call. The second Set with
                // true sends the set again, then the apply.
                card.Set(new[] { Cfg(0xAA0000, area: 1), Cfg(0x00BB00, area: 4), Cfg(0x0000CC, area: 6, mode: 2), Cfg(0xDD, area: 7, mode: 3) });
                card.Set(new[] { Cfg(0xEE0000, area: 2) }, true);
            });
            Assert.Equal("GvVGAN30LedSet:12 GvVGAN30PanelAreaSet:12 GvVGAN30LedSet:12 GvVGAN30LedApply:12", Names(zones));
            // Each zone is 14 words after nAllControl: all, front 1 to 3, side, back.
            int[] set = zones[0].Words;
            // With several zones nAllControl is 0. Zone n starts at word 1 + 14n and its colour
            // sits 6 words further in, so area 1's colour is word 21 and area 4's is word 63.
            Assert.Equal(0, set[0]);
            Assert.Equal(0xAA0000, set[1 + 14 + 6]);
            Assert.Equal(0x00BB00, set[1 + 4 * 14 + 6]);
            // The panel area argument is the area less 5, plus mode + 1 shifted left 4: 6 - 5 + (3
            // << 4) = 49.
            Assert.Equal((6 - 5 + ((2 + 1) << 4)).ToString(), zones[1].Args["area"]);
            Assert.Equal(0x0000CC, zones[1].Words[6]);
            // The saved set keeps the zones set before and adds front 2.
            Assert.Equal(0xAA0000, zones[2].Words[1 + 14 + 6]);
            Assert.Equal(0xEE0000, zones[2].Words[1 + 2 * 14 + 6]);
        }

        [Fact]
        public void SetVga_OtherProtocols_UseTheirOwnCalls()
        {
            List<Call> calls = Record(() =>
            {
                // Protocol 19 sends one GvCommLedSet per front area and the panel area 5 with mode
                // 0 as 5 - 4 + (1 << 4) = 17, subtracting 4 where 0x0C subtracts 5.
                new LedApi(0x13).Set(new[] { Cfg(0x01, area: 1), Cfg(0x02, area: 3), Cfg(0x03, area: 5, mode: 0) });
                new LedApi(0x0D).Set(Cfg(0x04, style: 3));
                new LedApi(0x0E).Set(Cfg(0x05, style: 2));
                // With the first config global, card 0x10 logs a single call carrying the first
                // colour.
                new LedApi(0x10).Set(new[] { Cfg(0x06, global: true), Cfg(0x07) });
            });

            Assert.Equal("GvCommLedSet:19 GvCommLedSet:19 GvVGAN30PanelAreaSet:19 GvVGAN20LedSet:13 GvVGAN20LedSet:13 " +
                "GvN30WATERLedSet:14 GvN30WATERLedSet:14 GvN30WATERLedSet:14 GvN30WATERLedSet:14 GvN307SelteviaLedSet:16", Names(calls));
            // GVLED_COMM_CFG word 5 is the area mask: area 1 -> 2, area 3 -> 5.
            Assert.Equal(2, calls[0].Words[5]);
            Assert.Equal(5, calls[1].Words[5]);
            Assert.Equal((5 - 4 + (1 << 4)).ToString(), calls[2].Args["area"]);
            // N20 sends a type-1 frame first, then the real one.
            Assert.Equal(1, calls[3].Words[0]);
            // Style 3 reaches word 0 of the second N20 frame.
            Assert.Equal(3, calls[4].Words[0]);
            // Water cooling area 0 becomes areas 1 to 4 (word 3).
            Assert.Equal(new[] { 1, 2, 3, 4 }, calls.Skip(5).Take(4).Select(c => c.Words[3]));
            // calls[9] is card 0x10's single call.
            Assert.Equal(0x06, calls[9].Words[6]);
        }

        [Fact]
        public void SetVga_Protocol1_SendsTheOnFlagAsOn()
        {
            List<Call> calls = Record(() =>
            {
                var card = new LedApi(0x01);
                card.Set(Cfg(0x336699, style: 8));
                card.Set(Cfg(0x336699, style: 8, on: false));
            });

            Assert.Equal("GvLedSave:1 GvLedSave:1", Names(calls));
            // Style 8 appears as type 4 in the frame.
            Assert.Equal(new[] { 0, 7, 3, 1, 4, 0x336699, 0 }, calls[0].Words);
            // Off sends brightness 0, type 1 and colour 0 through the same GvLedSave.
            Assert.Equal(new[] { 0, 0, 3, 0, 1, 0, 0 }, calls[1].Words);
        }

        [Fact]
        public void Sync_SendsTheRealTimeColourToTheDevice()
        {
            List<Call> calls = Record(() =>
            {
                // The static call keeps the colour's top byte. The instance on 31279 logs device
                // 31278 and a colour written as eight hex digits with top byte 00.
                LedApi.SyncColor(0x0C, 0xFF102030);
                new LedApi(31279u).Sync(0x405060);
            });

            Assert.Equal("GvSetRealTimeColor:12 GvSetRealTimeColor:31278", Names(calls));
            Assert.Equal("0xFF102030", calls[0].Args["color"]);
            Assert.Equal("0x00405060", calls[1].Args["color"]);
        }

        [Fact]
        public void Mouse_ProfileDpiReportRateSideButtonAndLod_ReadBackWhatWasSet()
        {
            var mouse = new Peripheral(Vid, Pid);
            // Current settings are read first so that the finally block can restore them on the
            // shared device.
            int profile = mouse.profile, rate = mouse.GetReportRate(), side = mouse.GetSideButton();
            DPI_VAL stage = mouse.dpi, third = mouse.GetDPI(3);
            Peripheral.LODSetting lod = mouse.GetManualCal();
            try
            {
                Assert.Equal(0, mouse.SetProfile(3));
                Assert.Equal(3, mouse.profile);
                Assert.Equal(0, mouse.SetReportRate(500));
                Assert.Equal(500, mouse.GetReportRate());
                Assert.Equal(0, mouse.SetSideButton(1));
                Assert.Equal(1, mouse.GetSideButton());

                Assert.Equal(0, mouse.SelDPI(2));
                Assert.Equal(0, mouse.SetDPI(new DPI_VAL { nIndex = 3, nX = 2400, nY = 2000 }));
                DPI_VAL set = mouse.GetDPI(3);
                Assert.Equal(new[] { 3, 2400, 2000 }, new[] { set.nIndex, set.nX, set.nY });
                // Writing stage 3's values leaves stage 2 selected.
                Assert.Equal(2, mouse.dpi.nIndex);

                Assert.Equal(0, mouse.SetManualCal(new Peripheral.LODSetting { nSqualMin = 5, nShutterLower = 10, nShutterUpper = 90 }));
                Peripheral.LODSetting cal = mouse.GetManualCal();
                Assert.Equal(new[] { 5, 10, 90 }, new[] { cal.nSqualMin, cal.nShutterLower, cal.nShutterUpper });
                // bCompleted reads true after a manual calibration is set, and DisableLOD then
                // reads back shutter upper 0.
                Assert.True(cal.bCompleted);
                mouse.DisableLOD();
                Assert.Equal(0, mouse.GetManualCal().nShutterUpper);
            }
            finally
            {
                mouse.SetProfile(profile);
                mouse.SetReportRate(rate);
                mouse.SetSideButton(side);
                // Stage 3's values are restored before the earlier stage is reselected.
                mouse.SetDPI(third);
                mouse.SelDPI(stage.nIndex);
                mouse.SetManualCal(lod);
            }
        }

        [Fact]
        public void Mouse_KeyMappingAndMacros_ReadBackWhatWasSet()
        {
            var mouse = new Peripheral(Vid, Pid);
            try
            {
                var key = new KEY_FUN(2, 1) { type = FUN_TYPE.KEYBOARD };
                key.val.keyboard = new KEYBOARD_FUN { modifier = 0x02, keycode = 0x04 };
                Assert.Equal(0, mouse.SetKeyMapping(key));
                KEY_FUN back = mouse.GetKeyMapping(2, 1);
                Assert.Equal(FUN_TYPE.KEYBOARD, back.type);
                Assert.Equal(0x04, back.val.keyboard.keycode);
                Assert.Equal(0x02, back.val.keyboard.modifier);
                // A key never mapped reads DEFAULT; after SetKeyMappingDefault(1), key (2, 1)
                // reads DEFAULT again.
                Assert.Equal(FUN_TYPE.DEFAULT, mouse.GetKeyMapping(2, 2).type);
                Assert.Equal(0, mouse.SetKeyMappingDefault(1));
                Assert.Equal(FUN_TYPE.DEFAULT, mouse.GetKeyMapping(2, 1).type);

                var macro = new MACROS { nIndex = 3, nCount = 3 };
                // alloc comes before type and value are filled, since they are indexed right
                // after.
                macro.alloc();
                macro.type[0] = MACROS_TYPE.KEYBOARDOWN;
                macro.value[0] = 0x04;
                macro.type[1] = MACROS_TYPE.DELAY;
                macro.value[1] = 50;
                macro.type[2] = MACROS_TYPE.KEYBOARDUP;
                macro.value[2] = 0x04;
                Assert.Equal(0, mouse.SetMacrosKey(macro));
                MACROS read = mouse.GetMacrosKey(3);
                Assert.Equal(3, read.nCount);
                Assert.Equal(macro.type.Take(3), read.type.Take(3));
                Assert.Equal(new[] { 0x04, 50, 0x04 }, read.value.Take(3));
                // Exactly one macro is listed: index 3 with 3 steps.
                MACROS_ATTR attr = Assert.Single(mouse.GetMacrosList());
                Assert.Equal(new[] { 3, 3 }, new[] { attr.nIndex, attr.nCount });
            }
            finally
            {
                mouse.SetKeyMappingDefault(1);
                // A macro with no count set is written at index 3 to clear it.
                var empty = new MACROS { nIndex = 3 };
                empty.alloc();
                mouse.SetMacrosKey(empty);
            }
        }

        [Fact]
        public void Peripheral_OnlyThePresentMouseAnswers()
        {
            Assert.True(Peripheral.IsDevice(Vid, Pid));
            Assert.False(Peripheral.IsDevice(Vid, 0x7A37));
            DEVICE_INFO found = Assert.Single(Peripheral.EnumDevices());
            Assert.Equal(new[] { Vid, Pid }, new[] { found.uVID, found.uPID });
            Assert.Equal("1.00", found.sVersion);

            var absent = new Peripheral(Vid, 0x7A37);
            // An absent device answers 2 both as the return value and in LastError, reports Count
            // 0 and lists no macros.
            Assert.Equal(2, absent.SetReportRate(250));
            Assert.Equal(2, absent.LastError);
            Assert.Equal(0, absent.Count);
            Assert.Empty(absent.GetMacrosList());
            Assert.Equal(1000, new Peripheral(Vid, Pid).GetReportRate());
        }

        [Fact]
        public void Hid_SearchByVidPid_TransfersBytes_AndNamesTheModelFromDeviceIni()
        {
            // Searching by VID and PID finds the one mouse with 65-byte input reports; another PID
            // finds nothing.
            GVDEV_INFO dev = Assert.Single(HidDriver.Search(new GVHID_INFO { VID = (ushort)Vid, PID = (ushort)Pid }));
            Assert.Equal(65, dev.InputReportLen);
            Assert.Empty(HidDriver.Search(new GVHID_INFO { VID = (ushort)Vid, PID = 0x0A1B }));

            var hid = new HidDriver(dev.hidDevice);
            byte[] before = new byte[4];
            int length = 4;
            // The 4 bytes at 0x100 are read before the write so that the finally block can put
            // them back.
            Assert.Equal(0, hid.Read(before, ref length, 0x100));
            try
            {
                Assert.Equal(0, hid.Write(new byte[] { 1, 2, 3, 4 }, 4, 0x100));
                byte[] back = new byte[4];
                Assert.Equal(0, hid.Read(back, ref length, 0x100));
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, back);
            }
            finally
            {
                hid.Write(before, 4, 0x100);
            }
            // A zero handle fails with 2, the same code the absent mouse returns.
            Assert.Equal(2, new HidDriver(IntPtr.Zero).Write(new byte[4], 4, 0));

            // The interface and instance parts after the PID still match the model, and a path
            // with another PID gives the empty string.
            Assert.Equal("USB Mouse", hid.SearchDevice(@"HID\VID_048D&PID_7A36&MI_01\7&1A2B3C&0&0000"));
            Assert.Equal("", hid.SearchDevice(@"USB\VID_048D&PID_0A1B"));
        }

        [Fact]
        public void RawInput_GetsTheDeviceInfo()
        {
            // Handle 1 yields a 32-byte structure describing a mouse with 5 buttons.
            RID_DEVICE_INFO info = RawInputParse.Get((IntPtr)1);

            Assert.Equal(32, info.cbSize);
            Assert.Equal(RawInputDeviceType.RIM_TYPEMOUSE, info.dwType);
            Assert.Equal(5, info.mouse.dwNumberOfButtons);
        }

        // What reaches the native library whole: the N20 fan colours.
        [Fact]
        public void SetVga_Protocol13_SendsFan1As24Colours()
        {
            // The 8 colours fill fan 1's 24 entries from the start, the rest 0.
            Assert.Equal(new uint[] { 0x123456 }.Concat(new uint[23]), new Vga_Cfg(Cfg(0x123456, style: 3)).ToN20Cfg().lFan1Clr);
            // The N20 config puts the colour in entry 0 of the 24 fan-1 entries and zeroes the
            // others.
            List<Call> calls = Record(() => new LedApi(0x0D).Set(Cfg(0x123456, style: 3)));

            // As for style 3 on card 0x0D before, two N20 frames are logged, and the second
            // carries lFan1Clr from word 9.
            Assert.Equal("GvVGAN20LedSet:13 GvVGAN20LedSet:13", Names(calls));
            // GVLED_VCFG_N20: nine words, then lFan1Clr.
            Assert.Equal(new[] { 0x123456 }.Concat(new int[23]), calls[1].Words.Skip(9));
        }
    }
}
