using Norrano.ULightingEffects;

namespace Norrano.ULightingEffects.Devices.Norrano.MemoryModule
{
    /// <summary>
    /// Packaging memory's attributes and API
    /// </summary>
    public class IxtelioMemoryDevice : IUleDevice {

        /// <summary>
        /// Placeholder device: none of its members talk to hardware.
        /// </summary>
        public IxtelioMemoryDevice() {

        }

        /// <summary>
        /// Is this SMBus support be loaded by driver layer
        /// </summary>
        public bool IsSupported { get; set; }

        /// <see cref="UleMemDeviceVendor"/>
        public UleMemDeviceVendor Vendor { get; set; }

        /// <summary>
        /// UleDeviceTypes.Memory only
        /// </summary>
        public UleDeviceTypes Type { get; set; }

        /// <summary>
        /// Retrieves the ULE's version of a manufacturer's name.
        /// The maximum string length is 42 bytes plused null terminate character.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// The effect arguments are ignored, and 0 is always returned.
        /// </summary>
        public uint SetLedEffect(
            UleLightingEffectModes effectMode,
            int newColor,
            int newBrightness,
            int newSpeed
        ) {
            return 0;
        }

        public void Reset() {

        }

        /// <summary>
        /// Always returns 0 without touching hardware.
        /// </summary>
        public uint DarkOff() {

            return 0;
        }


    }
}
