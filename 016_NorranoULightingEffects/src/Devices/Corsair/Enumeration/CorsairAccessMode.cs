namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    /// Defines the CorsairAccessMode
    /// </summary>
    public enum CorsairAccessMode
    {
        /// <summary>
        /// Defines the CAM_ExclusiveLightingControl
        /// </summary>
        CAM_ExclusiveLightingControl = 0
    }
}
