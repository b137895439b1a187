/*
 * Delegate type for callbacks that receive one boolean status on change.
 */
namespace ComHeader
{
    public delegate void wifiChange(bool bStatus);
}
