using System;
using GRgbStorage;
using RgbCommon;
using Xunit;

namespace Apps.Tests
{
    /// <summary>018: the RGB SSDs' IT8232 controllers, through the SMBCtrl stand-in (one M.2 drive at 0xCA).</summary>
    public class GRgbStorageTests
    {
        private const byte MDot2 = 0xCA;

        private static string Folder => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>The 32-byte configuration block and the apply byte the drive's controller holds.</summary>
        private static (byte[] block, byte apply) Held()
        {
            byte length = 32;
            var block = new byte[32];
            byte apply = 0;
            InvkSMBCtrl.IT8295_Block_RW(MDot2, 0x20, ref length, block, 1);
            InvkSMBCtrl.MCU_Rw(MDot2, 0x28, 0, ref apply, 1);
            return (block, apply);
        }

        private static int[] TimeBases(byte[] block) =>
            new int[] { BitConverter.ToUInt16(block, 20), BitConverter.ToUInt16(block, 22), BitConverter.ToUInt16(block, 24) };

        private static void ClearApply()
        {
            byte unused = 0;
            InvkSMBCtrl.MCU_Rw(MDot2, 0x28, 0, ref unused);
        }

        [Fact]
        public void MDot2Collection_FindsTheDrive_AndSetsItsEffect()
        {
            InvkSMBCtrl.LibInitial();
            var board = (MBIdentify)InvkSMBCtrl.GetMBId();
            var drives = new RGB_MDot2Collection(Folder, PLATFORM.Intel, board);
            Assert.Equal("SELTEVIA RGB M.2 SSD", drives.DeviceName);
            ClearApply();
            // This board has no switch: whatever sits at the switch's address is left alone.
            byte other = 0x5A;
            InvkSMBCtrl.MCU_Rw(0xE8, 0x00, other, ref other);

            Assert.Equal(0u, drives.SetLedEffect((int)IT8232_LedMode.Pulse, 0x12FF8000, 3, 9));
            InvkSMBCtrl.MCU_Rw(0xE8, 0x00, 0, ref other, 1);
            Assert.Equal(0x5A, other);

            var (block, apply) = Held();
            Assert.Equal(7u, BitConverter.ToUInt32(block, 0));            // the M.2 drive's three zones
            Assert.Equal((byte)IT8232_LedMode.Pulse, block[9]);
            Assert.Equal(100, block[10]);
            Assert.Equal(0xFF8000u, BitConverter.ToUInt32(block, 12));     // colour without its top byte
            Assert.Equal(new[] { 1000, 1000, 100 }, TimeBases(block));
            Assert.Equal(1, apply);

            // No add-in card answers at 0xCC: it is not named and takes no effect.
            var card = new RGB_PCIeSSDCard(Folder, PLATFORM.Intel, board);
            Assert.Equal("", card.DeviceName);
            Assert.Equal(0x10DDu, card.SetLedEffect((int)IT8232_LedMode.Static, 0xFF0000, 0, 9));
        }

        [Fact]
        public void SetLedEffect_ModesSpeedsAndKeep()
        {
            var drives = new RGB_MDot2Collection(Folder, PLATFORM.Intel, MBIdentify.MB_INTEL_RAPTORLAKE_DDR5);

            drives.SetLedEffect((int)IT8232_LedMode.Flash, 0x00FF00, 2, 4);
            var (flash, _) = Held();
            Assert.Equal(new[] { 100, 100, 2000 }, TimeBases(flash));
            Assert.Equal(50, flash[10]);
            Assert.Equal(1, flash[30]);                                    // single flash

            // Speed -1 keeps the level last sent (it indexed the tables at -1), brightness -1 the percent.
            Assert.Equal(0u, drives.SetLedEffect((int)IT8232_LedMode.DFlash, 0x00FF00, -1, -1));
            var (dflash, _) = Held();
            Assert.Equal((byte)IT8232_LedMode.Flash, dflash[9]);
            Assert.Equal(2, dflash[30]);                                   // double flash
            Assert.Equal(new[] { 100, 100, 2200 }, TimeBases(dflash));
            Assert.Equal(50, dflash[10]);

            // KeepCurrentMode keeps the flash; a speed out of 0..9 is level 7.
            drives.SetLedEffect((int)IT8232_LedMode.KeepCurrentMode, 0x0000FF, 42, 12);
            var (kept, _) = Held();
            Assert.Equal((byte)IT8232_LedMode.Flash, kept[9]);
            Assert.Equal(new[] { 100, 100, 1200 }, TimeBases(kept));
            Assert.Equal(100, kept[10]);

            // Colour cycle and wave take their own tables; a mode with no SSD timing writes nothing.
            drives.SetLedEffect((int)IT8232_LedMode.ColorCycle, 0, -1, 9);
            Assert.Equal(new[] { 500, 300, 0 }, TimeBases(Held().block));
            drives.SetLedEffect((int)IT8232_LedMode.Wave, 0, 9, 9);
            Assert.Equal(new[] { 50, 10, 40 }, TimeBases(Held().block));
            Assert.Equal(0x10DDu, drives.SetLedEffect((int)IT8232_LedMode.Meteor, 0xFFFFFF, 1, 9));
            Assert.Equal((byte)IT8232_LedMode.Wave, Held().block[9]);
        }

        [Fact]
        public void AmdSwitch_IsAddressedByBoard_AndClosedAfterTheEffect()
        {
            foreach (var (board, address) in new[] { (MBIdentify.B550AUM_A_ZEZ, (byte)0xEE), (MBIdentify.MB_AMD_RAPHAEL_DDR5, (byte)0xE8) })
            {
                byte unused = 0, sw = 0xFF;
                var drives = new RGB_MDot2Collection(Folder, PLATFORM.AMD, board);
                Assert.Equal("SELTEVIA RGB M.2 SSD", drives.DeviceName);

                InvkSMBCtrl.MCU_Rw(address, 0x00, 0x08, ref unused);
                Assert.Equal(0u, drives.SetLedEffect((int)IT8232_LedMode.Static, 0xFF0000, 0, 9));
                InvkSMBCtrl.MCU_Rw(address, 0x00, 0, ref sw, 1);
                Assert.Equal(0, sw);
            }
        }
    }
}
