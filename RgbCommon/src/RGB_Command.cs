namespace RgbCommon
{
    /// <summary>
    /// One command to a lighting capability, as the host sends it in JSON: szCmd names the job
    /// ("init", "sync", "set_adv" ...) and szParam carries its argument.
    /// </summary>
    public class RGB_Command
    {
        public string szCmd { get; set; }

        public string szParam { get; set; }
    }

    /// <summary>
    /// The setting of one lighting zone. Read by System.Text.Json and Json_Fun, so every member
    /// is a public property. ledMode holds a PatternType value, ledColor0 a 0xRRGGBB colour
    /// (-1 keeps the mode's own colour), spLv and briLv the speed and brightness levels.
    /// </summary>
    public class LEDParam
    {
        public int devIdx { get; set; }

        public int ledMode { get; set; }

        public int ledColor0 { get; set; }

        public int spLv { get; set; }

        public int briLv { get; set; }
    }

    /// <summary>
    /// One monitor with the settings of its two zones, handed between the monitor capability and
    /// its page as JSON.
    /// </summary>
    public class MontInfo
    {
        public int iDevId { get; set; }

        public string szDeviceName { get; set; }

        public int iMIdx { get; set; }

        public LEDParam zone_0 { get; set; }

        public LEDParam zone_1 { get; set; }
    }
}
