namespace Norrano.IC.Profile
{
    /// <summary>
    /// The applications that keep profiles; each one has its own profile folder (ICFilePath).
    /// </summary>
    public enum ICAPPTypes
    {
        APP_IC_LED = 0,
        ICAPP_VIDEO_CAPTURE = 1,
        UC_RGB_Monitor = 2,
        CS_EnvironmentControlSvc = 3,
    }
}
