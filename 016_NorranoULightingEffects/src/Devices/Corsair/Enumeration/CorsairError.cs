namespace Norrano.ULightingEffects.Devices.Corsair.Enumeration
{
    /// <summary>
    /// Error codes of the CUE SDK 2 (CorsairGetLastError). Not the iCUE 4 CorsairError of
    /// CorsairV4.Native, whose codes differ.
    /// </summary>
    public enum CorsairError
    {
        CE_Success = 0,
        CE_ServerNotFound = 1,
        CE_NoControl = 2,
        CE_ProtocolHandshakeMissing = 3,
        CE_IncompatibleProtocol = 4,
        CE_InvalidArguments = 5
    }
}
