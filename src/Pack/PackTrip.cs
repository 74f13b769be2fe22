/*
 * Scans reach Reader_ScanNotify from the Symbol reader; each successful read goes to HandleData,
 * which classifies it, adds ParentPackage and ChildPackage objects to the current dealer's
 * ScannedParentPackages and redraws the pending tree, and then the reader is armed again. Between
 * events the state lives in m_CurrentDealer, m_CurrentParent (the open package) and
 * m_StagedPackages, which LoadStaged refills from each staging document and the duplicate check
 * consults. A dealer becomes current only in SelectDealer, once its staging delivery id is known.
 * Pack flattens the pending scans into AdHocPackage records for Controller, and the Staged tab's
 * buttons act on the same delivery.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Symbol.Barcode;
using Elsazo.MatrixMobile.CF.DomainObjects;

using log4net;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Pack
{
    /// <summary>
    /// Packs one dealer at a time into freight staging: scan a dealer, open a parent package (master
    /// label or LPN), add its children, then close it by scanning it again. Pack sends the dealer's
    /// pending scans to its staging delivery. The Staged tab works on what is already staged.
    /// </summary>
    public class PackTrip : Form
    {
        // the dealer being packed
        private Dealer m_CurrentDealer;

        // the open parent package that scans are added to
        private ParentPackage m_CurrentParent;

        // the packages already staged for the current dealer's stop
        private List<ParentPackage> m_StagedPackages = new List<ParentPackage>();

        // Handle all of the scanner processing
        private Reader m_Reader;
        /// <summary>
        /// Text buffer handed to each Read call; Reader_ScanNotify takes the result through
        /// GetNextReaderData rather than from this field.
        /// </summary>
        private ReaderData m_ReaderData;
        /// <summary>
        /// Kept in a field so StartRead can remove and re-add the same handler, leaving one
        /// subscription however often reads restart.
        /// </summary>
        private EventHandler ScanEventHandler;
        private static ILog log = LogManager.GetLogger(typeof(PackTrip));

        public PackTrip()
        {
            InitializeComponent();

            // The wait cursor covers loading the dealers and starting the scanner, and is reset at
            // the end of the constructor.
            Cursor.Current = Cursors.WaitCursor;

            // No dealer is chosen at first, so a dealer is started only by the driver's choice or
            // a scan.
            this.cboDealer.SelectedIndexChanged -= new EventHandler(this.cboDealer_SelectedIndexChanged);
            this.cboDealer.DataSource = MatrixMobileAdHocConsol.GetLocations();
            // -1 clears the selection made by the binding while the handler is still detached.
            this.cboDealer.SelectedIndex = -1;
            this.cboDealer.SelectedIndexChanged += new EventHandler(this.cboDealer_SelectedIndexChanged);

            // Unrelease is offered only when the configuration allows it; Release has no such
            // switch.
            this.btnUnrelease.Enabled = ConfigurationManager.AllowPackingUnrelease;

            // Start the scanning process
            StartRead();

            Cursor.Current = Cursors.Default;
        }

        #region Scanner Processing Methods

        /// <summary>
        /// Returns true only when it creates the reader; with a reader already present it does
        /// nothing, so StartRead can call it before every read. On failure the error is logged and
        /// shown to the driver.
        /// </summary>
        private bool InitReader()
        {
            if (m_Reader != null)
                return false;

            try
            {
                m_Reader = new Reader(MatrixMobileAdHocConsol.ScannerName);
                m_ReaderData = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);
                ScanEventHandler = new EventHandler(Reader_ScanNotify);
                m_Reader.Actions.Enable();
                return true;
            }
            catch (Exception exc)
            {
                log.Error("Error Initializing Reader: " + exc.Message);
                MessageBox.Show("Error Initializing Scanner!\n\nPlease verify the following:\n\n" +
                    "* The Symbol SDK is installed\n\n" +
                    "* No other applications are running that use the scanner", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Disables before disposing, and nulls both fields so a later InitReader builds a fresh
        /// reader.
        /// </summary>
        private void TermReader()
        {
            if (m_Reader != null)
            {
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

        private void StartRead()
        {
            // The result is ignored; the null checks below decide whether to read, which covers
            // both a new and an existing reader.
            InitReader();

            if (m_Reader != null && m_ReaderData != null)
            {
                // Removing before adding keeps a single subscription, since this runs again after
                // every successful scan.
                m_Reader.ReadNotify -= ScanEventHandler;
                m_Reader.ReadNotify += ScanEventHandler;
                // Queues one read; Reader_ScanNotify fires when it completes, and in this class
                // another read is queued only by calling StartRead again.
                m_Reader.Actions.Read(m_ReaderData);
            }
        }

        /// <summary>
        /// Detaches the handler and flushes the pending read but keeps the reader; TermReader frees
        /// it.
        /// </summary>
        private void StopRead()
        {
            if (m_Reader != null)
            {
                m_Reader.ReadNotify -= ScanEventHandler;
                m_Reader.Actions.Flush();
            }
        }

        private void Reader_ScanNotify(Object sender, EventArgs e)
        {
            ReaderData TheReaderData = m_Reader.GetNextReaderData();

            // Only a successful read queues the next one; after any other result this class queues
            // no further read.
            if (TheReaderData.Result == Results.SUCCESS)
            {
                // HandleData runs first, so while one of its message boxes is open the next read
                // is not yet queued.
                HandleData(TheReaderData);

                // Start another read
                StartRead();
            }
        }

        /// <summary>
        /// Classifies a scan by the dealer, master label, container, LPN and part preambles, in
        /// that order, as LoadTrip does.
        /// </summary>
        private void HandleData(ReaderData TheReaderData)
        {
            string TheBarcode = TheReaderData.Text;
            // The first character is the preamble. Each preamble setting is searched for it with
            // IndexOf, so a setting lists single-character preambles: with master preambles "MX",
            // a scan starting with M or X is a master label.
            string preamble = TheBarcode.Substring(0, 1);

            // DEALER SCAN
            if (ConfigurationManager.DealerPreamble != null && TheBarcode.StartsWith(ConfigurationManager.DealerPreamble))
            {
                // A dealer scan cannot change dealers while the current one has pending parent
                // packages; LoadPending disables the dealer list for the same reason.
                if (m_CurrentDealer != null && m_CurrentDealer.ScannedParentPackages.Count > 0)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("You must pack the scans for a dealer before changing dealers!",
                        "Complete Pack", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // Drops the first character. Example: "D1234567" gives "1234567", seven
                // characters, and the step below removes the seventh to leave "123456"; a
                // six-character number is used as is.
                string DealerNbr = TheBarcode.Substring(1);

                // Removes the check digit
                if (DealerNbr.Length == 7)
                {
                    DealerNbr = DealerNbr.Remove(6, 1);
                }

                // A null result means the number is not one of this trip's dealers, and the scan
                // is refused.
                Dealer dealer = MatrixMobileAdHocConsol.CheckLocation(DealerNbr);
                if (dealer == null)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("Invalid Dealer for this Trip!",
                        "Dealer Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // SelectDealer can leave no dealer current when staging cannot be started.
                SelectDealer(dealer);
                return;
            }

            // An LPN may choose the dealer when none is chosen yet
            bool lpnScan = (ConfigurationManager.MasterLabelPreambles ?? string.Empty).IndexOf(preamble) < 0 &&
                (ConfigurationManager.ContainerPreambles ?? string.Empty).IndexOf(preamble) < 0 &&
                ((ConfigurationManager.LPNPreambles ?? string.Empty).IndexOf(preamble) > -1 ||
                (string.IsNullOrEmpty(ConfigurationManager.LPNPreambles) && ConfigurationManager.UsingParts != "Y"));
            // lpnScan is true when the first character is in neither the master nor the container
            // list and is either in the LPN list or, with no LPN list set, parts are not in use.
            // Example: with no LPN list and UsingParts other than "Y", every character outside the
            // master and container lists counts as an LPN, so the part branch below is never
            // reached. With a dealer already chosen, such an LPN is handled only as a package.
            if (m_CurrentDealer == null && lpnScan && ConfigurationManager.AllowDealerScanViaLPN)
            {
                // A null alias leaves no dealer, and the check below refuses the scan.
                string alias = MatrixMobileAdHocConsol.GetTrimmedDealer(TheBarcode);
                if (alias != null)
                {
                    SelectDealer(MatrixMobileAdHocConsol.GetLocation(alias));
                }
            }

            // Also reached when the LPN gave no dealer or SelectDealer could not start staging.
            if (m_CurrentDealer == null)
            {
                Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                MessageBox.Show("You must choose a dealer before scanning packages!",
                    "No Dealer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // MASTER LABEL SCAN
            if ((ConfigurationManager.MasterLabelPreambles ?? string.Empty).IndexOf(preamble) > -1)
            {
                string id = MatrixMobileAdHocConsol.TrimScanPreamble(TheBarcode, "Master");
                // Both bounds are inclusive: with a minimum of 10 and a maximum of 20, ids of 10
                // to 20 characters pass and one of 9 is refused.
                if (id.Length > ConfigurationManager.MasterLabelMaxLength || id.Length < ConfigurationManager.MasterLabelMinLength)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("The master label you scanned doesn't appear to be a valid master label!", "Invalid Master Label",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                // True means the scan closed the open parent or was refused; only false opens a
                // new parent.
                if (CloseOrCheckParent(id)) return;

                // The true flag marks a master, so LPNs scanned while it is open join it as
                // children.
                OpenParent(new ParentPackage(id, true, preamble));
            }

            // TOTE SCAN
            else if ((ConfigurationManager.ContainerPreambles ?? string.Empty).IndexOf(preamble) > -1)
            {
                // Both container check-digit settings are passed to ProcessBarCode, and its result
                // becomes the child id.
                string nbr = Utilities.ProcessBarCode(TheBarcode, ConfigurationManager.ContainerPreambleUsesCheckDigit, ConfigurationManager.ContainerPreambleIgnoreCheckDigit);
                // A container needs an open parent and must not already be loaded, staged or
                // pending.
                if (!CheckChild(nbr, "Assets")) return;

                // The fourth argument marks it as an asset, which Pack sends as package type 2
                // with a container type.
                m_CurrentParent.ChildPackages.Add(new ChildPackage(nbr, false, 0, true, preamble));
            }

            // LPN SCAN
            else if (lpnScan)
            {
                string id = MatrixMobileAdHocConsol.TrimScanPreamble(TheBarcode, "LPN");
                if (id.Length > ConfigurationManager.LPNMaxLength || id.Length < ConfigurationManager.LPNMinLength)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("The LPN label you scanned doesn't appear to be a valid LPN label!", "Invalid LPN Label",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // An LPN joins an open master label, otherwise it is a parent itself
                if (m_CurrentParent != null && m_CurrentParent.IsMaster)
                {
                    // Under a master the LPN is a child, so it needs the open master and must not
                    // be a duplicate.
                    if (!CheckChild(id, "LPNs")) return;
                    m_CurrentParent.ChildPackages.Add(new ChildPackage(id, false, 0, false, preamble));
                }
                else
                {
                    // With no parent open or an LPN parent open, the LPN becomes a parent:
                    // scanning the open LPN again closes it, and a new LPN replaces the open one
                    // only while that one has no children, leaving the childless one pending as
                    // its own parent.
                    if (CloseOrCheckParent(id)) return;
                    OpenParent(new ParentPackage(id, false, preamble));
                }
            }

            // PART SCAN
            else if ((ConfigurationManager.PartPreambles ?? string.Empty).IndexOf(preamble) > -1 ||
                (string.IsNullOrEmpty(ConfigurationManager.PartPreambles) && ConfigurationManager.UsingParts == "Y"))
            {
                string part = MatrixMobileAdHocConsol.TrimScanPreamble(TheBarcode, "Asset");
                // Parts need an open parent but skip RefuseScanned, so the same part may be added
                // more than once, each with its own quantity.
                if (m_CurrentParent == null)
                {
                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                    MessageBox.Show("Parts must be assigned to a parent package!", "No Parent",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                using (Dialogs.PartQuantity pq = new Dialogs.PartQuantity())
                {
                    // The quantity is read from MatrixMobileAdHocConsol.CurrentPartQuantity only
                    // after OK; any other result adds nothing.
                    if (pq.ShowDialog() == DialogResult.OK)
                    {
                        m_CurrentParent.ChildPackages.Add(new ChildPackage(part, true, MatrixMobileAdHocConsol.CurrentPartQuantity, false, preamble));
                    }
                }
            }

            // INVALID SCAN
            else
            {
                Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                MessageBox.Show("The label you scanned doesn't appear to be a valid package label!", "Invalid Label",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // Refused scans return above without this redraw; a cancelled part quantity still
            // redraws.
            LoadPending();
        }

        #endregion

        #region Event Methods

        private void cboDealer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 occurs when the selection is cleared, as in the constructor, and is not a dealer
            // choice.
            if (this.cboDealer.SelectedIndex < 0) return;

            // SelectedValue is the DealerAlias, the list's ValueMember.
            Dealer dealer = MatrixMobileAdHocConsol.GetLocation(this.cboDealer.SelectedValue.ToString());
            // SelectDealer sets SelectedItem, which fires this handler again; by then the dealer
            // is already current, so this check stops a second selection.
            if (dealer != m_CurrentDealer)
            {
                SelectDealer(dealer);
            }
        }

        /// <summary>
        /// Closing is refused while any dealer has scans not packed. The scanner is released only
        /// when the close goes ahead.
        /// </summary>
        private void PackTrip_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every dealer on the trip is checked, not only the current one, because each keeps
            // its own pending list.
            foreach (Dealer dealer in MatrixMobileAdHocConsol.GetLocations())
            {
                if (dealer.ScannedParentPackages.Count > 0)
                {
                    MessageBox.Show("You must pack the scans for dealer " + dealer.DealerAlias + " before leaving!",
                        "Complete Pack", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    e.Cancel = true;
                    return;
                }
            }

            // Reached only when nothing is pending, so a cancelled close keeps the scanner
            // reading.
            StopRead();
            TermReader();

            this.DialogResult = DialogResult.OK;
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Does nothing without pending scans, so no confirmation is asked.
            if (m_CurrentDealer == null || m_CurrentDealer.ScannedParentPackages.Count == 0) return;

            if (MessageBox.Show("Are you sure you want to reset all scans for this dealer?",
                "Reset Scans", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Only the pending scans are discarded; staged packages are untouched.
                m_CurrentDealer.ScannedParentPackages.Clear();
                m_CurrentParent = null;
                LoadPending();
            }
        }

        /// <summary>
        /// Sends the dealer's pending scans as one list: parents first, each followed by its
        /// children, which carry the parent's label.
        /// </summary>
        private void btnPack_Click(object sender, EventArgs e)
        {
            if (m_CurrentDealer == null || m_CurrentDealer.ScannedParentPackages.Count == 0)
            {
                MessageBox.Show("At least one package is required!",
                    "Package Required", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            if (MessageBox.Show("Are you sure you want to pack these packages for this dealer?",
                "Complete Pack", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            List<AdHocPackage> packageList = new List<AdHocPackage>();
            foreach (ParentPackage parent in m_CurrentDealer.ScannedParentPackages)
            {
                AdHocPackage package = new AdHocPackage();
                package.PACKAGE_LABEL = parent.ParentPackageId;
                package.PACKAGE_TYPE_ID = parent.IsMaster ? 3 : 1;
                packageList.Add(package);

                foreach (ChildPackage child in parent.ChildPackages)
                {
                    AdHocPackage childPackage = new AdHocPackage();
                    childPackage.PACKAGE_LABEL = child.ChildPackageId;
                    // Each child carries its parent's label, which is how the flat list keeps the
                    // tree.
                    childPackage.PARENT_PACKAGE_LABEL = parent.ParentPackageId;
                    if (child.IsPart)
                    {
                        // A part is type 4 with one detail row holding its number and quantity.
                        childPackage.PACKAGE_TYPE_ID = 4;
                        AdHocPackageDetail detail = new AdHocPackageDetail();
                        detail.PART_NUMBER = child.ChildPackageId;
                        detail.QUANTITY = child.PartQuantity;
                        childPackage.Details = new AdHocPackageDetail[] { detail };
                    }
                    else if (child.IsAsset)
                    {
                        childPackage.PACKAGE_TYPE_ID = 2;
                        // The container type is the id's first ContainerPreambleLength characters;
                        // with a length of 3, id "ABC12345" gives "ABC".
                        childPackage.CONTAINER_TYPE = child.ChildPackageId.Substring(0, ConfigurationManager.ContainerPreambleLength);
                    }
                    else
                    {
                        // Any other pending child is an LPN scanned under a master.
                        childPackage.PACKAGE_TYPE_ID = 1;
                    }
                    packageList.Add(childPackage);
                }
            }

            // A dealer only becomes current in SelectDealer after its delivery id is set, so Value
            // has a value here.
            int deliveryId = m_CurrentDealer.FreightStagingDeliveryId.Value;
            // On failure the pending scans stay, so Pack can be pressed again.
            if (!Controller.InsertFreightStaging(deliveryId, packageList.ToArray()))
            {
                MessageBox.Show("The packages were not packed successfully.  Check connection and try again!",
                    "Pack Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            m_CurrentDealer.ScannedParentPackages.Clear();
            m_CurrentParent = null;
            LoadPending();
            // m_StagedPackages is replaced with what the delivery returns, which the duplicate
            // check then uses; a null document leaves the previous list in place.
            LoadStaged(Controller.GetFreightStaging(deliveryId));

            MessageBox.Show("The packages were packed successfully!",
                "Pack Successful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (m_CurrentDealer == null) return;

            List<string> labels = new List<string>();
            List<string> children = new List<string>();
            // Parents and children are sent in one array. Checking a parent in the tree does not
            // check its children, so only ticked labels are sent.
            GetChosenLabels(labels, children);
            labels.AddRange(children);
            if (labels.Count == 0)
            {
                MessageBox.Show("You must choose the packages to remove!", "Choose Packages",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            if (MessageBox.Show("Are you sure you want to remove the chosen packages?",
                "Remove Packages", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                int deliveryId = m_CurrentDealer.FreightStagingDeliveryId.Value;
                // The tree is reloaded only after a successful removal.
                if (Controller.RemoveFreightStagingPackages(deliveryId, labels.ToArray()))
                {
                    LoadStaged(Controller.GetFreightStaging(deliveryId));
                }
            }
        }

        /// <summary>
        /// Moves the chosen child packages under the one chosen parent package.
        /// </summary>
        private void btnMove_Click(object sender, EventArgs e)
        {
            if (m_CurrentDealer == null) return;

            List<string> parents = new List<string>();
            List<string> children = new List<string>();
            GetChosenLabels(parents, children);
            // Needs exactly one ticked parent as the target and at least one ticked child.
            // Example: ticking parent P2 and child C1 under P1 moves C1 to P2; ticking P1 as well
            // is refused.
            if (parents.Count != 1 || children.Count == 0)
            {
                MessageBox.Show("You must choose the packages to move and the one parent package to move them to!", "Choose Packages",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            int deliveryId = m_CurrentDealer.FreightStagingDeliveryId.Value;
            if (Controller.MoveFreightStagingPackages(deliveryId, children.ToArray(), parents[0]))
            {
                LoadStaged(Controller.GetFreightStaging(deliveryId));
            }
        }

        private void btnRelease_Click(object sender, EventArgs e)
        {
            if (m_CurrentDealer == null) return;

            // A false result shows nothing from this form.
            if (Controller.ReleaseFreightStagingDelivery(m_CurrentDealer.FreightStagingDeliveryId.Value))
            {
                MessageBox.Show("The delivery for dealer " + m_CurrentDealer.DealerAlias + " was released!",
                    "Delivery Released", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnUnrelease_Click(object sender, EventArgs e)
        {
            if (m_CurrentDealer == null) return;

            if (Controller.UnreleaseFreightStagingDelivery(m_CurrentDealer.FreightStagingDeliveryId.Value))
            {
                MessageBox.Show("The delivery for dealer " + m_CurrentDealer.DealerAlias + " was unreleased!",
                    "Delivery Unreleased", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Makes the dealer current, starting its staging delivery the first time, and shows what
        /// is already staged for its stop.
        /// </summary>
        private void SelectDealer(Dealer dealer)
        {
            // Cleared first, so if staging cannot be started no dealer or open parent remains.
            m_CurrentDealer = null;
            m_CurrentParent = null;

            if (dealer.FreightStagingDeliveryId == null)
            {
                // Staging is started once per dealer; the id is kept on the Dealer, so choosing it
                // again skips this call.
                FreightStagingInitiateResultDoc result = Controller.InitiateFreightStaging(dealer.StopDetailInstanceId);
                // The Controller has already told the user why
                if (result == null)
                {
                    // The staged tree is emptied, and LoadPending, with no current dealer, empties
                    // the pending tree.
                    this.tvStaged.Nodes.Clear();
                    LoadPending();
                    return;
                }
                dealer.FreightStagingDeliveryId = result.FREIGHT_STAGING_DELIVERY_ID;
            }

            m_CurrentDealer = dealer;
            // Avoids setting the list when it already shows the dealer; when it is set, the list's
            // handler finds the dealer already current and returns.
            if (this.cboDealer.SelectedItem != dealer)
            {
                this.cboDealer.SelectedItem = dealer;
            }

            // The staged view is loaded by stop here, while after Pack, Remove and Move it is
            // reloaded by delivery id.
            LoadStaged(Controller.GetActiveFreightStagingPackagesForStop(dealer.StopDetailInstanceId, false));
            LoadPending();
        }

        /// <summary>
        /// The labels of the checked parent and child packages in the staged tree.
        /// </summary>
        private void GetChosenLabels(List<string> parents, List<string> children)
        {
            // Reads two levels, parents and their children. The Tag holds the bare label, not the
            // shown text, which for parts adds the quantity.
            foreach (TreeNode parentNode in this.tvStaged.Nodes)
            {
                if (parentNode.Checked) parents.Add((string)parentNode.Tag);
                foreach (TreeNode childNode in parentNode.Nodes)
                {
                    if (childNode.Checked) children.Add((string)childNode.Tag);
                }
            }
        }

        /// <summary>
        /// Scanning the open parent again closes it and returns true. Otherwise refuses (true) a
        /// package already scanned, or a new parent while the open one has children.
        /// </summary>
        private bool CloseOrCheckParent(string id)
        {
            // Checked before the duplicate check, because the open parent is in the pending list
            // and would otherwise be refused as already scanned. Example: with P1 open and holding
            // children, scanning P2 is refused, scanning P1 closes it, and P2 can then open.
            if (m_CurrentParent != null && m_CurrentParent.ParentPackageId == id)
            {
                m_CurrentParent = null;
                LoadPending();
                return true;
            }
            if (m_CurrentParent != null && m_CurrentParent.ChildPackages.Count > 0)
            {
                Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                MessageBox.Show("You must close the previous package (" + m_CurrentParent.ParentPackageId + ") by scanning it again!", "Package Not Closed",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return true;
            }
            // A new parent is allowed when none is open or the open one has no children; that
            // empty parent stays pending.
            return RefuseScanned(id);
        }

        /// <summary>
        /// True when a child may join the open parent; otherwise the scan is refused.
        /// </summary>
        private bool CheckChild(string id, string kind)
        {
            // Runs before the parent check, so a duplicate is reported as already scanned even
            // with no parent open. True here lets the scan go on, the opposite sense of
            // CloseOrCheckParent.
            if (RefuseScanned(id)) return false;

            if (m_CurrentParent == null)
            {
                Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                MessageBox.Show(kind + " must be assigned to a parent package!", "No Parent",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refuses a package loaded at any stop, staged for this stop, or pending for this dealer.
        /// </summary>
        private bool RefuseScanned(string id)
        {
            // Parent and child ids are checked against both lists, so a label used as a parent
            // cannot come back as a child or the other way round. m_CurrentDealer is set here,
            // because HandleData refuses scans earlier when no dealer is current.
            bool scanned = MatrixMobileAdHocConsol.ParentPackageExists(id) || MatrixMobileAdHocConsol.ChildPackageExists(id);
            foreach (ParentPackage parent in m_CurrentDealer.ScannedParentPackages.Concat(m_StagedPackages))
            {
                if (parent.ParentPackageId == id) scanned = true;
                foreach (ChildPackage child in parent.ChildPackages)
                {
                    if (child.ChildPackageId == id) scanned = true;
                }
            }

            // The sound and message are given here, so callers only return.
            if (scanned)
            {
                Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                MessageBox.Show("Package " + id + " has already been scanned!", "Package Already Scanned",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            return scanned;
        }

        /// <summary>
        /// The new parent is pending and open at once; later children attach to it until it is
        /// scanned again or a reset or pack clears it.
        /// </summary>
        private void OpenParent(ParentPackage parent)
        {
            m_CurrentDealer.ScannedParentPackages.Add(parent);
            m_CurrentParent = parent;
        }

        /// <summary>
        /// Keeps the staged packages, which the scanned checks consult, and shows them.
        /// </summary>
        private void LoadStaged(FreightStagingDoc doc)
        {
            if (doc == null) return;

            List<ParentPackage> parents = new List<ParentPackage>();
            Dictionary<string, ParentPackage> byLabel = new Dictionary<string, ParentPackage>();
            // Two passes: parents first, so a child listed before its parent still attaches. A
            // child whose parent label is not a top-level package in the document is dropped.
            foreach (AdHocPackage package in doc.Packages ?? new AdHocPackage[0])
            {
                if (string.IsNullOrEmpty(package.PARENT_PACKAGE_LABEL))
                {
                    // Staged packages have no preamble, so null is passed; type 3 marks a master.
                    ParentPackage parent = new ParentPackage(package.PACKAGE_LABEL, package.PACKAGE_TYPE_ID == 3, null);
                    parents.Add(parent);
                    byLabel[package.PACKAGE_LABEL] = parent;
                }
            }
            foreach (AdHocPackage package in doc.Packages ?? new AdHocPackage[0])
            {
                if (!string.IsNullOrEmpty(package.PARENT_PACKAGE_LABEL) && byLabel.ContainsKey(package.PARENT_PACKAGE_LABEL))
                {
                    // Only the first detail's quantity is kept; without details the quantity is 0.
                    int quantity = package.Details != null && package.Details.Length > 0 ? package.Details[0].QUANTITY : 0;
                    byLabel[package.PARENT_PACKAGE_LABEL].ChildPackages.Add(new ChildPackage(package.PACKAGE_LABEL, package.PACKAGE_TYPE_ID == 4, quantity, package.PACKAGE_TYPE_ID == 2, null));
                }
            }

            m_StagedPackages = parents;

            this.tvStaged.Nodes.Clear();
            foreach (ParentPackage parent in parents)
            {
                TreeNode parentNode = new TreeNode(parent.ParentPackageId);
                // The Tag holds the label that GetChosenLabels passes to the Controller.
                parentNode.Tag = parent.ParentPackageId;
                foreach (ChildPackage child in parent.ChildPackages)
                {
                    TreeNode childNode = new TreeNode(ChildText(child));
                    childNode.Tag = child.ChildPackageId;
                    parentNode.Nodes.Add(childNode);
                }
                this.tvStaged.Nodes.Add(parentNode);
            }
            this.tvStaged.ExpandAll();
        }

        /// <summary>
        /// Shows the dealer's pending scans; the dealer cannot be changed while there are any.
        /// </summary>
        private void LoadPending()
        {
            this.tvPending.Nodes.Clear();
            // With no dealer the tree stays empty and the dealer list's enabled state is left as
            // it was.
            if (m_CurrentDealer == null) return;

            TreeNode dealerNode = new TreeNode(m_CurrentDealer.DealerAlias + " - Pending");
            foreach (ParentPackage parent in m_CurrentDealer.ScannedParentPackages)
            {
                // The open parent is found by reference and marked "(open)".
                TreeNode parentNode = new TreeNode(parent == m_CurrentParent ? parent.ParentPackageId + " (open)" : parent.ParentPackageId);
                foreach (ChildPackage child in parent.ChildPackages)
                {
                    parentNode.Nodes.Add(new TreeNode(ChildText(child)));
                }
                dealerNode.Nodes.Add(parentNode);
            }
            this.tvPending.Nodes.Add(dealerNode);
            this.tvPending.ExpandAll();

            // The dealer list is enabled only when nothing is pending, which together with the
            // dealer-scan check keeps pending scans with their dealer.
            this.cboDealer.Enabled = m_CurrentDealer.ScannedParentPackages.Count == 0;
        }

        private string ChildText(ChildPackage child)
        {
            if (child.IsPart)
            {
                // Example: part P100 with quantity 4 shows as "P100 (qty 4)".
                return child.ChildPackageId + " (qty " + child.PartQuantity + ")";
            }
            return child.ChildPackageId;
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private TabControl tcPack;
        private TabPage tpScan;
        private TabPage tpStaged;
        private ComboBox cboDealer;
        private Label label1;
        private TreeView tvPending;
        private TreeView tvStaged;
        private Button btnReset;
        private Button btnPack;
        private Button btnRemove;
        private Button btnMove;
        private Button btnRelease;
        private Button btnUnrelease;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tvStaged is built with check boxes, which GetChosenLabels reads; cboDealer binds
        /// DealerAlias as both display and value; and the form's Closing event runs
        /// PackTrip_Closing.
        /// </summary>
        private void InitializeComponent()
        {
            this.tcPack = new TabControl();
            this.tpScan = new TabPage();
            this.btnReset = new Button();
            this.btnPack = new Button();
            this.cboDealer = new ComboBox();
            this.label1 = new Label();
            this.tvPending = new TreeView();
            this.tpStaged = new TabPage();
            this.tvStaged = new TreeView();
            this.btnRemove = new Button();
            this.btnMove = new Button();
            this.btnRelease = new Button();
            this.btnUnrelease = new Button();
            this.tcPack.SuspendLayout();
            this.tpScan.SuspendLayout();
            this.tpStaged.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcPack
            // 
            this.tcPack.Controls.Add(this.tpScan);
            this.tcPack.Controls.Add(this.tpStaged);
            this.tcPack.Location = new Point(0, 3);
            this.tcPack.Name = "tcPack";
            this.tcPack.SelectedIndex = 0;
            this.tcPack.Size = new Size(240, 291);
            this.tcPack.TabIndex = 33;
            // 
            // tpScan
            // 
            this.tpScan.Controls.Add(this.btnReset);
            this.tpScan.Controls.Add(this.btnPack);
            this.tpScan.Controls.Add(this.cboDealer);
            this.tpScan.Controls.Add(this.label1);
            this.tpScan.Controls.Add(this.tvPending);
            this.tpScan.Location = new Point(0, 0);
            this.tpScan.Name = "tpScan";
            this.tpScan.Size = new Size(240, 268);
            this.tpScan.Text = "Scan";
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
            // btnPack
            // 
            this.btnPack.Location = new Point(142, 241);
            this.btnPack.Name = "btnPack";
            this.btnPack.Size = new Size(95, 25);
            this.btnPack.TabIndex = 35;
            this.btnPack.Text = "Pack";
            this.btnPack.Click += new EventHandler(this.btnPack_Click);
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
            // tvPending
            // 
            this.tvPending.Location = new Point(3, 27);
            this.tvPending.Name = "tvPending";
            this.tvPending.Size = new Size(234, 212);
            this.tvPending.TabIndex = 1;
            // 
            // tpStaged
            // 
            this.tpStaged.Controls.Add(this.tvStaged);
            this.tpStaged.Controls.Add(this.btnRemove);
            this.tpStaged.Controls.Add(this.btnMove);
            this.tpStaged.Controls.Add(this.btnRelease);
            this.tpStaged.Controls.Add(this.btnUnrelease);
            this.tpStaged.Location = new Point(0, 0);
            this.tpStaged.Name = "tpStaged";
            this.tpStaged.Size = new Size(240, 268);
            this.tpStaged.Text = "Staged";
            // 
            // tvStaged
            // 
            this.tvStaged.CheckBoxes = true;
            this.tvStaged.Location = new Point(3, 3);
            this.tvStaged.Name = "tvStaged";
            this.tvStaged.Size = new Size(234, 208);
            this.tvStaged.TabIndex = 2;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new Point(3, 213);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(95, 25);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnMove
            // 
            this.btnMove.Location = new Point(142, 213);
            this.btnMove.Name = "btnMove";
            this.btnMove.Size = new Size(95, 25);
            this.btnMove.TabIndex = 4;
            this.btnMove.Text = "Move";
            this.btnMove.Click += new EventHandler(this.btnMove_Click);
            // 
            // btnRelease
            // 
            this.btnRelease.Location = new Point(3, 241);
            this.btnRelease.Name = "btnRelease";
            this.btnRelease.Size = new Size(95, 25);
            this.btnRelease.TabIndex = 5;
            this.btnRelease.Text = "Release";
            this.btnRelease.Click += new EventHandler(this.btnRelease_Click);
            // 
            // btnUnrelease
            // 
            this.btnUnrelease.Location = new Point(142, 241);
            this.btnUnrelease.Name = "btnUnrelease";
            this.btnUnrelease.Size = new Size(95, 25);
            this.btnUnrelease.TabIndex = 6;
            this.btnUnrelease.Text = "Unrelease";
            this.btnUnrelease.Click += new EventHandler(this.btnUnrelease_Click);
            // 
            // PackTrip
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.tcPack);
            this.MinimizeBox = false;
            this.Name = "PackTrip";
            this.Text = "Pack Trip";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PackTrip_Closing);
            this.tcPack.ResumeLayout(false);
            this.tpScan.ResumeLayout(false);
            this.tpStaged.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
