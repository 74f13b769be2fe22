using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    /// <summary>
    /// Reads the ProxyConfigurations section of the config file.
    /// </summary>
    public class ProxyConfigurationSectionHandler
    {
        /// <summary>
        /// Each ProxyConfiguration child becomes one entry, in file order.
        /// </summary>
        public static ProxyConfiguration[] ReadConfiguration(XmlNode section)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ProxyConfiguration));
            List<ProxyConfiguration> configurations = new List<ProxyConfiguration>();
            foreach (XmlNode node in section.SelectNodes("ProxyConfiguration"))
            {
                configurations.Add((ProxyConfiguration)serializer.Deserialize(new XmlNodeReader(node)));
            }
            return configurations.ToArray();
        }
    }
}
