/*
 * Loads memory SPD records from an XML file into a list of MemorySPDInfo, one per child element of
 * the root. A shared instance comes from Instance or CreateInstance, whichever runs first.
 * ReleaseInstance drops it, so a later call can build one for another path. Refresh reloads the
 * same file into the same list object.
 */
namespace Norrano.ULightingEffects.Metadata.SPD
{
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Norrano.Xml;

	public class MemorySPDDumpFile : XmlBaseFile
    {
        #region Private Member

        private static MemorySPDDumpFile m_instance = null;
        private List<MemorySPDInfo> m_spdInfos = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The parameterless form stores an empty path and loads nothing, so the shared Instance
        /// starts with an empty list unless CreateInstance ran first.
        /// </summary>
        public MemorySPDDumpFile() : this(string.Empty) { }

        public MemorySPDDumpFile(string xmlFilePath) {
            this.FilePath = xmlFilePath;
            m_spdInfos = new List<MemorySPDInfo>();
            // 讀取檔案內容
            if (!string.IsNullOrEmpty(xmlFilePath) && !string.IsNullOrWhiteSpace(xmlFilePath) && Exists) {
                this.ReadMemoryInfo2File(xmlFilePath, ref m_spdInfos );
            }
        }

        #endregion

        #region PublicMethod
        public static MemorySPDDumpFile Instance {
            get {
                return m_instance ?? ( m_instance = new MemorySPDDumpFile() );
            }
        }

        /// <summary>
        /// The path is used only when no instance exists yet; otherwise it is ignored and the
        /// existing instance is returned.
        /// </summary>
        public static MemorySPDDumpFile CreateInstance(string filePath) {
            return m_instance ?? ( m_instance = new MemorySPDDumpFile(filePath) );
        }

        public static void ReleaseInstance() {
            if (m_instance != null) {
                m_instance = null;
            }            
        }


        /// <summary>
        /// Returns the live list, not a copy, so Refresh's clearing and reloading shows up in
        /// references that callers already hold.
        /// </summary>
        public List<MemorySPDInfo> SPDInfos {
            get {
                return m_spdInfos ;
            }
        }

        public void Refresh() {
            string xmlFilePath = string.Empty;

            if (m_spdInfos.Count > 0) {
                m_spdInfos.Clear();
            }
            xmlFilePath = this.FilePath;
            // 讀取檔案內容
            if (!string.IsNullOrEmpty(xmlFilePath) && !string.IsNullOrWhiteSpace(xmlFilePath) && Exists) {
                ReadMemoryInfo2File(xmlFilePath, ref m_spdInfos);
            }
        }
        #endregion

        #region Private Method
        private bool ReadMemoryInfo2File(string filePath,ref List<MemorySPDInfo> pMemorySpdInfos) {
            bool bRet = false;
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrWhiteSpace(filePath)) {
                return bRet;
            }
            if (pMemorySpdInfos.Count > 0) {
                pMemorySpdInfos.Clear();
            }

            try {
                // Null results from XmlGenerater are skipped. A load or parse exception returns
                // false and leaves in the list any records added before it.
                XElement rootElement = XElement.Load(filePath);
                foreach (XElement xitem in rootElement.Elements()) {
                    MemorySPDInfo pinfo = XmlGenerater.FromXElement<MemorySPDInfo>(xitem);
                    if (pinfo != null) {
                        pMemorySpdInfos.Add(pinfo);
                    }
                }
                bRet = true;
            }
            catch {
                bRet = false;
            }            
            return bRet;
        }
        #endregion

    }
}
