namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN hardware monitor arguments.
	/// </summary>
	[Serializable]
	public class ICFanHardwareMonitorArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanHardwareMonitorArgs" /> class.
		/// </summary>
		public ICFanHardwareMonitorArgs()
		{
		}
	}
}
