using Norrano.HardwareMonitor.Hardware.Mainboard;

namespace Norrano.EnvironmentControl.Common.CoolingDevice.Fan
{
    public static class SmartFanMultiCurveConfigConverter
    {
        /// <summary>
        /// The board's own temperature inputs (CPU, System, Chipset, as MotherboardHardwareMonitor
        /// reads them) come first in a smart-fan curve's temperature input selection.
        /// </summary>
        public const int MainboardTemperatureInputCount = 3;

        /// <summary>
        /// What a curve's temperature input measures: 0..2 the board's own thermistors, then the
        /// external inputs that MotherboardTemperatureTransmitter fills with the graphics card's
        /// temperature; anything else (e.g. -1, none chosen) is Unknown.
        /// </summary>
        public static ProductDeviceTypes ToProductDeviceType(int temperatureInputSelection)
        {
            if (temperatureInputSelection >= 0 && temperatureInputSelection < MainboardTemperatureInputCount)
            {
                return ProductDeviceTypes.Mainboard_Thermistor;
            }
            if (temperatureInputSelection >= MainboardTemperatureInputCount &&
                temperatureInputSelection < MainboardTemperatureInputCount + MotherboardTemperatureTransmitter.ExternalTemperatureInputCount)
            {
                return ProductDeviceTypes.GPU_Thermistor;
            }
            return ProductDeviceTypes.Unknown;
        }
    }
}
