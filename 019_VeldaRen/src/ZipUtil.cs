/*
 * Compresses files or a folder into an archive and extracts archives, choosing the method by
 * substring-matching the archive path's extension. ZIP writing is done in-process with SharpZipLib
 * streams. RAR work and all 7z work are handed to external executables that run hidden and are
 * awaited, and an exit code above 1 counts as failure. The three public methods only dispatch to
 * the private helpers. Failures return false, most of them after writing a message into the shared
 * static sLastError and the log, so callers should read sLastError only after a false return.
 */
using System;
using System.IO;

namespace VeldaRen
{
    public class ZipUtil
    {
        #region Variable

        /// <summary>
        /// Because it is static, every method and every caller shares this one field. Most failing
        /// paths overwrite it and no path clears it, so after a true return it can still hold an
        /// older message.
        /// </summary>
        public static string sLastError = "";

        #endregion

        #region Public

        /// <summary>
        /// Dispatches on the lower-cased extension of sZipFile by substring match, tried in the
        /// order zip, rar, 7z, so the first match wins. For example, "C:\out\a.ZIP" gives ".zip"
        /// and goes to ZipFiles. An unmatched extension sets sLastError and returns false. An
        /// exception, such as from a null path, is logged and returns false without touching
        /// sLastError.
        /// </summary>
        public static bool ZipFile(string[] arrFilesToZip, string sZipFile)
        {
            try
            {
                string ext = Path.GetExtension(sZipFile).ToLower();
                if (ext.Contains("zip"))
                {
                    return ZipFiles(arrFilesToZip, sZipFile);
                }
                else if (ext.Contains("rar"))
                {
                    return RARFiles(arrFilesToZip, sZipFile);
                }
                else if (ext.Contains("7z"))
                {
                    return _7zFiles(arrFilesToZip, sZipFile);
                }
                else
                {
                    sLastError = "不支持文件格式";
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("ZipUtil", "ZipFile fail:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Uses the same dispatch as the array overload but calls the folder overloads, so the
        /// whole directory tree becomes the archive content.
        /// </summary>
        public static bool ZipFile(string sFolderToZip, string sZipFile)
        {
            try
            {
                string ext = Path.GetExtension(sZipFile).ToLower();
                if (ext.Contains("zip"))
                {
                    return ZipFiles(sFolderToZip, sZipFile);
                }
                else if (ext.Contains("rar"))
                {
                    return RARFiles(sFolderToZip, sZipFile);
                }
                else if (ext.Contains("7z"))
                {
                    return _7zFiles(sFolderToZip, sZipFile);
                }
                else
                {
                    sLastError = "不支持文件格式";
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("ZipUtil", "ZipFile fail:" + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Checks that the archive exists before dispatching, so every extractor receives an
        /// existing file. An .xlsx package is a ZIP container, and here it is sent to the 7z
        /// extractor. Any other unmatched extension sets sLastError and returns false.
        /// </summary>
        public static bool UnZipFile(string sFileToUnZip, string sZipFolder)
        {
            try
            {
                if (!File.Exists(sFileToUnZip))
                {
                    sLastError = "待解壓檔案不存在";
                    return false;
                }
                string ext = Path.GetExtension(sFileToUnZip).ToLower();
                if (ext.Contains("zip"))
                {
                    return UnZipFiles(sFileToUnZip, sZipFolder);
                }
                else if (ext.Contains("rar"))
                {
                    return UnRARFiles(sFileToUnZip, sZipFolder);
                }
                else if (ext.Contains("7z"))
                {
                    return Un7zFiles(sFileToUnZip, sZipFolder);
                }
                else if (ext.Contains("xlsx"))
                {
                    return Un7zFiles(sFileToUnZip, sZipFolder);
                }
                else
                {
                    sLastError = "不支持文件格式";
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("ZipUtil", "UnZipFile fail:" + ex.Message);
                return false;
            }
        }

        #endregion

        #region Zip

        /// <summary>
        /// Writes a flat ZIP in which each entry is named by file name only, with no folder part,
        /// so "C:\a\x.txt" becomes the entry "x.txt". Every input must exist before the archive
        /// file is created.
        /// </summary>
        private static bool ZipFiles(string[] sFilesToZip, string sZipFile)
        {
            try
            {
                for (int i = 0; i < sFilesToZip.Length; i++)
                {
                    // The first missing input stops the call before any archive is created, and
                    // its file name goes into sLastError.
                    if (!File.Exists(sFilesToZip[i]))
                    {
                        sLastError = "解壓文件：" + Path.GetFileName(sFilesToZip[i]) + "不存在";
                        return false;
                    }
                }

                // sFiles first holds the new archive's stream and is then reused for each input
                // file, so once the loop starts the archive stream is reached only through sZip.
                FileStream sFiles = null;
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream sZip = null;
                ICSharpCode.SharpZipLib.Zip.ZipEntry ze = null;
                bool bRet = true;
                try
                {
                    sFiles = File.Create(sZipFile);
                    sZip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(sFiles);
                    for (int i = 0; i < sFilesToZip.Length; i++)
                    {
                        sFiles = File.OpenRead(sFilesToZip[i]);
                        // The whole input is read into one buffer sized to its length, so memory
                        // use grows with the largest file. The input stream is closed before its
                        // entry is written.
                        byte[] buffer = new byte[sFiles.Length];
                        sFiles.Read(buffer, 0, buffer.Length);
                        sFiles.Close();
                        ze = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.GetFileName(sFilesToZip[i]));
                        // PutNextEntry must come before Write so the bytes land in this entry
                        // rather than the previous one.
                        sZip.PutNextEntry(ze);
                        sZip.Write(buffer, 0, buffer.Length);
                    }
                }
                catch (Exception ex)
                {
                    sLastError = ex.Message;
                    bRet = false;
                }
                finally
                {
                    if (ze != null)
                    {
                        ze = null;
                    }

                    // Finish writes the archive's closing directory, and without it the output is
                    // not a complete ZIP. It also runs after a failure, which leaves a partial
                    // archive on disk.
                    if (sZip != null)
                    {
                        sZip.Finish();
                        sZip.Close();
                    }

                    if (sFiles != null)
                    {
                        sFiles.Close();
                        sFiles = null;
                    }

                    GC.Collect();
                    GC.Collect(1);
                }
                return bRet;
            }
            catch (Exception ex)
            {
                LogUtil.Error("ZipUtil", "ZipFiles fail:" + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Only checks that the folder exists, and ZipFileFolder does the work. A missing folder
        /// returns false without writing sLastError.
        /// </summary>
        private static bool ZipFiles(string sFolderToZip, string sZipFile)
        {
            try
            {
                if (!Directory.Exists(sFolderToZip))
                {
                    return false;
                }
                return ZipFileFolder(sFolderToZip, sZipFile);
            }
            catch (Exception ex)
            {
                LogUtil.Error("ZipUtil", "ZipFiles fail:" + ex.Message);
                return false;
            }
        }

        #endregion

        #region zip
        /// <summary>
        /// 解壓檔案
        /// </summary>
        /// <param name="sFileToZip"></param>
        /// <param name="sZipFolder"></param>
        /// <returns></returns>
        private static bool UnZipFiles(string sFileToZip, string sZipFolder)
        {
            // Streams the archive entry by entry into sZipFolder, creating the folder first. The
            // result is true only when every entry was written: any exception ends the loop and
            // returns false, and entries already extracted stay on disk.
            ICSharpCode.SharpZipLib.Zip.ZipInputStream zipInputStream = null;
            ICSharpCode.SharpZipLib.Zip.ZipEntry zipEntry = null;
            string fileName;
            FileStream sFileStream = null;
            // attributeCount first sets the copy buffer size and then holds the byte count of each
            // read.
            int attributeCount = -1;

            try
            {
                if (!File.Exists(sFileToZip))
                {
                    sLastError = "解壓文件不存在";
                    return false;
                }

                if (!Directory.Exists(sZipFolder))
                {
                    Directory.CreateDirectory(sZipFolder);
                }
                // The base path is made absolute and given a trailing separator so the prefix test
                // below cannot accept a sibling folder. With base "C:\out\", a target of
                // "C:\out2\a.txt" fails, which a bare "C:\out" prefix would let through.
                string sBaseFolder = Path.GetFullPath(sZipFolder);
                if (!sBaseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    sBaseFolder += Path.DirectorySeparatorChar;
                }
                zipInputStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(sFileToZip));
                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    if (zipEntry.Name != string.Empty)
                    {
                        fileName = Path.Combine(sZipFolder, zipEntry.Name);
                        // Each entry's resolved path must stay under the base folder. A name such
                        // as "..\a.txt" resolves to the parent of sZipFolder, fails the
                        // case-insensitive prefix test and throws, which ends the whole extraction
                        // with false.
                        if (!Path.GetFullPath(fileName).StartsWith(sBaseFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException("解壓路徑超出目標文件夾：" + zipEntry.Name);
                        }
                        //判断文件路径是否是文件夹
                        if (fileName.EndsWith("/") || fileName.EndsWith("\\"))
                        {
                            // Names ending in a slash are directory entries, so only the folder is
                            // created and no data is read.
                            Directory.CreateDirectory(fileName);
                            continue;
                        }

                        // Parent folders are created for nested names such as "a/b/c.txt", even
                        // when the archive holds no directory entries for them.
                        Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                        sFileStream = File.Create(fileName);

                        attributeCount = 2048;
                        byte[] data = new byte[attributeCount];
                        // Reads the current entry in chunks of up to 2048 bytes until Read returns
                        // 0, which marks the end of this entry, not of the archive.
                        while (true)
                        {
                            attributeCount = zipInputStream.Read(data, 0, data.Length);
                            if (attributeCount > 0)
                            {
                                sFileStream.Write(data, 0, attributeCount);
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Each output file is closed before the next entry. The finally block
                        // closes the last stream again, which covers an exception part-way through
                        // an entry.
                        sFileStream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "UnZipFiles fail:" + ex.Message);
                return false;
            }
            finally
            {
                if (sFileStream != null)
                {
                    sFileStream.Close();
                }
                if (zipEntry != null)
                {
                    zipEntry = null;
                }
                if (zipInputStream != null)
                {
                    zipInputStream.Close();
                }
                GC.Collect();
                GC.Collect(1);
            }
            // Reached only when the loop finished without an exception.
            return true;
        }

        /// <summary>
        /// 壓縮指定文件夾
        /// </summary>
        /// <param name="sFolderToZip"></param>
        /// <param name="sZipFile"></param>
        private static bool ZipFileFolder(string sFolderToZip, string sZipFile)
        {
            // Creates the archive and sets deflate level 6 on SharpZipLib's 0 to 9 scale. It then
            // hands the stream to the recursive overload with an empty parent name, so the folder
            // itself becomes the top entry. Finish and Close run only when no exception escaped;
            // otherwise the catch returns false.
            if (!Directory.Exists(sFolderToZip))
            {
                return false;
            }
            bool bRet;
            try
            {
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(sZipFile));
                s.SetLevel(6);

                bRet = ZipFileFolder(sFolderToZip, s, "");

                s.Finish();
                s.Close();
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "ZipFileFolder fail:" + sLastError);
                return false;
            }
            return bRet;
        }

        /// <summary>
        /// 壓縮指定文件夾和其包含得子文件夾
        /// </summary>
        /// <param name="sFolderToZip"></param>
        /// <param name="zos"></param>
        /// <param name="sParentFolderName"></param>
        private static bool ZipFileFolder(string sFolderToZip, ICSharpCode.SharpZipLib.Zip.ZipOutputStream zos, string sParentFolderName)
        {
            // Writes a directory entry for this folder, then its files, then recurses into each
            // sub-folder with the parent name extended by this folder's name. For C:\data holding
            // file f.txt and sub-folder a, the top call writes "data/" and "data/f.txt", then
            // calls itself on a with parent "data".
            bool bRet = true;
            ICSharpCode.SharpZipLib.Zip.ZipEntry entry = null;
            FileStream fs = null;
            ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
            try
            {
                // The trailing slash marks this entry as a directory that carries no data.
                entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.Combine(sParentFolderName, Path.GetFileName(sFolderToZip) + "/"));
                zos.PutNextEntry(entry);
                zos.Flush();
                //先壓縮文件，再壓縮文件夾
                string[] filenames = Directory.GetFiles(sFolderToZip);
                foreach (string file in filenames)
                {
                    fs = File.OpenRead(file);
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);
                    // Entry names repeat the folder path built from sParentFolderName, so the
                    // archive keeps the folder tree instead of flattening it.
                    entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.Combine(sParentFolderName, Path.GetFileName(sFolderToZip) + "/" + Path.GetFileName(file)));
                    // Every file entry gets the current time, not the file's own modification
                    // time.
                    entry.DateTime = DateTime.Now;
                    // Size and the CRC-32 of the buffer are set before PutNextEntry so the entry
                    // header carries them. crc is reset for each file because one instance serves
                    // the whole loop.
                    entry.Size = fs.Length;
                    fs.Close();
                    crc.Reset();
                    crc.Update(buffer);
                    entry.Crc = crc.Value;
                    zos.PutNextEntry(entry);
                    zos.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "ZipFileFolder fail:" + sLastError);
                bRet = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                if (entry != null)
                {
                    entry = null;
                }
                GC.Collect();
                GC.Collect(1);
            }
            //壓縮文件夾
            string[] folders = Directory.GetDirectories(sFolderToZip);
            // Sub-folders are still walked when the file loop above failed. The first sub-folder
            // that fails stops the walk with false; otherwise this level's result is returned.
            // Errors from listing folders happen outside the try, so they reach the caller's
            // catch.
            foreach (string folder in folders)
            {
                if (!ZipFileFolder(folder, zos, Path.Combine(sParentFolderName, Path.GetFileName(sFolderToZip))))
                    return false;
            }
            return bRet;
        }
        #endregion

        #region RAR
        /// <summary>
        /// Runs the external RAR tool once over all listed paths and waits for it to finish. Unlike
        /// the ZIP path, the inputs are not checked for existence here.
        /// </summary>
        private static bool RARFiles(string[] sFilesToRAR, string sRARFile)
        {
            System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
            try
            {
                // Quotes every path so names with spaces stay whole: {"a.txt", "b c.txt"} becomes
                // "a.txt" "b c.txt" with each name wrapped in quotes.
                string sArgument = "\"" + string.Join("\" \"", sFilesToRAR) + "\"";


                // The tool's path comes from the registry's open command for the RAR file class. A
                // missing key makes OpenSubKey return null and the next call throw, which the
                // catch turns into false.
                Microsoft.Win32.RegistryKey winRar = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("WinRAR\\shell\\open\\command");
                var RARPath = winRar.GetValue("").ToString();
                winRar.Close();
                // Keeps the characters from index 1 up to, but not including, the last six of the
                // registered command, and that remainder is started as the executable.
                RARPath = RARPath.Substring(1, RARPath.Length - 7);

                // a adds to the archive, -r recurses into folders and -y answers yes to every
                // prompt. The quoted archive path comes before the file list.
                string cmd = @"a -k -r -ep1 " + "\"" + sRARFile + "\"" + "  " + sArgument + " -y";
                System.Diagnostics.ProcessStartInfo startinfo = new System.Diagnostics.ProcessStartInfo();
                startinfo.FileName = RARPath;
                startinfo.Arguments = cmd;

                startinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                // The tool runs in the archive's own folder.
                startinfo.WorkingDirectory = Path.GetDirectoryName(sRARFile);
                Process1.StartInfo = startinfo;
                Process1.Start();
                // The tool's exit code is read: 0 is success and 1 a warning, so true means the
                // tool ended without an error.
                Process1.WaitForExit();
                if (Process1.ExitCode > 1)
                {
                    sLastError = "壓縮程序退出碼：" + Process1.ExitCode;
                    return false;
                }
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "RARFiles fail:" + sLastError);
                return false;
            }
            finally
            {
                // Close and Dispose run on every path, including the early returns above.
                Process1.Close();
                Process1.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Runs the same tool as the file-list overload, but accepts only an existing folder. The
        /// folder is passed as the single path and is also used as the working directory.
        /// </summary>
        private static bool RARFiles(string sFolderToRAR, string sRARFile)
        {
            System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
            try
            {
                if (!Directory.Exists(sFolderToRAR))
                {
                    sLastError = "待壓縮文件夾不存在";
                    return false;
                }
                Microsoft.Win32.RegistryKey winRar = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("WinRAR\\shell\\open\\command");
                var RARPath = winRar.GetValue("").ToString();
                winRar.Close();
                RARPath = RARPath.Substring(1, RARPath.Length - 7);

                string cmd = @"a -k -r -ep1 " + "\"" + sRARFile + "\"" + "  \"" + sFolderToRAR + "\" -y";
                System.Diagnostics.ProcessStartInfo startinfo = new System.Diagnostics.ProcessStartInfo();
                startinfo.FileName = RARPath;
                startinfo.Arguments = cmd;

                startinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                startinfo.WorkingDirectory = sFolderToRAR;
                Process1.StartInfo = startinfo;
                Process1.Start();
                Process1.WaitForExit();
                // Exit codes 0 and 1 count as success, as in the file-list overload.
                if (Process1.ExitCode > 1)
                {
                    sLastError = "壓縮程序退出碼：" + Process1.ExitCode;
                    return false;
                }
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "RARFiles fail:" + sLastError);
                return false;
            }
            finally
            {
                Process1.Close();
                Process1.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Extracts into sRarFolder, creating the folder first. The archive's existence is checked
        /// by UnZipFile, not here.
        /// </summary>
        private static bool UnRARFiles(string sFileToRAR, string sRarFolder)
        {
            System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
            try
            {
                Microsoft.Win32.RegistryKey winRar = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("WinRAR\\shell\\open\\command");
                var RARPath = winRar.GetValue("").ToString();
                winRar.Close();
                RARPath = RARPath.Substring(1, RARPath.Length - 7);

                if (!Directory.Exists(sRarFolder))
                {
                    Directory.CreateDirectory(sRarFolder);
                }

                // x extracts while keeping the folder paths stored in the archive. The destination
                // is passed as the second quoted argument.
                string cmd = "x " + "\"" + sFileToRAR + "\"" + "  \"" + sRarFolder + "\" -y";
                System.Diagnostics.ProcessStartInfo startinfo = new System.Diagnostics.ProcessStartInfo();
                startinfo.FileName = RARPath;
                startinfo.Arguments = cmd;

                startinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                startinfo.WorkingDirectory = sRarFolder;
                Process1.StartInfo = startinfo;
                Process1.Start();
                Process1.WaitForExit();
                if (Process1.ExitCode > 1)
                {
                    sLastError = "解壓程序退出碼：" + Process1.ExitCode;
                    return false;
                }
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "UnRARFiles fail:" + sLastError);
                return false;
            }
            finally
            {
                Process1.Close();
                Process1.Dispose();
            }

            return true;
        }

        #endregion

        #region 7z

        /// <summary>
        /// Trims each path, skips blank ones, and rejects the call if any remaining path is neither
        /// a file nor a folder, so the tool never runs on a partial list. For example, {" a.txt ",
        /// "", "dir"} gives an argument string of the two quoted names a.txt and dir, each followed
        /// by a space.
        /// </summary>
        private static bool _7zFiles(string[] arrFilesTo7z, string s7zFile)
        {
            System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
            try
            {
                string sArgument = "";

                for (int i = 0; i < arrFilesTo7z.Length; i++)
                {
                    string sFile = arrFilesTo7z[i].Trim();
                    if (string.IsNullOrEmpty(sFile))
                    {
                        continue;
                    }
                    if (!File.Exists(sFile) && !Directory.Exists(sFile))
                    {
                        sLastError = "待壓縮文件或文件夾不存在";
                        return false;
                    }
                    sArgument += "\"" + sFile + "\" ";
                }

                // 7z.exe is expected beside this assembly. If GetDllPath failed it returns an
                // empty string, and the bare name "7z.exe" is started instead.
                string sPath = GetDllPath() + "7z.exe";

                // a adds the listed paths to the archive, and -aoa overwrites existing files
                // without asking.
                string sArg = "a " + "\"" + s7zFile + "\"" + " " + sArgument + " -aoa";
                System.Diagnostics.ProcessStartInfo startinfo = new System.Diagnostics.ProcessStartInfo();
                startinfo.FileName = sPath;
                startinfo.Arguments = sArg;
                startinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                Process1.StartInfo = startinfo;
                Process1.Start();
                Process1.WaitForExit();
                if (Process1.ExitCode > 1)
                {
                    sLastError = "壓縮程序退出碼：" + Process1.ExitCode;
                    return false;
                }
                // Close is called here and again in finally; the finally call also covers the
                // early return on a bad exit code.
                Process1.Close();
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "_7zFiles fail:" + sLastError);
                return false;
            }
            finally
            {
                Process1.Close();
                Process1.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Accepts a single file or folder, and checks that it exists before the executable path is
        /// built.
        /// </summary>
        private static bool _7zFiles(string sFolderTo7z, string s7zFile)
        {
            System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
            try
            {
                if (!File.Exists(sFolderTo7z) && !Directory.Exists(sFolderTo7z))
                {
                    sLastError = "待壓縮文件或文件夾不存在";
                    return false;
                }

                string sPath = GetDllPath() + "7z.exe";

                string sArg = "a " + "\"" + s7zFile + "\"" + " \"" + sFolderTo7z + "\" -aoa";
                System.Diagnostics.ProcessStartInfo startinfo = new System.Diagnostics.ProcessStartInfo();
                startinfo.FileName = sPath;
                startinfo.Arguments = sArg;
                startinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                Process1.StartInfo = startinfo;
                Process1.Start();
                Process1.WaitForExit();
                if (Process1.ExitCode > 1)
                {
                    sLastError = "壓縮程序退出碼：" + Process1.ExitCode;
                    return false;
                }
                Process1.Close();
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "_7zFiles fail:" + sLastError);
                return false;
            }
            finally
            {
                Process1.Close();
                Process1.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Extracts with x, which keeps stored folder paths. -o must be followed directly by the
        /// destination with no space, and -aoa overwrites existing files. UnZipFile routes both .7z
        /// and .xlsx files here.
        /// </summary>
        private static bool Un7zFiles(string sFileTo7z, string s7zFolder)
        {
            System.Diagnostics.Process Process1 = new System.Diagnostics.Process();
            try
            {
                string sPath = GetDllPath() + "7z.exe";

                string sArg = "x " + "\"" + sFileTo7z + "\"" + " -o\"" + s7zFolder + "\" -aoa";
                System.Diagnostics.ProcessStartInfo startinfo = new System.Diagnostics.ProcessStartInfo();
                startinfo.FileName = sPath;
                startinfo.Arguments = sArg;
                startinfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                Process1.StartInfo = startinfo;
                Process1.Start();
                Process1.WaitForExit();
                if (Process1.ExitCode > 1)
                {
                    sLastError = "解壓程序退出碼：" + Process1.ExitCode;
                    return false;
                }
                Process1.Close();
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "Un7zFiles fail:" + sLastError);
                return false;
            }
            finally
            {
                Process1.Close();
                Process1.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Turns the executing assembly's CodeBase URI into a local folder path ending in a
        /// backslash; unescaping the URI path turns %20 back into a space. On failure it records
        /// the message and returns an empty string.
        /// </summary>
        private static string GetDllPath()
        {
            try
            {
                System.Reflection.Assembly ca = System.Reflection.Assembly.GetExecutingAssembly();
                UriBuilder ub = new UriBuilder(ca.CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(ub.Path)) + "\\";
            }
            catch (Exception ex)
            {
                sLastError = ex.Message;
                LogUtil.Error("ZipUtil", "GetDllPath fail:" + sLastError);
                return "";
            }
        }
        #endregion
    }
}
