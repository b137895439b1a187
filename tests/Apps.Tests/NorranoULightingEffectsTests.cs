/*
 * Checks how the lighting library finds devices and what its effect calls send them. Tests build
 * SPD dump folders or create devices directly, call effect methods, then check one of two things.
 * One is the bytes held on the SMBus, read back by ControllerRecord and BoardBusByte. The other is
 * the lines the native libraries write while an action runs, captured by Logged through
 * ULE_STUB_LOG. PeripheralDeviceManagement, MemorySPDDumpFile and CorsairV4DeviceProvider keep
 * shared instances, so tests release them in finally blocks. Tests that change ICUESDK_SERVICE or
 * the sp.xml path also restore them. Colour algorithms and speed-table loading are checked too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Norrano.ULightingEffects;
using Norrano.ULightingEffects.Devices;
using Norrano.ULightingEffects.Devices.CorsairV4;
using Norrano.ULightingEffects.Devices.CorsairV4.Native;
using Norrano.ULightingEffects.Devices.DorteRo;
using Norrano.ULightingEffects.Devices.Norrano;
using Norrano.ULightingEffects.Devices.Norrano.Keyboard;
using Norrano.ULightingEffects.Devices.Norrano.PatternAlgorithm;
using Norrano.ULightingEffects.Drawing;
using Norrano.ULightingEffects.LED_V4;
using Norrano.ULightingEffects.Metadata.SPD;
using Norrano.ULightingEffects.Utilities;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 016 Norrano.ULightingEffects: the lighting devices found through the stand-ins (SPD dump and
    /// SMBus, ENE and iCUE SDKs, PCIe, capture devices, keyboard) and what the effects send them;
    /// the colour algorithms and the data files.
    /// </summary>
    public class NorranoULightingEffectsTests
    {
        /// <summary>
        /// ControllerRecord reads the effect record from this SMBus address. The IT8295 memory test
        /// checks what the device wrote there.
        /// </summary>
        private const byte DdrLedAddress = 0xCE;

        /// <summary>One DIMM element of an SPD dump; bytes are the SPD byte elements (X168, XC8 ...).</summary>
        private static string Dimm(string manufacture, string partNumber, string type = "DDR IV", params (string name, int value)[] bytes)
        {
            // Values are written in decimal, so ("XC8", 0x82) becomes <XC8>130</XC8>. Because
            // bytes is params after the optional type, any caller that passes bytes must also pass
            // type.
            return "<DIMM><Manufacture>" + manufacture + "</Manufacture><Type>" + type + "</Type><PartNumber>" + partNumber +
                "</PartNumber>" + string.Concat(bytes.Select(b => "<" + b.name + ">" + b.value + "</" + b.name + ">")) + "</DIMM>";
        }

        /// <summary>A new folder holding SPD_Dump.XML with the DIMMs.</summary>
        private static string SpdFolder(params string[] dimms)
        {
            // A GUID name gives each call its own folder. The caller deletes it.
            string folder = Path.Combine(Path.GetTempPath(), "ule-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The file is named SPD_Dump.XML because the tests pass that path, or just the folder,
            // to the detection calls.
            File.WriteAllText(Path.Combine(folder, "SPD_Dump.XML"), "<SPD>" + string.Concat(dimms) + "</SPD>");
            return folder;
        }

        /// <summary>The lines the native stand-ins log while the action runs.</summary>
        private static string[] Logged(Action action)
        {
            // Each call logs to a new temp file, so the lines returned hold only what the action
            // caused.
            string log = Path.GetTempFileName();
            string before = Environment.GetEnvironmentVariable("ULE_STUB_LOG");
            Environment.SetEnvironmentVariable("ULE_STUB_LOG", log);
            try
            {
                action();
            }
            finally
            {
                // Restored even when the action throws, so later code doesn't keep writing into a
                // file deleted below. Anything an effect thread writes after this point goes
                // elsewhere and is not returned.
                Environment.SetEnvironmentVariable("ULE_STUB_LOG", before);
            }
            // Read only after the variable is put back, then deleted.
            string[] lines = File.ReadAllLines(log);
            File.Delete(log);
            return lines;
        }

        /// <summary>The effect record last written to the DDR lighting controller (IT8295 protocol).</summary>
        private static byte[] ControllerRecord()
        {
            // Passed by ref as the block length. The 32-byte block is read from command 0x20 at
            // DdrLedAddress.
            byte length = 32;
            byte[] block = new byte[length];
            InvkSMBCtrl.IT8295_Block_RW(DdrLedAddress, 0x20, ref length, block, 1);
            return block;
        }

        /// <summary>
        /// SPD bytes that make a module count as Use_IT8295, as the first memory test checks. They
        /// match the XC8 and XC9 values of the dump shipped beside the assembly.
        /// </summary>
        private static readonly (string, int)[] IT8295 = { ("XC8", 0x82), ("XC9", 0x95), ("XCA", 1), ("XCB", 2) };

        [Fact]
        public void Memory_IT8295ModulesOfTheSpdDump_AreFoundOnTheBoardBus_AndTakeEffectBrightnessAndOff()
        {
            // Two identical modules, so every module has the same maker and controller.
            string folder = SpdFolder(Dimm("G.Skill", "F4-3200C16-8GTZR", "DDR IV", IT8295), Dimm("G.Skill", "F4-3200C16-8GTZR", "DDR IV", IT8295));
            try
            {
                PeripheralDeviceManagement devices = PeripheralDeviceManagement.CreateInstance(folder);
                Assert.True(devices.IsSupported);
                Assert.Equal(UleDeviceTypes.MemoryModule, devices.Type);
                Assert.Equal(UleMemDeviceVendor.Use_IT8295, devices.Manufacturer);

                // Record: zone select (8 bytes), reserved, mode, max brightness, min brightness,
                // colour 0 (little endian 0xRRGGBB).
                Assert.Equal(0u, devices.SetLEDEffect2((int)UleLightingEffectModes.Still, 0x123456, 2, 9, true));
                byte[] record = ControllerRecord();
                // Still is stored as mode 1. Brightness 9 is stored as 100.
                Assert.Equal(1, record[9]);
                Assert.Equal(100, record[10]);
                // Read little endian from offset 12, so the stored bytes are 56 34 12 00.
                Assert.Equal(0x123456u, BitConverter.ToUInt32(record, 12));

                Assert.Equal(0u, devices.SetBrightness(3));
                // Brightness 3 is stored as 40 and 9 as 100, both (level + 1) * 10. SetBrightness
                // leaves the colour in place.
                Assert.Equal(40, ControllerRecord()[10]);
                Assert.Equal(0x123456u, BitConverter.ToUInt32(ControllerRecord(), 12));
                Assert.Equal(0u, devices.Apply());

                devices.TurnOffRamLed();
                // TurnOffRamLed turns the light off by writing colour 0.
                Assert.Equal(0u, BitConverter.ToUInt32(ControllerRecord(), 12));
            }
            finally
            {
                PeripheralDeviceManagement.ReleaseInstance();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Memory_OtherVendors_AreTakenByTheirSpdNames_OnlyWhereTheBoardRunsTheVendorPaths()
        {
            // Each case pairs the Manufacturer value expected with a DIMM whose maker name and SPD
            // bytes should select it.
            var cases = new (string expected, string dimm)[]
            {
                ("Kingston", Dimm("Kingston", "KHX3200C16D4/8GX", "DDR IV", ("X168", 0x10))),
                ("Corsair", Dimm("Corsair", "CMR16GX4M2C3000C15")),
                ("Galax", Dimm("Galaxy Microsystems", "GALAX-8G", "DDR IV", ("X140", 0x88), ("X141", 0x92), ("X161", 0x4D), ("X162", 0x49), ("X168", 0x45))),
                ("Patriot", Dimm("Patriot Memory (PDP Systems)", "PVV48G320C6", "DDR IV", ("X140", 0x85), ("X141", 0x02), ("X161", 0x4D), ("X162", 0x49), ("X168", 0x44))),
                ("ENE", Dimm("GeIL", "GWB416GB3200C16DC")),   // no vendor path of its own: the ENE library's modules
            };
            foreach (var (expected, dimm) in cases)
            {
                // Two copies of the same DIMM, so maker detection sees a uniform set.
                string folder = SpdFolder(dimm, dimm);
                string spd = Path.Combine(folder, "SPD_Dump.XML");
                try
                {
                    var devices = new PeripheralDeviceManagement();
                    // A fresh PeripheralDeviceManagement is made rather than the shared one, so
                    // each case detects from its own dump. The board is A_X570.
                    devices.RAM_LED_Object(folder, spd, null, UleMcuTypes.Mcu_IT7236, 0, UleMBIdentifyNumber.A_X570);
                    // The expected name is passed as the failure message, so a failing case names
                    // itself.
                    Assert.True(devices.IsSupported, expected);
                    Assert.Equal(expected, devices.Manufacturer.ToString());

                    // The first creation's board (A_X399) probes only the ITE controllers.
                    var onX399 = new PeripheralDeviceManagement();
                    // This call is RAM_MCU_LED_Object, not RAM_LED_Object, with board A_X399. None
                    // of the vendor modules is supported there.
                    onX399.RAM_MCU_LED_Object(folder, spd, null, UleMcuTypes.Mcu_IT7236, 0, UleMBIdentifyNumber.A_X399);
                    Assert.False(onX399.IsSupported, expected);
                }
                finally
                {
                    // Drops the shared dump instance, so the next case reads its own folder.
                    MemorySPDDumpFile.ReleaseInstance();
                    Directory.Delete(folder, true);
                }
            }

            // Modules of two makers are not driven together.
            string mixed = SpdFolder(cases[0].dimm, cases[1].dimm);
            try
            {
                var devices = new PeripheralDeviceManagement();
                devices.RAM_LED_Object(mixed, Path.Combine(mixed, "SPD_Dump.XML"), null, UleMcuTypes.Mcu_IT7236, 0, UleMBIdentifyNumber.A_X570);
                Assert.False(devices.IsSupported);
            }
            finally
            {
                MemorySPDDumpFile.ReleaseInstance();
                Directory.Delete(mixed, true);
            }
        }

        [Fact]
        public void Memory_SpdDumpWithoutAGenerationWord_IsUnsupported_NotAnException()
        {
            // "DDR4" has no second word, and an empty dump none at all: both used to throw
            // IndexOutOfRangeException out of CreateInstance.
            foreach (string folder in new[] { SpdFolder(Dimm("Kingston", "KHX3200C16D4/8GX", "DDR4", ("X168", 0x10))), SpdFolder() })
            {
                try
                {
                    // Neither dump throws out of CreateInstance; both give an unsupported device.
                    PeripheralDeviceManagement devices = PeripheralDeviceManagement.CreateInstance(folder);
                    Assert.False(devices.IsSupported);
                    // The unsupported device answers 0x110D for SetBrightness and Apply, but 0 for
                    // SetLEDEffect. Both results are pinned here.
                    Assert.Equal(0x110Du, devices.SetBrightness(5));
                    Assert.Equal(0x110Du, devices.Apply());
                    Assert.Equal(0u, devices.SetLEDEffect(255, 0, 0, 2, 1));
                }
                finally
                {
                    PeripheralDeviceManagement.ReleaseInstance();
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void EneSdkMemory_IsFound_AndEachDimmIsSetWithinTheReportedCount()
        {
            try
            {
                // Asking for the ENE vendor with an empty path goes to the SDK's own modules; no
                // dump folder is read.
                PeripheralDeviceManagement devices = PeripheralDeviceManagement.CreateInstance(UleMemDeviceVendor.ENE, "");
                Assert.True(devices.IsSupported);
                Assert.Equal(UleMemDeviceVendor.ENE, devices.Manufacturer);

                int dimmCount = 0, ledCount = 0;
                // The library reports 2 DIMMs with 8 LEDs each. These counts are the bounds
                // checked below.
                Assert.Equal(0u, devices.MemENEGetLedCapability(ref dimmCount, ref ledCount));
                Assert.Equal((2, 8), (dimmCount, ledCount));

                // One colour per LED, which the call requires.
                List<Color> colors = Enumerable.Repeat(Color.Red, ledCount).ToList();
                uint last = 0, pastTheEnd = 0, tooFewColours = 0;
                string[] log = Logged(() =>
                {
                    // Index dimmCount - 1 is the last valid DIMM. dimmCount is one past the end.
                    // Three colours are fewer than ledCount. Both bad calls return 4317 without
                    // reaching the library, so the log holds only the first call, as dimm=1.
                    last = devices.MemENESetLedEffect((int)UleLightingEffectModes.Still, dimmCount - 1, colors, 50, 2);
                    pastTheEnd = devices.MemENESetLedEffect((int)UleLightingEffectModes.Still, dimmCount, colors, 50, 2);
                    tooFewColours = devices.MemENESetLedEffect((int)UleLightingEffectModes.Still, 0, colors.Take(3).ToList(), 50, 2);
                });
                Assert.Equal(0u, last);
                Assert.Equal(4317u, pastTheEnd);
                Assert.Equal(4317u, tooFewColours);
                Assert.Equal(new[] { "AACDDR_Lib AACDDR_SetSingleMode mode=1 dimm=1 speed=0 brightness=50" }, log);

                // Pattern first (colour kept), then colour (pattern kept).
                log = Logged(() =>
                {
                    // A -1 means keep. The first call sets only the pattern; the second sets only
                    // the colour.
                    devices.SetLEDEffect(-1, -1, -1, 2, (int)UleLightingEffectModes.Still);
                    devices.SetLEDEffect(0, 255, 128, 2, -1);
                });
                // The last line merges both calls: mode 1 from the first and rgb 0,255,128 from
                // the second.
                Assert.Equal("AACDDR_Lib AACDDR_SetMode mode=1 rgb=0,255,128 speed=2 brightness=50", log.Last());
            }
            finally
            {
                PeripheralDeviceManagement.ReleaseInstance();
            }
        }

        [Fact]
        public void CorsairSdkMemory_IsFound_ItsColourIsKeptByTheService_AndReleaseDisconnects()
        {
            // The whole session runs inside Logged, so the disconnect from ReleaseInstance is
            // captured too.
            string[] log = Logged(() =>
            {
                try
                {
                    PeripheralDeviceManagement devices = PeripheralDeviceManagement.CreateInstance(UleMemDeviceVendor.CorsairV2, "");
                    Assert.True(devices.IsSupported);
                    Assert.Equal(UleMemDeviceVendor.CorsairV2, devices.Manufacturer);
                    Assert.Equal(0u, devices.SetLEDEffect(0x20, 0x40, 0x60, 2, (int)UleLightingEffectModes.Still));
                }
                finally
                {
                    PeripheralDeviceManagement.ReleaseInstance();
                }
            });
            // One SetLedColors call covers the module's 10 LEDs. 0x20, 0x40 and 0x60 are logged in
            // decimal as 32,64,96.
            Assert.Contains(log, l => l.StartsWith("iCUESDK CorsairSetLedColors") && l.EndsWith("count=10 first=524289 rgb=32,64,96"));
            // ReleaseInstance disconnects last.
            Assert.Equal("iCUESDK CorsairDisconnect", log.Last());

            // A new session reads the colours the service kept for each LED.
            try
            {
                // After release, a new provider session reads the LEDs back. Their colours still
                // hold what the first session set.
                CorsairV4DeviceProvider provider = CorsairV4DeviceProvider.Instance;
                Assert.True(provider.Initialize(CorsairDeviceType.MemoryModule, false));
                Assert.Equal("5.0.0", provider.SessionDetails.ServerHostVersion);
                ICorsairV4RGBDevice module = provider.Devices.Single();
                Assert.Equal(10, module.Leds.Count);
                // Only R, G and B are compared, so the alpha of led.Color does not matter.
                Assert.All(module.Leds, led => Assert.Equal((0x20, 0x40, 0x60), (Color.FromArgb(led.Color).R, Color.FromArgb(led.Color).G, Color.FromArgb(led.Color).B)));
            }
            finally
            {
                CorsairV4DeviceProvider.ReleaseInstance();
            }
        }

        [Fact]
        public void CorsairService_NotRunning_LeavesTheMemoryUnsupported()
        {
            // The SDK connects but the session never comes up: the host version is empty, which
            // used to throw ArgumentException from new Version("").
            Environment.SetEnvironmentVariable("ICUESDK_SERVICE", "stopped");
            try
            {
                PeripheralDeviceManagement devices = PeripheralDeviceManagement.CreateInstance(UleMemDeviceVendor.CorsairV2, "");
                Assert.False(devices.IsSupported);
            }
            finally
            {
                // Both the variable and the two shared instances are reset, so later tests connect
                // to a running service.
                Environment.SetEnvironmentVariable("ICUESDK_SERVICE", null);
                PeripheralDeviceManagement.ReleaseInstance();
                CorsairV4DeviceProvider.ReleaseInstance();
            }
        }

        [Fact]
        public void PcieCard_IsFound_AndEveryVendorTheEneLibraryReports_IsDriven()
        {
            // A plain instance, not the shared one, is set up for the miscellaneous devices only.
            var devices = new PeripheralDeviceManagement();
            devices.Miscellaneous_LED_Object();
            Assert.True(devices.IsSupported);
            Assert.Equal(UleDeviceTypes.PCIeSSDModule, devices.Type);
            Assert.Equal(UleMiscDeviceVendor.ENE, devices.Manufacturer4Misc);
            // ENE is the only active device.
            Assert.Equal(new object[] { UleMiscDeviceVendor.ENE }, devices.ActiveDeviceArray.ToArray());

            string[] log = Logged(() =>
            {
                // SetLEDEffect2 reaches the whole card through SetMode. The colour 0x00FF00 is
                // logged as rgb=0,255,0.
                Assert.Equal(0u, devices.SetLEDEffect2((int)UleLightingEffectModes.Still, 0x00FF00, 3, 40, true));
                // The single-device call goes through SetDeviceMode with device=0 instead.
                Assert.Equal(0u, devices.MiscENESingleDeviceLedEffect(0, (int)UleLightingEffectModes.Still, 0x0000FF, 0, 40, true));
            });
            Assert.Equal(new[]
            {
                "AACPCIeSSD_Lib AAC_PCIeSSD_SetMode mode=1 rgb=0,255,0 speed=3 brightness=40",
                "AACPCIeSSD_Lib AAC_PCIeSSD_SetDeviceMode device=0 mode=1 rgb=0,0,255 speed=2 brightness=40",
            }, log);

            // EneMiscDevice reports these vendors too and drives them through the same calls; the
            // dispatch used to answer 0x110D and send nothing.
            foreach (UleMiscDeviceVendor vendor in new[] { UleMiscDeviceVendor.WD_AN1500, UleMiscDeviceVendor.WD_D50, UleMiscDeviceVendor.JMICRON,
                UleMiscDeviceVendor.FLEXMIX, UleMiscDeviceVendor.DATABYTE, UleMiscDeviceVendor.SureFire, UleMiscDeviceVendor.EC_MousePad })
            {
                // Manufacturer4Misc can be set directly. Each listed vendor must go through the
                // same SetMode calls as ENE.
                devices.Manufacturer4Misc = vendor;
                uint result = 1;
                log = Logged(() =>
                {
                    // 0x010203 is logged as rgb=1,2,3. The brightness argument 40 is logged as 0.
                    result = devices.Software_Control((int)UleLightingEffectModes.Still, 0x010203, 1, 40);
                    // TurnOffRamLed sends SetMode with black and zero speed.
                    devices.TurnOffRamLed();
                });
                Assert.Equal(0u, result);
                Assert.Equal(new[]
                {
                    "AACPCIeSSD_Lib AAC_PCIeSSD_SetMode mode=1 rgb=1,2,3 speed=1 brightness=0",
                    "AACPCIeSSD_Lib AAC_PCIeSSD_SetMode mode=1 rgb=0,0,0 speed=0 brightness=0",
                }, log);
            }
        }

        [Fact]
        public void CaptureDevices_AreFound_AndTakeColourWithPattern_AndOff()
        {
            var card = new PeripheralDeviceManagement();
            // Each instance is set up for one kind of capture device only. The log shows the card
            // as device 1 and the box as device 2.
            card.DorteRo_AddonCardObject();
            var box = new PeripheralDeviceManagement();
            box.DorteRo_VideoCaptureBoxObject();
            Assert.Equal((true, UleDeviceTypes.DorteRo, UleDorteRoDevice.Addon_Card), (card.IsSupported, card.Type, card.DorteRoDeviceType));
            Assert.Equal((true, UleDeviceTypes.DorteRo, UleDorteRoDevice.Video_Capture_Box), (box.IsSupported, box.Type, box.DorteRoDeviceType));

            string[] log = Logged(() =>
            {
                // The log maps Breath to mode 2, Rainbow to mode 5 and off to mode 0. The card
                // logs brightness 50.
                Assert.Equal(0u, card.SetLEDEffect(255, 128, 0, 1, (int)UleLightingEffectModes.Breath, true));
                Assert.Equal(0u, box.SetLEDEffect2((int)UleLightingEffectModes.Rainbow, 0x0000FF, 4, 70, true));
                card.TurnOffRamLed();
            });
            Assert.Equal(new[]
            {
                "DorteRoLed SetMode device=1 mode=2 rgb=255,128,0 speed=1 brightness=50",
                "DorteRoLed SetMode device=2 mode=5 rgb=0,0,255 speed=4 brightness=70",
                "DorteRoLed SetMode device=1 mode=0 rgb=0,0,0 speed=0 brightness=0",
            }, log);
        }

        [Fact]
        public void Keyboard_IsFoundByTheLedLibrary_AndTakesRealTimeRows()
        {
            var keyboard = new GbtKeyboardDevice();
            Assert.True(keyboard.IsSupported);
            // The log below shows this keyboard as device=0x2002.
            Assert.Equal(IxtelioPeripheralDeviceIds.SELTEVIA_K7_Keyboard, keyboard.ID);

            string[] log = Logged(() =>
            {
                Assert.Equal(0u, keyboard.EnableRealTimeProcedure(true));
                // Each inner list is one row. The first entry of each row appears in the log as a
                // zero-padded hex colour.
                keyboard.SetupColor(new List<List<uint>> { new List<uint> { 0xFF0000, 0 }, new List<uint> { 0x00FF00, 0 } });
                Assert.Equal(0u, keyboard.EnableRealTimeProcedure(false));
            });
            // Start comes first, then one mapping line per row in order, then Stop.
            Assert.Equal(new[]
            {
                "GvLedLib GvKKBRealTimeLedStart device=0x2002",
                "GvLedLib GvKKBRealTimeLedMapping device=0x2002 row=0 real-time=1 first=0x00FF0000",
                "GvLedLib GvKKBRealTimeLedMapping device=0x2002 row=1 real-time=1 first=0x0000FF00",
                "GvLedLib GvKKBRealTimeLedStop device=0x2002",
            }, log);
        }

        [Fact]
        public void AudioSpectrum_BecomesAColourGrid_RowByRow()
        {
            // Flat list, row-major: row r lights a column whose level is above r.
            var flat = new List<uint>();
            // Height 3 gives three rows. Row 0 lights every level above 0. Row 1 lights 2.0 and
            // 3.5. Row 2 lights only 3.5.
            IxtelioAudioSpectrumDataConverter.ToColorSpectrumArray(3.0, new List<double> { 0.5, 2.0, 3.5 }, 0xAAu, ref flat);
            Assert.Equal(new uint[] { 0xAA, 0xAA, 0xAA, 0, 0xAA, 0xAA, 0, 0, 0xAA }, flat);

            // Grid with one colour per column; the 0.05 margin keeps a level of 1.04 off row 1.
            var grid = new List<List<uint>> { new List<uint>(), new List<uint>() };
            IxtelioAudioSpectrumDataConverter.ToColorSpectrumArray(2.0, new List<double> { 1.04, 1.5 }, new List<uint> { 1, 2 }, ref grid);
            Assert.Equal(new[] { new uint[] { 1, 2 }, new uint[] { 0, 2 } }, grid.Select(r => r.ToArray()));

            // Rows built for the caller, levels raised by the amplitude (+50 %: 1.0 becomes 1.5).
            IxtelioAudioSpectrumDataConverter.ToColorSpectrumArray(2, 2.0, 50, new List<double> { 1.0, 0.5 }, new List<uint> { 7, 8 }, ref grid);
            Assert.Equal(new[] { new uint[] { 7, 8 }, new uint[] { 7, 0 } }, grid.Select(r => r.ToArray()));

            // A height other than the row count, or a colour count other than the band count,
            // leaves every row empty.
            IxtelioAudioSpectrumDataConverter.ToColorSpectrumArray(3.0, new List<double> { 1.5, 1.5 }, 9u, ref grid);
            Assert.All(grid, row => Assert.Empty(row));
            IxtelioAudioSpectrumDataConverter.ToColorSpectrumArray(2.0, new List<double> { 1.5, 1.5 }, new List<uint> { 1 }, ref grid);
            Assert.All(grid, row => Assert.Empty(row));

            // 2 rows of 3 columns, each holding 5. These replace the empty rows left by the calls
            // above.
            IxtelioAudioSpectrumDataConverter.GeneratColorArray(2, 3, 5u, ref grid);
            Assert.Equal(new[] { new uint[] { 5, 5, 5 }, new uint[] { 5, 5, 5 } }, grid.Select(r => r.ToArray()));
        }

        [Fact]
        public void HslConversions_RainbowBands_AndWaveColours()
        {
            double h, s, l;
            ColorUtil.RGB2HSL(Color.FromArgb(0, 0, 255), out h, out s, out l);
            // Pure blue is hue 240, full saturation, half lightness.
            Assert.Equal((240.0, 1.0, 0.5), (h, s, l));
            ColorUtil.RGB2HSL(Color.FromArgb(128, 128, 128), out h, out s, out l);
            // A grey has no hue or saturation; its lightness is not checked here.
            Assert.Equal((0.0, 0.0), (h, s));
            // HSL2RGB inverts RGB2HSL for the pure primaries red and green.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), ColorUtil.HSL2RGB(0, 1.0, 0.5).ToArgb());
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), ColorUtil.HSL2RGB(120, 1.0, 0.5).ToArgb());

            // Setting only Hue keeps saturation and lightness, so red turned to 240 becomes blue.
            var hsl = new HSLColor(Color.FromArgb(255, 0, 0)) { Hue = 240 };
            Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), hsl.Color.ToArgb());

            // 5 bands: step 360 / 6 + 1 = 61 degrees down from 340: hues 279, 218, 157, 96, 35.
            var table = new List<uint> { 1 };
            // The table starts with one entry but ends with five, so its old content is replaced,
            // not appended to.
            HSLColorConverter.ToRainbowColor(Color.FromArgb(255, 0, 0), 5, ref table);
            double[] hues = table.Select(c =>
            {
                ColorUtil.RGB2HSL(Color.FromArgb((int)c), out double hue, out double _, out double _);
                return hue;
            }).ToArray();
            Assert.Equal(5, hues.Length);
            foreach (var (hue, expected) in hues.Zip(new[] { 279.0, 218.0, 157.0, 96.0, 35.0 }, (a, b) => (a, b)))
            {
                Assert.InRange(hue, expected - 1, expected + 1);
            }
            // Every rainbow colour is fully opaque.
            Assert.All(table, c => Assert.Equal(0xFFu, c >> 24));
            // Zero bands leave an empty table.
            HSLColorConverter.ToRainbowColor(Color.Red, 0, ref table);
            Assert.Empty(table);

            // Wave: 12 colours 30 degrees apart, stepping on by the speed's step on each read.
            var wave = new WaveObject();
            wave.Init_Data(9, 0, 0, new RGBCalibration(0, 1, 2));
            Color[] colours = new Color[12];
            wave.GetColorArray(12, ref colours);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), colours[0].ToArgb());
            // colours[4] is 4 × 30 = 120 degrees, which is pure green.
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), colours[4].ToArgb());
            byte[] data = wave.GetWaveData();
            // 12 colours of 3 bytes each.
            Assert.Equal(36, data.Length);
            Assert.Equal(new byte[] { 255, 4, 0 }, data.Take(3).ToArray());   // hue 1 after one step
        }

        [Fact]
        public void DataFiles_SpdDumpByDimmElement_AndSpeedTablesFromSpXml()
        {
            // The data files are read from the folder that holds the library assembly.
            string beside = Path.GetDirectoryName(typeof(PeripheralDeviceManagement).Assembly.Location);

            // Each DIMM element, whatever its name, is one module.
            var dump = new MemorySPDDumpFile(Path.Combine(beside, "SPD_Dump.XML"));
            // Titles come from the DIMM elements of the shipped dump.
            Assert.Equal(new[] { "DIMM A2", "DIMM B2" }, dump.SPDInfos.Select(i => i.Title));
            Assert.All(dump.SPDInfos, i => Assert.Equal(("DDR IV", 0x82, 0x95), (i.Type, i.XC8, i.XC9)));
            // A missing dump gives an empty list instead of an exception.
            Assert.Empty(new MemorySPDDumpFile(Path.Combine(beside, "missing.xml")).SPDInfos);

            // The shipped sp.xml holds the built-in tables; another file changes them until the
            // shipped one is loaded again. (007 ships an sp.xml of its own into this test folder, so
            // 016's is read from the part.)
            string shipped = Path.GetFullPath(Path.Combine(beside, "..", "..", "..", "..", "016_NorranoULightingEffects", "data", "sp.xml"));
            // Copied so the comparison is made against a snapshot, not the array a later load may
            // change.
            int[,] pulse = (int[,])LEDTiming.DDR_PluseTiming.Clone();
            string changed = Path.GetTempFileName();
            // The change relies on the shipped file holding this exact attribute text. If the text
            // is missing, Replace changes nothing and the check on the changed values fails.
            File.WriteAllText(changed, File.ReadAllText(shipped).Replace("wtBase0=\"1600\" wtBase1=\"1600\"", "wtBase0=\"1700\" wtBase1=\"1500\""));
            try
            {
                LEDTiming.SetSpXmlPath(shipped);
                Assert.Equal(0u, LEDTiming.LoadSpeedValFromXml("IT8295", true));
                Assert.Equal(pulse, LEDTiming.DDR_PluseTiming);

                LEDTiming.SetSpXmlPath(changed);
                Assert.Equal(0u, LEDTiming.LoadSpeedValFromXml("IT8295", true));
                // The changed file's first row now reads 1700 and 1500.
                Assert.Equal((1700, 1500), (LEDTiming.DDR_PluseTiming[0, 0], LEDTiming.DDR_PluseTiming[0, 1]));

                LEDTiming.SetSpXmlPath(Path.Combine(beside, "none.xml"));
                // A missing sp.xml returns 0x10DD.
                Assert.Equal(0x10DDu, LEDTiming.LoadSpeedValFromXml("IT8295", true));
            }
            finally
            {
                // The shipped table is reloaded even on failure, so other tests see the built-in
                // values. The check after the block confirms it.
                LEDTiming.SetSpXmlPath(shipped);
                LEDTiming.LoadSpeedValFromXml("IT8295", true);
                File.Delete(changed);
            }
            Assert.Equal(pulse, LEDTiming.DDR_PluseTiming);
        }

        [Fact]
        public void GalaxMemory_BreathAtTheStartingLevel_AndFlashWithANegativeSpeed_RunOnTheirThreads()
        {
            // Two identical DIMMs with that vendor's SPD bytes.
            string folder = SpdFolder(Enumerable.Repeat(Dimm("Galaxy Microsystems", "GALAX-8G", "DDR IV", ("X140", 0x88), ("X141", 0x92), ("X161", 0x4D), ("X162", 0x49), ("X168", 0x45)), 2).ToArray());
            try
            {
                // Built directly from the dump, bypassing PeripheralDeviceManagement.
                var galax = new Norrano.ULightingEffects.Devices.Galax.MemoryModule.GalaxMemoryDevice(new MemorySPDDumpFile(Path.Combine(folder, "SPD_Dump.XML")));
                Assert.True(galax.IsSupported);
                foreach (var (mode, speed) in new[] { (UleLightingEffectModes.Breath, -1), (UleLightingEffectModes.Flash, -3) })
                {
                    string[] log = Logged(() =>
                    {
                        // Negative speeds are the case under test. The sleep lets the effect
                        // thread run before DarkOff stops it.
                        Assert.Equal(0u, galax.SetLedEffect(mode, 0x00FF80, 9, speed));
                        System.Threading.Thread.Sleep(300);
                        galax.DarkOff();
                    });
                    // At least two lines: the effect's first write and what follows. The first
                    // line must come from SetGalaxEffect.
                    Assert.True(log.Length >= 2, mode.ToString());
                    Assert.StartsWith("MsIo32_Galax SetGalaxEffect", log[0]);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CorsairSdkMemory_BreathAndFlashAtHighSpeeds_Run_AndTurningOffStopsTheEffect()
        {
            try
            {
                PeripheralDeviceManagement devices = PeripheralDeviceManagement.CreateInstance(UleMemDeviceVendor.CorsairV2, "");
                Assert.True(devices.IsSupported);
                string[] log = Logged(() =>
                {
                    // Speeds 7 and 12 are the high speeds under test. Each sleep gives the effect
                    // thread time to write.
                    Assert.Equal(0u, devices.SetLEDEffect2((int)UleLightingEffectModes.Breath, 0x204060, 7, 100, false));
                    System.Threading.Thread.Sleep(300);
                    Assert.Equal(0u, devices.SetLEDEffect2((int)UleLightingEffectModes.Flash, 0x204060, 12, 100, false));
                    System.Threading.Thread.Sleep(300);
                    devices.TurnOffRamLed();
                    System.Threading.Thread.Sleep(100);
                });
                Assert.Contains(log, l => l.StartsWith("iCUESDK CorsairSetLedColors") && l.EndsWith("rgb=32,64,96"));
                // The last line written is black, from TurnOffRamLed.
                Assert.EndsWith("rgb=0,0,0", log.Last());

                // Nothing is written for 600 ms after the turn-off, so no effect thread is still
                // running.
                Assert.Empty(Logged(() => System.Threading.Thread.Sleep(600)));
            }
            finally
            {
                PeripheralDeviceManagement.ReleaseInstance();
                CorsairV4DeviceProvider.ReleaseInstance();
            }
        }

        [Fact]
        public void CorsairProvider_ServiceNotRunning_IsNotInitialized_AndConnectsOnceItRuns()
        {
            Environment.SetEnvironmentVariable("ICUESDK_SERVICE", "stopped");
            try
            {
                CorsairV4DeviceProvider provider = CorsairV4DeviceProvider.Instance;
                // With the service stopped, Initialize returns false and leaves no devices.
                Assert.False(provider.Initialize(CorsairDeviceType.MemoryModule, false));
                Assert.False(provider.IsInitialized);
                Assert.Empty(provider.Devices);

                Environment.SetEnvironmentVariable("ICUESDK_SERVICE", null);
                // The same instance initializes once the service runs, so the earlier failure is
                // not kept.
                Assert.True(provider.Initialize(CorsairDeviceType.MemoryModule, false));
                Assert.True(provider.IsInitialized);
                Assert.Single(provider.Devices);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ICUESDK_SERVICE", null);
                CorsairV4DeviceProvider.ReleaseInstance();
            }
        }

        [Fact]
        public void PcieCard_SingleDeviceCalls_TurnOffOnlyThatDevice_AndStopTheRunningEffect()
        {
            // The card is created directly, so it can be checked apart from
            // PeripheralDeviceManagement.
            var card = new Norrano.ULightingEffects.Devices.ENE.MiscModule.EneMiscDevice();
            Assert.True(card.IsSupported);

            Assert.StartsWith("AACPCIeSSD_Lib AAC_PCIeSSD_SetMode mode=1 rgb=0,255,0", Logged(() =>
            {
                // The first line written for Breath is a SetMode in mode 1 with the full colour.
                Assert.Equal(0u, card.SetLedEffect(UleLightingEffectModes.Breath, 0x00FF00, 40, -1));
                System.Threading.Thread.Sleep(700);
            }).First());
            Assert.Equal(new[] { "AACPCIeSSD_Lib AAC_PCIeSSD_SetDeviceMode device=0 mode=1 rgb=0,0,255 speed=0 brightness=40" },
                Logged(() =>
                {
                    // A single line in 800 ms shows the single-device call also stopped the Breath
                    // thread. Speed 3 is logged as 0.
                    Assert.Equal(0u, card.SetSingleDeviceLedEffect(0, UleLightingEffectModes.Still, 0x0000FF, 40, 3));
                    System.Threading.Thread.Sleep(800);
                }));
            Assert.Equal(new[] { "AACPCIeSSD_Lib AAC_PCIeSSD_SetDeviceMode device=0 mode=0 rgb=0,0,0 speed=0 brightness=40" },
                Logged(() => card.SetSingleDeviceLedEffectEx(0, UleLightingEffectModes.Off, 0, 40, 2)));
        }

        /// <summary>The byte the SMBus stand-in holds at an address and command of the board's bus.</summary>
        private static byte BoardBusByte(byte address, byte command)
        {
            byte value = 0;
            // Same call the setup lines use to zero a register, but with 1 as the fifth argument.
            // The byte comes back through value.
            InvkSMBCtrl.MCU_Rw(address, command, 0, ref value, 1, 0);
            return value;
        }

        [Fact]
        public void KingstonMemory_OtherModules_GetNoInitWrites_AndTheDdr5DeviceTakesEffectAndOffWithoutThrowing()
        {
            // The dump beside the assembly holds IT8295 modules of another maker. Register 0x27 of
            // the Kingston controllers (0xB0 for V4SE, 0xC0 for DDR5) takes the controller count
            // at init.
            string beside = Path.GetDirectoryName(typeof(PeripheralDeviceManagement).Assembly.Location);
            var dump = new MemorySPDDumpFile(Path.Combine(beside, "SPD_Dump.XML"));
            byte none = 0;
            // Register 0x27 of both controllers is cleared, so any init write would show as
            // non-zero.
            InvkSMBCtrl.MCU_Rw(0xB0, 0x27, 0, ref none, 0, 0);
            InvkSMBCtrl.MCU_Rw(0xC0, 0x27, 0, ref none, 0, 0);

            var ddr4 = new Norrano.ULightingEffects.Devices.Kingston.MemoryModule.KingstonMemoryDevice(dump, UleMcuTypes.Mcu_IT7236, 0, false);
            // The extra true selects the DDR5 variant.
            var ddr5 = new Norrano.ULightingEffects.Devices.Kingston.MemoryModule.KingstonMemoryDevice(dump, UleMcuTypes.Mcu_IT7236, 0, false, true);
            Assert.False(ddr4.IsSupported);
            Assert.False(ddr5.IsSupported);
            // Neither register changed, so modules of another maker got no init writes.
            Assert.Equal(0, BoardBusByte(0xB0, 0x27));
            Assert.Equal(0, BoardBusByte(0xC0, 0x27));

            // Only the DDR5 variant is built on DDR5; the calls used to throw NullReferenceException.
            Assert.Equal(0u, ddr5.SetLedEffect(UleLightingEffectModes.Still, 0xFF0000, 5, 2));
            Assert.Equal(0u, ddr5.DarkOff());
        }

        [Fact]
        public void PatriotUhMemory_KeepsTheColourForMinusOne_AndOffWritesBlack()
        {
            // Created through reflection by full name, with an empty module list.
            Type uhType = typeof(PeripheralDeviceManagement).Assembly.GetType("Norrano.ULightingEffects.Devices.Patriot.MemoryUHModule.PatriotMemoryDeviceUH");
            var uh = (IUleDevice)Activator.CreateInstance(uhType, new List<UleRamModuleInformation>());
            // Forced on, so SetLedEffect runs without detection.
            uh.IsSupported = true;

            string[] log = Logged(() =>
            {
                // A brightness of 9 is logged as both max and min.
                uh.SetLedEffect(UleLightingEffectModes.Still, 0xFF0000, 9, -1);
                // Colour -1 keeps 0xFF0000 from the call before.
                uh.SetLedEffect(UleLightingEffectModes.Still, -1, 3, -1);
                // Off is logged with mode 4 like Still, but with zero levels and black.
                uh.SetLedEffect(UleLightingEffectModes.Off, -1, 9, -1);
            });
            Assert.Equal(new[]
            {
                "MSIO32_UH SetGAEffect mode=4 max=9 min=9 color=0xFF0000",
                "MSIO32_UH SetGAEffect mode=4 max=3 min=3 color=0xFF0000",
                "MSIO32_UH SetGAEffect mode=4 max=0 min=0 color=0x000000",
            }, log);
        }

        [Fact]
        public void PhisonDisk_BreathAtTheDefaultSpeed_RunsItsThread_AndDarkOffStopsIt()
        {
            var disk = new Norrano.ULightingEffects.Devices.Phison.DiskModule.PhisonDiskDevice();
            Assert.True(disk.IsSupported);

            // Speed -1 keeps the default level 6, past the breath thread's six-entry table: the
            // thread used to throw IndexOutOfRangeException and end the process.
            string[] log = Logged(() =>
            {
                Assert.Equal(0u, disk.SetLedEffect(UleLightingEffectModes.Breath, 0xFF0000, 50, -1));
                System.Threading.Thread.Sleep(500);
                Assert.Equal(0u, disk.DarkOff());
            });
            // The first write is static full red at bright=100, while the call passed 50.
            Assert.Equal("Phison set_giga_static rgb=255,0,0 bright=100", log.First());
            // DarkOff ends with black at brightness 0.
            Assert.Equal("Phison set_giga_static rgb=0,0,0 bright=0", log.Last());
        }

        [Fact]
        public void Keyboard_SetupColor_ReturnsSuccess_WhenEveryRowIsTaken()
        {
            var keyboard = new GbtKeyboardDevice();
            Assert.True(keyboard.IsSupported);
            uint result = 1;
            string[] log = Logged(() =>
            {
                keyboard.EnableRealTimeProcedure(true);
                // One mapping line per row, and 0 once both rows are taken.
                result = keyboard.SetupColor(new List<List<uint>> { new List<uint> { 0xFF0000, 0 }, new List<uint> { 0x00FF00, 0 } });
                keyboard.EnableRealTimeProcedure(false);
            });
            Assert.Equal(0u, result);
            Assert.Equal(2, log.Count(l => l.StartsWith("GvLedLib GvKKBRealTimeLedMapping")));
        }

        [Fact]
        public void SpeedTables_TheIT8295CycleSectionFillsTheDdrCycleTable_NotTheMcuCycleTable()
        {
            string beside = Path.GetDirectoryName(typeof(PeripheralDeviceManagement).Assembly.Location);
            string shipped = Path.GetFullPath(Path.Combine(beside, "..", "..", "..", "..", "016_NorranoULightingEffects", "data", "sp.xml"));
            string changed = Path.GetTempFileName();
            // Changes the first DDR cycle entry from 2400 to 2500. This relies on the shipped file
            // holding that exact element.
            File.WriteAllText(changed, File.ReadAllText(shipped).Replace("<sp wtBase0=\"2400\" />", "<sp wtBase0=\"2500\" />"));
            try
            {
                LEDTiming.SetSpXmlPath(changed);
                Assert.Equal(0u, LEDTiming.LoadSpeedValFromXml("IT8295", true));
                Assert.Equal(2500, LEDTiming.DDR_CycleTiming[0]);

                // The SSD controller's own Cycle rows (fastest 300) stay in the MCU table.
                Assert.Equal(0u, LEDTiming.LoadSpeedValFromXml("MDot2_PCIe_SSD_IT8232", true));
                Assert.Equal(300, LEDTiming.CycleTiming[9]);
            }
            finally
            {
                // The shipped values are reloaded, so 2400 is back afterwards, as the last check
                // shows.
                LEDTiming.SetSpXmlPath(shipped);
                LEDTiming.LoadSpeedValFromXml("IT8295", true);
                File.Delete(changed);
            }
            Assert.Equal(2400, LEDTiming.DDR_CycleTiming[0]);
        }

        // Issue 28: Kingston Rainbow brightness (V4SE) and Breath at the default speed (V4).

        [Fact]
        public void KingstonV4SEMemory_Rainbow_WritesEachNewBrightness()
        {
            // Modules with SPD byte 0x168 = 0x20 are the V4SE's; its first controller answers at
            // 0xB0, whose register 0x20 takes the brightness level (plus one for Rainbow) times 10.
            string folder = SpdFolder(Dimm("Kingston", "KF432C16RB/8", "DDR IV", ("X168", 0x20)), Dimm("Kingston", "KF432C16RB/8", "DDR IV", ("X168", 0x20)));
            // The dump is built from the folder here, not the file beside the assembly.
            var dump = new MemorySPDDumpFile(Path.Combine(folder, "SPD_Dump.XML"));
            byte none = 0;
            // The register is zeroed first, so the reads below see only this test's writes.
            InvkSMBCtrl.MCU_Rw(0xB0, 0x20, 0, ref none, 0, 0);
            var kingston = new Norrano.ULightingEffects.Devices.Kingston.MemoryModule.KingstonMemoryDevice(dump, UleMcuTypes.Mcu_IT7236, 0, false);
            Assert.True(kingston.IsSupported);

            kingston.SetLedEffect(UleLightingEffectModes.Rainbow, 0xFF0000, 3, 2);
            // Level 3 becomes (3 + 1) * 10 = 40.
            Assert.Equal(40, BoardBusByte(0xB0, 0x20));
            // -1 keeps the colour and speed. Level 5 becomes 60.
            kingston.SetLedEffect(UleLightingEffectModes.Rainbow, -1, 5, -1);
            Assert.Equal(60, BoardBusByte(0xB0, 0x20));
        }

        [Fact]
        public void KingstonV4Memory_BreathAtTheDefaultSpeed_RunsItsThread_AndDarkOffStopsIt()
        {
            // Modules with SPD byte 0x168 = 0x10 are the V4's; its controller at 0x4E takes the
            // colour in registers 0xEC..0xEE. Speed -1 keeps the default level 6, past the breath
            // thread's six-entry table: the thread used to throw IndexOutOfRangeException and end
            // the process.
            string folder = SpdFolder(Dimm("Kingston", "KHX3200C16D4/8GX", "DDR IV", ("X168", 0x10)), Dimm("Kingston", "KHX3200C16D4/8GX", "DDR IV", ("X168", 0x10)));
            var dump = new MemorySPDDumpFile(Path.Combine(folder, "SPD_Dump.XML"));
            byte none = 0;
            // The register is zeroed first, so a non-zero read can come only from the breath
            // thread.
            InvkSMBCtrl.MCU_Rw(0x4E, 0xEC, 0, ref none, 0, 0);
            var kingston = new Norrano.ULightingEffects.Devices.Kingston.MemoryModule.KingstonMemoryDevice(dump, UleMcuTypes.Mcu_IT7236, 0, false);
            Assert.True(kingston.IsSupported);

            kingston.SetLedEffect(UleLightingEffectModes.Breath, 0xFF0000, 5, -1);
            System.Threading.Thread.Sleep(500);
            // After 500 ms the breath thread has written a non-zero value.
            Assert.NotEqual(0, BoardBusByte(0x4E, 0xEC));
            kingston.DarkOff();
            // DarkOff stops the thread and leaves the register at 0.
            Assert.Equal(0, BoardBusByte(0x4E, 0xEC));
        }
    }
}
