/*
 * Assigns a duty slot to each fan: by default two fans both use Fan1Duty, while Fan3 and Fan4
 * start as NoFan.
 */
namespace ComHeader
{
    public class FAN_ASSIGN
    {
        public ENUM_FAN_DUTY Fan1Duty { get; set; } = ENUM_FAN_DUTY.Fan1Duty;
        public ENUM_FAN_DUTY Fan2Duty { get; set; } = ENUM_FAN_DUTY.Fan1Duty;
        public ENUM_FAN_DUTY Fan3Duty { get; set; }
        public ENUM_FAN_DUTY Fan4Duty { get; set; }
        public int Fan_Number { get; set; } = 2;
    }
}
