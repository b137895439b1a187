using System.IO;
using System.Xml.Serialization;

namespace Norrano.IC.Profile
{
    /// <summary>
    /// Writes an object to an XML file and reads it back (XmlSerializer).
    /// </summary>
    public static class ICXmlGenerater
    {
        public static void SerializeObjectToXML<T>(T sourceObject, string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // false means an existing file is replaced. The folder must already exist; write paths
            // are built with bCreate true for this reason.
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                serializer.Serialize(writer, sourceObject);
            }
        }

        public static T SerializeObjectFromXML<T>(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // A missing file throws FileNotFoundException; the profile callers turn that into
            // false.
            using (StreamReader reader = new StreamReader(filePath))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
