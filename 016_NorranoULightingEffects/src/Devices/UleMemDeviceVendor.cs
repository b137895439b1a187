namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Defines the UleMemDeviceVendor
    /// </summary>
    public enum UleMemDeviceVendor
    {
        /// <summary>
        /// Defines the Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Defines the Kingston
        /// </summary>
        Kingston,

        /// <summary>
        /// Defines the Corsair
        /// </summary>
        Corsair,

        /// <summary>
        /// Defines the Apacer
        /// </summary>
        Apacer,

        /// <summary>
        /// Defines the Micron
        /// </summary>
        Micron,

        /// <summary>
        /// Defines the Use_IT8295
        /// </summary>
        Use_IT8295,

        /// <summary>
        /// Defines the ENE
        /// </summary>
        ENE,

        /// <summary>
        /// Defines the Patriot
        /// </summary>
        Patriot,

        /// <summary>
        /// Defines the Ballistix
        /// </summary>
        Ballistix,

        /// <summary>
        /// Defines the  Seltevia
        /// </summary>
        Seltevia,

        /// <summary>
        /// Defines the CorsairV2
        /// </summary>
        CorsairV2,

        /// <summary>
        /// Defines the Galax
        /// </summary>
        Galax,

        /// <summary>
        /// Defines the SelteviaV2
        /// </summary>
        SelteviaV2,

        /// <summary>
        /// Defines the Use IT8232
        /// </summary>
        Use_IT8232,

        /// <summary>
        /// Defines the Patriot for UH
        /// </summary>
        Patriot_UH,

        /// <summary>
        /// Defines the Seltevia for Mixed type
        /// </summary>
        Seltevia_Mixed,

        /// <summary>
        /// Defines the Seltevia for ENE
        /// </summary>
        Seltevia_ENE,

        /// <summary>
        /// Defines the Kingston for D5
        /// </summary>
        Kingston_D5
    }
}
