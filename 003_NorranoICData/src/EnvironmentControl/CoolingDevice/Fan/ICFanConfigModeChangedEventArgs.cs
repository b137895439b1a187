namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC fan mode changed event.
	/// </summary>
	public class ICFanConfigModeChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanConfigModeChangedEventArgs" /> class.
		/// </summary>
		/// <param name="previousFanConfigMode">Previous FAN configuration args.</param>
		/// <param name="newFanConfigMode">New FAN configuration args.</param>
		public ICFanConfigModeChangedEventArgs(ICFanConfigMode previousFanConfigMode, ICFanConfigMode newFanConfigMode)
		{
			this.PreviousMode = previousFanConfigMode;
			this.NewMode = newFanConfigMode;
		}

		/// <summary>
		/// Gets or sets previous FAN configuration mode.
		/// </summary>
		public ICFanConfigMode PreviousMode { get; set; }

		/// <summary>
		/// Gets or sets new FAN configuration mode.
		/// </summary>
		public ICFanConfigMode NewMode { get; set; }

		/// <summary>
		/// Gets a value indicating whether IsChanged.
		/// </summary>
		public bool IsChanged
		{
			// This is worked out on every read, so setting either mode after construction changes
			// the answer.
			get { return this.PreviousMode != this.NewMode; }
		}
	}
}
