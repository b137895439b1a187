namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// IC FAN and temperature relationship.
	/// </summary>
	[Serializable]
	public class ICFanAndTemperatureRelationship : IEquatable<ICFanAndTemperatureRelationship>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanAndTemperatureRelationship" /> class.
		/// </summary>
		public ICFanAndTemperatureRelationship()
		{
			// Both tables start empty, so Clone and Equals can read Count without a null check.
			this.FanControlIndexTable = new List<int>();
			this.TemperatureInIndexTable = new List<int>();
		}

		/// <summary>
		/// Gets or sets the fan control index table.
		/// </summary>
		public List<int> FanControlIndexTable { get; set; }

		/// <summary>
		/// Gets or sets the temperature-in index table.
		/// </summary>
		public List<int> TemperatureInIndexTable { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			// The ints are copied one by one, so the clone's lists are independent of this
			// instance's lists.
			ICFanAndTemperatureRelationship result = new ICFanAndTemperatureRelationship();
			for (int i = 0; i < this.FanControlIndexTable.Count; ++i)
			{
				result.FanControlIndexTable.Add(this.FanControlIndexTable[i]);
			}

			for (int j = 0; j < this.TemperatureInIndexTable.Count; ++j)
			{
				result.TemperatureInIndexTable.Add(this.TemperatureInIndexTable[j]);
			}

			return result;
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC FAN and temperature relationship.</param>
		public bool Equals(ICFanAndTemperatureRelationship other)
		{
			// Both tables are compared by position, so the same indexes in a different order count
			// as unequal.
			bool result = false;
			//// Check FanControlIndexTable
			if (this.FanControlIndexTable.Count != other.FanControlIndexTable.Count)
			{
				return result;
			}

			//// Check TemperatureInIndexTable
			if (this.TemperatureInIndexTable.Count != other.TemperatureInIndexTable.Count)
			{
				return result;
			}

			result = true;

			//// Compare FanControlIndexTable
			for (int i = 0; i < this.FanControlIndexTable.Count; ++i)
			{
				result = other.FanControlIndexTable[i] == this.FanControlIndexTable[i];
				if (!result)
				{
					break;
				}
			}

			if (!result)
			{
				return result;
			}

			//// Compare TemperatureInIndexTable 
			for (int i = 0; i < this.TemperatureInIndexTable.Count; ++i)
			{
				result = other.TemperatureInIndexTable[i] == this.TemperatureInIndexTable[i];
				if (!result)
				{
					break;
				}
			}

			return result;
		}
	}
}
