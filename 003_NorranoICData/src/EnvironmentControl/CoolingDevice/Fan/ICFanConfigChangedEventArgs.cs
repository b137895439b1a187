namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC fan config changed event for host.
	/// </summary>
	public class ICFanConfigChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanConfigChangedEventArgs" /> class.
		/// </summary>
		/// <param name="currentFanConfigMode">Current FAN configuratiom mode.</param>
		/// <param name="bChanged">bool value for changed?</param>
		public ICFanConfigChangedEventArgs(ICFanConfigMode currentFanConfigMode, bool bChanged)
		{
			// IsChanged is whatever the caller passes in; nothing here derives it from the mode.
			this.CurrentMode = currentFanConfigMode;
			this.IsChanged = bChanged;
		}

		/// <summary>
		/// Gets or sets FAN config mode.
		/// </summary>
		public ICFanConfigMode CurrentMode { get; set; }

		/// <summary>
		/// Gets or sets IsChanged.
		/// </summary>
		public bool IsChanged { get; set; }
	}
}
