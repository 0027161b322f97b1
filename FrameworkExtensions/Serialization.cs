using System.IO;
using System.Xml.Serialization;

namespace FrameworkExtensions
{
    /// <summary>
    /// XML (de)serialization helpers.
    /// </summary>
    public static class Serialization
    {
        /// <summary>
        /// Reads an object of type T from XML text written the way XmlSerializer writes it.
        /// </summary>
        public static T DeserializeFromXMLStr<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
