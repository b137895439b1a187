using System.IO;

namespace Norrano.Xml
{
    /// <summary>
    /// An XML file by its path.
    /// </summary>
    public class XmlBaseFile
    {
        public string FilePath { get; set; }

        /// <summary>
        /// True when the file is there.
        /// </summary>
        public bool Exists => File.Exists(FilePath);
    }
}
