namespace Norrano.ULightingEffects.Devices.Apacer.MemoryModule
{
    /// <summary>
    /// Defines the ApacerLedMode
    /// </summary>
    internal enum ApacerLedMode
    {
        /// <summary>
        /// Defines the Unknow
        /// </summary>
        Unknow = -1,

        /// <summary>
        /// Defines the Default
        /// </summary>
        Default = 1,

        /// <summary>
        /// Defines the Back_Forth
        /// </summary>
        Back_Forth = 2,

        /// <summary>
        /// Defines the Cycle
        /// </summary>
        Cycle = 3,

        /// <summary>
        /// Defines the Meteor
        /// </summary>
        Meteor = 4,

        /// <summary>
        /// Defines the Breah
        /// </summary>
        Breah = 5,

        /// <summary>
        /// Defines the Flash
        /// </summary>
        Flash = 6,

        /// <summary>
        /// Defines the Spectrum
        /// </summary>
        Spectrum = 7,

        /// <summary>
        /// Defines the Static
        /// </summary>
        Static = 8,

        /// <summary>
        /// Defines the Domino
        /// </summary>
        Domino = 9,

        /// <summary>
        /// Defines the Twinking
        /// </summary>
        Twinking = 16,

        /// <summary>
        /// Defines the Close
        /// </summary>
        Close = 255
    }
}
