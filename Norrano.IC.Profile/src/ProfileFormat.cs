namespace Norrano.IC.Profile
{
    /// <summary>
    /// One lighting zone as a profile stores it.
    /// </summary>
    public class ProfileFormat
    {
        public int ledMode { get; set; }

        public int ledColor0 { get; set; }

        public int ledColor1 { get; set; }

        public int ledColor2 { get; set; }

        public int spLv { get; set; }

        public int briLv { get; set; }
    }
}
