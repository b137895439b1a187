namespace Norrano.IC.Data
{
    /// <summary>
    /// The feature that an ICAsyncCompletedEventArgs reports on.
    /// </summary>
    public enum ICFeatureTypes
    {
        Unknown = 0,

        DISK,
    }
}
