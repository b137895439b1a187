using System;

namespace Norrano.SIV.Profile.CoolingDevice.Fan
{
    /// <summary>
    /// The smart-fan settings as the profiles of the environment-control service store them.
    /// </summary>
    public class CoordinateSystemDepositary
    {
        /// <summary>
        /// One fan curve of a profile (Profile-&lt;KeyIndex&gt;.xml holds a list of them): which
        /// temperature input drives it (SmartFanMultiCurveConfigConverter tells what it measures).
        /// </summary>
        [Serializable]
        public class SmartFanDataPointConfig
        {
            public SmartFanDataPointConfig()
            {
                // -1 marks that no temperature input has been chosen.
                TemperatureInputSelection = -1;
            }

            public int TemperatureInputSelection { get; set; }
        }
    }
}
