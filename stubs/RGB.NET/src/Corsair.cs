using System.Collections.Generic;
using System.Linq;
using RGB.NET.Core;

// Stand-in for RGB.NET.Devices.Corsair: the provider finds no Corsair device (there is no CUE
// service here), so Initialize succeeds with an empty device list.
namespace RGB.NET.Devices.Corsair
{
    public class CorsairDeviceProvider
    {
        private static CorsairDeviceProvider _instance;

        public static CorsairDeviceProvider Instance => _instance ?? (_instance = new CorsairDeviceProvider());

        public bool IsInitialized { get; private set; }

        public IEnumerable<IRGBDevice> Devices { get; private set; } = Enumerable.Empty<IRGBDevice>();

        public bool Initialize(RGBDeviceType loadFilter, bool exclusiveAccessIfPossible, bool throwExceptions)
        {
            IsInitialized = true;
            return true;
        }
    }
}
