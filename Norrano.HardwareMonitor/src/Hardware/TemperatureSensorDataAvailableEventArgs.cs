using System;
using System.Collections.Generic;

namespace Norrano.HardwareMonitor.Hardware
{
    /// <summary>
    /// The temperature readings of one poll.
    /// </summary>
    public class TemperatureSensorDataAvailableEventArgs : EventArgs
    {
        public TemperatureSensorDataAvailableEventArgs(List<TemperatureSensorData> data)
        {
            // The list is kept as passed, not copied, so later changes to it show through Data.
            Data = data;
        }

        public List<TemperatureSensorData> Data { get; private set; }
    }
}
