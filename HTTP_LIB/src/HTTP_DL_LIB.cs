using System;
using System.IO;
using System.Net;

namespace HTTP_LIB
{
    /// <summary>
    /// Downloads over HTTP: a whole file to a local path, or only the answer to a HEAD request.
    /// </summary>
    public class HTTP_DL_LIB
    {
        public struct DL_Status_str
        {
        }

        public delegate void DLProgressChange(DL_Status_str Status);

        public delegate void DLCompleted(DL_Status_str Status);

        private DLProgressChange m_ProgressChange;
        private DLCompleted m_Completed;

        public HTTP_DL_LIB(DLProgressChange ProgressChange, DLCompleted Completed)
        {
            m_ProgressChange = ProgressChange;
            m_Completed = Completed;
        }

        /// <summary>
        /// GETs url into Local_File (its folder is created when missing). Returns 1 when the
        /// server answered with the file and it was written, 0 otherwise (no file is left then).
        /// </summary>
        public static int Get_File_By_HTTP_Request_2(string url, string Local_File)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream source = response.GetResponseStream())
                {
                    string folder = Path.GetDirectoryName(Path.GetFullPath(Local_File));
                    Directory.CreateDirectory(folder);
                    try
                    {
                        using (FileStream target = new FileStream(Local_File, FileMode.Create, FileAccess.Write))
                        {
                            source.CopyTo(target);
                        }
                    }
                    catch
                    {
                        File.Delete(Local_File);
                        throw;
                    }
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends a HEAD request for url. HTTP_Code is the file's size from the answer's Content-Length
        /// (the callers show it as the file size and take 0 for a missing file) and File_Header its header
        /// lines; when the file is missing or the server does not answer, HTTP_Code is 0 and File_Header empty.
        /// </summary>
        public static void Get_File_Header_VIA_HTTP(string url, out int HTTP_Code, out string File_Header)
        {
            HTTP_Code = 0;
            File_Header = string.Empty;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    HTTP_Code = (int)Math.Max(response.ContentLength, 0);
                    File_Header = response.Headers.ToString();
                }
            }
            catch (Exception)
            {
                HTTP_Code = 0;
                File_Header = string.Empty;
            }
        }
    }
}
