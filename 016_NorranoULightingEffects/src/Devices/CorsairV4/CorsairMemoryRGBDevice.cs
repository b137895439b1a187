using Norrano.ULightingEffects.Devices.CorsairV4;
using Norrano.ULightingEffects.Devices.CorsairV4.Native;
namespace Norrano.ULightingEffects.Devices.CorsairV4
{
    /// <inheritdoc />
    /// <summary>
    /// This class serves as a representation of a CorsairMemory device.
    /// </summary>
    class CorsairMemoryRGBDevice : CorsairV4RGBDevice<CorsairV4MemoryRGBDeviceInfo>
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="CorsairMemoryRGBDevice"/> class.
        /// </summary>
        /// <param name="deviceInfo">A <see cref="CorsairV4MemoryRGBDeviceInfo"/> containing informations about the perpheral.</param>
        public CorsairMemoryRGBDevice(CorsairV4MemoryRGBDeviceInfo deviceInfo)
            : base(deviceInfo)
        {
        }   //CorsairMemoryRGBDevice()

        #endregion Constructors
    }
}
