using System;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Norrano.Xml
{
    /// <summary>
    /// Turns XML elements into objects (XmlSerializer).
    /// </summary>
    public static class XmlGenerater
    {
        /// <summary>
        /// Reads the element as a T, whatever the element's name; null when it does not hold a T.
        /// </summary>
        public static T FromXElement<T>(XElement element) where T : class
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(element.Name.LocalName));

                using (var reader = element.CreateReader())
                {
                    return serializer.Deserialize(reader) as T;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
