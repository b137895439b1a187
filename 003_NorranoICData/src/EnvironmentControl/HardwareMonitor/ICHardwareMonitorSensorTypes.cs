using System;

namespace Norrano.IC.Data.EnvironmentControl.HardwareMonitor
{
    /// <summary>
    /// Sensor types of the hardware monitor. The values are bits, so a selection mask combines them.
    /// </summary>
    [Flags]
    public enum ICHardwareMonitorSensorTypes : uint
    {
        None        = 0x0000,

        Voltage     = 0x0001,
        Frequency   = 0x0002,
        Temperature = 0x0004,
        Fan         = 0x0008,
        Control     = 0x0010,
        Power       = 0x0020,
        Current     = 0x0040,
        Flow        = 0x0080,
        Sound       = 0x0100,

        All         = 0x01FF,
    }
}
