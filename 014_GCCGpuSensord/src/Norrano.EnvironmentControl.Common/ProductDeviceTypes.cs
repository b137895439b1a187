namespace Norrano.EnvironmentControl.Common
{
    /// <summary>
    /// The device a smart-fan temperature input measures.
    /// </summary>
    public enum ProductDeviceTypes
    {
        Unknown = 0,
        Mainboard_Thermistor = 1,
        GPU_Thermistor = 2,
    }
}
