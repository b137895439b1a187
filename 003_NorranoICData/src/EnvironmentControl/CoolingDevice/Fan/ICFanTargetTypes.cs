namespace Norrano.IC.Data.EnvironmentControl.CoolingDevice.Fan
{
    public enum ICFanTargetTypes
    {
        Unknown = 0,

        /// <summary>
        /// Values count up from Unknown at 0, so inserting one renumbers all later ones.
        /// </summary>
        Config,
        HardwareMonitor,
        HardwareMonitorTitle,
        TemperatureInputSelection,
        CalibrationPwm,
        CalibrationPwmReaset,
    }
}
