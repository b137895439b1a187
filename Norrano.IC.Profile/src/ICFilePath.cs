using System;
using System.IO;

namespace Norrano.IC.Profile
{
    /// <summary>
    /// Where an application's profiles are kept: a folder per application under the common
    /// application data folder, shared by the service and the user programs.
    /// </summary>
    public static class ICFilePath
    {
        public const string TXT_INDEX_FILE_NAME = "index.xml";
        public const string TXT_PROFILE_PREFIX = "Profile-";

        public static string ToDirectoryPath(ICAPPTypes appType, bool bCreate)
        {
            string path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Norrano", "IC", "Profile", appType.ToString());
            if (bCreate)
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        internal static string ToIndexFilePath(ICAPPTypes appType, bool bCreate)
        {
            return Path.Combine(ToDirectoryPath(appType, bCreate), TXT_INDEX_FILE_NAME);
        }

        internal static string ToProfileFilePath(ICAPPTypes appType, int keyIndex, bool bCreate)
        {
            return Path.Combine(ToDirectoryPath(appType, bCreate), TXT_PROFILE_PREFIX + keyIndex + ".xml");
        }
    }
}
