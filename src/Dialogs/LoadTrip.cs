/*
 * Drives a handheld barcode-scanning screen that loads shipments onto a trip one dealer at a time.
 * Each scan goes from the scanner event through HandleData, which routes it by its first character
 * to a dealer, tote, LPN or part rule and builds a dealer → LPN → asset tree in the current
 * dealer's ScannedParentPackages. The fields m_CurrentDealer, m_CurrentLPNScan (the open LPN) and
 * m_CurrentAssetScans (assets added under it) are shared by scanning, the tree menu, Reset, Load
 * and closing. An LPN that has assets must be closed by scanning it again before another LPN, a
 * dealer change or closing the form. Load turns the unsent scans into one shipment document for
 * Controller.InsertShipment and, only when that succeeds, records the packages for the stop and
 * clears the scans.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Symbol.Barcode;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;

using log4net;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    /// <summary>
    /// The form keeps the scan session for the selected dealer; the Dealer tab shows that dealer's
    /// unsent tree, and the Assets and Load Status tabs summarise every location.
    /// </summary>
    public class LoadTrip : Form
    {
        // object to hold the current dealers status        
        private Dealer m_CurrentDealer;

        // object to hold the current lpn scan
        private string m_CurrentLPNScan;

        // ArrayList to hold the current asset scans        
        private ArrayList m_CurrentAssetScans = new ArrayList();

        // is the shipment load uploaded
        private bool m_ShipmentsUploaded;

        // Handle all of the scanner processing
        private Reader m_Reader;
        /// <summary>
        /// Buffer handed to each Read call; the finished read is fetched with GetNextReaderData in
        /// the notify handler.
        /// </summary>
        private ReaderData m_ReaderData;
        /// <summary>
        /// One delegate instance is kept so that the -= calls in StartRead and StopRead remove the
        /// same subscription that += added.
        /// </summary>
        private EventHandler ScanEventHandler;
        /// <summary>
        /// Used only to log the exception when the scanner cannot be initialised.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(LoadTrip));

        /// <summary>
        /// Scanner setup runs after the dealer list is bound, so the first scan can only arrive
        /// once m_CurrentDealer has been set.
        /// </summary>
        public LoadTrip()
        {
            // Must run first: it creates cboDealer and wires cboDealer_SelectedIndexChanged, which
            // the next lines depend on.
            InitializeComponent();

            // The wait cursor covers location loading and scanner start-up and is restored at the
            // end of the constructor.
            Cursor.Current = Cursors.WaitCursor;

            // Populate dealers combo box
            this.cboDealer.Items.Clear();
            // Binding and selecting the first location pass through
            // cboDealer_SelectedIndexChanged, which sets m_CurrentDealer; later methods
            // dereference it without a null check. GetLocations must return at least one location
            // for index 0 to be valid.
            this.cboDealer.DataSource = MatrixMobileAdHocConsol.GetLocations();
            this.cboDealer.SelectedIndex = 0;

            // Start the scanning process
            StartRead();

            Cursor.Current = Cursors.Default;
        }

        #region Scanner Processing Methods

        /// <summary>
        /// Initialize reader control
        /// </summary>
        /// <returns>boolean status true/false</returns>
        private bool InitReader()
        {
            // if initialized then return
            if (m_Reader != null)
                return false;

            // An existing reader makes this return false with nothing changed, so false means
            // either "already set up" or "failed"; StartRead therefore tests the fields instead of
            // this result. The notify handler is only created here; StartRead attaches it.
            try
            {
                // Create a Reader object, using the application's scanner device
                m_Reader = new Reader(MatrixMobileAdHocConsol.ScannerName);

                // Create reader data and assign the data buffer
                m_ReaderData = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);

                //create event handler
                ScanEventHandler = new EventHandler(Reader_ScanNotify);

                // Enable reader
                m_Reader.Actions.Enable();

                // If we get this far, return success
                return true;
            }
            catch (Exception exc)
            {
                //log error
                log.Error("Error Initializing Reader: " + exc.Message);

                // Let user know what went wrong
                MessageBox.Show("Error Initializing Scanner!\n\nPlease verify the following:\n\n" +
                    "* The Symbol SDK is installed\n\n" +
                    "* No other applications are running that use the scanner", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                // If the exception comes after the Reader was constructed, m_Reader stays assigned
                // although false is returned, and later calls stop at the null check above.
                return false;
            }
        }

        /// <summary>
        /// Terminate reader
        /// </summary>
        /// <returns>N/A</returns>
        private void TermReader()
        {
            // Each field is nulled after disposal, so a later InitReader would build a new reader
            // and StartRead submits no read in the meantime.
            if (m_Reader != null)
            {
                // Disable reader and deallocate resources
                m_Reader.Actions.Disable();
                m_Reader.Dispose();
                m_Reader = null;
            }

            if (m_ReaderData != null)
            {
                m_ReaderData.Dispose();
                m_ReaderData = null;
            }
        }

        /// <summary>
        /// Start read
        /// </summary>
        /// <returns>N/A</returns>
        private void StartRead()
        {
            // Initialize reader
            InitReader();

            // After a failed initialisation one of these is null, no read is submitted and
            // scanning stays off.
            if (m_Reader != null && m_ReaderData != null)
            {
                // Attach notifier, once however many reads are submitted
                m_Reader.ReadNotify -= ScanEventHandler;
                // StartRead runs again after every successful scan; removing before adding keeps
                // exactly one subscription, where += alone would add one more per scan and run the
                // handler several times per notification.
                m_Reader.ReadNotify += ScanEventHandler;

                // Submit read
                m_Reader.Actions.Read(m_ReaderData);
            }
        }

        /// <summary>
        /// Stop read
        /// </summary>
        /// <returns>N/A</returns>
        private void StopRead()
        {
            // Make sure we've been initialized
            if (m_Reader != null)
            {
                // Remove notifier
                m_Reader.ReadNotify -= ScanEventHandler;

                // Flush read buffer
                m_Reader.Actions.Flush();
            }
        }

        /// <summary>
        /// Handle the scan event
        /// </summary>
        /// <returns>N/A</returns>
        private void Reader_ScanNotify(Object sender, EventArgs e)
        {
            // Get the data that was decoded by the scanner
            ReaderData TheReaderData = m_Reader.GetNextReaderData();

            // Make sure the scan was successful     
            if (TheReaderData.Result == Results.SUCCESS)
            {
                // Only a SUCCESS result is handled and followed by a new read; for any other
                // result no read is resubmitted, so scanning stops. HandleData's early returns
                // after a message box still lead back here and to StartRead.
                HandleData(TheReaderData);

                // Start another read
                StartRead();
            }
        }

        /// <summary>
        /// The tests run in order: dealer preamble (a prefix), then container, LPN and part
        /// preambles, which are sets of single characters matched against the first character. A
        /// character present in both ContainerPreambles and LPNPreambles is therefore treated as a
        /// tote.
        /// </summary>
        private void HandleData(ReaderData TheReaderData)
        {
            string TheBarcode = TheReaderData.Text;

            // DEALER SCAN
            if (TheBarcode.StartsWith(ConfigurationManager.DealerPreamble))
            {
                // A dealer scan is refused while the current dealer still has unsent LPNs; they
                // must be loaded or reset first.
                if (m_CurrentDealer.ScannedParentPackages.Count > 0)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("You must complete the load for a dealer before changing dealers!", 
                        "Complete Load", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                else if (m_CurrentLPNScan != null && m_CurrentAssetScans.Count > 0)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("You must close the previous LPN with Assets by scanning the LPN again!", "Close LPN", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // remove preamble
                string DealerNbr = TheBarcode.Substring(1);

                // Removes the Check Digit of the VIN's
                if (DealerNbr.Length == 7)
                {
                    // One character was stripped as preamble whatever the preamble's length; a
                    // seven-character remainder then loses its last character, e.g. "1234567"
                    // becomes "123456", and any other length passes unchanged.
                    DealerNbr = DealerNbr.Remove(6, 1);
                }

                // Null here means the number is not one of this trip's locations.
                Dealer Dealer = MatrixMobileAdHocConsol.CheckLocation(DealerNbr);

                // check if dealer is valid dealer found for the trip
                if (Dealer == null)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("Invalid Dealer for this Trip!", 
                        "Dealer Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // ValueMember is DealerAlias, so this selects the entry of the dealer found for the
                // scanned number. When the selection changes, cboDealer_SelectedIndexChanged sets
                // the dealer, clears the LPN scan state and redraws the tree, which is why this
                // branch returns before the redraw at the end.
                this.cboDealer.SelectedValue = Dealer.DealerAlias;
                // Sets the current dealer to the object CheckLocation returned, after any
                // selection-change handling has run.
                m_CurrentDealer = Dealer;
                return;
            }

            // TOTE SCAN
            else if ((ConfigurationManager.ContainerPreambles ?? string.Empty).IndexOf(TheBarcode.Substring(0, 1)) > -1)
            {
                // Unlike LPN and part scans, no preamble character is removed here; the whole
                // barcode goes to ProcessBarCode, and its result is what is duplicate-checked,
                // stored, and later cut by ContainerPreambleLength into CONTAINER_TYPE.
                string nbr = Utilities.ProcessBarCode(TheBarcode, ConfigurationManager.ContainerPreambleUsesCheckDigit, ConfigurationManager.ContainerPreambleIgnoreCheckDigit);

                // check if asset is already scanned
                if (AssetExist(nbr) || MatrixMobileAdHocConsol.ChildPackageExists(nbr))
                {
                    // Duplicates are looked up among all of this dealer's unsent assets and
                    // through ChildPackageExists. This check runs before the open-LPN check, so a
                    // repeated tote reports as already scanned even when no LPN is open.
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("Asset " + nbr + " has already been scanned!", 
                        "Asset Already Scanned", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // check if an lpn was scanned first
                if (m_CurrentLPNScan == null)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("Assets must be assigned to a LPN!", "No LPN", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // if we made it this far then its a valid tote so add it to the lpn
                AddAssetToLPN(m_CurrentLPNScan, nbr, false, 0);
                // The tote goes into the LPN's child list, used by the tree and the upload, and
                // into m_CurrentAssetScans, whose non-zero count marks the open LPN as needing a
                // closing rescan.
                m_CurrentAssetScans.Add(new ChildPackage(nbr, false, 0, true, null));
            }

            // LPN SCAN
            else if ((ConfigurationManager.LPNPreambles ?? string.Empty).IndexOf(TheBarcode.Substring(0, 1)) > -1 ||
                (string.IsNullOrEmpty(ConfigurationManager.LPNPreambles) && ConfigurationManager.UsingParts != "Y"))
            {
                // Taken when the first character is an LPN preamble, or, with no LPN preambles
                // configured and UsingParts not "Y", for any barcode not matched above. Only in
                // the first case is a character stripped; e.g. with LPNPreambles empty and
                // UsingParts "N", every unmatched scan is used whole as an LPN.
                if (!string.IsNullOrEmpty(ConfigurationManager.LPNPreambles))
                {
                    //remove preamble
                    TheBarcode = TheBarcode.Substring(1);
                }

                // check LPN length requirements
                if (TheBarcode.Length > ConfigurationManager.LPNMaxLength || TheBarcode.Length < ConfigurationManager.LPNMinLength)
                {
                    // The length is tested after preamble removal and must lie within
                    // LPNMinLength..LPNMaxLength, both inclusive.
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("The LPN label you scanned doesn't appear to be a valid LPN label!", "Invalid LPN Label", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // check for closing an lpn
                if (m_CurrentLPNScan != null && m_CurrentAssetScans.Count > 0 && m_CurrentLPNScan == TheBarcode)
                {
                    // Rescanning the open LPN after at least one asset closes it; nothing in the
                    // tree changed, so the redraw at the end is skipped.
                    m_CurrentLPNScan = null;
                    m_CurrentAssetScans.Clear();
                    return;
                }

                // check if they forgot to close previous lpn
                if (m_CurrentLPNScan != null && m_CurrentAssetScans.Count > 0 && m_CurrentLPNScan != TheBarcode)
                {
                    // A different LPN is refused only while the open one has assets; an open LPN
                    // with no assets is simply replaced by the new one.
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("You must close the previous LPN (" + m_CurrentLPNScan + ") with Assets by scanning the LPN again!", "LPN Not Closed", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // check if lpn is already scanned
                if (LPNExist(TheBarcode) || MatrixMobileAdHocConsol.ParentPackageExists(TheBarcode))
                {
                    // Also catches rescanning the open LPN before any asset was added, since only
                    // an LPN with assets can be closed. Uploaded labels are found through
                    // ParentPackageExists.
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("LPN " + TheBarcode + " has already been scanned!", "LPN Already Scanned", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // if we made it this far then its a valid lpn so add it to the dealer
                AddLPNToDealer(TheBarcode);
                // The new LPN becomes the open one. Disabling the combo keeps the dealer fixed
                // until Load succeeds or Reset is used.
                m_CurrentLPNScan = TheBarcode;
                this.cboDealer.Enabled = false;
            }

            // PART SCAN
            else if ((ConfigurationManager.PartPreambles ?? string.Empty).IndexOf(TheBarcode.Substring(0, 1)) > -1 ||
                (string.IsNullOrEmpty(ConfigurationManager.PartPreambles) && ConfigurationManager.UsingParts == "Y"))
            {
                // Taken for a part preamble, or, with no part preambles and UsingParts "Y", for
                // any remaining barcode. Because the LPN branch is tested first, with both
                // preamble lists empty the UsingParts flag alone decides between LPN and part.
                if (!string.IsNullOrEmpty(ConfigurationManager.PartPreambles))
                {
                    //remove preamble
                    TheBarcode = TheBarcode.Substring(1);
                }

                // check if an lpn was scanned first
                if (m_CurrentLPNScan == null)
                {
                    // Parts have no duplicate check, so the same part number can be added several
                    // times; the quantities are summed per part number at upload.
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("Parts must be assigned to a LPN!", "No LPN", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }                

                // get the quantity of parts
                using (PartQuantity pq = new PartQuantity())
                {
                    // After OK the quantity is read from
                    // MatrixMobileAdHocConsol.CurrentPartQuantity rather than from the dialog
                    // object; Cancel adds nothing but the tree is still redrawn.
                    if (pq.ShowDialog() == DialogResult.OK)
                    {
                        AddAssetToLPN(m_CurrentLPNScan, TheBarcode, true, MatrixMobileAdHocConsol.CurrentPartQuantity);
                        m_CurrentAssetScans.Add(new ChildPackage(TheBarcode, true, MatrixMobileAdHocConsol.CurrentPartQuantity, false, null));
                    }
                }
            }

            // INVALID SCAN
            else
            {
                Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                MessageBox.Show("The LPN label you scanned doesn't appear to be a valid LPN label!", "Invalid LPN Label", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // reload dealer tree with updates
            tvDealer.Nodes.Clear();
            // Every branch that changed the tree falls through to this redraw; LoadDealer also
            // clears the nodes itself.
            LoadDealer();
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// SelectedValue is the DealerAlias, since ValueMember is DealerAlias, and GetLocation
        /// looks the dealer up by it. Switching drops the open-LPN state, while the previous dealer
        /// object keeps its own ScannedParentPackages.
        /// </summary>
        private void cboDealer_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tvDealer.Nodes.Clear();
            Dealer Dealer = MatrixMobileAdHocConsol.GetLocation(this.cboDealer.SelectedValue.ToString());

            // set current dealer
            m_CurrentDealer = Dealer;
            m_CurrentLPNScan = null;
            m_CurrentAssetScans.Clear();

            LoadDealer();
        }

        /// <summary>
        /// Tab 1 (Assets) and tab 2 (Load Status) are rebuilt from all locations each time they are
        /// shown; tab 0 is kept current by the scan handler.
        /// </summary>
        private void tcLoadStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.tcLoadStatus.SelectedIndex)
            {
                case 1:
                    LoadAssets();
                    break;
                case 2:
                    LoadStatus();
                    break;
            }
        }

        /// <summary>
        /// Closing is cancelled while the dealer has unsent LPNs or an LPN with assets is still
        /// open; otherwise the scanner is released before the form closes.
        /// </summary>
        private void LoadTrip_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_CurrentDealer.ScannedParentPackages.Count > 0)
            {
                MessageBox.Show("You must complete the load for a dealer before leaving!", 
                    "Complete Load", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                e.Cancel = true;
                return;
            }
            if (m_CurrentLPNScan != null && m_CurrentAssetScans.Count > 0)
            {
                MessageBox.Show("You must close the previous LPN (" + m_CurrentLPNScan + ") with Assets by scanning the LPN again!", "LPN Not Closed", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                e.Cancel = true;
            }
            else
            {
                // The notifier is removed and the pending read flushed before the reader and its
                // buffer are disposed.
                StopRead();
                TermReader();

                this.DialogResult = DialogResult.OK;
            }
        }

        #endregion

        #region Dealer Screen Methods

        /// <summary>
        /// The tree has three levels: dealer root, LPN, asset. The root cannot be removed. Removing
        /// the open LPN also closes it; otherwise m_CurrentLPNScan and m_CurrentAssetScans are left
        /// unchanged.
        /// </summary>
        private void miRemove_Click(object sender, EventArgs e)
        {
            // get currnet tree node
            if (this.tvDealer.SelectedNode == null)
            {
                // With no node selected nothing is removed and the tree is not redrawn.
                MessageBox.Show("You must select a package to unload!", "Select a Package", MessageBoxButtons.OK, 
                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            // The dealer root node cannot be removed; the method returns without a redraw.
            if (this.tvDealer.SelectedNode.Parent == null)
            {
                // parent node selected
                return;
            }
            // A node with a grandparent is an asset, and its parent's text is the LPN id. A part's
            // node text carries " (qty n)" after its id.
            if (this.tvDealer.SelectedNode.Parent.Parent != null)
            {
                if (MessageBox.Show("Are you sure you want to remove this tote?", 
                    "Remove Tote", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Split(' ')[0] drops a part's quantity suffix, e.g. "P100 (qty 3)" gives
                    // "P100". Only the first child with that id is removed, so for a part scanned
                    // twice one entry goes; m_CurrentAssetScans is left unchanged.
                    RemoveAssetFromLPN(this.tvDealer.SelectedNode.Parent.Text, this.tvDealer.SelectedNode.Text.Split(' ')[0]);
                }
                else
                {
                    return;
                }
            }
            else
            {
                if (MessageBox.Show("Are you sure you want to remove this package?",
                    "Remove Package", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    RemoveLPNFromDealer(this.tvDealer.SelectedNode.Text);
                    // Removing the open LPN also closes it, so m_CurrentLPNScan never names an LPN
                    // that has left the dealer's list.
                    if (m_CurrentLPNScan == this.tvDealer.SelectedNode.Text)
                    {
                        m_CurrentLPNScan = null;
                        m_CurrentAssetScans.Clear();
                    }
                }
                else
                {
                    return;
                }
            }

            // Cancelling either confirmation returns before this, leaving the tree as it was.
            LoadDealer();
        }

        /// <summary>
        /// Only the current dealer's unsent LPNs are discarded; other locations' scans and uploaded
        /// packages are untouched. The combo is re-enabled so another dealer can be chosen.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // should never hit this but just in case
            if (m_CurrentDealer.ScannedParentPackages.Count == 0) return;

            // ask to reset
            if (MessageBox.Show("Are you sure you want to reset all scans for this dealer?",
                "Reset Scans", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Reset discards unsent scans only; anything already uploaded stays in the stop's
                // loaded packages.
                m_CurrentDealer.ScannedParentPackages.Clear();
                m_CurrentLPNScan = null;
                m_CurrentAssetScans.Clear();
                this.m_ShipmentsUploaded = false;
                LoadDealer();
                this.cboDealer.Enabled = true;
            }
        }

        /// <summary>
        /// Needs at least one unsent LPN, a confirmation and a reachable server; on success the
        /// dealer's scans are cleared and its shipment count goes up by one.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (m_CurrentDealer.ScannedParentPackages.Count == 0)
            {
                MessageBox.Show("At least one LPN is required!", 
                    "LPN Required", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            if (MessageBox.Show("Are you sure you want to complete the load for this dealer?",
                "Complete Load", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // verify connection to matrix
                if (!Controller.ServerStatus(true)) return;

                // Read once for all totes: each tote's CONTAINER_TYPE is the first
                // containerPreambleLen characters of its id, e.g. length 2 and "TB00123" give
                // "TB".
                int containerPreambleLen = ConfigurationManager.ContainerPreambleLength;

                // upload shipment
                if (!m_ShipmentsUploaded)
                {
                    // One timestamp is used for both LOADED_DATETIME on the document and
                    // SHIP_DATETIME on the shipment.
                    DateTime shipDateTime = DateTime.Now;

                    // create packages object to hold containers and lpns
                    List<AdHocPackage> packageList = new List<AdHocPackage>();

                    // create parts object to holds the loaded parts
                    List<AdHocPart> partList = new List<AdHocPart>();
                    
                    // create shipment load object
                    AdHocShipmentLoadedDoc loadDoc = new AdHocShipmentLoadedDoc();
                    // BusinessUnitId and, below, CustomerId are read through .Value, so both must
                    // be configured before Load.
                    loadDoc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                    loadDoc.TRIP_INSTANCE_ID = MatrixMobileAdHocConsol.Trip.TRIP_INSTANCE_ID;
                    loadDoc.STOP_DETAIL_INSTANCE_ID = m_CurrentDealer.StopDetailInstanceId;
                    loadDoc.LOADED_DATETIME = shipDateTime;
                    loadDoc.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
                    loadDoc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
                    
                    // create shipment object
                    AdHocShipment shipment = new AdHocShipment();
                    shipment.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                    shipment.CUSTOMER_ID = ConfigurationManager.CustomerId.Value;
                    shipment.SHIP_DATETIME = shipDateTime;
                    shipment.DELIVERY_DATETIME = m_CurrentDealer.DeliveryDateTime;
                    shipment.SHIPFROM_ALIAS = ConfigurationManager.LocationAlias;
                    // A master route load names its dealers "alias - route"; the shipment goes to the alias.
                    shipment.SHIPTO_ALIAS = m_CurrentDealer.DealerAlias.Split(new string[] { " - " }, StringSplitOptions.None)[0];
                    shipment.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;

                    // create dictionary to hold parts with quantities
                    Dictionary<string, int> dict = new Dictionary<string, int>();
                    // Part quantities are summed by part number across every LPN, e.g. P1 with
                    // quantity 3 under one LPN and quantity 2 under another give a single
                    // AdHocPart P1 with 5; the per-LPN amounts still go into each LPN's Details
                    // below.
                    foreach (ParentPackage LPN in m_CurrentDealer.ScannedParentPackages)
                    {
                        foreach (ChildPackage Asset in LPN.ChildPackages.Where(a => a.IsPart == true))
                        {
                            if (dict.ContainsKey(Asset.ChildPackageId))
                            {
                                dict[Asset.ChildPackageId] += Asset.PartQuantity;
                            }
                            else
                            {
                                dict.Add(Asset.ChildPackageId, Asset.PartQuantity);
                            }
                        }
                    }
                    // map dictionary entries to parts list
                    foreach (KeyValuePair<string, int> item in dict)
                    {
                        partList.Add(new AdHocPart { PART_NUMBER = item.Key, QUANTITY = item.Value });
                    }
                    shipment.Parts = partList.ToArray();


                    // now insert all of the LPN's and containers
                    foreach (ParentPackage LPN in m_CurrentDealer.ScannedParentPackages)
                    {
                        // Each LPN becomes a type 1 package; its totes are added to the same flat
                        // list right after it as type 2 packages linked back by
                        // PARENT_PACKAGE_LABEL, while its parts become its Details.
                        AdHocPackage package = new AdHocPackage();
                        List<AdHocPackageDetail> pkgDetailList = new List<AdHocPackageDetail>();

                        // add LPN package
                        package.PACKAGE_LABEL = LPN.ParentPackageId;
                        package.PACKAGE_TYPE_ID = 1;
                        packageList.Add(package);

                        // add assets
                        foreach (ChildPackage asset in LPN.ChildPackages)
                        {
                            if (asset.IsPart == true)
                            {
                                AdHocPackageDetail packageDetail = new AdHocPackageDetail();
                                packageDetail.PART_NUMBER = asset.ChildPackageId;
                                packageDetail.QUANTITY = asset.PartQuantity;
                                pkgDetailList.Add(packageDetail);
                            }
                            else
                            {
                                // Add tote package
                                AdHocPackage toteAsset = new AdHocPackage();
                                toteAsset.PARENT_PACKAGE_LABEL = LPN.ParentPackageId;
                                toteAsset.PACKAGE_LABEL = asset.ChildPackageId;
                                toteAsset.PACKAGE_TYPE_ID = 2;

                                // Preamble Length
                                toteAsset.CONTAINER_TYPE = asset.ChildPackageId.Substring(0, containerPreambleLen);

                                packageList.Add(toteAsset);
                            }
                        }
                        package.Details = pkgDetailList.ToArray();
                    }

                    // Add shipment to shipment load doc
                    loadDoc.SHIPMENT = shipment;

                    // Add packages to shipment object
                    shipment.PACKAGES = packageList.ToArray();

                    // insert shipment
                    int? result = Controller.InsertShipment(loadDoc);
                    // InsertShipment signals failure with null. Only after success are the LPNs
                    // added to the stop's loaded packages that the duplicate checks consult, so
                    // after a failure the same labels can be sent again by a retry.
                    if (result != null)
                    {
                        // The flag lets the block below tell success from failure; on failure it
                        // stays false and everything scanned is kept for another try.
                        this.m_ShipmentsUploaded = true;

                        // increase dealer count
                        m_CurrentDealer.ShipmentCount = m_CurrentDealer.ShipmentCount + 1;

                        // add lpns and their assets to the stop's loaded packages
                        foreach (ParentPackage LPN in m_CurrentDealer.ScannedParentPackages)
                        {
                            // Each unsent LPN is marked loaded before being recorded for the stop.
                            LPN.IsLoaded = true;
                        }
                        // A new list is passed because ScannedParentPackages is cleared right
                        // after; the ParentPackage objects themselves are shared with it.
                        MatrixMobileAdHocConsol.AddPackagesForStop(m_CurrentDealer.StopDetailInstanceId, new List<ParentPackage>(m_CurrentDealer.ScannedParentPackages));
                    }
                }

                // stop if it still didn't work
                if (!m_ShipmentsUploaded)
                {
                    // The scans and open-LPN state are left as they were, so pressing Load again
                    // resends the same shipment.
                    MessageBox.Show("The shipment was not loaded successfully.  Check connection and try again!", 
                        "Shipment Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
      
                // now reset the dealer screen
                if (this.m_ShipmentsUploaded)
                {
                    // After success the dealer's scans are cleared, and these labels are from then
                    // on rejected as already scanned through the stop's loaded packages.
                    m_CurrentDealer.ScannedParentPackages.Clear();
                    m_CurrentLPNScan = null;
                    m_CurrentAssetScans.Clear();
                    this.m_ShipmentsUploaded = false;
                    // The redraw now shows only the root with the raised shipment count.
                    LoadDealer();

                    this.cboDealer.Enabled = true;

                    MessageBox.Show("The shipment & containers were loaded successfully!", 
                        "Load Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
        }
        
        #endregion

        #region Helper Methods

        /// <summary>
        /// Compares ordinal and case-sensitive against the current dealer's unsent LPNs only.
        /// Uploaded LPNs are checked through MatrixMobileAdHocConsol.ParentPackageExists.
        /// </summary>
        private bool LPNExist(string LPN)
        {
            foreach (ParentPackage item in m_CurrentDealer.ScannedParentPackages)
            {
                if (item.ParentPackageId == LPN) return true;
            }
            return false;
        }

        /// <summary>
        /// Searches every LPN of the current dealer, closed ones included, and compares ids
        /// regardless of IsPart, so a tote whose number equals an already scanned part number is
        /// also reported as scanned.
        /// </summary>
        private bool AssetExist(string AssetId)
        {
            foreach (ParentPackage item in m_CurrentDealer.ScannedParentPackages)
            {
                foreach (ChildPackage asset in item.ChildPackages)
                {
                    if (asset.ChildPackageId == AssetId) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first LPN with that id in the given dealer's list, or null when there is
        /// none.
        /// </summary>
        private ParentPackage GetLPN(Dealer Dealer, string LPNId)
        {
            foreach (ParentPackage item in Dealer.ScannedParentPackages)
            {
                if (item.ParentPackageId == LPNId)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first child with that id, or null; with repeated part scans only the
        /// earliest match is found.
        /// </summary>
        private ChildPackage GetAsset(ParentPackage LPN, string AssetId)
        {
            foreach (ChildPackage asset in LPN.ChildPackages)
            {
                if (asset.ChildPackageId == AssetId)
                {
                    return asset;
                }
            }
            return null;
        }

        private void AddLPNToDealer(string LPNId)
        {
            m_CurrentDealer.ScannedParentPackages.Add(new ParentPackage(LPNId, false, null));
        }

        private void AddAssetToLPN(string LPNId, string AssetId, bool isPart, int partQuantity)
        {
            // Dereferences the lookup without a null test; this relies on LPNId being the open
            // LPN, and each path that takes that LPN out of the list also clears m_CurrentLPNScan.
            ParentPackage LPN = GetLPN(m_CurrentDealer, LPNId);
            // The fourth argument is the inverse of isPart, matching the ChildPackage that
            // HandleData adds to m_CurrentAssetScans for a tote.
            LPN.ChildPackages.Add(new ChildPackage(AssetId, isPart, partQuantity, !isPart, null));
        }

        private void RemoveLPNFromDealer(string LPNId)
        {
            ParentPackage LPN = GetLPN(m_CurrentDealer, LPNId);
            // The LPN's assets go with it, since they are held in its own ChildPackages.
            m_CurrentDealer.ScannedParentPackages.Remove(LPN);            
        }

        private void RemoveAssetFromLPN(string LPNId, string AssetId)
        {
            ParentPackage LPN = GetLPN(m_CurrentDealer, LPNId);
            ChildPackage Asset = GetAsset(LPN, AssetId);
            // Removes the first child with that id; others with the same id stay.
            LPN.ChildPackages.Remove(Asset);
        }

        /// <summary>
        /// Shows only the current dealer's unsent LPNs; the root text carries the alias and
        /// shipment count, e.g. "D100 - Loaded Shipments: 2".
        /// </summary>
        private void LoadDealer()
        {
            this.tvDealer.Nodes.Clear();

            // first load the current values from this session
            TreeNode dealerNode = new TreeNode(m_CurrentDealer.DealerAlias + " - Loaded Shipments: " + m_CurrentDealer.ShipmentCount.ToString());
            foreach (ParentPackage LPN in m_CurrentDealer.ScannedParentPackages)
            {
                TreeNode LPNNode = new TreeNode(LPN.ParentPackageId);

                foreach (ChildPackage asset in LPN.ChildPackages)
                {
                    TreeNode assetNode;
                    if (asset.IsPart == true)
                    {
                        // This "id (qty n)" form is what miRemove_Click splits on the first space
                        // to recover the part number.
                        assetNode = new TreeNode(asset.ChildPackageId + " (qty " + asset.PartQuantity + ")");
                    }
                    else
                    {
                        assetNode = new TreeNode(asset.ChildPackageId);
                    }
                    LPNNode.Nodes.Add(assetNode);
                }
                dealerNode.Nodes.Add(LPNNode);
            }
            this.tvDealer.Nodes.Add(dealerNode);
            this.tvDealer.ExpandAll();
        }

        /// <summary>
        /// One flat node per location with its count of successful uploads.
        /// </summary>
        private void LoadStatus()
        {
            this.tvLoadStatus.Nodes.Clear();

            // load dealer status            
            List<Dealer> dealerObjList = MatrixMobileAdHocConsol.GetLocations();
            foreach (Dealer dealer in dealerObjList)
            {
                TreeNode dealerNode = new TreeNode(dealer.DealerAlias + " - Loaded Shipments: " + dealer.ShipmentCount.ToString());
                this.tvLoadStatus.Nodes.Add(dealerNode);
            }
            
            // expand all nodes
            this.tvLoadStatus.ExpandAll();
        }

        /// <summary>
        /// Gathers unsent assets of every location; ids starting with "T" or "A" count as totes,
        /// and everything else, parts included, is counted and listed under Cages.
        /// </summary>
        private void LoadAssets()
        {
            this.tvAssets.Nodes.Clear();

            List<Dealer> dealerObjList = MatrixMobileAdHocConsol.GetLocations();
            int toteCount = 0;
            int cageCount = 0;
            TreeNode TotesNode = new TreeNode("Totes");
            TreeNode CagesNode = new TreeNode("Cages");

            // loop through all the assets of every dealer
            foreach (Dealer dealer in dealerObjList)
            {
                foreach (ParentPackage lpn in dealer.ScannedParentPackages)
                {
                    foreach (ChildPackage asset in lpn.ChildPackages)
                    {
                        TreeNode AssetNode;
                        if (asset.IsPart == true)
                        {
                            AssetNode = new TreeNode(asset.ChildPackageId + " (qty " + asset.PartQuantity + ")");
                        }
                        else
                        {
                            AssetNode = new TreeNode(asset.ChildPackageId);
                        }
                        
                        // add totes and cages seperately
                        if (asset.ChildPackageId.StartsWith("T") || asset.ChildPackageId.StartsWith("A"))
                        {
                            TotesNode.Nodes.Add(AssetNode);
                            toteCount += 1;
                        }
                        else
                        {
                            CagesNode.Nodes.Add(AssetNode);
                            cageCount += 1;
                        }
                    }
                }
            }

            this.tvAssets.Nodes.Add(TotesNode);
            this.tvAssets.Nodes.Add(CagesNode);

            // The labels show the totals of the two groups; "000" is only the designer's initial
            // text.
            this.lblToteCount.Text = toteCount.ToString();
            this.lblCageCount.Text = cageCount.ToString();

            this.tvAssets.ExpandAll();
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private TabControl tcLoadStatus;
        private TabPage tpDealer;
        private TreeView tvDealer;
        private TabPage tpAssets;
        private ComboBox cboDealer;
        private Label label1;
        private TreeView tvAssets;
        private Label lblToteCount;
        private Label label2;
        private Label lblCageCount;
        private Label label5;
        private TabPage tpLoadStatus;
        private TreeView tvLoadStatus;
        private ContextMenu cmDealerTree;
        private MenuItem miRemove;
        private Button btnReset;
        private Button btnLoad;

        /// <summary>
        /// The scanner reader is released in LoadTrip_Closing through TermReader, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the combo, tab, button, menu and Closing handlers, so it must
        /// run before the constructor binds the dealer list.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcLoadStatus = new TabControl();
            this.tpDealer = new TabPage();
            this.btnReset = new Button();
            this.btnLoad = new Button();
            this.cboDealer = new ComboBox();
            this.label1 = new Label();
            this.tvDealer = new TreeView();
            this.cmDealerTree = new ContextMenu();
            this.miRemove = new MenuItem();
            this.tpAssets = new TabPage();
            this.lblCageCount = new Label();
            this.label5 = new Label();
            this.lblToteCount = new Label();
            this.label2 = new Label();
            this.tvAssets = new TreeView();
            this.tpLoadStatus = new TabPage();
            this.tvLoadStatus = new TreeView();
            this.tcLoadStatus.SuspendLayout();
            this.tpDealer.SuspendLayout();
            this.tpAssets.SuspendLayout();
            this.tpLoadStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcLoadStatus
            // 
            this.tcLoadStatus.Controls.Add(this.tpDealer);
            this.tcLoadStatus.Controls.Add(this.tpAssets);
            this.tcLoadStatus.Controls.Add(this.tpLoadStatus);
            this.tcLoadStatus.Dock = DockStyle.None;
            this.tcLoadStatus.Location = new Point(0, 3);
            this.tcLoadStatus.Name = "tcLoadStatus";
            this.tcLoadStatus.SelectedIndex = 0;
            this.tcLoadStatus.Size = new Size(240, 291);
            this.tcLoadStatus.TabIndex = 33;
            this.tcLoadStatus.SelectedIndexChanged += new EventHandler(this.tcLoadStatus_SelectedIndexChanged);
            // 
            // tpDealer
            // 
            this.tpDealer.Controls.Add(this.btnReset);
            this.tpDealer.Controls.Add(this.btnLoad);
            this.tpDealer.Controls.Add(this.cboDealer);
            this.tpDealer.Controls.Add(this.label1);
            this.tpDealer.Controls.Add(this.tvDealer);
            this.tpDealer.Location = new Point(0, 0);
            this.tpDealer.Name = "tpDealer";
            this.tpDealer.Size = new Size(240, 268);
            this.tpDealer.Text = "Dealer";
            // 
            // btnReset
            // 
            this.btnReset.Location = new Point(3, 241);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(95, 25);
            this.btnReset.TabIndex = 36;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new Point(142, 241);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new Size(95, 25);
            this.btnLoad.TabIndex = 35;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
            // 
            // cboDealer
            // 
            this.cboDealer.DisplayMember = "DealerAlias";
            this.cboDealer.Location = new Point(75, 1);
            this.cboDealer.Name = "cboDealer";
            this.cboDealer.Size = new Size(162, 22);
            this.cboDealer.TabIndex = 33;
            this.cboDealer.ValueMember = "DealerAlias";
            this.cboDealer.SelectedIndexChanged += new EventHandler(this.cboDealer_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label1.Location = new Point(9, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 20);
            this.label1.Text = "Dealer:";
            this.label1.TextAlign = ContentAlignment.TopRight;
            // 
            // tvDealer
            // 
            this.tvDealer.Anchor = AnchorStyles.None;
            this.tvDealer.ContextMenu = this.cmDealerTree;
            this.tvDealer.Location = new Point(3, 27);
            this.tvDealer.Name = "tvDealer";
            this.tvDealer.Size = new Size(234, 212);
            this.tvDealer.TabIndex = 1;
            // 
            // cmDealerTree
            // 
            this.cmDealerTree.MenuItems.Add(this.miRemove);
            // 
            // miRemove
            // 
            this.miRemove.Text = "Remove Package";
            this.miRemove.Click += new EventHandler(this.miRemove_Click);
            // 
            // tpAssets
            // 
            this.tpAssets.Controls.Add(this.lblCageCount);
            this.tpAssets.Controls.Add(this.label5);
            this.tpAssets.Controls.Add(this.lblToteCount);
            this.tpAssets.Controls.Add(this.label2);
            this.tpAssets.Controls.Add(this.tvAssets);
            this.tpAssets.Location = new Point(0, 0);
            this.tpAssets.Name = "tpAssets";
            this.tpAssets.Size = new Size(240, 268);
            this.tpAssets.Text = "Assets";
            // 
            // lblCageCount
            // 
            this.lblCageCount.Location = new Point(205, 5);
            this.lblCageCount.Name = "lblCageCount";
            this.lblCageCount.Size = new Size(32, 19);
            this.lblCageCount.Text = "000";
            // 
            // label5
            // 
            this.label5.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label5.Location = new Point(118, 5);
            this.label5.Name = "label5";
            this.label5.Size = new Size(85, 20);
            this.label5.Text = "Total Cages:";
            this.label5.TextAlign = ContentAlignment.TopRight;
            // 
            // lblToteCount
            // 
            this.lblToteCount.Location = new Point(85, 5);
            this.lblToteCount.Name = "lblToteCount";
            this.lblToteCount.Size = new Size(32, 19);
            this.lblToteCount.Text = "000";
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.label2.Location = new Point(5, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(78, 20);
            this.label2.Text = "Total Totes:";
            this.label2.TextAlign = ContentAlignment.TopRight;
            // 
            // tvAssets
            // 
            this.tvAssets.Anchor = AnchorStyles.None;
            this.tvAssets.Location = new Point(-1, 25);
            this.tvAssets.Name = "tvAssets";
            this.tvAssets.Size = new Size(234, 238);
            this.tvAssets.TabIndex = 2;
            // 
            // tpLoadStatus
            // 
            this.tpLoadStatus.Controls.Add(this.tvLoadStatus);
            this.tpLoadStatus.Location = new Point(0, 0);
            this.tpLoadStatus.Name = "tpLoadStatus";
            this.tpLoadStatus.Size = new Size(232, 265);
            this.tpLoadStatus.Text = "Load Status";
            // 
            // tvLoadStatus
            // 
            this.tvLoadStatus.Location = new Point(3, 0);
            this.tvLoadStatus.Name = "tvLoadStatus";
            this.tvLoadStatus.Size = new Size(234, 265);
            this.tvLoadStatus.TabIndex = 2;
            // 
            // LoadTrip
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.tcLoadStatus);
            this.MinimizeBox = false;
            this.Name = "LoadTrip";
            this.Text = "Load Trip";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.LoadTrip_Closing);
            this.tcLoadStatus.ResumeLayout(false);
            this.tpDealer.ResumeLayout(false);
            this.tpAssets.ResumeLayout(false);
            this.tpLoadStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
