using System;
using System.IO;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace BelveLio
{
    public class Common
    {
        /// From IO Stream
        public static BitmapImage GetImage(string imagePath)
        {
            BitmapImage bitmap = new BitmapImage();

            if (File.Exists(imagePath))
            {
                bitmap.BeginInit();
                // OnLoad decodes the image during EndInit, so the memory stream can be disposed
                // right after and the file is not held open.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                using (Stream stream = new MemoryStream(File.ReadAllBytes(imagePath)))
                {
                    bitmap.StreamSource = stream;
                    bitmap.EndInit();
                    // Freezing makes the bitmap usable from threads other than the one that
                    // created it.
                    bitmap.Freeze();
                }
            }


            return bitmap;
        }

        /// <summary>
        /// Returns the folder of this assembly's file; CodeBase is a URI, so escaped characters
        /// such as %20 are unescaped first.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }

        private static long _Time = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
        /// <summary>
        /// Only refreshes the stored timestamp; the message argument is not used.
        /// </summary>
        public static void Log(string sMsg)
        {
            _Time = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
        }

        /// <summary>
        /// 從 Char Array 中取得字串
        /// </summary>
        /// <param name="szData">陣列</param>
        /// <param name="nLength">字串長度</param>
        public static string getString(char[] szData, int nLength)
        {
            string sTmp = "";
            int i = 0;
            for (i = 0; i < nLength; i++)
            {
                if (szData[i] == '\0')
                {
                    break;
                }
                else
                {
                    sTmp += szData[i];
                }
            }
            return sTmp.Replace("\0", "");
        }

        /// <summary>
        /// 取得某陣列號的字串
        /// </summary>
        /// <param name="szData">陣列</param>
        /// <param name="nLength">字串長度</param>
        /// <param name="nIndex">陣列編號</param>
        public static string getString(char[] szData, int nLength, int nIndex)
        {
            string sTmp = "";
            int i = 0;
            for (i = 0; i < nLength; i++)
            {
                if (szData[((nIndex * nLength) + i)] == '\0')
                {
                    break;
                }
                else
                {
                    sTmp += szData[((nIndex * nLength) + i)];
                }
            }
            return sTmp.Replace("\0", "");
        }

        /// <summary>
        /// 從 Char Array 中取得字串矩陣
        /// </summary>
        /// <param name="szData">陣列</param>
        /// <param name="nLength">字串長度</param>
        /// <param name="nCount">字串個數</param>
        /// <returns>字串陣列</returns>
        public static string[] getStrings(char[] szData, int nLength, int nCount)
        {
            string[] szReturn = new string[nCount];
            for (int i = 0; i < nCount; i++)
            {
                szReturn[i] = getString(szData, nLength, i);
            }
            return szReturn;
        }

        /// <summary>
        /// 從 arg 取其最低 8 bit (0x000000FF) 的值 
        /// </summary>
        /// <param name="x">x 為 ulong(64bit)</param>
        /// <returns>回傳 byte 型態</returns>
        public static byte LowByte(ulong x)
        {
            return (byte)(x & 0xFF); //00 00 00 FF
        }

        /// <summary>
        /// 從 arg 取其 8~15 bit (0x0000FF00) 的值 
        /// </summary>
        /// <param name="x">x 為 ulong(64bit)</param>
        /// <returns>回傳 byte 型態</returns>
        public static byte MiddByte(ulong x)
        {
            return (byte)((x >> 8) & 0xFF); //00 00 FF 00
        }

        /// <summary>
        /// 從 arg 取其 16~23 bit (0x00FF0000) 的值 
        /// </summary>
        /// <param name="x">x 為 ulong(64bit)</param>
        /// <returns>回傳 byte 型態</returns>
        public static byte HighByte(ulong x)
        {
            return (byte)((x >> 16) & 0xFF); //00 FF 00 00
        }

        /// <summary>
        /// 從 arg 取其 24~31 bit (0xFF000000) 的值 
        /// </summary>
        /// <param name="x">x 為 ulong(64bit)</param>
        /// <returns>回傳 byte 型態</returns>
        public static byte TopByte(ulong x)
        {
            return (byte)((x >> 24) & 0xFF); //FF 00 00 00
        }
    }
}
