namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;
	using Norrano.IC.Data.EnvironmentControl.HardwareMonitor;

	/// <summary>
	/// IC FAN sensor information.
	/// </summary>
	[Serializable]
	public class ICFanSensorInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanSensorInfo" /> class.
		/// </summary>
		public ICFanSensorInfo()
		{
			// None, -1 and an empty title mark a sensor that has not been set.
			this.DeviceType = ICHardwareMonitorSensorTypes.None;
			this.DeviceIndex = -1;
			this.DeviceTitle = string.Empty;
		}

		/// <summary>
		/// Gets or sets the device type.
		/// </summary>
		public ICHardwareMonitorSensorTypes DeviceType { get; set; }

		/// <summary>
		/// Gets or sets the device index.
		/// </summary>
		public int DeviceIndex { get; set; }

		/// <summary>
		/// Gets or sets the device title.
		/// </summary>
		public string DeviceTitle { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public object Clone()
		{
			// All three fields are values or immutable strings, so this copy shares no changeable
			// state.
			ICFanSensorInfo instance = new ICFanSensorInfo();
			instance.DeviceType = this.DeviceType;
			instance.DeviceIndex = this.DeviceIndex;
			instance.DeviceTitle = this.DeviceTitle;
			return instance;
		}
	}
}
