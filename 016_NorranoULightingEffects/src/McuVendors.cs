using System;

namespace Norrano.ULightingEffects
{
    /// <summary>
    /// Defines the McuVendors
    /// </summary>
    [Flags]
    public enum McuVendors
    {
        /// <summary>
        /// Defines the Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Defines the Corsair
        /// </summary>
        Corsair = 1,

        /// <summary>
        /// Defines the ENE
        /// </summary>
        ENE = 2,

        /// <summary>
        /// Defines the ITE
        /// </summary>
        ITE = 4,

        /// <summary>
        /// Defines the Patriot
        /// </summary>
        Patriot = 8,

        /// <summary>
        /// Defines the Phison
        /// </summary>
        Phison = 16
    }
}
