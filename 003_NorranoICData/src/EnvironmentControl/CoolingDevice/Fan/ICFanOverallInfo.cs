namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Norrano.IC.Data.Configuration;
	using Mainboard;
	using Mainboard.GroupNumber;

	/// <summary>
	/// IC FAN overall information.
	/// </summary>
	[Serializable]
	public class ICFanOverallInfo : IEquatable<ICFanOverallInfo>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanOverallInfo" /> class.
		/// </summary>
		/// <param name="motherboardSIVID">Motherboard SIVID.</param>
		public ICFanOverallInfo(ulong motherboardSIVID)
		{
			// Every part starts as a fresh default, so Clone and Equals can use each member
			// without a null check.
			this.GroupInfo = new ICMainboardGroupIdentificationBasicDescription(motherboardSIVID);
			this.AllConfig = new ICFanOverallParameters();
			this.FanAndTemperatureMap = new ICFanAndTemperatureRelationship();
			this.FanPositionMap = new ICFanPositionMap();
			this.MotherboardInfo = new ICMotherboardInfo();
	 		this.UserConfigurations = new List<ICConfigurationIndex>();
		}

		/// <summary>
		/// Gets or sets the FAN mainboard basic description.
		/// </summary>
		public ICMainboardGroupIdentificationBasicDescription GroupInfo { get; set; }

		/// <summary>
		/// Gets or sets all FAN information.
		/// </summary>
		public ICFanOverallParameters AllConfig { get; set; }

		/// <summary>
		/// Gets or sets the FAN and temperature map.
		/// </summary>
		public ICFanAndTemperatureRelationship FanAndTemperatureMap { get; set; }

		/// <summary>
		/// Gets or sets the FAN position map.
		/// </summary>
		public ICFanPositionMap FanPositionMap { get; set; }

		/// <summary>
		/// Gets or sets the motherboard description.
		/// </summary>
		public ICMotherboardInfo MotherboardInfo { get; set; }

		/// <summary>
		/// Gets or sets IC FAN default configurations .
		/// </summary>
		public List<ICConfigurationIndex> UserConfigurations { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			// GroupInfo is rebuilt from GroupNumber through the constructor rather than cloned.
			ICFanOverallInfo result = new ICFanOverallInfo(this.GroupInfo.GroupNumber);
			result.AllConfig = (ICFanOverallParameters)this.AllConfig.Clone();
			result.FanAndTemperatureMap = (ICFanAndTemperatureRelationship)this.FanAndTemperatureMap.Clone();
			result.FanPositionMap = (ICFanPositionMap)this.FanPositionMap.Clone();
			result.MotherboardInfo = (ICMotherboardInfo)this.MotherboardInfo.Clone();
			// Each configuration is cloned, so the clone's list shares no entries with this one.
			foreach (ICConfigurationIndex config in this.UserConfigurations)
			{
				result.UserConfigurations.Add((ICConfigurationIndex)config.Clone());
			}

			return result;
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC FAN overall information.</param>
		public bool Equals(ICFanOverallInfo other)
		{
			bool result = false;
			// The cheap group number check runs before the nested comparisons.
			if (this.GroupInfo.GroupNumber != other.GroupInfo.GroupNumber)
			{
				return result;
			}

			if (!this.AllConfig.Equals(other.AllConfig))
			{
				return result;
			}

			if (!this.FanAndTemperatureMap.Equals(other.FanAndTemperatureMap))
			{
				return result;
			}

			if (!this.FanPositionMap.Equals(other.FanPositionMap))
			{
				return result;
			}

			if (!this.MotherboardInfo.Equals(other.MotherboardInfo))
			{
				return result;
			}

			if (!this.UserConfigurations.SequenceEqual(other.UserConfigurations))
			{
				return result;
			}

			result = true;
			return result;
		}
	}
}
