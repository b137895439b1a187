using System;

namespace Norrano.IC.Data.Overclock
{
    /// <summary>
    /// The <see cref="ICOverclockLevelChangedEventArgs"/> class contains the change information of OC level.
    /// </summary>
    public class ICOverclockLevelChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries only the level the change moved to. The previous level is not kept here.
        /// </summary>
        public ICOverclockLevelChangedEventArgs(ICOverclockLevels newICFanLevel)
        {
            this.NewLevel = newICFanLevel;
        }

        /// <summary>
		/// Gets or sets the new overclock level.
		/// </summary>
		/// <value>A member of the <see cref="ICOverclockLevels"/> enumeration.></value>
		public ICOverclockLevels NewLevel { get; set; }
    }
}
