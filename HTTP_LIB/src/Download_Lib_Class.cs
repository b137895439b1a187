using System;

namespace HTTP_LIB
{
    /// <summary>
    /// Where the download server is: the environment setting DL_SERVER_ADDR (start.sh and the
    /// tests point it at a server on 127.0.0.1), else the live-update address.
    /// </summary>
    public static class Download_Lib_Class
    {
        public const string DL_SERVER_ADDR_SETTING = "DL_SERVER_ADDR";

        private const string DEFAULT_DL_SERVER_ADDR = "https://mb.download.example/FileList/Swhttp/LiveUpdate4/";

        public static string Get_DL_Server_Addr()
        {
            string addr = Environment.GetEnvironmentVariable(DL_SERVER_ADDR_SETTING);
            if (string.IsNullOrEmpty(addr))
            {
                addr = DEFAULT_DL_SERVER_ADDR;
            }
            return addr;
        }
    }
}
