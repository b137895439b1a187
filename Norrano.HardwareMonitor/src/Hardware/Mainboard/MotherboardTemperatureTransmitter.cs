using System;
using System.Collections.Generic;
using Norrano.EnvironmentControl.Common.CoolingDevice.Fan;

namespace Norrano.HardwareMonitor.Hardware.Mainboard
{
    /// <summary>
    /// Hands temperatures measured elsewhere (e.g. a graphics card's) to the board's smart-fan
    /// control: the embedded controller takes them in its RAM, one byte of whole degrees Celsius
    /// per external temperature input, from ExternalTemperatureAddress on.
    /// </summary>
    public class MotherboardTemperatureTransmitter
    {
        /// <summary>
        /// EC RAM address of external temperature input 0; input n is at this address + n.
        /// </summary>
        public const UInt32 ExternalTemperatureAddress = 0xC4A0;

        public const int ExternalTemperatureInputCount = 1;

        private readonly EmbeddedControllerRam m_ecRam;

        public MotherboardTemperatureTransmitter()
        {
            m_ecRam = new EmbeddedControllerRam();
        }

        /// <summary>
        /// Gets a value indicating whether the board's embedded controller answers.
        /// </summary>
        public bool IsSupported
        {
            get { return m_ecRam.IsPresent(); }
        }

        /// <summary>
        /// Writes each temperature to its input, rounded to whole degrees within 0..255, and reads
        /// it back. False for a null or empty list, an input number out of range, or a byte that
        /// does not read back as written.
        /// </summary>
        public bool Write(List<SmartFanTemperatureInputData> temperatureInputs)
        {
            if (temperatureInputs == null || temperatureInputs.Count == 0)
            {
                return false;
            }

            bool written = true;
            foreach (SmartFanTemperatureInputData input in temperatureInputs)
            {
                if (input == null || input.Index < 0 || input.Index >= ExternalTemperatureInputCount)
                {
                    written = false;
                    continue;
                }

                uint address = ExternalTemperatureAddress + (uint)input.Index;
                byte value = (byte)Math.Max(0.0, Math.Min(255.0, Math.Round(input.Value, MidpointRounding.AwayFromZero)));
                m_ecRam.Write(address, value);
                if (m_ecRam.Read(address) != value)
                {
                    written = false;
                }
            }
            return written;
        }
    }
}
