/*
 * Delegate type for callbacks that receive a single boolean status value.
 */
namespace ComHeader
{
    public delegate void btChange(bool bStatus);
}
