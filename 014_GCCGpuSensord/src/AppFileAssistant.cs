/*
 * Maps a bare file name to an AppFileTypes value so watcher events can tell profile files and the
 * index file from other names; blank names give Unknown.
 */
using System;

namespace GCCGpuSensord
{
    class AppFileAssistant
    {
        public const String TXT_PROFILE_PREFIEX = "Profile-";
        public const String TXT_INDEX_FILE_NAME = "index.xml";

        public static AppFileTypes ToFileType(String targetFileName)
        {
            AppFileTypes enuFileType = AppFileTypes.Unknown;

            if ( String.IsNullOrEmpty(targetFileName) || String.IsNullOrWhiteSpace(targetFileName))
            {
                return enuFileType;
            }

            // Names starting with Profile- in any case are Profile, e.g. profile-2.xml; only the
            // exact name index.xml is Index, so my-index.xml is Unknown.
            if (targetFileName.IndexOf(TXT_PROFILE_PREFIEX, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                enuFileType = AppFileTypes.Profile;
            }
            else if ( String.Compare(targetFileName, TXT_INDEX_FILE_NAME, StringComparison.InvariantCultureIgnoreCase) == 0 )
            {
                enuFileType = AppFileTypes.Index;
            }

            return enuFileType;
        }
    }
}
