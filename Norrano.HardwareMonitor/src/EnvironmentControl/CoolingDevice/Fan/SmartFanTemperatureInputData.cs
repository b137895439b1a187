using System;

namespace Norrano.EnvironmentControl.Common.CoolingDevice.Fan
{
    /// <summary>
    /// A temperature for one external temperature input of the board's smart-fan control: the
    /// input's number (from 0) and the temperature in degrees Celsius.
    /// </summary>
    [Serializable]
    public class SmartFanTemperatureInputData
    {
        public SmartFanTemperatureInputData()
        {
            // -1 marks that no input has been chosen.
            Index = -1;
            Value = 0;
        }

        public int Index { get; set; }

        public float Value { get; set; }
    }
}
