namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC smart FAN detail.
	/// </summary>
	[Serializable]
	public class ICSmartFanDetail : IEquatable<ICSmartFanDetail>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICSmartFanDetail" /> class.
		/// </summary>
		public ICSmartFanDetail()
		{
			// -1 indexes mark unassigned values; the data point set stays null until a caller sets
			// it.
			this.Index = -1;
			this.Title = string.Empty;
			this.TemperatureInIndex = -1;
			this.DataPointSet = null;
		}

		/// <summary>
		/// Gets or sets the index.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the temperature in index.
		/// </summary>
		public int TemperatureInIndex { get; set; }

		/// <summary>
		/// Gets or sets a smart FAN data point set.
		/// </summary>
		public ICSmartFanDataPointSet DataPointSet { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			// Strings cannot be changed, so sharing Title with the clone is the same as copying
			// it.
			ICSmartFanDetail icSmartFanDetail = new ICSmartFanDetail() { Index = this.Index, Title = this.Title, TemperatureInIndex = this.TemperatureInIndex };
			if (this.DataPointSet != null)
			{
				icSmartFanDetail.DataPointSet = new ICSmartFanDataPointSet();
				icSmartFanDetail.DataPointSet.Mode = this.DataPointSet.Mode;
				icSmartFanDetail.DataPointSet.DeltaTemperature = this.DataPointSet.DeltaTemperature;
				icSmartFanDetail.DataPointSet.FanSpeed = this.DataPointSet.FanSpeed;
				foreach (ICSmartFanDataPoint pointSetEntry in this.DataPointSet.DataPoints)
				{
					icSmartFanDetail.DataPointSet.DataPoints.Add((ICSmartFanDataPoint)pointSetEntry.Clone());
				}
			}

			return icSmartFanDetail;
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC smart FAN detail.</param>
		public bool Equals(ICSmartFanDetail other)
		{
			bool result = false;
			if (this.Index != other.Index)
			{
				return result;
			}

			if (this.TemperatureInIndex != other.TemperatureInIndex)
			{
				return result;
			}

			// The title comparison uses the invariant culture and is case-sensitive, so "CPU" and
			// "cpu" differ.
			if (string.Compare(this.Title, other.Title, false, System.Globalization.CultureInfo.InvariantCulture) != 0)
			{
				return result;
			}

			if (this.DataPointSet == null ? other.DataPointSet != null : !this.DataPointSet.Equals(other.DataPointSet))
			{
				return result;
			}

			result = true;
			return result;
		}
	}
}
