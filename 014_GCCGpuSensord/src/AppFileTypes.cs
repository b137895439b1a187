/*
 * Kinds of watched file names; Unknown, zero, is the default.
 */
namespace GCCGpuSensord
{
    enum AppFileTypes
    {
        Unknown = 0,
        Index,
        Profile
    }
}
