using System;
using System.Globalization;
using System.Linq;
using BelveLio;

namespace Examples
{
    /// <summary>017: `BelveLio [PID|id RRGGBB]` lists the LED devices found and lights the one given in that colour.</summary>
    public static class BelveLioExample
    {
        public static int Run(string[] args)
        {
            LedApi.Init();
            Console.WriteLine("LED devices: " + LedApi.GetAllLedDevices().Length);
            foreach (int id in LedApi.GetVgaDevices())
            {
                // The low byte of the id is printed as its protocol; id 0x1A05 shows protocol 5.
                Console.WriteLine("  graphics card id 0x{0:X4} (protocol {1}): {2}", id, id & 0xFF, new VgaLedApi(id).sModelname);
            }
            foreach (int pid in LedApi.GetPeripheralDevices())
            {
                Console.WriteLine("  peripheral PID {0} (0x{0:X4}): {1}", pid, LedApi.TransDeviceId((uint)pid));
            }
            if (args.Length < 2)
            {
                return 0;
            }

            // A 0x prefix means hex, anything else decimal, so 8192 and 0x2000 name the same
            // device. Bad input throws.
            int device = args[0].StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? int.Parse(args[0].Substring(2), NumberStyles.HexNumber) : int.Parse(args[0]);
            // A leading # is dropped, so #FF0000 and FF0000 parse alike.
            uint color = uint.Parse(args[1].TrimStart('#'), NumberStyles.HexNumber);
            // Checked against the devices found, so an unknown id exits with 1 before anything is
            // written.
            if (!LedApi.GetAllLedDevices().Contains(device))
            {
                Console.Error.WriteLine("no LED device " + args[0]);
                return 1;
            }
            // ClrCount 1 matches the single entry of clrArray. EachKeyArr repeats the colour 132
            // times and fanClrArray holds 24 zeros.
            var cfg = new LedCfg
            {
                Style = 1,
                Speed = 5,
                Bright = 10,
                Color = color,
                GlobalClr = true,
                On = true,
                ClrCount = 1,
                clrArray = new uint[] { color },
                fanClrArray = new uint[24],
                EachKeyArr = Enumerable.Repeat((int)color, 132).ToArray(),
            };
            // Peripherals are known by their USB PID, graphics cards by the driver's device id.
            LedApi led = device >= 0x2000 ? new LedApi((uint)device) : new LedApi(device);
            // The split at 0x2000 picks the constructor: 0x1FFF takes the int one, 0x2000 the uint
            // one.
            Console.WriteLine("lighting {0} with {1:X6}", args[0], color);
            led.Set(cfg);
            return 0;
        }
    }
}
