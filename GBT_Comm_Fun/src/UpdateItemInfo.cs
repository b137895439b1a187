namespace GBT_Comm_Fun
{
    /// <summary>
    /// One entry of an update list (driver, BIOS, firmware) as the update plug-ins report it
    /// to the host in JSON and read it back.
    /// </summary>
    public class UpdateItemInfo
    {
        /// <summary>
        /// Property names are the JSON keys, so renaming one changes what the plug-ins write and
        /// read.
        /// </summary>
        public bool isSelected { get; set; }

        public Category_ID_Enum Product { get; set; }

        public UpdateType ItemType { get; set; }

        public UpdateGroup GroupName { get; set; }

        public string Name { get; set; }

        public string FileSize { get; set; }

        public string Link { get; set; }

        public string Version { get; set; }

        public string NewVersion { get; set; }

        public DetailInformation ItemDescription { get; set; }

        public StatusInfo Status { get; set; }

        public bool RequireRestart { get; set; }
    }

    public class DetailInformation
    {
        public string Version { get; set; }

        public UpdateType Category { get; set; }

        public Category_ID_Enum ProductType { get; set; }

        public string ReleasedDate { get; set; }

        public string FileSize { get; set; }

        public string Descriptions { get; set; }
    }

    public class StatusInfo
    {
        public SetupStatus StatusMsg { get; set; }

        public int ProgressValue { get; set; }
    }

    /// <summary>
    /// Written to JSON by number, so new members go at the end. The default 0 is NotStarted.
    /// </summary>
    public enum SetupStatus
    {
        NotStarted,
        AVAILABLE,
        DOWNLOADING,
        DOWNLOAD_FAIL,
        Started,
        Completed,
    }

    /// <summary>
    /// Numbered by position (Driver 0 … MONITOR 4), so inserting a member shifts the numbers stored
    /// in JSON.
    /// </summary>
    public enum UpdateType
    {
        Driver,
        BIOS,
        exception,
        FirmwareUpdate,
        MONITOR,
    }

    /// <summary>
    /// The default 0 is Highest.
    /// </summary>
    public enum UpdateGroup
    {
        Highest,
        MONITOR,
        Others,
    }
}
