using System;
using Norrano.NB.Devices.Win32;

namespace Norrano.HardwareMonitor.Hardware.Mainboard
{
    /// <summary>
    /// The motherboard's Super I/O chip, reached through the port-I/O library: configuration
    /// registers behind the index/data ports 0x2E/0x2F, and the hardware-monitor registers of its
    /// environment controller (logical device 4) behind base+5 (address) and base+6 (data).
    /// </summary>
    internal sealed class SuperIoChip
    {
        private const uint ConfigIndexPort = 0x2E;
        private const uint ConfigDataPort = 0x2F;
        private const byte LogicalDeviceSelect = 0x07;
        private const byte ChipIdHigh = 0x20;
        private const byte ChipIdLow = 0x21;
        private const byte EnvironmentControllerDevice = 0x04;
        private const byte BaseAddressHigh = 0x60;
        private const byte BaseAddressLow = 0x61;

        private SuperIoChip(ushort chipId, ushort baseAddress)
        {
            ChipId = chipId;
            BaseAddress = baseAddress;
        }

        public ushort ChipId { get; private set; }

        public ushort BaseAddress { get; private set; }

        /// <summary>
        /// Finds the chip and the base address of its hardware monitor. Returns null when no chip
        /// answers or the port-I/O library is missing.
        /// </summary>
        public static SuperIoChip Find()
        {
            try
            {
                // Enter the configuration mode (key sequence), read the ID, select the environment
                // controller and read its base address, then leave the configuration mode.
                NativeYccV2X64Methods.gb_outp(ConfigIndexPort, 0x87);
                NativeYccV2X64Methods.gb_outp(ConfigIndexPort, 0x01);
                NativeYccV2X64Methods.gb_outp(ConfigIndexPort, 0x55);
                NativeYccV2X64Methods.gb_outp(ConfigIndexPort, 0x55);

                ushort chipId = (ushort)((ReadConfig(ChipIdHigh) << 8) | ReadConfig(ChipIdLow));
                WriteConfig(LogicalDeviceSelect, EnvironmentControllerDevice);
                ushort baseAddress = (ushort)((ReadConfig(BaseAddressHigh) << 8) | ReadConfig(BaseAddressLow));

                WriteConfig(0x02, 0x02);

                if (chipId == 0x0000 || chipId == 0xFFFF || baseAddress == 0x0000 || baseAddress == 0xFFFF)
                    return null;

                return new SuperIoChip(chipId, baseAddress);
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads one hardware-monitor register.
        /// </summary>
        public byte ReadMonitor(byte register)
        {
            NativeYccV2X64Methods.gb_outp((uint)(BaseAddress + 5), register);
            return NativeYccV2X64Methods.gb_inp((uint)(BaseAddress + 6));
        }

        private static byte ReadConfig(byte register)
        {
            NativeYccV2X64Methods.gb_outp(ConfigIndexPort, register);
            return NativeYccV2X64Methods.gb_inp(ConfigDataPort);
        }

        private static void WriteConfig(byte register, byte value)
        {
            NativeYccV2X64Methods.gb_outp(ConfigIndexPort, register);
            NativeYccV2X64Methods.gb_outp(ConfigDataPort, value);
        }
    }
}
