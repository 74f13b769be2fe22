using System.Xml.Serialization;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    /// <summary>
    /// One named set of web-service endpoint URLs. ConfigurationManager loads an array of these
    /// from the ProxyConfigurations section of the .config file. It then selects the entry whose
    /// Name equals the connection type, falling back to the first entry.
    /// </summary>
    public class ProxyConfiguration
    {
        private string m_Name;
        private string m_CommonProxyURL;
        private string m_DiagnosticProxyURL;
        private string m_AdHocShipmentProxyURL;
        private string m_ShipmentTrackingProxyURL;
        private string m_AuthenticationProxyURL;
        private string m_ConfigurationProxyURL;
        private string m_FreightStagingProxyURL;

        /// <summary>
        /// Serialized as an XML attribute. The match against "Internet", "Extranet" or "Intranet"
        /// is exact and case-sensitive, and the loop has no break, so with duplicate names the last
        /// one wins. For example, entries named Internet, Intranet, Internet give the third.
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string CommonProxyURL
        {
            get { return m_CommonProxyURL; }
            set { m_CommonProxyURL = value; }
        }
        public string DiagnosticProxyURL
        {
            get { return m_DiagnosticProxyURL; }
            set { m_DiagnosticProxyURL = value; }
        }
        public string AdHocShipmentProxyURL
        {
            get { return m_AdHocShipmentProxyURL; }
            set { m_AdHocShipmentProxyURL = value; }
        }
        public string ShipmentTrackingProxyURL
        {
            get { return m_ShipmentTrackingProxyURL; }
            set { m_ShipmentTrackingProxyURL = value; }
        }
        public string AuthenticationProxyURL
        {
            get { return m_AuthenticationProxyURL; }
            set { m_AuthenticationProxyURL = value; }
        }
        public string ConfigurationProxyURL
        {
            get { return m_ConfigurationProxyURL; }
            set { m_ConfigurationProxyURL = value; }
        }
        public string FreightStagingProxyURL
        {
            get { return m_FreightStagingProxyURL; }
            set { m_FreightStagingProxyURL = value; }
        }
    }
}
