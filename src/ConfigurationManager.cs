using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    /// <summary>
    /// Load all configuration settings into memory set during the AppBlock start-up. This class should 
    /// only be used to read values after initialization.    
    /// </summary>
    public class ConfigurationManager
    {        
        #region Class Variables
        /// <summary>
        /// All state is static and shared by the whole process. LoadConfig fills only the business
        /// unit, customer, location alias, timeout, wave files, connection type and proxy list.
        /// Every other field keeps its type default (null, 0 or false) until its setter is called.
        /// </summary>
        private static int? m_buId = null;
        private static int? m_customerId = null;
        private static string m_locationAlias = null;
        /// <summary>
        /// Stays 0 until LoadConfig runs. LoadConfig will not finish without a RemoteHostTimeout
        /// element.
        /// </summary>
        private static int m_remoteHostTimeout;
        private static string m_scanWaveFile = null;
        private static string m_sucessScanWaveFile = null;
        private static string m_failScanWaveFile = null;
        private static string m_containerPreambles = null;
        private static int m_containerPreambleLength;
        private static bool m_containerPreambleUsesCheckDigit;
        private static bool m_containerPreambleIgnoreCheckDigit;
        private static string m_dealerPreamble = null;
        private static string m_tripPreamble = null;
        private static string m_stopPreamble = null;
        private static string m_LPNPreambles = null;
        private static int m_LPNMinLength;
        private static int m_LPNMaxLength;
        private static string m_connectionType;
        private static string m_partPreambles;
        private static string m_usingParts;
        private static bool m_allowDealerScanViaLPN;
        private static bool m_allowDealerScanViaMasterLabel;
        private static int m_dealerScanViaLPNStartPosition;
        private static int m_dealerScanViaLPNLength;
        private static int m_dealerScanViaMasterLabelStartPosition;
        private static int m_dealerScanViaMasterLabelLength;
        private static string m_masterLabelPreambles;
        private static int m_masterLabelMinLength;
        private static int m_masterLabelMaxLength;
        private static bool m_allowLPNWithAssetsHierarchy;
        private static bool m_allowMasterLabelWithLPNsOrAssetsHierarchy;
        private static bool m_allowMasterLabelWithAssetsHierarchy;
        private static bool m_allowMasterLabelWithLPNsHierarchy;
        private static bool m_allowMasterLabelOrLPNsWithLPNsOrAssetsHierarchy;
        private static bool m_allowStopCountValidation;
        private static string m_toteAssetPreambles;
        private static string m_cageAssetPreambles;
        private static bool m_allowPacking;
        private static string m_pieceCountMethod;
        private static bool m_allowUnpackedPackages;
        private static string m_LPNDealerValidationPreambles;
        private static string m_MasterLabelDealerValidationPreambles;
        private static bool m_reverseDealers;
        private static bool m_allowPackingUnrelease;
        private static string m_dealerValidationExclusionExpression;
        private static string m_dealerValidationExclusionStyle;
        private static bool m_allowLoadOnly;
        private static bool m_allowAutoLoad;
        private static string m_partQuantityAssignment;
        private static bool m_reassignFreight;
        private static List<string> m_checkDigit;
        private static bool m_ignoreCheckDigit;
        private static bool m_conveyanceValidation;
        private static bool m_validateConveyanceNumber;
        private static bool m_allowCollectionConveyanceNumbers;
        private static string m_conveyancePreamble;
        private static int m_conveyancePreambleLength;
        /// <summary>
        /// LoadConfig fills this. A null or zero-length result makes LoadConfig throw before any
        /// proxy is selected.
        /// </summary>
        private static ProxyConfiguration[] m_proxyConfigurations;
        /// <summary>
        /// Null until LoadConfig runs or ConnectionType is set to a matching name. LoadConfig falls
        /// back to the first loaded configuration when no name matches.
        /// </summary>
        private static ProxyConfiguration m_selectedProxyConfiguration;
        #endregion

        #region Properties

        /// <summary>
        /// Current Business Unit the driver is delivering for.
        /// </summary>
        public static int? BusinessUnitId
        {
            // Null means not configured. ValidateConfig then fails, and SaveConfig writes no
            // value.
            get { return ConfigurationManager.m_buId; }
            set { ConfigurationManager.m_buId = value; }
        }

        /// <summary>
        /// Current Customer the driver is delivering for.
        /// </summary>
        public static int? CustomerId
        {
            // Null when the CustomerId element is missing or empty. ValidateConfig does not check
            // it.
            get { return ConfigurationManager.m_customerId; }
            set { ConfigurationManager.m_customerId = value; }
        }

        /// <summary>
        /// Alias for the location this MxM instance is associated with. Factory or Stop.
        /// </summary>
        public static string LocationAlias
        {
            // An empty string loads as it is, but ValidateConfig rejects it just like null.
            get { return ConfigurationManager.m_locationAlias; }
            set { ConfigurationManager.m_locationAlias = value; }
        }
        /// <summary>
        /// Remote Host timeout in seconds.
        /// </summary>
        public static int RemoteHostTimeout
        {
            get { return ConfigurationManager.m_remoteHostTimeout; }
            set { ConfigurationManager.m_remoteHostTimeout = value; }
        }
        /// <summary>
        /// Type of connection Intranet, Internet, or Extranet
        /// </summary>
        public static string ConnectionType
        {
            get { return ConfigurationManager.m_connectionType; }
            set 
            { 
                // The raw value is always stored, even when it names no known configuration. Only
                // the three names below change the proxy selection. Null, empty or other text
                // leaves the previous selection in place.
                ConfigurationManager.m_connectionType = value;
                // Comparison is case-sensitive, so "internet" falls to default. LoadConfig must
                // have run first: while m_proxyConfigurations is null, the loops below throw
                // NullReferenceException for the three known names.
                switch (value)
                {
                    case "Internet":
                        // There is no break after a match, so if two configurations share a name,
                        // the last one in the array wins. If none has the name, the selection
                        // stays unchanged.
                        foreach (ProxyConfiguration pc in m_proxyConfigurations)
                        {
                            if (pc.Name == "Internet")
                            {
                                m_selectedProxyConfiguration = pc;
                            }
                        }
                        break;
                    case "Extranet":
                        foreach (ProxyConfiguration pc in m_proxyConfigurations)
                        {
                            if (pc.Name == "Extranet")
                            {
                                m_selectedProxyConfiguration = pc;
                            }
                        }
                        break;
                    case "Intranet":
                        foreach (ProxyConfiguration pc in m_proxyConfigurations)
                        {
                            if (pc.Name == "Intranet")
                            {
                                m_selectedProxyConfiguration = pc;
                            }
                        }
                        break;
                    default: 
                        break;
                }
            }
        }
        /// <summary>
        /// Name of the wav file played when a barcode is scanned.
        /// </summary>
        public static string ScanWaveFile
        {
            get { return ConfigurationManager.m_scanWaveFile; }
            set { ConfigurationManager.m_scanWaveFile = value; }
        }
        /// <summary>
        /// Name of the wav file played when a barcode is validated successfully.
        /// </summary>
        public static string SuccessScanWaveFile
        {
            get { return ConfigurationManager.m_sucessScanWaveFile; }
            set { ConfigurationManager.m_sucessScanWaveFile = value; }
        }
        /// <summary>
        /// Name of the wav file played when a barcode validation is not successful.
        /// </summary>
        public static string FailScanWaveFile
        {
            get { return ConfigurationManager.m_failScanWaveFile; }
            set { ConfigurationManager.m_failScanWaveFile = value; }
        }
        /// <summary>
        /// Comma separated list of preambles defining all the containers that are valid for scanning.
        /// </summary>
        public static string ContainerPreambles
        {
            get { return ConfigurationManager.m_containerPreambles; }
            set { ConfigurationManager.m_containerPreambles = value; }
        }
        /// <summary>
        /// Length of container preamble.
        /// </summary>
        public static int ContainerPreambleLength
        {
            get { return ConfigurationManager.m_containerPreambleLength; }
            set { ConfigurationManager.m_containerPreambleLength = value; }
        }
        /// <summary>
        /// When true, the last digit of the container barcode is not accounted for by the preamble length.
        /// </summary>
        public static bool ContainerPreambleUsesCheckDigit
        {
            get { return ConfigurationManager.m_containerPreambleUsesCheckDigit; }
            set { ConfigurationManager.m_containerPreambleUsesCheckDigit = value; }
        }

        /// <summary>
        /// When true, the container scan ignores the checkdigit when validating the container (preamble) length.
        /// </summary>
        public static bool ContainerPreambleIgnoreCheckDigit
        {
            get { return ConfigurationManager.m_containerPreambleIgnoreCheckDigit; }
            set { ConfigurationManager.m_containerPreambleIgnoreCheckDigit = value; }
        }
        /// <summary>
        /// Comma-Delimited list of preambles defining all the Dealer types that are valid for scanning.
        /// </summary>
        public static string DealerPreamble
        {
            get { return ConfigurationManager.m_dealerPreamble; }
            set { ConfigurationManager.m_dealerPreamble = value; }
        }
        /// <summary>
        /// Comma-Delimited list of preambles defining all the Trip types that are valid for scanning.
        /// </summary>
        public static string TripPreamble
        {
            get { return ConfigurationManager.m_tripPreamble; }
            set { ConfigurationManager.m_tripPreamble = value; }
        }
        /// <summary>
        /// Comma-Delimited list of preambles defining all the Stop types that are valid for scanning.
        /// </summary>
        public static string StopPreamble
        {
            get { return ConfigurationManager.m_stopPreamble; }
            set { ConfigurationManager.m_stopPreamble = value; }
        }
        /// <summary>
        /// Comma-Delimited list of preambles defining all the LPN types that are valid for scanning.
        /// </summary>
        public static string LPNPreambles
        {
            get { return ConfigurationManager.m_LPNPreambles; }
            set { ConfigurationManager.m_LPNPreambles = value; }
        }
        /// <summary>
        /// Minimum length for a valid LPN barcode.
        /// </summary>
        public static int LPNMinLength
        {
            get { return ConfigurationManager.m_LPNMinLength; }
            set { ConfigurationManager.m_LPNMinLength = value; }
        }
        /// <summary>
        /// Maximum length for a valid LPN barcode.
        /// </summary>
        public static int LPNMaxLength
        {
            get { return ConfigurationManager.m_LPNMaxLength; }
            set { ConfigurationManager.m_LPNMaxLength = value; }
        }

        public static string PartPreambles
        {
            get { return ConfigurationManager.m_partPreambles; }
            set { ConfigurationManager.m_partPreambles = value; }
        }

        public static string UsingParts
        {
            get { return ConfigurationManager.m_usingParts; }
            set { ConfigurationManager.m_usingParts = value; }
        }

        public static bool AllowDealerScanViaLPN
        {
            get { return ConfigurationManager.m_allowDealerScanViaLPN; }
            set { ConfigurationManager.m_allowDealerScanViaLPN = value; }
        }

        public static bool AllowDealerScanViaMasterLabel
        {
            get { return ConfigurationManager.m_allowDealerScanViaMasterLabel; }
            set { ConfigurationManager.m_allowDealerScanViaMasterLabel = value; }
        }

        public static int DealerScanViaLPNStartPosition
        {
            get { return ConfigurationManager.m_dealerScanViaLPNStartPosition; }
            set { ConfigurationManager.m_dealerScanViaLPNStartPosition = value; }
        }

        public static int DealerScanViaLPNLength
        {
            get { return ConfigurationManager.m_dealerScanViaLPNLength; }
            set { ConfigurationManager.m_dealerScanViaLPNLength = value; }
        }

        public static int DealerScanViaMasterLabelStartPosition
        {
            get { return ConfigurationManager.m_dealerScanViaMasterLabelStartPosition; }
            set { ConfigurationManager.m_dealerScanViaMasterLabelStartPosition = value; }
        }

        public static int DealerScanViaMasterLabelLength
        {
            get { return ConfigurationManager.m_dealerScanViaMasterLabelLength; }
            set { ConfigurationManager.m_dealerScanViaMasterLabelLength = value; }
        }

        public static string MasterLabelPreambles
        {
            get { return ConfigurationManager.m_masterLabelPreambles; }
            set { ConfigurationManager.m_masterLabelPreambles = value; }
        }

        public static int MasterLabelMinLength
        {
            get { return ConfigurationManager.m_masterLabelMinLength; }
            set { ConfigurationManager.m_masterLabelMinLength = value; }
        }

        public static int MasterLabelMaxLength
        {
            get { return ConfigurationManager.m_masterLabelMaxLength; }
            set { ConfigurationManager.m_masterLabelMaxLength = value; }
        }

        /// <summary>
        /// When true, allows assets to be assigned to LPNs even when the hierarchy is used.
        /// </summary>
        public static bool AllowLPNWithAssetsHierarchy
        {
            get { return ConfigurationManager.m_allowLPNWithAssetsHierarchy; }
            set { ConfigurationManager.m_allowLPNWithAssetsHierarchy = value; }
        }

        /// <summary>
        /// When false, a master label can only be used with LPNs when there is no LPN hierarchy.
        /// When true, a master label can be used with LPNs or assets when there is neither LPN nor asset hierarchy.
        /// </summary>
        public static bool AllowMasterLabelWithLPNsOrAssetsHierarchy
        {
            get { return ConfigurationManager.m_allowMasterLabelWithLPNsOrAssetsHierarchy; }
            set { ConfigurationManager.m_allowMasterLabelWithLPNsOrAssetsHierarchy = value; }
        }

        /// <summary>
        /// When false, a master label can not be used with assets regardless on whether there is a hierarchy.
        /// When true, a master label can be used with assets if there is no asset hierarchy (even when LPN hierarchy exists).
        /// </summary>
        public static bool AllowMasterLabelWithAssetsHierarchy
        {
            get { return ConfigurationManager.m_allowMasterLabelWithAssetsHierarchy; }
            set { ConfigurationManager.m_allowMasterLabelWithAssetsHierarchy = value; }
        }

        /// <summary>
        /// When true, a master label can be used with LPNs if there hierarchy is on.
        /// </summary>
        public static bool AllowMasterLabelWithLPNsHierarchy
        {
            get { return ConfigurationManager.m_allowMasterLabelWithLPNsHierarchy; }
            set { ConfigurationManager.m_allowMasterLabelWithLPNsHierarchy = value; }
        }

        /// <summary>
        /// Overrides AllowMasterLabelWithAssetsHierarchy and AllowMasterLabelWithLPNsHierarchy when true.
        /// </summary>
        public static bool AllowMasterLabelOrLPNsWithLPNsOrAssetsHierarchy
        {
            get { return ConfigurationManager.m_allowMasterLabelOrLPNsWithLPNsOrAssetsHierarchy; }
            set { ConfigurationManager.m_allowMasterLabelOrLPNsWithLPNsOrAssetsHierarchy = value; }
        }

        /// <summary>
        /// When true, a valid current stop is required in order to scan a delivery.
        /// </summary>
        public static bool AllowStopCountValidation
        {
            get { return ConfigurationManager.m_allowStopCountValidation; }
            set { ConfigurationManager.m_allowStopCountValidation = value; }
        }

        public static string ToteAssetPreambles
        {
            get { return ConfigurationManager.m_toteAssetPreambles; }
            set { ConfigurationManager.m_toteAssetPreambles = value; }
        }

        public static string CageAssetPreambles
        {
            get { return ConfigurationManager.m_cageAssetPreambles; }
            set { ConfigurationManager.m_cageAssetPreambles = value; }
        }

        public static bool AllowPacking
        {
            get { return ConfigurationManager.m_allowPacking; }
            set { ConfigurationManager.m_allowPacking = value; }
        }       
        /// <summary>
        /// A comma delimitted mapping of action codes to either:
        /// CT = Containment Type
        /// CTP = Containment Type With Preambles
        /// </summary>  
        public static string PieceCountMethodQualifier
        {
            // Raw text behind PieceCountMethod. Only the exact strings "CT" and "CTP" are
            // recognised there.
            get { return ConfigurationManager.m_pieceCountMethod; }
            set { ConfigurationManager.m_pieceCountMethod = value; }
        }

        public static PieceCountMethodTypeCode PieceCountMethod
        {
            get
            {
                // The whole string is compared case-sensitively. "CTP" gives
                // ContainmentTypeWithPreambles. Null, empty, "ctp" or any other text gives
                // ContainmentType.
                switch (m_pieceCountMethod)
                {
                    case "CT":
                        return PieceCountMethodTypeCode.ContainmentType;
                    case "CTP":
                        return PieceCountMethodTypeCode.ContainmentTypeWithPreambles;
                    default:
                        return PieceCountMethodTypeCode.ContainmentType;
                }
            }
        }

        public static bool AllowUnpackedPackages
        {
            get { return ConfigurationManager.m_allowUnpackedPackages; }
            set { ConfigurationManager.m_allowUnpackedPackages = value; }
        }

        public static string LPNDealerValidationPreambles
        {
            get { return ConfigurationManager.m_LPNDealerValidationPreambles; }
            set { ConfigurationManager.m_LPNDealerValidationPreambles = value; }
        }

         public static string MasterLabelDealerValidationPreambles
        {
            get { return ConfigurationManager.m_MasterLabelDealerValidationPreambles; }
            set { ConfigurationManager.m_MasterLabelDealerValidationPreambles = value; }
        }

         public static bool ReverseDealers
         {
             get { return ConfigurationManager.m_reverseDealers; }
             set { ConfigurationManager.m_reverseDealers = value; }
         }

         /// <summary>
         /// When true, a driver can use the Packing Slip Generation feature to unrelease a trip.
         /// </summary>
         public static bool AllowPackingUnrelease
         {
             get { return ConfigurationManager.m_allowPackingUnrelease; }
             set { ConfigurationManager.m_allowPackingUnrelease = value; }
         }

        public static string DealerValidationExclusionExpression
        {
            get { return ConfigurationManager.m_dealerValidationExclusionExpression; }
            set { ConfigurationManager.m_dealerValidationExclusionExpression = value; }
        }

        public static string DealerValidationExclusionStyle
        {
            get { return ConfigurationManager.m_dealerValidationExclusionStyle; }
            set { ConfigurationManager.m_dealerValidationExclusionStyle = value; }
        }

        public static ProxyConfiguration[] ProxyConfigurations
        {
            // Returns the array held here, so changes to its elements are seen by every caller.
            // Null before LoadConfig.
            get { return ConfigurationManager.m_proxyConfigurations; }
        }

        public static ProxyConfiguration SelectedProxyConfiguration
        {
            // There is no setter. The value changes only through LoadConfig or the ConnectionType
            // setter.
            get { return ConfigurationManager.m_selectedProxyConfiguration; }
        }

        /// <summary>
        /// True, when a driver can use the Load Container Feature to load containers without scanning deliveries.
        /// </summary>
        public static bool AllowLoadOnly
        {
            get { return m_allowLoadOnly; }
            set { ConfigurationManager.m_allowLoadOnly = value; }
        }

        /// <summary>
        /// True, when a driver can use the trip generation feature to automatically generate the trip
        /// and stops based on the scanned container.
        /// </summary>
        public static bool AllowAutoLoad
        {
            get { return m_allowAutoLoad; }
            set { ConfigurationManager.m_allowAutoLoad = value; }
        }

        public static string PartQuantityAssignment
        {
            get { return ConfigurationManager.m_partQuantityAssignment; }
            set { ConfigurationManager.m_partQuantityAssignment = value; }
        }

        public static bool ReassignFreight
        {
            get { return ConfigurationManager.m_reassignFreight; }
            set { ConfigurationManager.m_reassignFreight = value; }
        }

        /// <summary>
        /// The list object is shared with callers and is null until assigned.
        /// </summary>
        public static List<string> CheckDigit
        {
            get { return m_checkDigit; }
            set { m_checkDigit = value; }
        }
        
        public static bool IgnoreCheckDigit
        {
            get { return m_ignoreCheckDigit; }
            set { m_ignoreCheckDigit = value; }
        }

        public static bool ConveyanceValidation
        {
            get { return m_conveyanceValidation; }
            set { m_conveyanceValidation = value; }
        }

        public static bool ValidateConveyanceNumber
        {
            get { return m_validateConveyanceNumber; }
            set { m_validateConveyanceNumber = value; }
        }

        public static bool AllowCollectionConveyanceNumbers
        {
            get { return m_allowCollectionConveyanceNumbers; }
            set { m_allowCollectionConveyanceNumbers = value; }
        }

        public static string ConveyancePreamble
        {
            get { return m_conveyancePreamble; }
            set { m_conveyancePreamble = value; }
        }

        public static int ConveyancePreambleLength
        {
            get { return m_conveyancePreambleLength; }
            set { m_conveyancePreambleLength = value; }
        }

        #endregion


        #region Methods
        /// <summary>
        /// Load configuration settings.
        /// </summary>
        public static void LoadConfig()
        {
            // Access the configuration file
            XmlDocument doc = new XmlDocument();
            // Every read and check runs before the stored values are replaced. A failed load
            // therefore leaves the earlier business unit, customer, location, timeout, wave files
            // and connection type intact.
            string appPath;
            // Example: CodeBase "file:///opt/MatrixMobileAdHocConsol/MatrixMobileAdHocConsol.exe"
            // gives the local path "/opt/MatrixMobileAdHocConsol/MatrixMobileAdHocConsol.exe.config".
            // SaveConfig builds the path the same way, so both touch the same file.
            appPath = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath + ".config";

            // When the file is missing, nothing is read and no stored value changes.
            if (!File.Exists(appPath))
            {
                throw(new ApplicationException(string.Format("File not found: Unable to initialize application.\n{0}",appPath)));
            }

            doc.Load(appPath);

            // Read values from the file
            int? buId = null;
            int? customerId = null;
            string locationAlias = null;
            // int.MinValue marks "no RemoteHostTimeout element". It is checked after the loop
            // below.
            int remoteHostTimeout = int.MinValue;
            string scanWaveFile = null;
            string successScanWaveFile = null;
            string failScanWaveFile = null;
            string conectionType = null;

            // COMMON
            XmlNodeList nodes = null;
            // GetElementsByTagName searches the whole document at any depth. The break means only
            // the first match is used, and later duplicates are ignored.
            nodes = doc.GetElementsByTagName("BusinessUnitId");
            foreach (XmlNode node in nodes)
            {
                // An empty element leaves the id null. Non-numeric text makes int.Parse throw
                // FormatException, and text outside the int range throws OverflowException. Either
                // aborts the whole load.
                if (node.InnerText != "")
                {
                    buId = int.Parse(node.InnerText);
                }
                break;
            }

            // COMMON
            nodes = doc.GetElementsByTagName("CustomerId");
            // Same rules as BusinessUnitId: only the first element counts, and empty text means
            // null.
            foreach (XmlNode node in nodes)
            {
                if (node.InnerText != "")
                {
                    customerId = int.Parse(node.InnerText);
                }
                break;
            }
            if (customerId == int.MinValue)
            {
                throw(new ApplicationException("Customer ID not found in the config file.\nUnable to initialize application."));
            }

            // COMMON
            nodes = doc.GetElementsByTagName("LocationAlias");
            foreach (XmlNode node in nodes)
            {
                // Taken verbatim, so an empty element yields "" rather than null. ValidateConfig
                // treats both as unset.
                locationAlias = node.InnerText;
                break;
            }

            // COMMON
            nodes = doc.GetElementsByTagName("RemoteHostTimeout");
            foreach (XmlNode node in nodes)
            {
                // Empty or non-numeric text throws here, before the sentinel check below. Any
                // other int, including zero or a negative value, is accepted as the timeout in
                // seconds.
                remoteHostTimeout = int.Parse(node.InnerText);
                break;
            }
            if (remoteHostTimeout == int.MinValue)
            {
                throw(new ApplicationException("RemoteHostTimeout not found in the config file.\nUnable to initialize application."));
            }    

            // COMMON
            nodes = doc.GetElementsByTagName("ScanWaveFile");
            foreach (XmlNode node in nodes)
            {
                scanWaveFile = node.InnerText;
                break;
            }
            // Only a missing element throws. An empty element passes with "" as the file name. The
            // two wave files below follow the same rule.
            if (scanWaveFile == null)
            {
                throw(new ApplicationException("Scan Wave File not found in the config file.\nUnable to initialize application."));
            }

            // COMMON
            nodes = doc.GetElementsByTagName("SuccessScanWaveFile");
            foreach (XmlNode node in nodes)
            {
                successScanWaveFile = node.InnerText;
                break;
            }
            if (successScanWaveFile == null)
            {
                throw(new ApplicationException("Success Scan Wave File not found in the config file.\nUnable to initialize application."));
            }
          
            // COMMON
            nodes = doc.GetElementsByTagName("FailScanWaveFile");
            foreach (XmlNode node in nodes)
            {
                failScanWaveFile = node.InnerText;
                break;
            }
            if (failScanWaveFile == null)
            {
                throw(new ApplicationException("Fail Scan Wave File not found in the config file.\nUnable to initialize application."));
            }

            // COMMON
            nodes = doc.GetElementsByTagName("ConnectionType");
            foreach (XmlNode node in nodes)
            {
                // Empty text is treated like a missing element. The type stays null, which later
                // selects the first proxy configuration.
                if (node.InnerText != "")
                {
                    conectionType = node.InnerText;
                }
                break;
            }

            // ProxyConfigurations
            XmlNode proxyConfigurationsNode = doc.DocumentElement.SelectSingleNode("ProxyConfigurations");
            // Unlike the settings above, this must be a direct child of the root element.
            // SelectSingleNode with a relative name does not search deeper.
            if (proxyConfigurationsNode == null)
            {
                throw(new ApplicationException("ProxyConfigurations section not found in MatrixMobileAdHocConsol.exe.config.\nUnable to initialize application."));
            }
            // The field is assigned before the emptiness check, so a failed check has already
            // replaced the list.
            m_proxyConfigurations = ProxyConfigurationSectionHandler.ReadConfiguration(proxyConfigurationsNode);
            if (m_proxyConfigurations == null || m_proxyConfigurations.Length == 0)
            {
                throw (new ApplicationException("No proxy configuratinos were loaded from MatrixMobileAdHocConsol.exe.config.\nUnable to initialize application."));
            }

            // select the one from the config w/ the right name 
            switch (conectionType)
            {
                // Mirrors the ConnectionType setter: names are case-sensitive and the last
                // matching configuration wins. The selection is not cleared first. With no match,
                // a selection kept from an earlier call survives, and the fallback below does not
                // apply.
                case "Internet":
                    foreach (ProxyConfiguration pc in m_proxyConfigurations)
                    {
                        if (pc.Name == "Internet")
                        {
                            m_selectedProxyConfiguration = pc;
                        }
                    }
                    break;
                case "Extranet":
                    foreach (ProxyConfiguration pc in m_proxyConfigurations)
                    {
                        if (pc.Name == "Extranet")
                        {
                            m_selectedProxyConfiguration = pc;
                        }
                    }
                    break;
                case "Intranet":
                    foreach (ProxyConfiguration pc in m_proxyConfigurations)
                    {
                        if (pc.Name == "Intranet")
                        {
                            m_selectedProxyConfiguration = pc;
                        }
                    }
                    break;
                default: 
                    break;
            }
            // at least make sure it isn't null
            if (m_selectedProxyConfiguration == null)
            {
                // Fallback when the type is null, empty, unknown or names no configuration: the
                // first loaded entry is used. m_connectionType still holds the raw text, possibly
                // null, so the dialog can show no selection while this proxy is in use.
                m_selectedProxyConfiguration = m_proxyConfigurations[0];
            }

            // Store the values in memory
            ConfigurationManager.m_buId = buId;
            ConfigurationManager.m_customerId = customerId;
            ConfigurationManager.m_locationAlias = locationAlias;
            ConfigurationManager.m_remoteHostTimeout = remoteHostTimeout;
            ConfigurationManager.m_scanWaveFile = scanWaveFile;
            ConfigurationManager.m_sucessScanWaveFile = successScanWaveFile;
            ConfigurationManager.m_failScanWaveFile = failScanWaveFile;
            // Assigned to the field rather than through the ConnectionType property, so the proxy
            // lookup is not repeated.
            ConfigurationManager.m_connectionType = conectionType;
        }

        /// <summary>
        /// Writes back only BusinessUnitId, CustomerId, LocationAlias and ConnectionType, each into
        /// the first element of that name. An element missing from the file is not created.
        /// Everything else, including the proxy section, is written back as read from disk, so
        /// in-memory changes to other properties are not persisted.
        /// </summary>
        public static void SaveConfig()
        {
            // Access the configuration file
            XmlDocument doc = new XmlDocument();
            string appPath;
            // Same path rule as LoadConfig.
            appPath = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath + ".config";

            if (!File.Exists(appPath))
            {
                throw (new ApplicationException(string.Format("File not found: Unable to initialize application.\n{0}", appPath)));
            }

            doc.Load(appPath);

            // Write values to the file

            // COMMON
            XmlNodeList nodes = doc.GetElementsByTagName("BusinessUnitId");
            foreach (XmlNode node in nodes)
            {
                // An unset id is written as null text. LoadConfig treats an element with no text
                // as unset.
                node.InnerText = m_buId.HasValue ? m_buId.Value.ToString() : null;
                break;
            }

            // COMMON
            nodes = doc.GetElementsByTagName("CustomerId");
            foreach (XmlNode node in nodes)
            {
                node.InnerText = m_customerId.HasValue ? m_customerId.Value.ToString() : null;
                break;
            }

            // COMMON
            nodes = doc.GetElementsByTagName("LocationAlias");
            foreach (XmlNode node in nodes)
            {
                node.InnerText = m_locationAlias;
                break;
            }

            // COMMON
            nodes = doc.GetElementsByTagName("ConnectionType");
            foreach (XmlNode node in nodes)
            {
                // The raw string is stored even if the setter did not recognise it. On the next
                // load such a value falls back to the first proxy configuration.
                node.InnerText = m_connectionType;
                break;
            }

            // Rewrites the whole file in place. If this throws, the in-memory values the caller
            // already set stay changed.
            doc.Save(appPath);
        }

        /// <summary>
        /// Verifies of the required settings are non-null
        /// </summary>
        /// <remarks>Only verifies a couple of simple things right now</remarks>
        public static bool ValidateConfig()
        {
            // check that the required values are all not null
            if ( BusinessUnitId.HasValue && !string.IsNullOrEmpty(LocationAlias) )    
                return true;

            // Shows a modal message box, so call this only from the UI thread. CustomerId, the
            // timeout and the proxy settings are not part of the check.
            MessageBox.Show("Invalid configuration, please use the setup page before continuing.", "Invalid Configuration",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            return false;                
            
        }
        #endregion
        
       #region Enums
        /// <summary>
        /// PieceCountMethod returns only these two values. Unrecognised text maps to 0.
        /// </summary>
        public enum PieceCountMethodTypeCode
        {
            ContainmentType = 0,
            ContainmentTypeWithPreambles = 1
        }
        #endregion
    }
}
