/*
 * Runs the main screen of a handheld shipment consolidation app. Main sets up a log4net file log
 * and shows the form. The form's Load handler loads configuration, finds the scanner, requires a
 * login and fetches the client config. Once Setup or config validation succeeds, trip selection is
 * enabled. Selecting a trip fills the labels and, through SetupTrip, rebuilds the static dealer
 * list from the trip's stops; that list then drives the load, pack and clear buttons. The public
 * static fields and methods hold session, trip, dealer and scan-preamble state so other classes
 * can reach it without a form reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Elsazo.MatrixMobile.CF.DomainObjects;
using Symbol.Barcode;
using Elsazo.CF.MatrixMobileAdHocConsol.Dialogs;
using Elsazo.CF.Dialogs;
using System.IO;
using log4net.Appender;
using log4net;
using log4net.Config;
using log4net.Layout;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    public partial class MatrixMobileAdHocConsol : Form
    {
        #region Members

        /// <summary>
        /// Static logger used for the start and end markers; it writes through the appender that
        /// Main configures.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(MatrixMobileAdHocConsol));
        /// <summary>
        /// Session and trip state is static, so it lives for the whole process and is shared by
        /// every instance and caller.
        /// </summary>
        public static string CurrentUserName;
        public static string CurrentPassword;
        public static string CurrentUserBusinessUnits;
        public static List<CustomerName> CurrentUserCustomers = new List<CustomerName>();
        public static int CurrentPartQuantity;
        /// <summary>
        /// The active trip, read by SetupTrip and the buttons. It is null before a trip is selected
        /// and after ClearTrip, and the close prompt and Reassign Freight check for that.
        /// </summary>
        public static Trip Trip;
        /// <summary>
        /// Null or empty for a single-trip session. When it holds trips, the combo box lists them
        /// and dealers are gathered from all of them.
        /// </summary>
        public static List<Trip> MultiTrips = null;
        /// <summary>
        /// Dealers built from the current trip's stops, reached only through the static helpers
        /// below. SetupTrip clears this list in place, while ClearTrip swaps in a new list.
        /// </summary>
        private static List<Dealer> m_dealers = new List<Dealer>();

        // Needed for byte work.
        public static string ScannerName;

        // Additionaly needed for byte work for scanner differences and validations.
        public static string ContainerPreambles;
        public static string LPNPreambles;
        public static string MasterLabelPreambles;
        public static string PartPreambles;
        public static int ContainerPreambleLength;

        // Validations
        public static bool LPNCheckDigit = false;
        public static bool MasterCheckDigit = false;
        public static bool AssetCheckDigit = false;
        public static bool IgnoreLPNCheckDigit = false;
        public static bool IgnoreMasterCheckDigit = false;
        public static bool IgnoreAssetCheckDigit = false;

        #endregion

        #region Form Events

        /// <summary>
        /// Logs to MatrixMobileAdHocConsol.log beside the program, then runs the main form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Each log line carries the date, thread, padded level and logger name before the
            // message.
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
            FileAppender appender = new FileAppender();
            // The log file sits in the application's base directory, so it moves with the install
            // folder.
            appender.File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MatrixMobileAdHocConsol.log");
            appender.Layout = layout;
            // ActivateOptions must run after File and Layout are set, because it opens the file
            // with those settings.
            appender.ActivateOptions();
            // Attaches this one appender to the root logger, so every ILog in the process writes
            // to the file.
            BasicConfigurator.Configure(appender);
            Application.Run(new MatrixMobileAdHocConsol());
        }

        public MatrixMobileAdHocConsol()
        {
            InitializeComponent();
        }

        private void btnSelectTrip_Click(object sender, EventArgs e)
        {
            // The dialog is expected to set Trip, and MultiTrips when several trips are chosen,
            // before returning OK; the code below reads them directly.
            using (Dialogs.SelectTrip select = new Dialogs.SelectTrip())
            {
                if (select.ShowDialog() == DialogResult.OK)
                {
                    btnSelectTrip.Enabled = false;
                    btnDetails.Enabled = true;
                    // btnDetails and btnSelectTrip share the same location, so bringing Details to
                    // the front is what swaps the visible button; ClearTrip sends it back again.
                    btnDetails.BringToFront();
                    // Pack starts from the configuration flag; SetupTrip may still turn it off for
                    // a load-only route.
                    btnPack.Enabled = ConfigurationManager.AllowPacking;
                    btnLoad.Enabled = true;
                    btnClearTrip.Enabled = true;
                    if (MultiTrips != null && MultiTrips.Count() > 0)
                    {
                        lblTripId.Visible = false;
                        ddlTripId.Visible = true;
                        // Setting DataSource and SelectedIndex raises SelectedIndexChanged, which
                        // would run SetupTrip early, so the handler is detached while binding and
                        // SetupTrip runs once below instead. If ClearTrip already detached it,
                        // this removal does nothing and the later add leaves exactly one
                        // subscription.
                        this.ddlTripId.SelectedIndexChanged -= new System.EventHandler(this.ddlTripId_SelectedIndexChanged);
                        ddlTripId.DisplayMember = "TRIP_INSTANCE_ID";
                        ddlTripId.ValueMember = "TRIP_INSTANCE_ID";
                        ddlTripId.DataSource = MultiTrips;
                        // Index 0 only selects the first entry in the combo box; Trip keeps the
                        // value the dialog gave it.
                        ddlTripId.SelectedIndex = 0;
                        this.ddlTripId.SelectedIndexChanged += new System.EventHandler(this.ddlTripId_SelectedIndexChanged);
                    }
                    else
                    {
                        lblTripId.Visible = true;
                        ddlTripId.Visible = false;
                        lblTripId.Text = Trip.TRIP_INSTANCE_ID.ToString();
                    }

                    SetupTrip();
                }
            }

        }

        /// <summary>
        /// Fills the trip labels from Trip, derives the load-only and auto-load flags, rebuilds the
        /// dealer list, and warns about setup or clock problems. It runs after trip selection and
        /// again whenever the combo box picks another trip, so it must leave nothing from the
        /// previous trip behind.
        /// </summary>
        private void SetupTrip()
        {
            lblTripId.Text = Trip.TRIP_INSTANCE_ID.ToString();
            lblRouteNumber.Text = Trip.ROUTE_ID_NUMBER;
            lblTrailerNumber.Text = Trip.CONVEYANCE_ID_NUMBER;
            lblDriver.Text = Trip.ROUTE_MGR1_NAME;

            //Validate the trip setup
            if (ConfigurationManager.AllowPacking)
            {
                // Both flags are reset before the attribute scan so a previous trip's values do
                // not carry over; when packing is off they are left untouched.
                ConfigurationManager.AllowLoadOnly = false;
                ConfigurationManager.AllowAutoLoad = false;
                foreach (TripInstanceAttribute ta in Trip.ATTRIBUTES)
                {
                    // A trip attribute of type 100015 with code value Y sets load-only, and type
                    // 100016 with Y sets auto-load. Once set, later attributes cannot turn either
                    // flag off.
                    if (ta.TRIP_ATTRIBUTE_TYPE_ID == 100015 && ta.CODE_VALUE == "Y")
                    { ConfigurationManager.AllowLoadOnly = true; }
                    if (ta.TRIP_ATTRIBUTE_TYPE_ID == 100016 && ta.CODE_VALUE == "Y")
                    { ConfigurationManager.AllowAutoLoad = true; }
                }
            }
            // Having both flags set is only reported; processing continues with both still on.
            if (ConfigurationManager.AllowAutoLoad && ConfigurationManager.AllowLoadOnly)
            {
                MessageBox.Show("This route has an invalid setup. (AutoLoad and Load only have been set). Please verify this is correct!", "Invalid Setup",
                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            if (ConfigurationManager.AllowLoadOnly)
            {
                //Don't allow packing...
                btnPack.Enabled = false;
            }

            // Cleared in place, so a list returned earlier by GetLocations is emptied too.
            m_dealers.Clear();

            //If we're dealing with more than one trip, we want to get all of the ENTITY_TYPE_ID == 100016 stops for all loaded trips
            if (MultiTrips != null && MultiTrips.Count() > 0)
            {
                foreach (Trip t in MultiTrips)
                {
                    foreach (Stop stop in t.STOPS)
                    {
                        if (stop.ENTITY_TYPE_ID == 100016)
                        {                           
                            // With several trips the route number is appended, e.g. alias D1 on
                            // route R7 becomes "D1 - R7"; CheckLocation strips that suffix when
                            // matching a scan.
                            m_dealers.Add(new Dealer(stop.LOCATION_ALIAS + " - " + t.ROUTE_ID_NUMBER, stop.STOP_DETAIL_INSTANCE_ID, stop.SCHED_ARRV_DATETIME));
                        }
                    }
                }
            }
            else
            {
                // A trip can arrive at the same location twice, so dealers are kept by StopDetailInstanceId.
                foreach (Stop stop in Trip.STOPS)
                {
                    // Only stops whose ENTITY_TYPE_ID is 100016 become dealers; all other stops
                    // are ignored.
                    if (stop.ENTITY_TYPE_ID == 100016)
                    {
                        m_dealers.Add(new Dealer(stop.LOCATION_ALIAS, stop.STOP_DETAIL_INSTANCE_ID, stop.SCHED_ARRV_DATETIME));
                    }
                }
            }

            //Validate
            if (m_dealers.Count == 0)
            {
                // With no dealers, loading, packing and the Clear Trip button are disabled; the
                // Misc menu's Clear Trip still works.
                btnClearTrip.Enabled = false;
                btnPack.Enabled = false;
                btnLoad.Enabled = false;
                MessageBox.Show("No valid dealers found on this trip!  You will not be able to load or complete!", "No Dealers Found",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }


            // Reversal happens after the list is complete, so dealers come out in reverse of the
            // order they appear in STOPS.
            if (ConfigurationManager.ReverseDealers)
            {
                //If reverse the order we should do this
                m_dealers.Reverse();
            }
            // The trip start is compared with the device clock, and a start more than three months
            // either side of now only raises a warning. For example, a trip starting five months
            // ago is flagged.
            if (Trip.SCHED_START_DATETIME > System.DateTime.Now.AddMonths(3) || Trip.SCHED_START_DATETIME < System.DateTime.Now.AddMonths(-3))
            {
                MessageBox.Show("The date/time difference between your device and this trip is greater than 3 months.  Verify the date/time on your device.", "Date/Time Error",
                               MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (Dialogs.LoadTrip load = new Dialogs.LoadTrip())
            {
                load.ShowDialog();
            }
        }

        private void btnPack_Click(object sender, EventArgs e)
        {
            using (Elsazo.CF.MatrixMobileAdHocConsol.Pack.PackTrip pack = new Pack.PackTrip())
            {
                pack.ShowDialog();
            }
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            using (Dialogs.TripDetails details = new Dialogs.TripDetails())
            {
                details.ShowDialog();
            }
        }

        /// <summary>
        /// The button and the Misc menu item share ClearTrip, which asks before clearing anything.
        /// </summary>
        private void btnClearTrip_Click(object sender, EventArgs e)
        {
            ClearTrip();
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            using (Elsazo.CF.Dialogs.About about = new Elsazo.CF.Dialogs.About("Shipment Consol", "Shipment Consolidation System by VELRELIA Logisitics", Utilities.GetAssemblyVersion(), Utilities.GetAssemblyDate()))
            {
                about.ShowDialog();
            }
        }

        private void miSetup_Click(object sender, EventArgs e)
        {
            using (Dialogs.Setup setup = new Dialogs.Setup())
            {
                // Only an OK result enables trip selection and refreshes the cached preambles from
                // the new configuration.
                if (setup.ShowDialog() == DialogResult.OK)
                {
                    btnSelectTrip.Enabled = true;
                    SetPreambles();
                }
            }
        }

        private void miStatus_Click(object sender, EventArgs e)
        {
            using (Dialogs.Status status = new Dialogs.Status())
            {
                status.ShowDialog();
            }
        }

        private void miClearTrip_Click(object sender, EventArgs e)
        {
            ClearTrip();
        }

        private void miReloadConfig_Click(object sender, EventArgs e)
        {
            // SetPreambles runs whether or not the reload succeeded, so the cached preambles match
            // what ConfigurationManager holds now. Any failure message comes from
            // ValidateAndLoadConfiguration itself.
            bool reloaded = ValidateAndLoadConfiguration();
            SetPreambles();
            if (reloaded)
            {
                MessageBox.Show("The configuration was reloaded sucessfully.", "Config Reload Sucessful",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void miReFreight_Click(object sender, EventArgs e)
        {
            // Reassigning freight needs an active trip; without one the dialog is never opened.
            if (Trip == null)
            {
                MessageBox.Show("You must have a Trip loaded to reassign freight!", "No Trip Loaded",
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            using (Dialogs.ReassignFreight re = new Dialogs.ReassignFreight())
            {
                re.ShowDialog();
            }
        }

        private void MatrixMobileAdHocConsol_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no active trip the form closes without asking, which includes the close after a
            // cancelled login.
            if (Trip != null)
            {
                string warning = "";
                foreach (Dealer dealer in m_dealers)
                {
                    // One dealer with zero shipments is enough to add the warning; the loop stops
                    // at the first such dealer.
                    if (dealer.ShipmentCount == 0)
                    {
                        warning = "Some dealers have not been loaded.";
                        break;
                    }
                }

                if (MessageBox.Show(warning + "\n\nAre you sure you want to exit?", "Exit",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    log.Info("*** Application Ending ***");
                }
                else
                {
                    // Answering No cancels the close and keeps the session.
                    e.Cancel = true;
                }
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Asks for confirmation, mentioning unloaded dealers and using the plural when more than
        /// one trip is loaded, then resets the buttons, labels and all trip state. The default
        /// button is No, so a stray Enter keeps the trip.
        /// </summary>
        private void ClearTrip()
        {
            string warning = "";
            foreach (Dealer dealer in m_dealers)
            {
                if (dealer.ShipmentCount == 0)
                {
                    warning = "Some dealers have not been loaded.  ";
                    break;
                }
            }
            string message = "\n\nAre you sure you want to clear this trip?";
            // The plural wording needs more than one trip, while the combo box appears for any
            // non-empty MultiTrips.
            if (MultiTrips != null && MultiTrips.Count > 1)
            {
                message = "\n\nAre you sure you want to clear these trips?";
            }
            if (MessageBox.Show(warning + message, "Clear Trip",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Detaching before clearing DataSource keeps the unbinding from firing the
                // handler, which would look up a trip in MultiTrips. The handler stays detached
                // until the next trip selection reattaches it.
                this.ddlTripId.SelectedIndexChanged -= new System.EventHandler(this.ddlTripId_SelectedIndexChanged);
                ddlTripId.DataSource = null;
                btnSelectTrip.Enabled = true;
                btnDetails.Enabled = false;
                btnDetails.SendToBack();
                btnPack.Enabled = false;
                btnLoad.Enabled = false;
                btnClearTrip.Enabled = false;
                lblTripId.Text = "";
                lblRouteNumber.Text = "";
                lblTrailerNumber.Text = "";
                lblDriver.Text = "";
                Trip = null;
                MultiTrips = null;
                // A new list replaces the old one, so callers still holding the list from
                // GetLocations keep the old dealers.
                m_dealers = new List<Dealer>();
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so any change a caller makes is seen here.
        /// </summary>
        public static List<Dealer> GetLocations()
        {
            return m_dealers;
        }

        /// <summary>
        /// Exact, case-sensitive match on DealerAlias, returning the first match or null. In
        /// multi-trip mode aliases carry the route suffix, so a bare alias does not match here.
        /// </summary>
        public static Dealer GetLocation(string DealerAlias)
        {
            foreach (Dealer dealer in m_dealers)
            {
                if (dealer.DealerAlias == DealerAlias)
                {
                    return dealer;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches a scanned alias against dealers while ignoring any route suffix. An alias
        /// containing a hyphen is compared by its trimmed text before the first hyphen, so "D1 -
        /// R7" matches "D1". Returns the first match in list order, or null.
        /// </summary>
        public static Dealer CheckLocation(string DealerAlias)
        {
            foreach (Dealer dealer in m_dealers)
            {
                if (dealer.DealerAlias.Contains("-"))
                {
                    string[] alias = dealer.DealerAlias.Split('-');
                    if (DealerAlias == alias[0].Trim())
                    { return dealer; }
                }
                else if (dealer.DealerAlias == DealerAlias)
                { return dealer; }

            }
            return null;
        }


        /// <summary>
        /// Searches loaded parent packages across every dealer, so a package id already loaded at
        /// any stop counts as existing.
        /// </summary>
        public static bool ParentPackageExists(string ParentPackageId)
        {
            foreach (Dealer dealer in m_dealers)
            {
                foreach (ParentPackage package in dealer.LoadedParentPackages)
                {
                    if (package.ParentPackageId == ParentPackageId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same search one level down, through each loaded parent's child packages.
        /// </summary>
        public static bool ChildPackageExists(string ChildPackageId)
        {
            foreach (Dealer dealer in m_dealers)
            {
                foreach (ParentPackage package in dealer.LoadedParentPackages)
                {
                    foreach (ChildPackage childpackage in package.ChildPackages)
                    {
                        if (childpackage.ChildPackageId == ChildPackageId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Copies the loaded parent packages of the first dealer with this stop id into a new list;
        /// an unknown stop gives an empty list. The list is new, but the packages in it are the
        /// same objects.
        /// </summary>
        public static List<ParentPackage> GetPackagesForStop(int StopDetailInstanceId)
        {
            List<ParentPackage> packages = new List<ParentPackage>();
            foreach (Dealer dealer in m_dealers)
            {
                if (dealer.StopDetailInstanceId == StopDetailInstanceId)
                {
                    packages.AddRange(dealer.LoadedParentPackages);
                    break;
                }
            }
            return packages;
        }
        /// <summary>
        /// Appends to the first dealer with this stop id; when none matches, the packages are
        /// dropped silently.
        /// </summary>
        public static void AddPackagesForStop(int StopDetailInstanceId, List<ParentPackage> ParentPackages)
        {
            foreach (Dealer dealer in m_dealers)
            {
                if (dealer.StopDetailInstanceId == StopDetailInstanceId)
                {
                    dealer.LoadedParentPackages.AddRange(ParentPackages);
                    break;
                }
            }
        }

        /// <summary>
        /// Drops the first character of the scan. Then, when DealerScanViaLPNLength is positive and
        /// the rest is longer, it removes the single character at that index: with length 5,
        /// "X12345A" becomes "12345A" and then "12345". Returns the result only if it names a
        /// dealer exactly, otherwise null.
        /// </summary>
        public static string GetTrimmedDealer(String scanData)
        {
            String trimmedDealer = scanData.Substring(1);
            if (ConfigurationManager.DealerScanViaLPNLength > 0)
            {
                if (trimmedDealer.Length > ConfigurationManager.DealerScanViaLPNLength)
                {
                    trimmedDealer = trimmedDealer.Remove(ConfigurationManager.DealerScanViaLPNLength, 1);
                }
            }
            if (GetLocation(trimmedDealer) == null)
            {
                return null;
            }
            return trimmedDealer;

        }


        // Method that should be called after we are certain that we have a BU.
        public static void SetPreambles()
        {
            // Nulls become empty strings, so TrimScanPreamble can treat an empty preamble as
            // nothing to trim.
            ContainerPreambles = ConfigurationManager.ContainerPreambles == null ? string.Empty : ConfigurationManager.ContainerPreambles;
            LPNPreambles = ConfigurationManager.LPNPreambles == null ? string.Empty : ConfigurationManager.LPNPreambles;
            MasterLabelPreambles = ConfigurationManager.MasterLabelPreambles == null ? string.Empty : ConfigurationManager.MasterLabelPreambles;
            PartPreambles = ConfigurationManager.PartPreambles == null ? string.Empty : ConfigurationManager.PartPreambles;
            ContainerPreambleLength = ConfigurationManager.ContainerPreambleLength;
        }

        // Trim off a scan preamble if need be.
        public static String TrimScanPreamble(String scanData, string type)
        {
            // Removes as many leading characters as the configured preamble has, without checking
            // that the scan starts with that text; e.g. a three-character LPN preamble turns a
            // ten-character scan into its last seven characters. Master, LPN and Asset map to
            // their preambles, with Asset using PartPreambles; any other type, or an empty
            // preamble, returns the scan unchanged.
            switch (type)
            {
                case "Master":
                    if (!String.IsNullOrEmpty(MasterLabelPreambles))
                    {
                        scanData = scanData.Substring(MasterLabelPreambles.Length);
                    }
                    break;
                case "LPN":
                    if (!String.IsNullOrEmpty(LPNPreambles))
                    {
                        scanData = scanData.Substring(LPNPreambles.Length);
                    }
                    break;
                case "Asset":
                    if (!String.IsNullOrEmpty(PartPreambles))
                    {
                        scanData = scanData.Substring(PartPreambles.Length);
                    }
                    break;
                default:
                    break;
            }
            return scanData;
        }
        #endregion

        /// <summary>
        /// Startup order matters: configuration loads before the scanner lookup and login, and full
        /// validation and the client-config download happen only after a successful login. Any
        /// exception in the sequence is shown in full and closes the form.
        /// </summary>
        private void MatrixMobileAdHocConsol_Load(object sender, EventArgs e)
        {
            try
            {

                log.Info("*** Application Starting ***");
                log.Info("Version: " + Utilities.GetAssemblyVersion() + " - Date: " + Utilities.GetAssemblyDate().ToShortDateString());
                ConfigurationManager.LoadConfig();
                log.Info("Loaded Configuration File.");
                if (Device.AvailableDevices != null)
                {
                    foreach (Device dev in Device.AvailableDevices)
                    {
                        // The scanner is the device whose Text is SCN1:. If several match, the
                        // last one wins; if none does, ScannerName keeps its previous value, which
                        // is null on first load.
                        if (dev.Text == "SCN1:")
                        {
                            ScannerName = dev.DeviceName;
                        }
                    }
                }
                using (Login login = new Login())
                {
                    // Cancelling the login closes the form; Trip is still null, so Closing does
                    // not prompt.
                    if (login.ShowDialog() != DialogResult.OK)
                    {
                        this.Close();
                        return;
                    }
                }

                ValidateAndLoadConfiguration();
                // The Reassign Freight menu item is disabled when the configuration does not allow
                // it.
                if (!ConfigurationManager.ReassignFreight)
                {
                    miReFreight.Enabled = false;
                }
                SetPreambles();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "System Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                this.Close();
            }
        }


        /// <summary>
        /// Returns true when the saved configuration validates and the client config downloads, or
        /// when an invalid configuration is replaced through the Setup dialog; both paths enable
        /// trip selection. A failed download shows a message and returns false, while cancelling
        /// Setup returns false with no message.
        /// </summary>
        private bool ValidateAndLoadConfiguration()
        {
            if (ConfigurationManager.ValidateConfig())
            {
                //Valid config - Things are loaded, we just need to download the Client Config and save...
                if (Controller.GetAndSaveConfig(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.CustomerId.Value))
                {
                    //Success...
                    btnSelectTrip.Enabled = true;
                    return true;
                }
                else
                {
                    MessageBox.Show("Unable to retrieve the configuration for this business unit, please try again!", "Error retrieving configuration",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                //Invalid config - Trying to load the setup screen
                using (Setup setup = new Setup())
                {
                    if (setup.ShowDialog() == DialogResult.OK)
                    {
                        btnSelectTrip.Enabled = true;
                        return true;
                    }
                }
            }
            return false;
        }

        private void miDiagnostics_Click(object sender, EventArgs e)
        {
            Utilities.ShowDiagnostics();
        }

        private void ddlTripId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the list is cleared or has no selection; Trip is then left
            // as it was.
            if (ddlTripId.SelectedIndex > -1)
            {
                // SelectedValue holds the TRIP_INSTANCE_ID named by ValueMember, cast to int. Find
                // returns null when no trip has that id, and Trip then becomes null.
                Trip = MultiTrips.Find(t => t.TRIP_INSTANCE_ID == (int)ddlTripId.SelectedValue);
            }
            if (Trip != null)
            {
                // Pack is re-enabled before SetupTrip because a previous load-only trip may have
                // turned it off; SetupTrip turns it off again if this trip is load-only.
                btnPack.Enabled = ConfigurationManager.AllowPacking;
                SetupTrip();
            }
        }
    }
}
