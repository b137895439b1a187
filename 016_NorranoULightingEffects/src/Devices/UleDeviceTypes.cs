namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// Defines the UleDeviceTypes
    /// </summary>
    public enum UleDeviceTypes
    {
        /// <summary>
        /// Defines the None
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines the Case
        /// </summary>
        Case = 1,

        /// <summary>
        /// Defines the Cooler
        /// </summary>
        Cooler = 2,

        /// <summary>
        /// Defines the Headset
        /// </summary>
        Headset = 4,

        /// <summary>
        /// Defines the Keyboard
        /// </summary>
        Keyboard = 8,

        /// <summary>
        /// Defines the MemoryModule
        /// </summary>
        MemoryModule = 16,

        /// <summary>
        /// Defines the Mouse
        /// </summary>
        Mouse = 32,

        /// <summary>
        /// Defines the Mouse Mat
        /// </summary>
        MouseMat = 64,

        /// <summary>
        /// Defines the SSD Module
        /// </summary>
        SSDModuleM2 = 128,

        /// <summary>
        /// Defines the PCIe SSD Module
        /// </summary>
        PCIeSSDModule = 256,

        /// <summary>
        /// Defines the DorteRo
        /// </summary>
        DorteRo = 0x1000
    }
}
