using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;

namespace Norrano.HardwareMonitor.Hardware
{
    /// <summary>
    /// One temperature reading: a hardware-monitor reading (ICHardwareMonitoredData) of the type
    /// Temperature, its Value in the given Unit.
    /// </summary>
    public class TemperatureSensorData : ICHardwareMonitoredData
    {
        public TemperatureSensorData()
        {
            Type = ICHardwareMonitorSensorTypes.Temperature;
        }

        /// <summary>
        /// A temperature reading with the fields of the given one.
        /// </summary>
        public TemperatureSensorData(ICHardwareMonitoredData source)
        {
            Type = source.Type;
            Title = source.Title;
            DeviceUUID = source.DeviceUUID;
            Value = source.Value;
            Unit = source.Unit;
            DetectionTime = source.DetectionTime;
            DisplayItem = source.DisplayItem;
        }
    }
}
