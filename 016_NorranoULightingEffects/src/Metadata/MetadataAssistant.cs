/*
 * Builds paths relative to the folder of the executing assembly, which can differ from the
 * process's current directory.
 */
using System.IO;
using System.Reflection;

namespace Norrano.ULightingEffects.Metadata{
    internal class MetadataAssistant{
        public static string GetCurrentWorkingDirectory(){
            string szWorkingDirectory = string.Empty;

            szWorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            return szWorkingDirectory;
        }

        public static string GetCurrentWorkingDirectory(string targetFileName) {
            string szWorkingDirectory = string.Empty;
            string szTargetFilePath = string.Empty;

            // A null, empty or whitespace name returns an empty string instead of the bare folder
            // path.
            if (string.IsNullOrEmpty(targetFileName) || string.IsNullOrWhiteSpace(targetFileName)) {
                return szTargetFilePath;
            }

            szWorkingDirectory = GetCurrentWorkingDirectory();

            szTargetFilePath = Path.Combine(szWorkingDirectory, targetFileName);

            return szTargetFilePath;
        }
    }
}
