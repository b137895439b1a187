namespace Norrano.HardwareMonitor.Hardware.Mainboard
{
    /// <summary>
    /// The fans of the motherboard that a reading can be limited to.
    /// </summary>
    public enum FanSensorTypes
    {
        CPU = 0,
    }
}
