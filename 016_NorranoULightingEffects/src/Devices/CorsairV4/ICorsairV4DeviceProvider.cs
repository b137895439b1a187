using System.Collections.Generic;
using Norrano.ULightingEffects.Devices.CorsairV4.Native;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
    /// <summary>
    /// Loads the iCUE SDK 4 devices of the given types.
    /// </summary>
    public interface ICorsairV4DeviceProvider
    {
        bool IsInitialized { get; }

        IEnumerable<ICorsairV4RGBDevice> Devices { get; }

        bool Initialize(CorsairDeviceType deviceTypeMask, bool throwExceptions);
    }
}
