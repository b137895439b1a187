namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN input arguments.
	/// </summary>
	[Serializable]
	public class ICFanInputArgs : IEquatable<ICFanInputArgs>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanInputArgs" /> class.
		/// </summary>
		public ICFanInputArgs()
		{
			// The set starts null until a caller assigns one.
			this.DataPointSet = null;
		}

		/// <summary>
		/// Gets or sets the data point set.
		/// </summary>
		public ICSmartFanDataPointSet DataPointSet { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			ICFanInputArgs icFanInputArgs = new ICFanInputArgs();
			// A null set stays null in the copy; otherwise the header fields are copied and each
			// point is cloned.
			if (this.DataPointSet != null)
			{
				icFanInputArgs.DataPointSet = new ICSmartFanDataPointSet();
				icFanInputArgs.DataPointSet.Mode = this.DataPointSet.Mode;
				icFanInputArgs.DataPointSet.DeltaTemperature = this.DataPointSet.DeltaTemperature;
				icFanInputArgs.DataPointSet.FanSpeed = this.DataPointSet.FanSpeed;
				foreach (ICSmartFanDataPoint pointSetEntry in this.DataPointSet.DataPoints)
				{
					icFanInputArgs.DataPointSet.DataPoints.Add((ICSmartFanDataPoint)pointSetEntry.Clone());
				}
			}

			return icFanInputArgs;
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC FAN input arguments.</param>
		public bool Equals(ICFanInputArgs other)
		{
			bool result = false;
			// Equality rests on the data point set's own Equals; two null sets are equal.
			if (this.DataPointSet == null ? other.DataPointSet != null : !this.DataPointSet.Equals(other.DataPointSet))
			{
				return result;
			}

			result = true;
			return result;
		}
	}
}
