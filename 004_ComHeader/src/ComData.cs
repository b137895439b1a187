/*
 * Holds process-wide state as public static fields: model, manufacturer and family identifiers,
 * many feature switches, panel and keyboard choices, and fixed lookup lists. Every field has an
 * initial default and can be read or reassigned by any code, so a write in one place is seen
 * everywhere. The three settings objects are created once when the type initializes and are shared
 * by reference.
 */
using System.Collections.Generic;

namespace ComHeader
{
    public static class ComData
    {
        /// <summary>
        /// Until something assigns them, model and family read as unknown and manufacturer as the
        /// zero enum value.
        /// </summary>
        public static ENUM_MODEL_NAME ModelName = ENUM_MODEL_NAME.MODEL_UNKNOW;
        public static MANUFACTURE Manufacture = MANUFACTURE.NORRANO;
        public static ENUM_FAMILY Family = ENUM_FAMILY.FAMILY_UNKNOW;
        public static string sBiosModelName = string.Empty;
        public static string sys_bit = string.Empty;
        public static string regPath = string.Empty;
        public static bool bAiBoost = true;
        public static bool bVrMode = false;
        public static bool bSuperQuiet = false;
        public static bool WhisperOnOff = false;
        public static bool bNvwhisper = false;
        public static bool bNvPowerCfg = false;
        public static bool bCpuConfigDown = false;
        public static uint WhisperMode = 0;
        public static bool cpulv6 = false;
        public static bool i9Exist = false;
        public static string CpuType = string.Empty;
        public static bool bPantone = false;
        public static bool PDReset = false;
        public static string PanelHwID = string.Empty;
        public static bool bDDR5 = true;
        public static bool bPatchForMBee = false;
        public static bool bDynamicRefreshRate = false;
        public static bool bOnboardRam = false;
        public static uint bEyeOffset5 = 0;
        public static bool bThermalTpp = false;
        public static bool bPatchP6PB115W = false;
        public static bool bS0ixS4Time = false;
        public static bool bNewKbPowerSaving = false;
        public static ENUM_PANEL PanelSize = ENUM_PANEL.Inch15;
        public static FUNCTION_FN_F6 FnF6 = FUNCTION_FN_F6.MonitorOnOff;
        public static ENUM_KEYBOARD_VENDER Keyboard_Vender = ENUM_KEYBOARD_VENDER.EC;
        /// <summary>
        /// Readonly only stops these lists from being replaced; their contents can still be added
        /// to or removed from by any caller, and every reader sees the change.
        /// </summary>
        public static readonly List<ushort> KB_Vid = new List<ushort> { 0x04D9, 0x1044, 0x0414 };
        public static readonly List<ushort> KB_Pid = new List<ushort> { 0x8008 };
        public static readonly List<ushort> KB_Pid1 = new List<ushort> { 0x7A38, 0x7A39, 0x7A3A, 0x7A3B, 0x7A3F, 0x7A40, 0x7A41, 
            0x7A44, 0x7A5A, 0x7A45, 0x8000, 0x8001, 0x8002, 0x8003, 0x8004 };
        public static readonly List<ushort> KB_iOnePid = new List<ushort> { 0x7A3C, 0x7A3D, 0x7A3E };
        /// <summary>
        /// DutyValue and DutyPercent are paired by position, sixteen entries each, so they must
        /// keep the same length and order; index 0 pairs 0x39 with "25", and index 15 pairs 0xE5
        /// with "100".
        /// </summary>
        public static readonly List<byte> DutyValue = new List<byte> { 0x39, 0x44, 0x50, 0x5B, 0x67, 0x72, 0x7D, 0x89, 0x94, 0xA0, 
            0xAB, 0xB7, 0xC2, 0xCE, 0xD9, 0xE5 };
        public static readonly List<string> DutyPercent = new List<string> { "25", "30", "35", "40", "45", "50", "55", "60",
            "65", "70", "75", "80", "85", "90", "95", "100" };
        /// <summary>
        /// These shared instances start with their own class defaults; mutating a property changes
        /// it for every user of ComData.
        /// </summary>
        public static GeneralSetting SettingValue = new GeneralSetting();
        public static KeyboardSetting KeyboardValue = new KeyboardSetting();
        public static FAN_ASSIGN fanAssign = new FAN_ASSIGN();

        public static bool IsAuduioRegistered = false;
        public static string KBDevicePath = string.Empty;
    }
}
