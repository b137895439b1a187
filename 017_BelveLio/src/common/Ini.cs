/*
 * Wraps the Windows private-profile functions in kernel32 so that one INI file, fixed when the
 * object is built, can be read and written as typed values. Each typed Read overload fetches the
 * raw text through the string Read and converts it with Convert; each typed Write formats the
 * value with ToString and passes it to the string Write. Failed conversions return false and leave
 * a message in LastError instead of throwing, so callers must check the return value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;

namespace BelveLio.common
{
    class Ini
    {
        // dll for Ini
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string sSection, string sKey, string sValue, string sPath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string sSection, string sKey, string sDefault, StringBuilder sReturn, int nSize, string sPath);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSectionNames(byte[] lpszReturnBuffer, int nSize, string lpFileName);

        /// <summary>
        /// Every call passes this path to kernel32; it is set only in the constructor.
        /// </summary>
        private string _sIniPath = ""; // 設定檔位置
        /// <summary>
        /// Set only when a conversion fails and never cleared on success, so it can still hold an
        /// older failure's message.
        /// </summary>
        private string _sLastError = ""; // 執行錯誤訊息

        // Ini初始化
        public Ini(string sIniPath)
        {
            _sIniPath = sIniPath;
        }

        // 最後一次錯誤
        public string LastError
        {
            get { return _sLastError; }
        }

        // ini 讀取全部Section(section名稱設在[])
        public List<string> ReadSection()
        {
            // GetPrivateProfileSectionNames fills the buffer with null-separated names and ends
            // them with an extra null; the rest of the zeroed buffer stays zero.
            byte[] sReturn = new byte[20480];
            GetPrivateProfileSectionNames(sReturn, 20480, _sIniPath);
            // For a buffer of "A\0B\0\0\0…", trimming the nulls leaves "A\0B" and the split gives
            // ["A","B"]; if the file has no sections, the result is one empty string.
            string[] arrSection = Encoding.ASCII.GetString(sReturn).Trim('\0').Split('\0');
            List<string> arrSectionNames = new List<string>();
            foreach (string sValue in arrSection)
            {
                arrSectionNames.Add(sValue);
            }
            return arrSectionNames;
        }

        // ini 讀取字串
        public string Read(string sSection, string sKey)
        {
            StringBuilder sUseReturn = new StringBuilder(1024);
            // The default "" makes a missing key or section come back as an empty string, never
            // null; the API copies at most 1023 characters plus the terminator.
            GetPrivateProfileString(sSection, sKey, "", sUseReturn, 1024, _sIniPath);
            return sUseReturn.ToString();
        }
        /// <summary>
        /// Always returns true, because a plain string needs no conversion and a missing key just
        /// yields "".
        /// </summary>
        public bool Read(string sSection, string sKey, ref string sValue)
        {
            sValue = Read(sSection, sKey);
            return true;
        }
        public bool Read(string sSection, string sKey, ref bool bValue)
        {
            try
            {
                // The value is reset first so that a failed conversion leaves false rather than
                // the caller's old value; the numeric overloads below do the same with 0.
                bValue = false;
                // Convert.ToBoolean accepts "True" or "False" in any case, which matches what
                // Write(bool) stores; an empty string from a missing key throws and lands in the
                // catch.
                bValue = Convert.ToBoolean(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                // Example: a missing key gives "", which throws FormatException, so bValue stays
                // false, this message is stored, and the method returns false.
                _sLastError = "字符串轉bool錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref short nValue)
        {
            try
            {
                nValue = 0;
                // Text that parses but lies outside the Int16 range (for example "40000") throws
                // OverflowException and is reported like a format error.
                nValue = Convert.ToInt16(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉Int16錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref int nValue)
        {
            try
            {
                nValue = 0;
                nValue = Convert.ToInt32(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉Int32錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref long nValue)
        {
            try
            {
                nValue = 0;
                nValue = Convert.ToInt64(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉Int64錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref float fValue)
        {
            try
            {
                fValue = 0;
                // Parsing uses the current culture, just as Write(float) formats with it, so a
                // value written and read under different cultures may not round-trip.
                fValue = Convert.ToSingle(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉float錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref double fValue)
        {
            try
            {
                fValue = 0;
                fValue = Convert.ToDouble(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉double錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref ushort nValue)
        {
            try
            {
                nValue = 0;
                nValue = Convert.ToUInt16(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉UInt16錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref uint nValue)
        {
            try
            {
                nValue = 0;
                nValue = Convert.ToUInt32(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉UInt32錯誤, " + oException.Message;
                return false;
            }
            return true; ;
        }
        public bool Read(string sSection, string sKey, ref ulong nValue)
        {
            try
            {
                nValue = 0;
                nValue = Convert.ToUInt64(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉UInt64錯誤, " + oException.Message;
                return false;
            }
            return true;
        }
        public bool Read(string sSection, string sKey, ref DateTime dtValue)
        {
            try
            {
                // Unlike the other overloads, dtValue is not reset before conversion, so on
                // failure it keeps whatever value the caller passed in.
                dtValue = Convert.ToDateTime(Read(sSection, sKey));
            }
            catch (Exception oException)
            {
                _sLastError = "字符串轉DateTime錯誤, " + oException.Message;
                return false;
            }
            return true;
        }

        // ini 寫入字串
        public void Write(string sSection, string sKey, string sValue)
        {
            // This is the one write path: every typed Write ends here after formatting the value
            // with ToString.
            WritePrivateProfileString(sSection, sKey, sValue, _sIniPath);
        }
        public void Write(string sSection, string sKey, bool bValue)
        {
            // bool.ToString gives "True" or "False", which Read(ref bool) parses back.
            Write(sSection, sKey, bValue.ToString());
        }
        public void Write(string sSection, string sKey, Int16 nValue)
        {
            Write(sSection, sKey, nValue.ToString());
        }
        public void Write(string sSection, string sKey, Int32 nValue)
        {
            Write(sSection, sKey, nValue.ToString());
        }
        public void Write(string sSection, string sKey, Int64 nValue)
        {
            Write(sSection, sKey, nValue.ToString());
        }
        public void Write(string sSection, string sKey, UInt16 nValue)
        {
            Write(sSection, sKey, nValue.ToString());
        }
        public void Write(string sSection, string sKey, UInt32 nValue)
        {
            Write(sSection, sKey, nValue.ToString());
        }
        public void Write(string sSection, string sKey, UInt64 nValue)
        {
            Write(sSection, sKey, nValue.ToString());
        }
        public void Write(string sSection, string sKey, float fValue)
        {
            // The culture-dependent ToString may write a comma as the decimal separator, and only
            // a reader using the same culture parses it back.
            Write(sSection, sKey, fValue.ToString());
        }
        public void Write(string sSection, string sKey, double fValue)
        {
            Write(sSection, sKey, fValue.ToString());
        }
        public void Write(string sSection, string sKey, DateTime dtValue)
        {
            Write(sSection, sKey, dtValue.ToString());
        }
    }
}
