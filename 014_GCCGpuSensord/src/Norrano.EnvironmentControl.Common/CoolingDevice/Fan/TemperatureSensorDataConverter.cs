using Norrano.HardwareMonitor.Hardware;
using Norrano.IC.Data.Globalization;

namespace Norrano.EnvironmentControl.Common.CoolingDevice.Fan
{
    public static class TemperatureSensorDataConverter
    {
        /// <summary>
        /// Makes the reading the temperature of the smart fan's external input <paramref name="index"/>,
        /// in degrees Celsius (a reading in Fahrenheit is converted).
        /// </summary>
        public static void To(TemperatureSensorData source, int index, ref SmartFanTemperatureInputData destination)
        {
            if (destination == null)
            {
                destination = new SmartFanTemperatureInputData();
            }

            destination.Index = index;
            destination.Value = source.Value;
            if (ICTemperatureUnitConverter.IsFahrenheitUnit(source.Unit))
            {
                destination.Value = (float)ICTemperatureUnitConverter.FahrenheitToCelsius(source.Value);
            }
        }
    }
}
