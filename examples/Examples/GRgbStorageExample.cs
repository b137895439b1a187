using System;
using GRgbStorage;
using RgbCommon;

namespace Examples
{
    /// <summary>018: `GRgbStorage <mode> <RRGGBB> [speed] [brightness]` finds the RGB SSDs on the SMBus and sets their effect.</summary>
    public static class GRgbStorageExample
    {
        public static int Run(string[] args)
        {
            // Names match case-insensitively. A numeric string also parses, even one no member
            // names.
            if (args.Length < 2 || !Enum.TryParse(args[0], true, out IT8232_LedMode mode))
            {
                Console.Error.WriteLine("usage: GRgbStorage <mode> <RRGGBB> [speed 0-9|-1] [brightness 0-9|-1]; modes: " +
                    string.Join(", ", Enum.GetNames(typeof(IT8232_LedMode))));
                return 2;
            }
            // Base 16 with or without a 0x prefix; eight digits from 80000000 up give a negative
            // int.
            int color = Convert.ToInt32(args[1], 16);
            // Defaults are speed 5 and brightness 9.
            int speed = args.Length > 2 ? int.Parse(args[2]) : 5;
            int brightness = args.Length > 3 ? int.Parse(args[3]) : 9;

            // The host opens the SMBus library; GRgbStorage itself never does.
            Console.WriteLine("LibInitial: " + InvkSMBCtrl.LibInitial());
            var board = (MBIdentify)InvkSMBCtrl.GetMBId();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // The platform is Intel here whatever GetMBId reports.
            Console.WriteLine("board: " + board + ", platform: " + PLATFORM.Intel);

            var mdot2 = new RGB_MDot2Collection(folder, PLATFORM.Intel, board);
            var card = new RGB_PCIeSSDCard(folder, PLATFORM.Intel, board);
            // An empty DeviceName means no drive was found.
            Console.WriteLine("M.2 SSDs: " + (mdot2.DeviceName == "" ? "none" : mdot2.DeviceName));
            Console.WriteLine("PCIe SSD card: " + (card.DeviceName == "" ? "none" : card.DeviceName + ", firmware " + card.McuFwVer.ToString("X4")));

            uint result = mdot2.SetLedEffect((int)mode, color, speed, brightness);
            Console.WriteLine("SetLedEffect({0}, {1:X6}, speed {2}, brightness {3}): {4}", mode, color, speed, brightness, result);
            if (card.bDevExist)
            {
                Console.WriteLine("PCIe card SetLedEffect: " + card.SetLedEffect((int)mode, color, speed, brightness));
            }

            // What the M.2 drive's controller (address 0xCA) holds now: the 32-byte block and the apply byte.
            byte length = 32;
            byte[] block = new byte[32];
            byte apply = 0;
            // rw 1 reads. length goes in as 32 and may come back smaller; only that many bytes are
            // printed.
            InvkSMBCtrl.IT8295_Block_RW(0xCA, 0x20, ref length, block, 1);
            InvkSMBCtrl.MCU_Rw(0xCA, 0x28, 0, ref apply, 1);
            Console.WriteLine("0xCA block 0x20: " + BitConverter.ToString(block, 0, length));
            Console.WriteLine("0xCA apply 0x28: " + apply);
            // The exit code follows only the M.2 result; the PCIe card's result is printed, not
            // counted.
            return result == 0 ? 0 : 1;
        }
    }
}
