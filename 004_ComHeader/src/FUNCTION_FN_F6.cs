/*
 * Choices for the FnF6 setting; MonitorOnOff is zero, the default.
 */
namespace ComHeader
{
    public enum FUNCTION_FN_F6
    {
        MonitorOnOff,
        LockWorkstation
    }
}
