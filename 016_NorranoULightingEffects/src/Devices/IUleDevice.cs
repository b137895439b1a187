using System;

namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Defines the <see cref="IUleDevice" />
    /// </summary>
    public interface IUleDevice
    {
        /// <summary>
        /// Gets or sets a value indicating whether IsSupported
        /// </summary>
        bool IsSupported { get; set; }

        /// <summary>
        /// Gets or sets the Vendor
        /// </summary>
        UleMemDeviceVendor Vendor { get; set; }

        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        UleDeviceTypes Type { get; set; }

        /// <summary>
        /// Gets or sets the Manufacturer
        /// </summary>
        string Manufacturer { get; set; }

        /// <summary>
        /// The SetLedEffect
        /// </summary>
        /// <param name="effectMode">The <see cref="UleLightingEffectModes"/></param>
        /// <param name="newColor">The <see cref="int"/></param>
        /// <param name="newBrightness">The <see cref="int"/></param>
        /// <param name="newSpeed">The <see cref="int"/></param>
        /// <returns>The <see cref="uint"/></returns>
        uint SetLedEffect(UleLightingEffectModes effectMode, int newColor, int newBrightness, int newSpeed);

        /// <summary>
        /// The Reset
        /// </summary>
        void Reset();

        /// <summary>
        /// The DarkOff
        /// </summary>
        /// <returns>The <see cref="uint"/></returns>
        uint DarkOff();
    }
}
