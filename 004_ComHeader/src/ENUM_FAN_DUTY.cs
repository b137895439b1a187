/*
 * Fan duty slots numbered like fans, with NoFan as zero.
 */
namespace ComHeader
{
    public enum ENUM_FAN_DUTY
    {
        NoFan = 0,
        Fan1Duty = 1,
        Fan2Duty = 2,
        Fan3Duty = 3,
        Fan4Duty = 4,
    }
}
