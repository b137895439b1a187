using Norrano.ULightingEffects.Devices.CorsairV4.Native;
using RGB.NET.Core;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
    /// <summary>
    /// Represents informations about a Corsair memory stick.
    /// </summary>
    public class CorsairV4MemoryRGBDeviceInfo : CorsairV4RGBDeviceInfo
    {
        /// <summary>
        /// Creates a new instance of the <see cref="CorsairV4MemoryRGBDeviceInfo"/> class.
        /// </summary>
        /// <param name="nativeInfo">The native <see cref="NmCorsairDeviceInfo"/>.</param>
        /// <param name="ledCount">The mem led count.</param>
        /// <param name="ledOffset">The mem led offset.</param>
        internal CorsairV4MemoryRGBDeviceInfo(NmCorsairDeviceInfo nativeInfo, int ledCount, int ledOffset)
            : base(nativeInfo, ledCount, ledOffset)
        {

        }

        /// <summary>
        /// Creates a new instance of the <see cref="CorsairV4MemoryRGBDeviceInfo"/> class.
        /// </summary>
        /// <param name="nativeInfo">The native <see cref="NmCorsairDeviceInfo"/>.</param>
        /// <param name="ledCount">The mem led count.</param>
        /// <param name="ledOffset">The mem led offset.</param>
        /// <param name="modelName">The mem model name.</param>
        internal CorsairV4MemoryRGBDeviceInfo(NmCorsairDeviceInfo nativeInfo, int ledCount, int ledOffset, string modelName)
            : base(nativeInfo, ledCount, ledOffset, modelName)
        {

        }
    }
}
