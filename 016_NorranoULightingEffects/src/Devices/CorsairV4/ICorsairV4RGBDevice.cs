using System.Collections.Generic;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
    /// <summary>
    /// A device of the iCUE SDK 4 whose LED colours are set through Leds and sent by Update.
    /// </summary>
    public interface ICorsairV4RGBDevice
    {
        List<CorsairV4Led> Leds { get; }

        void Update();
    }
}
