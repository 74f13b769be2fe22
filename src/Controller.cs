/*
 * Acts as the single gateway between the handheld screens and seven remote web service proxies.
 * LoadProxies builds every proxy from the selected proxy configuration, a scaled timeout and one
 * credential made from the current user name and password; the other methods then wrap one or two
 * service calls each. Most wrappers follow the same shape: show the wait cursor, call the service,
 * and on failure show a dialog, log the error and return false or null, with a finally block that
 * restores the default cursor. State is shared through static settings: ValidateUser stores the
 * user, GetAndSaveConfig fills ConfigurationManager, and later calls read BusinessUnitId,
 * CustomerId, LocationAlias and the current Trip from those stores. LoadProxies must run before
 * any other call, because every proxy field starts as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Web.Services.Protocols;

using Elsazo.MatrixMobile.CF.ProxyObjects;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.CF.Configuration;

using log4net;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    /// <summary>
    /// Every member is static, so the proxy instances, the logger and the cursor handling are
    /// shared by every caller in the process, and no instance of this class is ever needed.
    /// </summary>
    public class Controller
    {
        #region Proxies

        /// <summary>
        /// Every catch block below writes the exception text here, even when a dialog has already
        /// shown the same error, so the log keeps a record of failures the user dismissed.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(Controller));
        /// <summary>
        /// Holds null until LoadProxies runs; only ServerStatus uses this proxy.
        /// </summary>
        private static DiagnosticProxy m_DiagsProxy = null;
        /// <summary>
        /// Used by IsValidLocation and GetLocationName, both of which scope the lookup to the
        /// configured business unit.
        /// </summary>
        private static CommonProxy m_CommonProxy = null;
        /// <summary>
        /// Serves the trip queries and also ReassignFreight, so this one proxy handles both reads
        /// and a write.
        /// </summary>
        private static ShipmentTrackingProxy m_ShipmentTrackingProxy = null;
        /// <summary>
        /// Used only by ValidateUser, for both the credential check and the business unit lookup.
        /// </summary>
        private static AuthenticationProxy m_AuthenticationProxy = null;
        /// <summary>
        /// Used only by InsertShipment.
        /// </summary>
        private static AdHocShipmentProxy m_AdHocShipmentProxy = null;
        /// <summary>
        /// Serves GetAndSaveConfig, GetBusinessUnits and GetCustomerIDs.
        /// </summary>
        private static ConfigurationProxy m_ConfigurationProxy = null;
        /// <summary>
        /// Serves every method in the freight staging region, from initiating a delivery to
        /// releasing and unreleasing it.
        /// </summary>
        private static FreightStagingProxy m_FreightStagingProxy = null;

        /// <summary>
        /// Replaces all seven proxies with new instances on each call, dropping any earlier ones.
        /// Call it again whenever the selected proxy configuration, the timeout or the current user
        /// changes; proxies built earlier keep the URLs, timeout and credential that held when they
        /// were created.
        /// </summary>
        public static void LoadProxies()
        {
            ProxyConfiguration config = ConfigurationManager.SelectedProxyConfiguration;
            // The configured value is multiplied by 1000 before it reaches the proxies, so a
            // setting of 30 is passed as 30000.
            int timeout = ConfigurationManager.RemoteHostTimeout * 1000;
            // The credential is built from the name and password held right now, and one instance
            // is shared by all seven proxies. Assigning new values to CurrentUserName or
            // CurrentPassword later does not change this object, so ValidateUser's writes only
            // reach the proxies after LoadProxies runs again.
            System.Net.NetworkCredential credential = new System.Net.NetworkCredential(MatrixMobileAdHocConsol.CurrentUserName, MatrixMobileAdHocConsol.CurrentPassword);
            m_DiagsProxy = new DiagnosticProxy(config.DiagnosticProxyURL, timeout, credential);
            m_CommonProxy = new CommonProxy(config.CommonProxyURL, timeout, credential);
            m_ShipmentTrackingProxy = new ShipmentTrackingProxy(config.ShipmentTrackingProxyURL, timeout, credential);
            m_AuthenticationProxy = new AuthenticationProxy(config.AuthenticationProxyURL, timeout, credential);
            m_AdHocShipmentProxy = new AdHocShipmentProxy(config.AdHocShipmentProxyURL, timeout, credential);
            m_ConfigurationProxy = new ConfigurationProxy(config.ConfigurationProxyURL, timeout, credential);
            m_FreightStagingProxy = new FreightStagingProxy(config.FreightStagingProxyURL, timeout, credential);
        }

        #endregion Proxies
        #region Authentication Proxy Methods

        /// <summary>
        /// Login succeeds only when two service calls both succeed: the credential check, and a
        /// business unit lookup that returns a non-empty string. Only in that case are the name,
        /// password and business units written into MatrixMobileAdHocConsol; on every failure path
        /// those values keep whatever they held before. No exception leaves this method, because
        /// the last handler catches everything and returns false.
        /// </summary>
        public static bool ValidateUser(string username, string password)
        {
            // The wait cursor is set before the try, and the finally block resets it on every
            // exit, including the early returns inside the try.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                bool valid = (m_AuthenticationProxy.IsValidUser(username, password));

                if (valid)
                {
                    // The returned string is what GetBusinessUnits later parses: either "*" for
                    // all units, or a comma-separated list of business unit ids.
                    string BU = m_AuthenticationProxy.GetBusinessUnitsForUser(username, password);

                    // Valid credentials with no business units still count as a failed login. No
                    // dialog is shown in this case, so the caller receives false with no
                    // explanation from here.
                    if (string.IsNullOrEmpty(BU))
                    {
                        return false;
                    }

                    // These writes happen only after both checks pass, so a rejected attempt never
                    // overwrites the previous user's session values.
                    MatrixMobileAdHocConsol.CurrentUserName = username;
                    MatrixMobileAdHocConsol.CurrentPassword = password;
                    MatrixMobileAdHocConsol.CurrentUserBusinessUnits = BU;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Net.WebException webEx)
            {
                // WebException.Response is null when no HTTP response arrived, such as on a
                // connection failure. In that case nothing is shown and nothing is logged, and the
                // method simply returns false.
                System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)webEx.Response;
                // A 401 Unauthorized response raises no dialog and only leads to false, while any
                // other HTTP status shows its description to the user. Both cases are logged
                // below.
                if (response != null && response.StatusCode != System.Net.HttpStatusCode.Unauthorized)
                {
                    MessageBox.Show(response.StatusDescription, "Error");
                }
                // Logging covers every HTTP response here, including 401, so rejected logins still
                // leave an entry in the log.
                if (response != null)
                {
                    log.Error("Web Exception During Login: " + response.StatusDescription);
                }
                return false;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                // A SOAP Client fault shows only its Message, while any other fault code shows the
                // full ToString text, stack trace included. Every wrapper below repeats this same
                // two-way split before logging and returning its failure value.
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error during login: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                // This handler also catches the NullReferenceException raised when LoadProxies has
                // not run yet and m_AuthenticationProxy is still null.
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error during login: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
        #region Configuration Proxy Methods
        
        /// <summary>
        /// Fetches the scanning configuration for a business unit and customer, copies each setting
        /// into ConfigurationManager (and check digit flags into MatrixMobileAdHocConsol), then
        /// persists it with SaveConfig. Returns true only when a document with a ConfigResponse
        /// arrived and every copy step finished. If a step throws partway through, the settings
        /// already assigned stay changed in memory, but SaveConfig is skipped and false is
        /// returned.
        /// </summary>
        public static bool GetAndSaveConfig(int buId, int custId)
        {

            Cursor.Current = Cursors.WaitCursor;
            bool success = false;
            bool forContainer = false;

            // int.MinValue is the value that marks "no customer". It switches the request to
            // container mode, and the int.MinValue id itself is still passed to the service
            // unchanged.
            if (custId == int.MinValue)
            {
                forContainer = true;
            }

            try
            {
                // The current culture's LCID, for example 1033 for en-US, is sent so the service
                // can localise its response.
                AdHocShipmentConsolidationConfigDataDoc configData = m_ConfigurationProxy.GetAdHocShipmentConsolidationConfigDataDoc(System.Globalization.CultureInfo.CurrentCulture.LCID, buId, custId, forContainer);

                // When the document or its ConfigResponse is null, no setting is touched and
                // success stays false, yet SaveConfig below still runs and saves whatever values
                // ConfigurationManager already holds.
                if (configData != null && configData.ConfigResponse != null)
                {
                    ConfigurationManager.AllowPacking = configData.ConfigResponse.ALLOW_PACKING;
                    ConfigurationManager.AllowPackingUnrelease = configData.ConfigResponse.ALLOW_PACKING_UNRELEASE;
                    ConfigurationManager.AllowUnpackedPackages = configData.ConfigResponse.ALLOW_UNPACKED_PACKAGES;

                    // The service sends the literal text "NULL" for an absent preamble, and it is
                    // stored as a real null. The comparison is exact and case-sensitive, so "null"
                    // or an empty string would be stored as given. An actual null reference also
                    // fails the test and ends up stored as null.
                    if (configData.ConfigResponse.CONTAINER_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.ContainerPreambles = configData.ConfigResponse.CONTAINER_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.ContainerPreambles = null;
                    }

                    // The length and check digit flags are copied even when the preamble above was
                    // "NULL", so they can hold values for a preamble that is not set.
                    ConfigurationManager.ContainerPreambleLength = configData.ConfigResponse.CONTAINER_PREAMBLE_LENGTH;
                    ConfigurationManager.ContainerPreambleUsesCheckDigit = configData.ConfigResponse.CONTAINER_PREAMBLE_USES_CHECK_DIGIT;
                    ConfigurationManager.ContainerPreambleIgnoreCheckDigit = configData.ConfigResponse.CONTAINER_PREAMBLE_IGNORE_CHECK_DIGIT;

                    // Uses the same "NULL" to null mapping as the container preambles.
                    if (configData.ConfigResponse.DEALER_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.DealerPreamble = configData.ConfigResponse.DEALER_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.DealerPreamble = null;
                    }

                    if (configData.ConfigResponse.LPN_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.LPNPreambles = configData.ConfigResponse.LPN_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.LPNPreambles = null;
                    }

                    if (configData.ConfigResponse.PART_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.PartPreambles = configData.ConfigResponse.PART_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.PartPreambles = null;
                    }

                    // Copied through without interpretation; the meaning of the qualifier is left
                    // to whatever reads ConfigurationManager.
                    ConfigurationManager.PieceCountMethodQualifier = configData.ConfigResponse.PIECE_COUNT_METHOD;

                    // Minimum and maximum are copied as sent, with no check that the minimum is
                    // not larger than the maximum.
                    ConfigurationManager.LPNMinLength = configData.ConfigResponse.LPN_MIN_LENGTH;
                    ConfigurationManager.LPNMaxLength = configData.ConfigResponse.LPN_MAX_LENGTH;

                    ConfigurationManager.UsingParts = configData.ConfigResponse.USING_PARTS;

                    // Only exact codes are recognised. "L" enables LPN scanning only, "M" enables
                    // master label scanning only, and "LM" enables both. Any other value,
                    // including "ML", lowercase codes, an empty string or null, leaves both flags
                    // false.
                    ConfigurationManager.AllowDealerScanViaLPN = configData.ConfigResponse.DEALER_SCAN_SELECTION_METHOD == "L" || configData.ConfigResponse.DEALER_SCAN_SELECTION_METHOD == "LM";
                    ConfigurationManager.AllowDealerScanViaMasterLabel = configData.ConfigResponse.DEALER_SCAN_SELECTION_METHOD == "M" || configData.ConfigResponse.DEALER_SCAN_SELECTION_METHOD == "LM";

                    // Start positions and lengths are stored even when the selection method has
                    // disabled the matching scan type.
                    ConfigurationManager.DealerScanViaLPNStartPosition = configData.ConfigResponse.DEALER_SCAN_LPN_START;
                    ConfigurationManager.DealerScanViaLPNLength = configData.ConfigResponse.DEALER_SCAN_LPN_LENGTH;

                    ConfigurationManager.DealerScanViaMasterLabelStartPosition = configData.ConfigResponse.DEALER_SCAN_MASTER_LABEL_START;
                    ConfigurationManager.DealerScanViaMasterLabelLength = configData.ConfigResponse.DEALER_SCAN_MASTER_LABEL_LENGTH;

                    // Uses the same "NULL" to null mapping as the other preambles.
                    if (configData.ConfigResponse.MASTER_LABEL_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.MasterLabelPreambles = configData.ConfigResponse.MASTER_LABEL_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.MasterLabelPreambles = null;
                    }

                    // Like the LPN lengths, these are copied without any range check.
                    ConfigurationManager.MasterLabelMinLength = configData.ConfigResponse.MASTER_LABEL_MIN_LENGTH;
                    ConfigurationManager.MasterLabelMaxLength = configData.ConfigResponse.MASTER_LABEL_MAX_LENGTH;

                    // These are substring tests on one hierarchy string, so one code can switch on
                    // others. "MLLA" contains "ML" and "LA" but not "MLA", so it enables three of
                    // those flags. "MLA" contains "ML" and "LA", so it enables three.
                    ConfigurationManager.AllowLPNWithAssetsHierarchy = configData.ConfigResponse.SCAN_HIERARCHY.Contains("LA");

                    ConfigurationManager.AllowMasterLabelWithLPNsOrAssetsHierarchy = configData.ConfigResponse.SCAN_HIERARCHY.Contains("MLA");
                    ConfigurationManager.AllowMasterLabelWithAssetsHierarchy = configData.ConfigResponse.SCAN_HIERARCHY.Contains("MA");
                    ConfigurationManager.AllowMasterLabelWithLPNsHierarchy = configData.ConfigResponse.SCAN_HIERARCHY.Contains("ML");

                    // An empty SCAN_HIERARCHY string sets all five hierarchy flags false, because
                    // no substring is found in it.
                    ConfigurationManager.AllowMasterLabelOrLPNsWithLPNsOrAssetsHierarchy = configData.ConfigResponse.SCAN_HIERARCHY.Contains("MLLA");

                    // Copied directly from the response, with no "NULL" handling because it is not
                    // a preamble string.
                    ConfigurationManager.AllowStopCountValidation = configData.ConfigResponse.STOP_COUNT_VALIDATION;

                    ConfigurationManager.ReverseDealers = configData.ConfigResponse.REVERSE_DEALERS;

                    // Stop, trip, tote, cage and both dealer validation preamble settings below
                    // all follow the same "NULL" to null rule.
                    if (configData.ConfigResponse.STOP_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.StopPreamble = configData.ConfigResponse.STOP_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.StopPreamble = null;
                    }

                    if (configData.ConfigResponse.TRIP_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.TripPreamble = configData.ConfigResponse.TRIP_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.TripPreamble = null;
                    }

                    // The tote and cage values are stored as the raw strings from the response,
                    // with no splitting or parsing done here.
                    if (configData.ConfigResponse.TOTE_ASSET_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.ToteAssetPreambles = configData.ConfigResponse.TOTE_ASSET_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.ToteAssetPreambles = null;
                    }

                    if (configData.ConfigResponse.CAGE_ASSET_PREAMBLE != "NULL")
                    {
                        ConfigurationManager.CageAssetPreambles = configData.ConfigResponse.CAGE_ASSET_PREAMBLE;
                    }
                    else
                    {
                        ConfigurationManager.CageAssetPreambles = null;
                    }

                    // Same "NULL" mapping for the dealer validation preambles used with LPN and
                    // master label scans.
                    if (configData.ConfigResponse.LPN_DEALER_VALIDATION_PREAMBLES != "NULL")
                    {
                        ConfigurationManager.LPNDealerValidationPreambles = configData.ConfigResponse.LPN_DEALER_VALIDATION_PREAMBLES;
                    }
                    else
                    {
                        ConfigurationManager.LPNDealerValidationPreambles = null;
                    }

                    if (configData.ConfigResponse.MASTER_LABEL_DEALER_VALIDATION_PREAMBLES != "NULL")
                    {
                        ConfigurationManager.MasterLabelDealerValidationPreambles = configData.ConfigResponse.MASTER_LABEL_DEALER_VALIDATION_PREAMBLES;
                    }
                    else
                    {
                        ConfigurationManager.MasterLabelDealerValidationPreambles = null;
                    }

                    // Unlike the preambles above, a "NULL" value here leaves both the expression
                    // and the style unchanged rather than clearing them, so values from an earlier
                    // configuration stay in effect.
                    if (configData.ConfigResponse.DEALER_VALIDATION_EXCLUSION_EXPRESSION != "NULL")
                    {
                        ConfigurationManager.DealerValidationExclusionExpression = configData.ConfigResponse.DEALER_VALIDATION_EXCLUSION_EXPRESSION;
                        // The style is not a plain field; it is computed by a method on the
                        // response that takes the manual entry attribute as its argument.
                        ConfigurationManager.DealerValidationExclusionStyle = configData.ConfigResponse.DEALER_VALIDATION_EXCLUSION_EXPRESSION_DEALER_VALIDATION_ACTION(configData.ConfigResponse.DEALER_VALIDATION_EXCLUSION_EXPRESSION_MANUAL_ENTRY);
                    }

                    // A "NULL" value also leaves the previous PartQuantityAssignment in place
                    // instead of clearing it.
                    if (configData.ConfigResponse.PART_QUANTITY_ASSIGNMENT != "NULL")
                    {
                        ConfigurationManager.PartQuantityAssignment = configData.ConfigResponse.PART_QUANTITY_ASSIGNMENT;
                    }

                    ConfigurationManager.ReassignFreight = configData.ConfigResponse.REASSIGN_FREIGHT;

                    // The whole check digit block runs only when the list exists, is non-empty,
                    // and its first element is not "-1". If the block is skipped,
                    // ConfigurationManager.CheckDigit and the MatrixMobileAdHocConsol check digit
                    // flags keep whatever values they held before.
                    if (configData.ConfigResponse.CHECK_DIGIT != null && configData.ConfigResponse.CHECK_DIGIT.Count > 0 && configData.ConfigResponse.CHECK_DIGIT[0] != "-1")
                    {
                        ConfigurationManager.CheckDigit = configData.ConfigResponse.CHECK_DIGIT;

                        if (configData.ConfigResponse.CHECK_DIGIT_VALUE_LIST != null && configData.ConfigResponse.CHECK_DIGIT_VALUE_LIST.Count > 0)
                        {
                            // Each value names a label type. The exact, case-sensitive strings
                            // "LPN", "Master" and "Asset" switch on that type's flag and set its
                            // ignore flag, and any other value is passed over. This loop only ever
                            // sets the flags to true, so a type enabled by an earlier
                            // configuration stays enabled.
                            foreach (ConfigurationProcessingAttributeValue value in configData.ConfigResponse.CHECK_DIGIT_VALUE_LIST)
                            {
                                switch (value.VALUE)
                                {
                                    case "LPN":
                                        MatrixMobileAdHocConsol.LPNCheckDigit = true;
                                        // The ignore setting is resolved separately for each entry
                                        // by handing that entry to the response's helper method.
                                        MatrixMobileAdHocConsol.IgnoreLPNCheckDigit = configData.ConfigResponse.CHECK_DIGIT_IGNORE_CHECK_DIGIT(value);
                                        break;
                                    case "Master":
                                        MatrixMobileAdHocConsol.MasterCheckDigit = true;
                                        MatrixMobileAdHocConsol.IgnoreMasterCheckDigit = configData.ConfigResponse.CHECK_DIGIT_IGNORE_CHECK_DIGIT(value);
                                        break;
                                    case "Asset":
                                        MatrixMobileAdHocConsol.AssetCheckDigit = true;
                                        MatrixMobileAdHocConsol.IgnoreAssetCheckDigit = configData.ConfigResponse.CHECK_DIGIT_IGNORE_CHECK_DIGIT(value);
                                        break;
                                }
                            }
                        }
                    }

                    // The switch itself is always copied, but the detailed settings below are
                    // refreshed only when it is true. When it is false, the previous conveyance
                    // settings remain in ConfigurationManager.
                    ConfigurationManager.ConveyanceValidation = configData.ConfigResponse.CONVEYANCE_VALIDATION;

                    if (configData.ConfigResponse.CONVEYANCE_VALIDATION == true)
                    {
                        // Children are matched by attribute type id, and any unknown ids are
                        // skipped. bool.Parse accepts "True" or "false" in any letter case but
                        // throws on values such as "1" or "Y". That exception, like a bad number
                        // passed to int.Parse, ends in the general handler, which returns false
                        // without saving.
                        foreach (ConfigurationProcessingAttributeValue value in configData.ConfigResponse.CONVEYANCE_VALIDATION_MANUAL_ENTRY.ChildAttributeValues)
                        {
                            switch (value.CONFIGURATION_ATTRIBUTE_TYPE_ID)
                            {
                                case ConfigurationAttributeTypeValue.HHC_CONV_VALIDATION_COLLECTION:
                                    ConfigurationManager.AllowCollectionConveyanceNumbers = bool.Parse(value.VALUE);
                                    break;
                                case ConfigurationAttributeTypeValue.HHC_CONV_VALIDATION_ENABLED:
                                    ConfigurationManager.ValidateConveyanceNumber = bool.Parse(value.VALUE);
                                    break;
                                case ConfigurationAttributeTypeValue.HHC_CONV_VALIDATION_PREAMBLE:
                                    // The test uses the helper's result, but the stored text is
                                    // the raw VALUE. The "-1" case stores an empty string, not the
                                    // null used for the other preambles in this method.
                                    if (configData.ConfigResponse.CONVEYANCE_VALIDATION_CONVEYANCE_PREAMBLE(value) != "-1")
                                    {
                                        ConfigurationManager.ConveyancePreamble = value.VALUE;
                                    }
                                    else
                                    {
                                        ConfigurationManager.ConveyancePreamble = string.Empty;
                                    }
                                    break;
                                case ConfigurationAttributeTypeValue.HHC_CONV_VALIDATION_PREAMBLE_LENGTH:
                                    ConfigurationManager.ConveyancePreambleLength = int.Parse(value.VALUE);
                                    break;
                            }
                        }
                    }

                    // This is reached only after every copy step above has finished without an
                    // exception.
                    success = true;
                }
                // SaveConfig runs whenever no exception occurred, even when success is false
                // because the response was empty.
                ConfigurationManager.SaveConfig();

                return success;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving configuration: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving configuration: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the list of business units for a picker. It fetches every unit from the service,
        /// then keeps either all of them, when the user's unit string is "*", or only the ids in
        /// the comma-separated list stored by ValidateUser. The kept entries are sorted by Code,
        /// and then a "- Not Selected -" entry with value "0" is placed first. Returns null after
        /// showing and logging any failure.
        /// </summary>
        public static List<CodeValue> GetBusinessUnits()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                List<CodeValue> codeValues = new List<CodeValue>();
                // If the service returns a null array, the loop below throws, and the general
                // handler turns that into a null result.
                BusinessUnit[] bus = m_ConfigurationProxy.GetAllBusinessUnits();
                if (MatrixMobileAdHocConsol.CurrentUserBusinessUnits == "*")
                {
                    foreach (BusinessUnit bu in bus)
                    {
                        codeValues.Add(new CodeValue(bu.DESCRIPTION, bu.BUSINESS_UNIT_ID.ToString()));
                    }
                }
                else
                {
                    // Ids are split on commas without trimming. int.Parse still accepts
                    // surrounding spaces, so "12, 15" yields 12 and 15. An empty entry, as in
                    // "12,,15", throws a FormatException and the whole method returns null.
                    string[] allowedBusinessUnits = MatrixMobileAdHocConsol.CurrentUserBusinessUnits.Split(',');
                    for (int i = 0; i < allowedBusinessUnits.Length; i++)
                    {
                        // The id string is parsed inside the lambda, once for each unit checked.
                        // When the service returns no units, a malformed id is never parsed at
                        // all. SingleOrDefault throws if two units share the same id, and that
                        // failure also leads to null.
                        BusinessUnit bu = bus.SingleOrDefault(b => b.BUSINESS_UNIT_ID == int.Parse(allowedBusinessUnits[i]));
                        // Ids with no matching unit are skipped silently. An id listed twice in
                        // the user's string adds the same unit twice.
                        if (bu != null)
                        {
                            codeValues.Add(new CodeValue(bu.DESCRIPTION, bu.BUSINESS_UNIT_ID.ToString()));
                        }
                    }
                }
                // Sorting happens before the insert below, so the placeholder always stays at
                // index 0 whatever its text would sort as.
                codeValues = codeValues.OrderBy(bu => bu.Code).ToList();
                // "0" is the value that marks no selection; it is not a real business unit id.
                codeValues.Insert(0, new CodeValue("- Not Selected -", "0"));
                return codeValues;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving business units: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving business units: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the service's customers for one business unit, in the order the service sent
        /// them, with no filtering or sorting. A null array from the service fails in the loop and
        /// yields null, as does any caught exception.
        /// </summary>
        public static List<CustomerName> GetCustomerIDs(int businessUnitId)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                List<CustomerName> customers = new List<CustomerName>();
                CustomerName[] cus = m_ConfigurationProxy.GetAllCustomersByBusinessUnitId(businessUnitId);
                foreach (CustomerName customer in cus)
                {
                    customers.Add(customer);
                }
                return customers;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving business units: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving business units: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Configuration Proxy Methods
        #region Diagnostic Proxy Methods
        
        /// <summary>
        /// A health check that never shows a dialog or writes a log: any exception, including an
        /// unloaded proxy, simply returns false. The flag only decides whether the wait cursor is
        /// shown, since the finally block always sets the default cursor. Calling it with false
        /// therefore still clears a wait cursor the caller had set.
        /// </summary>
        public static bool ServerStatus(bool WaitCursor)
        {
            if (WaitCursor == true)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            try
            {
                return m_DiagsProxy.Ping();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion Diagnostic Proxy Methods
        #region CommonProxy Methods

        /// <summary>
        /// Checks a location alias within the configured business unit.
        /// ConfigurationManager.BusinessUnitId must have a value; reading .Value on an empty
        /// nullable throws InvalidOperationException, which the general handler turns into a dialog
        /// and false.
        /// </summary>
        public static bool IsValidLocation(string locationAlias)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                return m_CommonProxy.IsValidLocationByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, locationAlias);
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error validating location: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error validating location: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Looks up a location's name within the configured business unit. showError set to false
        /// hides the dialogs, but failures are still logged. Because null is returned on every
        /// failure, a null result cannot tell a failed call apart from the service itself returning
        /// null.
        /// </summary>
        public static string GetLocationName(string locationAlias, bool showError)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                return m_CommonProxy.GetLocationNameByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, locationAlias);
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (showError)
                {
                    if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                    {
                        MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                log.Error("Error retrieving location name: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                if (showError)
                {
                    // This dialog shows only the exception text, with no caption or icon, unlike
                    // the SOAP branch above.
                    MessageBox.Show(ex.ToString());
                }
                log.Error("Error retrieving location name: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion CommonProxy Methods
        #region ShipmentTrackingProxy Methods

        /// <summary>
        /// Queries trips for one route within a date range, scoped to the configured business unit.
        /// The dates are passed through as given. A null result means a caught failure; any array,
        /// even an empty one, comes from the service.
        /// </summary>
        public static Trip[] GetTripsByRouteIDNumberAndDate(string RouteNumber, DateTime StartDate, DateTime EndDate)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Trip[] trips = m_ShipmentTrackingProxy.GetTripsByRouteIDNumberAndDate(System.Globalization.CultureInfo.CurrentCulture.LCID, ConfigurationManager.BusinessUnitId.Value, RouteNumber, StartDate, EndDate);
                return trips;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving trips by route and date: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving trips by route and date: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Unlike the other trip queries, this one also needs ConfigurationManager.CustomerId to
        /// have a value. The proxy method names its criteria in a different order, but the
        /// arguments still go as culture, business unit, customer, location and then the date
        /// range.
        /// </summary>
        public static Trip[] GetTripsByLocationAndDate(string Location, DateTime StartDate, DateTime EndDate)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Trip[] trips = m_ShipmentTrackingProxy.GetTripsByDateAndLocation(System.Globalization.CultureInfo.CurrentCulture.LCID, ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.CustomerId.Value, Location, StartDate, EndDate);
                return trips;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving trips by location and date: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving trips by location and date: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same pattern as the route query, but filtered by conveyance id number instead of route
        /// number.
        /// </summary>
        public static Trip[] GetTripsByConveyanceIDNumberAndDate(string ConveyanceIdNumber, DateTime StartDate, DateTime EndDate)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Trip[] trips = m_ShipmentTrackingProxy.GetTripsByConveyanceIDNumberAndDate(System.Globalization.CultureInfo.CurrentCulture.LCID, ConfigurationManager.BusinessUnitId.Value, ConveyanceIdNumber, StartDate, EndDate);
                return trips;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving trips by conveyance ID and date: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving trips by conveyance ID and date: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns a single trip rather than an array, again scoped to the configured business
        /// unit. Null covers both a caught failure and whatever the service returns for an id it
        /// does not know.
        /// </summary>
        public static Trip GetTripById(int TripId)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Trip trip = m_ShipmentTrackingProxy.GetTripById(System.Globalization.CultureInfo.CurrentCulture.LCID, ConfigurationManager.BusinessUnitId.Value, TripId);
                return trip;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving trips by trip ID: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving trips by trip ID: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same pattern as the route query, but keyed on the master route id number.
        /// </summary>
        public static Trip[] GetTripsByMasterRouteIDNumberAndDate(string MasterRouteIDNumber, DateTime StartDate, DateTime EndDate)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Trip[] trips = m_ShipmentTrackingProxy.GetTripsByMasterRouteIDNumberAndDate(System.Globalization.CultureInfo.CurrentCulture.LCID, ConfigurationManager.BusinessUnitId.Value, MasterRouteIDNumber, StartDate, EndDate);
                return trips;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving trips by Master Route ID and date: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving trips by Master Route ID and date: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        
        #endregion ShipmentTrackingProxy methods
        #region AdHocShipmentProxy Methdos

        /// <summary>
        /// Sends a loaded ad hoc shipment document as given and passes back the proxy's int? result
        /// unchanged. On any caught exception the method returns null, after showing and logging
        /// the error.
        /// </summary>
        public static int? InsertShipment(AdHocShipmentLoadedDoc Shipment)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                return m_AdHocShipmentProxy.InsertShipment(Shipment);
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error inserting shipments: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error inserting shipments: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
        #region FreightStagingProxy Methods

        /// <summary>
        /// Opens freight staging for one stop by building a request from session state: the current
        /// user, business unit, customer, device id, location alias and the current trip. The
        /// result document is returned as received, or null after a caught failure.
        /// </summary>
        public static FreightStagingInitiateResultDoc InitiateFreightStaging(int stopId)
        {
            Cursor.Current = Cursors.WaitCursor;
            FreightStagingInitiateDoc doc = new FreightStagingInitiateDoc();
            // These reads happen before the try, so BusinessUnitId, CustomerId and
            // MatrixMobileAdHocConsol.Trip must all be set. Otherwise the exception is not caught
            // by the handlers below and reaches the caller.
            doc.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
            doc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
            doc.CUSTOMER_ID = ConfigurationManager.CustomerId.Value;
            doc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
            doc.SHIPFROM_ALIAS = ConfigurationManager.LocationAlias;
            doc.STOP_DETAIL_INSTANCE_ID = stopId;
            doc.TRIP_INSTANCE_ID = MatrixMobileAdHocConsol.Trip.TRIP_INSTANCE_ID;

            try
            {
                return m_FreightStagingProxy.InitiateFreightStagingWithResult(doc);
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error initializing freight staging: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error initializing freight staging: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Sends the packages for an existing freight staging delivery. The array is passed through
        /// as given. True only means the proxy call returned without throwing.
        /// </summary>
        public static bool InsertFreightStaging(int freightStagingDeliveryId, AdHocPackage[] packages)
        {
            Cursor.Current = Cursors.WaitCursor;
            FreightStagingDoc doc = new FreightStagingDoc();
            doc.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
            doc.FREIGHT_STAGING_DELIVERY_ID = freightStagingDeliveryId;
            doc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
            doc.Packages = packages;

            try
            {
                m_FreightStagingProxy.InsertFreightStaging(doc);
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error inserting freight staging: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error inserting freight staging: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Fetches the staging document for one delivery id, or returns null after showing and
        /// logging a caught failure.
        /// </summary>
        public static FreightStagingDoc GetFreightStaging(int freightStagingDeliveryId)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                return m_FreightStagingProxy.GetFreightStaging(freightStagingDeliveryId);
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving packing information: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving packing information: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// parentOnly is forwarded to the service unchanged. CustomerId is read inside the try, so
        /// a missing customer is caught and reported, and the method returns null.
        /// </summary>
        public static FreightStagingDoc GetActiveFreightStagingPackagesForStop(int stopId, bool parentOnly)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                return m_FreightStagingProxy.GetActiveFreightStagingPackagesForStop(stopId, ConfigurationManager.CustomerId.Value, parentOnly);
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error retrieving packing information: " + soapEx.ToString());
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error retrieving packing information: " + ex.ToString());
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Moves several child labels under one parent label in a single request, so the whole
        /// batch either succeeds or fails as one call from this method's point of view.
        /// </summary>
        public static bool MoveFreightStagingPackages(int freightStagingDeliveryId, string[] childLabels, string parentLabel)
        {
            Cursor.Current = Cursors.WaitCursor;
            FreightStagingMoveMultiPackageDoc doc = new FreightStagingMoveMultiPackageDoc();
            doc.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
            doc.CHILD_PACKAGE_LABELS = childLabels;
            doc.FREIGHT_STAGING_DELIVERY_ID = freightStagingDeliveryId;
            doc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
            doc.PARENT_PACKAGE_LABEL = parentLabel;

            try
            {
                m_FreightStagingProxy.MovePackages(doc);
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error moving freight staging package: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error moving freight staging package: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Removes the listed package labels from a delivery in one request, and returns true only
        /// when the call did not throw.
        /// </summary>
        public static bool RemoveFreightStagingPackages(int freightStagingDeliveryId, string[] labels)
        {
            Cursor.Current = Cursors.WaitCursor;
            FreightStagingRemoveMultiPackageDoc doc = new FreightStagingRemoveMultiPackageDoc();
            doc.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
            doc.FREIGHT_STAGING_DELIVERY_ID = freightStagingDeliveryId;
            doc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
            doc.PACKAGE_LABELS = labels;

            try
            {
                m_FreightStagingProxy.RemovePackages(doc);
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error removing freight staging package: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error removing freight staging package: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The release request carries only the author, the delivery id and the device id, with no
        /// packages attached.
        /// </summary>
        public static bool ReleaseFreightStagingDelivery(int freightStagingDeliveryId)
        {
            Cursor.Current = Cursors.WaitCursor;
            FreightStagingDoc doc = new FreightStagingDoc();
            doc.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
            doc.FREIGHT_STAGING_DELIVERY_ID = freightStagingDeliveryId;
            doc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();

            try
            {
                m_FreightStagingProxy.ReleaseDelivery(doc);
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error releasing freight staging delivery: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error releasing freight staging delivery: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the same document shape as the release request; only the proxy call differs.
        /// </summary>
        public static bool UnreleaseFreightStagingDelivery(int freightStagingDeliveryId)
        {
            Cursor.Current = Cursors.WaitCursor;
            FreightStagingDoc doc = new FreightStagingDoc();
            doc.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
            doc.FREIGHT_STAGING_DELIVERY_ID = freightStagingDeliveryId;
            doc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();

            try
            {
                m_FreightStagingProxy.UnreleaseDelivery(doc);
                return true;
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error unreleasing freight staging delivery: " + soapEx.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error unreleasing freight staging delivery: " + ex.ToString());
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion FreightStagingProxy Methods
        #region ReassignFreight

        /// <summary>
        /// Returns nothing and reports the outcome to the user itself. The success flag starts true
        /// and is cleared by either handler, and the finally block shows the success dialog only
        /// when no exception occurred.
        /// </summary>
        public static void ReassignFreight(MBLReassignFreightRequest request)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool success = true;
            try
            {
                m_ShipmentTrackingProxy.ReassignFreight(request);
            }
            catch (System.Web.Services.Protocols.SoapException soapEx)
            {
                if (soapEx.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
                {
                    MessageBox.Show(soapEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(soapEx.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                log.Error("Error reassigning freight: " + soapEx.ToString());
                success = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                log.Error("Error reassigning freight: " + ex.ToString());
                success = false;
            }
            finally
            {
                if (success)
                {
                    // This dialog opens while the wait cursor is still active; the default cursor
                    // is restored only after the user closes it.
                    MessageBox.Show("Freight reassigned successfully!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
