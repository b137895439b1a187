namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;
	using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;

	/// <summary>
	/// IC FAN sensor input arguments.
	/// </summary>
	[Serializable]
	public class ICFanSensorInputArgs : IEquatable<ICFanSensorInputArgs>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanSensorInputArgs" /> class.
		/// </summary>
		public ICFanSensorInputArgs()
		{
			// None marks that no sensor type has been chosen.
			this.SensorType = ICHardwareMonitorSensorTypes.None;
		}

		/// <summary>
		/// Gets or sets the sensor type.
		/// </summary>
		public ICHardwareMonitorSensorTypes SensorType { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public virtual object Clone()
		{
			ICFanSensorInputArgs icFanSensorInputArgs = new ICFanSensorInputArgs();
			icFanSensorInputArgs.SensorType = this.SensorType;
			return icFanSensorInputArgs;
		}

		/// <summary>
		/// Compare.
		/// </summary>
		/// <param name="other">IC FAN sensor input arguments.</param>
		public bool Equals(ICFanSensorInputArgs other)
		{
			bool result = false;
			// Only the sensor type takes part in equality.
			if (this.SensorType != other.SensorType)
			{
				return result;
			}

			result = true;
			return result;
		}
	}
}
