namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN level changed event.
	/// </summary>
	public class ICFanLevelChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanLevelChangedEventArgs" /> class.
		/// </summary>
		/// <param name="newICFanLevel">New IC FAN level.</param>
		public ICFanLevelChangedEventArgs(ICFanLevels newICFanLevel)
		{
			// Only the new level is stored; the event carries no previous level.
			this.NewFanLevel = newICFanLevel;
		}

		/// <summary>
		/// Gets or sets the new FAN level.
		/// </summary>
		public ICFanLevels NewFanLevel { get; set; }
	}
}
