using System;
using System.Collections.Generic;
using System.IO;

namespace Norrano.IC.Profile
{
    /// <summary>
    /// The profiles of one application, kept in its folder (ICFilePath): index.xml lists the
    /// groups (ICFileInfoIndex), and Profile-&lt;KeyIndex&gt;.xml holds each group's settings as a
    /// list of T. At most one group is selected: storing a group marked selected clears the mark
    /// on the others.
    /// </summary>
    public class ICFunctionPreference<T>
    {
        private readonly ICAPPTypes m_appType;

        public ICFunctionPreference(ICAPPTypes appType)
        {
            m_appType = appType;
        }

        /// <summary>
        /// Fills the list with the application's groups (empty when it has none yet).
        /// </summary>
        public void Read(ref List<ICFileInfoIndex> fileInfos)
        {
            if (fileInfos == null)
            {
                fileInfos = new List<ICFileInfoIndex>();
            }
            fileInfos.Clear();
            fileInfos.AddRange(ReadIndex());
        }

        /// <summary>
        /// Fills the list with the settings stored for the group; false when they cannot be read.
        /// </summary>
        public bool ReadProfile(ICFileInfoIndex fileInfo, ref List<T> configs)
        {
            if (fileInfo == null)
            {
                return false;
            }
            try
            {
                List<T> stored = ICXmlGenerater.SerializeObjectFromXML<List<T>>(ICFilePath.ToProfileFilePath(m_appType, fileInfo.KeyIndex, false));
                if (configs == null)
                {
                    configs = new List<T>();
                }
                configs.Clear();
                configs.AddRange(stored);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the settings under the group's key. A group that is not in the index yet is
        /// added to it (created now); a group already there keeps its index entry.
        /// </summary>
        public bool Add(ICFileInfoIndex fileInfo, List<T> configs)
        {
            if (fileInfo == null || configs == null)
            {
                return false;
            }
            try
            {
                ICXmlGenerater.SerializeObjectToXML(configs, ICFilePath.ToProfileFilePath(m_appType, fileInfo.KeyIndex, true));
                List<ICFileInfoIndex> index = ReadIndex();
                if (ICFileInfoIndex.IndexOfPrimaryKey(index, ToEntry(fileInfo)) < 0)
                {
                    Store(index, fileInfo, DateTime.Now);
                    WriteIndex(index);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the group's description and selection into the index; false when the group is
        /// not there.
        /// </summary>
        public bool UpdateGroup(ICFileInfoIndex fileInfo)
        {
            if (fileInfo == null)
            {
                return false;
            }
            try
            {
                List<ICFileInfoIndex> index = ReadIndex();
                int position = ICFileInfoIndex.IndexOfPrimaryKey(index, ToEntry(fileInfo));
                if (position < 0)
                {
                    return false;
                }
                Store(index, fileInfo, index[position].CreatedTime);
                WriteIndex(index);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Makes destination a new group holding a copy of source's settings.
        /// </summary>
        public bool CopyGroup(ICFileInfoIndex source, ICFileInfoIndex destination)
        {
            if (source == null || destination == null)
            {
                return false;
            }
            try
            {
                string sourcePath = ICFilePath.ToProfileFilePath(m_appType, source.KeyIndex, false);
                if (!File.Exists(sourcePath))
                {
                    return false;
                }
                File.Copy(sourcePath, ICFilePath.ToProfileFilePath(m_appType, destination.KeyIndex, true), true);
                List<ICFileInfoIndex> index = ReadIndex();
                Store(index, destination, DateTime.Now);
                WriteIndex(index);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the group's settings and its index entry.
        /// </summary>
        public bool RemoveGroup(ICFileInfoIndex fileInfo)
        {
            if (fileInfo == null)
            {
                return false;
            }
            try
            {
                File.Delete(ICFilePath.ToProfileFilePath(m_appType, fileInfo.KeyIndex, false));
                List<ICFileInfoIndex> index = ReadIndex();
                int position = ICFileInfoIndex.IndexOfPrimaryKey(index, ToEntry(fileInfo));
                if (position < 0)
                {
                    return false;
                }
                index.RemoveAt(position);
                WriteIndex(index);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private ICFileInfoIndex ToEntry(ICFileInfoIndex fileInfo)
        {
            ICFileInfoIndex entry = (ICFileInfoIndex)fileInfo.Clone();
            entry.APPIndex = m_appType;
            return entry;
        }

        /// <summary>
        /// Puts a copy of fileInfo into the index (replacing the entry with its key) and, when it
        /// is selected, clears the selection of the others.
        /// </summary>
        private void Store(List<ICFileInfoIndex> index, ICFileInfoIndex fileInfo, DateTime createdTime)
        {
            ICFileInfoIndex entry = ToEntry(fileInfo);
            entry.CreatedTime = createdTime;
            if (entry.IsSelected)
            {
                foreach (ICFileInfoIndex other in index)
                {
                    other.IsSelected = false;
                }
            }
            int position = ICFileInfoIndex.IndexOfPrimaryKey(index, entry);
            if (position < 0)
            {
                index.Add(entry);
            }
            else
            {
                index[position] = entry;
            }
        }

        private List<ICFileInfoIndex> ReadIndex()
        {
            string path = ICFilePath.ToIndexFilePath(m_appType, false);
            if (!File.Exists(path))
            {
                return new List<ICFileInfoIndex>();
            }
            return ICXmlGenerater.SerializeObjectFromXML<List<ICFileInfoIndex>>(path);
        }

        private void WriteIndex(List<ICFileInfoIndex> index)
        {
            ICXmlGenerater.SerializeObjectToXML(index, ICFilePath.ToIndexFilePath(m_appType, true));
        }
    }
}
