namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN hardware monitor set.
	/// </summary>
	[Serializable]
	public class ICFanHardwareMonitorSet
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanHardwareMonitorSet" /> class.
		/// </summary>
		public ICFanHardwareMonitorSet()
		{
			// Both lists start empty, so Clone can loop over them without a null check.
			this.TemperatureDatas = new System.Collections.Generic.List<float>();
			this.FanSpeedDatas = new System.Collections.Generic.List<float>();
		}

		/// <summary>
		/// Gets or sets the temperature datas.
		/// </summary>
		public System.Collections.Generic.List<float> TemperatureDatas { get; set; }

		/// <summary>
		/// Gets or sets the FAN speed datas.
		/// </summary>
		public System.Collections.Generic.List<float> FanSpeedDatas { get; set; }

		/// <summary>
		/// Deep copy.
		/// </summary>
		public object Clone()
		{
			ICFanHardwareMonitorSet result = new ICFanHardwareMonitorSet();
			// Floats are value types, so copying each element leaves the clone fully independent.
			foreach (float temperatureData in this.TemperatureDatas)
			{
				result.TemperatureDatas.Add(temperatureData);
			}

			foreach (float fanSpeed in this.FanSpeedDatas)
			{
				result.FanSpeedDatas.Add(fanSpeed);
			}

			return result;
		}
	}
}
