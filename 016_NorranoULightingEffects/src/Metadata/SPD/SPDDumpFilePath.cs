using Norrano.ULightingEffects.Utilities;
using System;
using System.IO;
using Microsoft.Win32;
using Norrano.ULightingEffects.Metadata;

namespace Norrano.ULightingEffects.Metadata.SPD
{
	internal static class SPDDumpFilePath
    {

        /// <summary>
        /// Search order: the given path, then the folder of the registry value "Path", then Program
        /// Files\Norrano\RGBFusion, then this assembly's folder. Each step is logged. On failure
        /// it returns false with oSpdXml set to an empty string.
        /// </summary>
        public static Boolean Get(String xmlFilePath, out String oSpdXml) {
            Boolean bRet = true;
            Int32 iPosition = 0;

			RegistryKey hklm = Registry.LocalMachine;
			RegistryKey software = null;
			
			String folder = @"SPD_Dump.XML";
            LogFile.wrLog("SPDDumpFilePath.Get input spdXml:" + xmlFilePath, true);
            try {
                if (File.Exists(xmlFilePath)) {
                    oSpdXml = xmlFilePath;
                    bRet = true;
                    LogFile.wrLog("SPDDumpFilePath.1 spdXml:" + xmlFilePath, true);
                    return bRet;
                }

                // Step 1 get from Registry
                software = hklm.OpenSubKey(@"SOFTWARE\NORRANO\AppCenter\ApInfo\EasyTuneEngineService", false);
                // The key is opened read-only, since it is only read, so a process without
                // administrator rights can open it.
                if (software != null) {
                    String szKeyValue = software.GetValue("Path", "").ToString();
                    // Only the part up to the last backslash is kept, so "dir\app.exe" gives
                    // "dir\SPD_Dump.XML". A missing value reads as "", which has no backslash, so
                    // this step fails.
                    iPosition = szKeyValue.LastIndexOf('\\');
                    if (iPosition != -1) {
                        String subPart = szKeyValue.Substring(0, iPosition + 1);
                        folder = folder.Insert(0, subPart);
                        if (File.Exists(folder)) {
                            bRet = true;
                        }
                        else {
                            bRet = false;
                        }
                    }
                    else {
                        bRet = false;
                    }
                }
                else {
                    bRet = false;
                }
                if (bRet) {
                    LogFile.wrLog("SPDDumpFilePath.2 spdXml:" + folder, true);
                }
                // Step 2 get from the Default folder
                if (!bRet) {
                     // Reset because step 1 may already have prefixed the name with the registry
                     // folder.
                     folder = "SPD_Dump.XML";
                    // A 32-bit process on 64-bit Windows gets the x86 Program Files folder here.
                    folder =  Path.Combine(Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Norrano\RGBFusion" )  ,folder );
				
                    if (File.Exists(folder)) {
                        LogFile.wrLog("SPDDumpFilePath.3 spdXml:" + folder, true);
                        bRet = true;
                    }
                }
                // Step3 get from the current app folder
                if (!bRet) {
                    // This is the assembly's folder, not the process working directory.
                    folder = MetadataAssistant.GetCurrentWorkingDirectory("SPD_Dump.XML");
                    if (File.Exists(folder)) {
                        LogFile.wrLog("SPDDumpFilePath.4 spdXml:" + folder, true);
                        bRet = true;
                    }
                }
            }
            catch (Exception ex) {
                bRet = false;
                LogFile.wrLog("SPDDumpFilePath.Get() get exception:"+ex.Message, true);
            }
            finally {
                // Runs on every exit, including the early return for an existing input path.
                if (software != null)
                    software.Close();
            }

            if (bRet) {
                oSpdXml = folder;
            }
            else {
                oSpdXml = "";
            }
            LogFile.wrLog("SPDDumpFilePath.Get output spdXml:" + oSpdXml, true);
            return bRet;
        }

    }
}
