/*
 * Reads and writes key/value pairs in one INI file through the Windows profile-string functions;
 * the file path is fixed at construction. Every typed Read overload goes through the string Read,
 * which passes UTF-8 bytes to the native call and decodes the result. It then converts the text
 * with Convert and reports a parse failure as false, with a message in _sLastError and the log.
 * Every typed Write overload turns its value into text with ToString and passes it to the string
 * Write.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace VeldaRen
{
    public class IniUtil
    {
        #region dll定義
        /// <summary>
        /// Both imports take byte arrays instead of strings, so the caller's encoded bytes reach
        /// the native functions as given, and each array must end with a zero byte.
        /// </summary>
        [DllImport("kernel32")]
        public static extern bool WritePrivateProfileString(byte[] btSection, byte[] btKey, byte[] btValue, string sPath);

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(byte[] btSection, byte[] btKey, byte[] btDefault, byte[] btReturn, int nSize, string sPath);
        #endregion dll定義

        #region 類別變數
        /// <summary>
        /// Path handed to every native call; only the constructor sets it.
        /// </summary>
        string _sIniPath = "";        // Ini檔路徑
        /// <summary>
        /// Holds the message of the latest failed typed Read; a later successful read does not
        /// clear it.
        /// </summary>
        public string _sLastError = "";     // 錯誤訊息字串
        #endregion 類別變數

        public IniUtil(string sIniPath)
        {
            _sIniPath = sIniPath;
        }

        #region 讀取
        /// <summary>
        /// Returns the raw text for a key, or an empty string when the section or key is absent,
        /// since the default passed is an empty string. The native call returns how many characters
        /// it wrote into the 1024-byte buffer, so longer values are cut short. The bytes are
        /// decoded as UTF-8 and trimmed of surrounding white space.
        /// </summary>
        public string Read(string sSection, string sKey)
        {
            byte[] btReturn = new byte[1024];
            // Appending "\0" gives the native call the terminator it uses to find the end of each
            // byte string.
            byte[] btSection = Encoding.UTF8.GetBytes(sSection + "\0");
            byte[] btKey = Encoding.UTF8.GetBytes(sKey + "\0");
            byte[] btDefault = Encoding.UTF8.GetBytes("\0");

            int nLength = GetPrivateProfileString(btSection, btKey, btDefault, btReturn, 1024, _sIniPath);
            return Encoding.UTF8.GetString(btReturn, 0, nLength).Trim();
        }

        /// <summary>
        /// Always returns true: an absent key just yields an empty string.
        /// </summary>
        public bool Read(string sSection, string sKey, ref string sValue)
        {
            sValue = this.Read(sSection, sKey);
            return true;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any letter case, which matches what
        /// Write(bool) stores; anything else, including the empty text of a missing key, throws and
        /// leaves bValue false.
        /// </summary>
        public bool Read(string sSection, string sKey, ref bool bValue)
        {
            string sValue = "";
            try
            {
                // Reset before the read so that every failure path leaves a known value in the ref
                // argument.
                bValue = false;
                sValue = this.Read(sSection, sKey);
                bValue = Convert.ToBoolean(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉bool錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: a stored "40000" exceeds the Int16 range, so Convert.ToInt16 throws
        /// OverflowException and the method returns false with nValue still 0.
        /// </summary>
        public bool Read(string sSection, string sKey, ref short nValue)
        {
            string sValue = "";
            try
            {
                nValue = 0;
                sValue = this.Read(sSection, sKey);
                nValue = Convert.ToInt16(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉Int16錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty or non-numeric value throws FormatException, which is caught here and turned
        /// into false with nValue 0.
        /// </summary>
        public bool Read(string sSection, string sKey, ref int nValue)
        {
            string sValue = "";
            try
            {
                nValue = 0;
                sValue = this.Read(sSection, sKey);
                nValue = Convert.ToInt32(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉Int32錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        public bool Read(string sSection, string sKey, ref long nValue)
        {
            string sValue = "";
            try
            {
                nValue = 0;
                sValue = this.Read(sSection, sKey);
                nValue = Convert.ToInt64(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉Int64錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Convert.ToSingle parses with the current culture, so text written under one
        /// decimal-separator convention may be misread or rejected under another.
        /// </summary>
        public bool Read(string sSection, string sKey, ref float fValue)
        {
            string sValue = "";
            try
            {
                fValue = 0;
                sValue = this.Read(sSection, sKey);
                fValue = Convert.ToSingle(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉float錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        public bool Read(string sSection, string sKey, ref double fValue)
        {
            string sValue = "";
            try
            {
                fValue = 0;
                sValue = this.Read(sSection, sKey);
                fValue = Convert.ToDouble(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉double錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Negative text such as "-1" throws OverflowException in the unsigned overloads, so they
        /// return false with the value 0.
        /// </summary>
        public bool Read(string sSection, string sKey, ref ushort nValue)
        {
            string sValue = "";
            try
            {
                nValue = 0;
                sValue = this.Read(sSection, sKey);
                nValue = Convert.ToUInt16(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉UInt16錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        public bool Read(string sSection, string sKey, ref uint nValue)
        {
            string sValue = "";
            try
            {
                nValue = 0;
                sValue = this.Read(sSection, sKey);
                nValue = Convert.ToUInt32(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉UInt32錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        public bool Read(string sSection, string sKey, ref ulong nValue)
        {
            string sValue = "";
            try
            {
                nValue = 0;
                sValue = this.Read(sSection, sKey);
                nValue = Convert.ToUInt64(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉UInt64錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the other typed overloads, dtValue is not reset first, so on failure the caller's
        /// original value stays in place.
        /// </summary>
        public bool Read(string sSection, string sKey, ref DateTime dtValue)
        {
            string sValue = "";
            try
            {
                sValue = this.Read(sSection, sKey);
                dtValue = Convert.ToDateTime(sValue);
            }
            catch (Exception ee)
            {
                _sLastError = "字符串轉DateTime錯誤, " + ee.Message;
                LogUtil.Error("IniUtil", "Read fail:" + _sLastError);
                return false;
            }
            return true;
        }
        #endregion 讀取

        #region 寫入
        /// <summary>
        /// Writes one key as text; the bool result of the native call is not passed back to the
        /// caller.
        /// </summary>
        public void Write(string sSection, string sKey, string sValue)
        {
            WritePrivateProfileString(
                Encoding.UTF8.GetBytes(sSection + "\0"),
                Encoding.UTF8.GetBytes(sKey + "\0"),
                Encoding.UTF8.GetBytes(sValue + "\0"),
                _sIniPath);
        }

        /// <summary>
        /// bool.ToString yields "True" or "False", which the bool Read parses back.
        /// </summary>
        public void Write(string sSection, string sKey, bool bValue)
        {
            this.Write(sSection, sKey, bValue.ToString());
        }

        public void Write(string sSection, string sKey, short nValue)
        {
            this.Write(sSection, sKey, nValue.ToString());
        }

        public void Write(string sSection, string sKey, int nValue)
        {
            this.Write(sSection, sKey, nValue.ToString());
        }

        public void Write(string sSection, string sKey, long nValue)
        {
            this.Write(sSection, sKey, nValue.ToString());
        }

        public void Write(string sSection, string sKey, ushort nValue)
        {
            this.Write(sSection, sKey, nValue.ToString());
        }

        public void Write(string sSection, string sKey, uint nValue)
        {
            this.Write(sSection, sKey, nValue.ToString());
        }

        public void Write(string sSection, string sKey, ulong nValue)
        {
            this.Write(sSection, sKey, nValue.ToString());
        }

        /// <summary>
        /// float.ToString formats with the current culture, the same culture Convert.ToSingle uses
        /// in Read, so a round trip holds only while that culture is unchanged.
        /// </summary>
        public void Write(string sSection, string sKey, float fValue)
        {
            this.Write(sSection, sKey, fValue.ToString());
        }

        public void Write(string sSection, string sKey, double fValue)
        {
            this.Write(sSection, sKey, fValue.ToString());
        }

        /// <summary>
        /// The DateTime text follows the current culture's default format, which keeps no fraction
        /// of a second, so milliseconds are lost when the value is read back.
        /// </summary>
        public void Write(string sSection, string sKey, DateTime dtValue)
        {
            this.Write(sSection, sKey, dtValue.ToString());
        }
        #endregion 寫入
    }
}
