namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN temperature-in arguments.
	/// </summary>
	[Serializable]
	public class ICFanTemperaturerInputArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanTemperaturerInputArgs" /> class.
		/// </summary>
		public ICFanTemperaturerInputArgs()
		{
			// -1 marks that no temperature input has been chosen.
			this.TemperatureInputIndex = -1;
		}

		/// <summary>
		/// Gets or sets the temperature in index.
		/// </summary>
		public int TemperatureInputIndex { get; set; }

		#region FUNCTION IC FAN Core Basic Description

		/// <summary>
		/// Deep copy.
		/// </summary>
		public object Clone()
		{
			// Only one int is held, so copying it makes a full copy.
			ICFanTemperaturerInputArgs instance = new ICFanTemperaturerInputArgs();
			instance.TemperatureInputIndex = this.TemperatureInputIndex;
			return instance;
		}

		#endregion
	}
}
