namespace GBT_Comm_Fun
{
    public enum Capability_Keys
    {
        MONITOR_SUPPORT_FLAG = 0,
        MONITOR_RESOLUTION = 1,
        MONITOR_RGB = 2,
        mbupdate = 3,
    }

    /// <summary>
    /// Device categories. The numbers are the ones the plug-ins also write as literals:
    /// MB 0 (001, 012), Category_RGB_Custom 2 (006), MONITOR 11 (002, 023), DorteRo 22 (006).
    /// Display is the monitor category under 023's other name.
    /// </summary>
    public enum Category_ID_Enum
    {
        MB = 0,
        ID_RGBLED_FUSION = 1,
        Category_RGB_Custom = 2,
        CATEGORY_RGB_CONTROLLER = 3,
        StorageDevice = 4,
        MONITOR = 11,
        Display = MONITOR,
        DorteRo_Video_Capture = 22,
    }

    /// <summary>
    /// Support_Flag bits: 0x10 is the sync bit that 002 sets for its monitors.
    /// </summary>
    public enum Support_Flag_Enum
    {
        SupportSyncRGB = 0x10,
    }

    /// <summary>
    /// Support_Flag bits of the feature kind: 006's add-on card writes 16 for the same entry.
    /// </summary>
    public enum Feature_Flag_Enum
    {
        Feature_Restore_Color_Enable = 0x10,
    }

    public enum UI_Ids
    {
        GET = 0,
        SET = 1,
    }
}
