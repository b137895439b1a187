using System;
using System.Globalization;
using System.IO;
using Norrano.ULightingEffects.Devices;
using Norrano.ULightingEffects.LED_V4;

namespace Examples
{
    /// <summary>
    /// 016: `ULightingEffects &lt;folder&gt; &lt;pattern&gt; &lt;RRGGBB&gt;` finds the lighting devices (memory by the
    /// folder's SPD_Dump.XML, the ENE and Corsair SDK memory, the M.2 SSD, the PCIe card, the capture
    /// devices), prints each one's type and manufacturer and applies the pattern (a number or a
    /// UleLightingEffectModes name; 0/Off turns the LEDs off) in that colour.
    /// </summary>
    public static class ULightingEffectsExample
    {
        private const int Speed = 2;
        private const int Brightness = 5;

        public static int Run(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: ULightingEffects <folder with SPD_Dump.XML> <pattern> <RRGGBB>");
                return 2;
            }
            string folder = Path.GetFullPath(args[0]);
            int pattern;
            UleLightingEffectModes mode;
            if (!int.TryParse(args[1], out pattern))
            {
                if (!Enum.TryParse(args[1], true, out mode))
                {
                    Console.Error.WriteLine("unknown pattern: " + args[1]);
                    return 2;
                }
                pattern = (int)mode;
            }
            int color = int.Parse(args[2].TrimStart('#'), NumberStyles.HexNumber);
            Console.WriteLine("pattern {0} ({1}), colour #{2:X6}", pattern, (UleLightingEffectModes)pattern, color);

            // Memory by SPD dump and SMBus; the first creation runs on the board A_X399, where only
            // the ITE controllers are probed, so a folder of other modules is asked again on A_X570.
            PeripheralDeviceManagement memory = PeripheralDeviceManagement.CreateInstance(folder);
            if (!memory.IsSupported)
            {
                Show("memory (SPD dump, board A_X399)", memory);
                memory.RAM_LED_Object(folder, Path.Combine(folder, "SPD_Dump.XML"), null, UleMcuTypes.Mcu_IT7236, 0, UleMBIdentifyNumber.A_X570);
                Apply("memory (SPD dump, board A_X570)", memory, pattern, color);
            }
            else
            {
                Apply("memory (SPD dump)", memory, pattern, color);
            }
            if (memory.IsSupported && (memory.Manufacturer == UleMemDeviceVendor.Use_IT8295 || memory.Manufacturer == UleMemDeviceVendor.Seltevia))
            {
                byte length = 32;
                byte[] block = new byte[length];
                InvkSMBCtrl.IT8295_Block_RW(0xCE, 0x20, ref length, block, 1);
                Console.WriteLine("  SMBus 0xCE command 0x20 holds: " + BitConverter.ToString(block, 0, length).Replace('-', ' '));
            }
            PeripheralDeviceManagement.ReleaseInstance();

            Apply("memory (ENE SDK)", PeripheralDeviceManagement.CreateInstance(UleMemDeviceVendor.ENE, folder), pattern, color);
            PeripheralDeviceManagement.ReleaseInstance();

            Apply("memory (Corsair iCUE 4)", PeripheralDeviceManagement.CreateInstance(UleMemDeviceVendor.CorsairV2, folder), pattern, color);
            PeripheralDeviceManagement.ReleaseInstance();

            var disk = new PeripheralDeviceManagement();
            disk.Disk_LED_Object(UleMcuTypes.Mcu_IT7236, 0, UleMBIdentifyNumber.A_X570);
            Apply("M.2 SSD (disks listed by WMI)", disk, pattern, color);

            var pcie = new PeripheralDeviceManagement();
            pcie.Miscellaneous_LED_Object();
            Apply("PCIe", pcie, pattern, color);

            var addonCard = new PeripheralDeviceManagement();
            addonCard.DorteRo_AddonCardObject();
            Apply("capture add-on card", addonCard, pattern, color);

            var captureBox = new PeripheralDeviceManagement();
            captureBox.DorteRo_VideoCaptureBoxObject();
            Apply("video capture box", captureBox, pattern, color);
            return 0;
        }

        private static bool Show(string label, PeripheralDeviceManagement devices)
        {
            if (!devices.IsSupported)
            {
                Console.WriteLine("{0}: nothing found", label);
                return false;
            }
            string vendor = devices.Type == UleDeviceTypes.PCIeSSDModule ? devices.Manufacturer4Misc.ToString()
                : devices.Type == UleDeviceTypes.SSDModuleM2 ? devices.Manufacturer4Disk.ToString()
                : devices.Type == UleDeviceTypes.DorteRo ? devices.DorteRoDeviceType.ToString()
                : devices.Manufacturer.ToString();
            Console.WriteLine("{0}: {1}, {2}{3}", label, devices.Type, vendor,
                string.IsNullOrEmpty(devices.szManufacturer) ? "" : " (" + devices.szManufacturer + ")");
            return true;
        }

        private static void Apply(string label, PeripheralDeviceManagement devices, int pattern, int color)
        {
            if (!Show(label, devices))
            {
                return;
            }
            if (pattern == (int)UleLightingEffectModes.Off)
            {
                devices.TurnOffRamLed();
                Console.WriteLine("  TurnOffRamLed");
            }
            else if (devices.Type == UleDeviceTypes.DorteRo)
            {
                // The capture devices take colour and pattern in one call, as 006's panels send them.
                uint result = devices.SetLEDEffect((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF, Speed, pattern, true);
                Console.WriteLine("  SetLEDEffect(colour, pattern): 0x{0:X}", result);
            }
            else
            {
                // The other paths take the pattern (colour -1 = keep) and then the colour (pattern
                // -1 = keep the one set).
                uint result = devices.SetLEDEffect(-1, -1, -1, Speed, pattern, true);
                Console.WriteLine("  SetLEDEffect(pattern): 0x{0:X}", result);
                result = devices.SetLEDEffect((color >> 16) & 0xFF, (color >> 8) & 0xFF, color & 0xFF, Speed, -1, true);
                Console.WriteLine("  SetLEDEffect(colour): 0x{0:X}", result);
            }
            Console.WriteLine("  SetBrightness({0}): 0x{1:X}", Brightness, devices.SetBrightness(Brightness));
        }
    }
}
