using System;
using System.IO;
using System.Xml.Serialization;

namespace Norrano.Xml
{
    /// <summary>
    /// A configuration file that holds one object of type T as XML (XmlSerializer).
    /// </summary>
    public class GenericConfigurationFile<T>
    {
        public GenericConfigurationFile(string path)
        {
            FilePath = path;
            Serializer = new XmlSerializer(typeof(T));
        }

        public string FilePath { get; private set; }

        protected XmlSerializer Serializer { get; set; }

        /// <summary>
        /// Reads the file into data. Returns false, and leaves data as it was, when the file is
        /// missing or does not hold a T.
        /// </summary>
        public bool Read(ref T data)
        {
            if (string.IsNullOrWhiteSpace(FilePath) || !File.Exists(FilePath))
                return false;

            try
            {
                using (FileStream stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    data = (T)Serializer.Deserialize(stream);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes data to the file, replacing what it held. Returns false when it cannot be written.
        /// </summary>
        public bool Write(T data)
        {
            if (string.IsNullOrWhiteSpace(FilePath))
                return false;

            try
            {
                using (FileStream stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    Serializer.Serialize(stream, data);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// A GenericConfigurationFile that the caller releases with Dispose when done.
    /// </summary>
    public class GenericConfigurationFileEx<T> : GenericConfigurationFile<T>, IDisposable
    {
        public GenericConfigurationFileEx(string path)
            : base(path)
        {
        }

        public void Dispose()
        {
            Serializer = null;
        }
    }
}
