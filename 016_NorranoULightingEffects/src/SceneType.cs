namespace Norrano.ULightingEffects
{
    /// <summary>
    /// Defines the SceneType
    /// </summary>
    public enum SceneType
    {
        /// <summary>
        /// Defines the No
        /// </summary>
        No = -1,

        /// <summary>
        /// Defines the Still
        /// </summary>
        Still = 0,

        /// <summary>
        /// Defines the Breath
        /// </summary>
        Breath,

        /// <summary>
        /// Defines the Beat
        /// </summary>
        Beat,

        /// <summary>
        /// Defines the MixColor
        /// </summary>
        MixColor,

        /// <summary>
        /// Defines the Flash
        /// </summary>
        Flash,

        /// <summary>
        /// Defines the Off
        /// </summary>
        Off,

        /// <summary>
        /// Defines the DFlash
        /// </summary>
        DFlash,

        /// <summary>
        /// Defines the Wave
        /// </summary>
        Wave,

        /// <summary>
        /// Defines the StarSlide
        /// </summary>
        StarSlide,

        /// <summary>
        /// Defines the Meteor
        /// </summary>
        Meteor,

        /// <summary>
        /// Defines the Shaking
        /// </summary>
        Shaking,

        /// <summary>
        /// Defines the Explode
        /// </summary>
        Explode,

        /// <summary>
        /// Defines the Recover
        /// </summary>
        Recover,

        /// <summary>
        /// Defines the DoubleMeteor
        /// </summary>
        DoubleMeteor,

        /// <summary>
        /// Defines the ColorStack
        /// </summary>
        ColorStack,

        /// <summary>
        /// Defines the ColorRain
        /// </summary>
        ColorRain
    }
}
