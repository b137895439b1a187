namespace Norrano.ULightingEffects.Devices
{
    /// <summary>
    /// The UleMiscDeviceVendor enumeration
    /// </summary>
    public enum UleMiscDeviceVendor
    {
        /// <summary>
        /// Defines the <see cref="Unknown" />
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Defines the <see cref="ENE" />
        /// </summary>
        ENE,

        /// <summary>
        /// Defines the <see cref="WD_AN1500" />
        /// </summary>
        WD_AN1500,

        /// <summary>
        /// Defines the <see cref="WD_D50" />
        /// </summary>
        WD_D50,

        /// <summary>
        /// Defines the <see cref="JMICRON" />
        /// </summary>
        JMICRON,

        /// <summary>
        /// Defines the <see cref="FLEXMIX" />
        /// </summary>
        FLEXMIX,

        /// <summary>
        /// Defines the <see cref="DATABYTE" />
        /// </summary>
        DATABYTE,		

        /// <summary>
        /// Defines the <see cref="WD_P40" />
        /// </summary>
        WD_P40,

        /// <summary>
        /// Defines the <see cref="SureFire" />
        /// </summary>
        SureFire,

        /// <summary>
        /// Defines the <see cref="EC_MousePad" />
        /// </summary>
        EC_MousePad,

        /// <summary>
        /// A WD PCIe SSD; EneMiscDevice reports it as WD_D50.
        /// </summary>
        WD_PCIE_SSD,

        /// <summary>
        /// ENE controllers of graphics cards, twin and single lighting boards, the four VGA
        /// channels and the Thunderbolt (JHL) chipset, driven by the same ENE calls as ENE.
        /// </summary>
        ENE_GPU,

        ENE_Twins,

        ENE_Single,

        ENE_VGA1,

        ENE_VGA2,

        ENE_VGA3,

        ENE_VGA4,

        JHL_Chipset
    }
}
