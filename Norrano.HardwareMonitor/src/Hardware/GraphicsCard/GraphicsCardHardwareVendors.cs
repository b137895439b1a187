namespace Norrano.HardwareMonitor.Hardware.GraphicsCard
{
    /// <summary>
    /// Chooses which GPU list of GraphicsCardHardwareMonitor a gpuIndex counts in.
    /// </summary>
    public enum GraphicsCardHardwareVendors
    {
        AMD = 0,
        NVIDIA = 1,
    }
}
