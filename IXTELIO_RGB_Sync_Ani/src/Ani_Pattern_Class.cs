namespace IXTELIO_RGB_Sync_Ani
{
    /// <summary>
    /// One pattern for Ani_Class.Start_Ani: the mode (RGBAni.SP_Mode), the colours as 0xAARRGGBB,
    /// the frames per fade (Steps; flashes per period for Flash) and the times in ms from
    /// Ani_Time_Table_Class. bFromResume tells that the page restarts the pattern after a
    /// resume from suspend; the frames are the same.
    /// </summary>
    public class Ani_Pattern_Class
    {
        public bool bFromResume { get; set; }

        public int Mode { get; set; }

        public uint From_Color { get; set; }

        public uint To_Color { get; set; }

        public int Steps { get; set; }

        public int wtBase0 { get; set; }

        public int wtBase1 { get; set; }

        public int wtBase2 { get; set; }
    }
}
