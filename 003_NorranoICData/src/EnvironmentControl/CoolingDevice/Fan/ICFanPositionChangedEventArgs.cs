namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
	using System;

	/// <summary>
	/// IC FAN position changed event.
	/// </summary>
	public class ICFanPositionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ICFanPositionChangedEventArgs" /> class.
		/// </summary>
		/// <param name="newFanPosition">New FAN position.</param>
		public ICFanPositionChangedEventArgs(ICFanPositions newFanPosition)
		{
			// Only the new position is stored; the event carries no previous position.
			this.NewFanPosition = newFanPosition;
		}

		/// <summary>
		/// Gets or sets the new FAN position.
		/// </summary>
		public ICFanPositions NewFanPosition { get; set; }
	}
}
