using System;
using System.Collections.Generic;

namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
    /// <summary>
    /// The data points of one smart-fan curve.
    /// </summary>
    [Serializable]
    public class ICSmartFanDataPointSet : IEquatable<ICSmartFanDataPointSet>
    {
        public ICSmartFanDataPointSet()
        {
            // Created here, because the Clone methods of the callers add to it right after new.
            this.DataPoints = new List<ICSmartFanDataPoint>();
        }

        public ICFanConfigMode Mode { get; set; }

        public int DeltaTemperature { get; set; }

        public int FanSpeed { get; set; }

        public List<ICSmartFanDataPoint> DataPoints { get; set; }

        public bool Equals(ICSmartFanDataPointSet other)
        {
            if (other == null)
                return false;

            return this.Mode == other.Mode
                && this.DeltaTemperature == other.DeltaTemperature
                && this.FanSpeed == other.FanSpeed
                && this.DataPoints.Count == other.DataPoints.Count;
        }
    }

    /// <summary>
    /// One point of a smart-fan curve.
    /// </summary>
    [Serializable]
    public class ICSmartFanDataPoint
    {
        public ICSmartFanDataPoint()
        {
        }

        public object Clone()
        {
            return new ICSmartFanDataPoint();
        }
    }
}
