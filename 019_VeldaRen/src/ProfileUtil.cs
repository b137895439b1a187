/*
 * Stores objects as JSON text files under a root directory and keeps, for each product type, a
 * list of named profiles with a selected index. Get and Set read and write one file, whose path is
 * normally root + name + ".dat". ListProfile loads a ProfileList through Get and supplies a
 * one-entry default when nothing is stored. NewProfile and Remove work on that list, and
 * UpdateProfileList writes a list back to the file ListProfile reads. Every method catches its own
 * exceptions, logs them through LogUtil and returns a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VeldaRen
{
    public class ProfileUtil
    {
        /// <summary>
        /// Creates the root directory if needed; profile names then use the default "Profile" base.
        /// </summary>
        public ProfileUtil(string sFileRootPath)
        {
            _sFileRootPath = sFileRootPath;
            if (!Directory.Exists(sFileRootPath))
            {
                Directory.CreateDirectory(sFileRootPath);
            }
        }

        /// <summary>
        /// Same as the other constructor, but sProfileName replaces "Profile" as the base that
        /// NewProfile and ListProfile number from.
        /// </summary>
        public ProfileUtil(string sFileRootPath, string sProfileName)
        {
            _sFileRootPath = sFileRootPath;
            _sProfileName = sProfileName;
            if (!Directory.Exists(sFileRootPath))
            {
                Directory.CreateDirectory(sFileRootPath);
            }
        }

        /// <summary>
        /// Returns default(T) both when the file is missing and when reading or JSON conversion
        /// throws, so callers see the same result in both cases.
        /// </summary>
        public T Get<T>(string sFileName, bool bManual)
        {
            try
            {
                // Plain concatenation with no separator added: root "D:\cfg\" and name "Keys" give
                // "D:\cfg\Keys.dat".
                var strPath = _sFileRootPath + sFileName + ".dat";
                // With bManual the name is taken as the full path as given, without the root or
                // the ".dat" suffix.
                if (bManual)
                {
                    strPath = sFileName;
                }

                if (!File.Exists(strPath))
                {
                    return default(T);
                }

                using (var oSr = new StreamReader(strPath))
                {
                    return JsonCvtUtil.DeserializeObject<T>(oSr.ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("ProfileUtil", "Get fail:" + ex.Message);
                return default(T);
            }
        }

        public bool Set(object ob, string sFileName, bool bManual)
        {
            try
            {
                var strPath = _sFileRootPath + sFileName + ".dat";
                if (bManual)
                {
                    strPath = sFileName;
                }

                // StreamWriter creates the file or truncates an existing one, so earlier content
                // is replaced in full; false means the write or the serialization threw.
                using (var oSw = new StreamWriter(strPath))
                {
                    var sJson = JsonCvtUtil.SerializeObject(ob);
                    oSw.Write(sJson);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.Error("ProfileUtil", "Set fail:" + ex.Message);
                return false;
            }
        }

        public string NewProfile(string sProductTypeName)
        {
            try
            {
                // Picks the lowest free "<base> n" starting at 1: with "Profile 1" and "Profile 2"
                // listed it returns "Profile 3". The name is only returned and is not added to the
                // stored list.
                var oList = ListProfile(sProductTypeName);
                var sName = _sProfileName + " 1";
                var nIndex = 1;
                while (oList.Profiles.Contains(sName))
                {
                    nIndex++;
                    sName = _sProfileName + " " + nIndex;
                }

                return sName;
            }
            catch (Exception ex)
            {
                LogUtil.Error("ProfileUtil", "NewProfile fail:" + ex.Message);
                return "";
            }
        }

        public bool ReNameProfile(string sFileName, string sNewProfileName)
        {
            try
            {
                var strPath = _sFileRootPath + sFileName + ".dat";
                var strRenemePath = _sFileRootPath + sNewProfileName + ".dat";
                // Copy then Delete; File.Copy throws if the new name already exists, which is
                // caught, so the old file stays and false is returned.
                if (!File.Exists(strPath)) return false;
                File.Copy(strPath, strRenemePath);
                File.Delete(strPath);
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.Error("ProfileUtil", "ReNameProfile fail:" + ex.Message);
                return false;
            }
        }

        public ProfileList Remove(string sProductType, string sFileName)
        {
            try
            {
                var strPath = _sFileRootPath + sFileName;
                var oList = ListProfile(sProductType);
                // At least one profile must remain: a one-entry list yields null and nothing is
                // removed.
                if (oList.Profiles.Count == 1)
                {
                    return null;
                }

                var nRemoved = oList.Profiles.IndexOf(sFileName);
                if (nRemoved >= 0)
                {
                    oList.Profiles.RemoveAt(nRemoved);
                    // Keeps Select on the same entry when an earlier one goes: [A,B,C] with Select
                    // 2, removing A gives [B,C] with Select 1, still C.
                    if (nRemoved < oList.Select) oList.Select--;
                }

                // Removing the selected last entry would leave Select past the end, so it is
                // clamped: removing C from [A,B,C] with Select 2 gives Select 1. An unknown name
                // leaves the list unchanged.
                if (oList.Select >= oList.Profiles.Count)
                {
                    oList.Select = oList.Profiles.Count - 1;
                }

                // Only the returned list changes; no file is deleted or written here, and
                // UpdateProfileList is what stores a list.
                return oList;
            }
            catch (Exception ex)
            {
                LogUtil.Error("ProfileUtil", "Remove fail:" + ex.Message);
                return null;
            }
        }

        public ProfileList ListProfile(string sProductTypeName)
        {
            try
            {
                // The list for a product type lives in "<root><type>.dat", the same file
                // UpdateProfileList writes.
                var oList = Get<ProfileList>(sProductTypeName, false);
                if (oList == null)
                {
                    // A missing or unreadable list becomes Select 0 with one entry "<base> 1", for
                    // example "Profile 1".
                    oList = new ProfileList { Select = 0, Profiles = new List<string> { _sProfileName + " 1" } };
                }

                return oList;
            }
            catch (Exception ex)
            {
                LogUtil.Error("ProfileUtil", "ListProfile fail:" + ex.Message);
                return null;
            }
        }

        public bool UpdateProfileList(List<string> lstProfile, int nSelectIndex, string sProductType)
        {
            try
            {
                var strPath = _sFileRootPath + sProductType + ".dat";
                var oList = new ProfileList { Profiles = lstProfile, Select = nSelectIndex };
                // Overwrites the whole list file; nSelectIndex is stored as given, without being
                // checked against lstProfile.
                using (var oSw = new StreamWriter(strPath))
                {
                    var sJson = JsonCvtUtil.SerializeObject(oList);
                    oSw.Write(sJson);
                }
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.Error("ProfileUtil", "UpdateProfileList fail:" + ex.Message);
                return false;
            }
        }
        private string _sFileRootPath = "";
        private string _sProfileName = "Profile";
    }

    public class ProfileList
    {
        public List<string> Profiles { get; set; }
        public int Select { get; set; }
    }
}
