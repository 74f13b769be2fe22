/*
 * Builds a freight reassignment request from a package label, typed or read by the Symbol scanner,
 * and a dealer chosen from the trip's locations, then sends it through Controller. The constructor
 * binds the dealer list and arms one scan. Each successful scan fills the label box and arms the
 * next read. The reader and its data buffer are shared fields: InitReader creates them, and on
 * closing StopRead unhooks the handler before TermReader disposes them. The form stays open after
 * a send, so several packages can be reassigned in a row.
 */
using System;
using System.Windows.Forms;
using Symbol.Barcode;
using Elsazo.MatrixMobile.CF.DomainObjects;

using log4net;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class ReassignFreight : Form
    {
        // Handle all of the scanner processing
        private Reader m_Reader;
        /// <summary>
        /// Buffer the reader fills on each read; it is created and disposed together with m_Reader.
        /// </summary>
        private ReaderData m_ReaderData;
        /// <summary>
        /// Kept in a field so the same delegate instance can later be removed from ReadNotify.
        /// </summary>
        private EventHandler ScanEventHandler;
        private static ILog log = LogManager.GetLogger(typeof(ReassignFreight));

        /// <summary>
        /// Moves a loaded or staged package, typed or scanned, to another dealer stop of the trip.
        /// </summary>
        public ReassignFreight()
        {
            InitializeComponent();

            this.cboDealer.DataSource = MatrixMobileAdHocConsol.GetLocations();
            // No dealer is preselected after binding; the Reassign check treats -1 as no choice.
            this.cboDealer.SelectedIndex = -1;

            // Start the scanning process
            StartRead();
        }

        #region Scanner Processing Methods

        /// <summary>
        /// Returns true only when it creates a new reader, and false both when one already exists
        /// and on failure, so StartRead checks the fields rather than this result.
        /// </summary>
        private bool InitReader()
        {
            // if initialized then return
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
        /// Disables and disposes the reader before the buffer and nulls both fields, so a later
        /// InitReader would create fresh ones.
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
            InitReader();

            if (m_Reader != null && m_ReaderData != null)
            {
                // Removing the handler before adding it keeps a single subscription, even though
                // StartRead runs again after every scan.
                m_Reader.ReadNotify -= ScanEventHandler;
                m_Reader.ReadNotify += ScanEventHandler;
                // Each call requests one read into m_ReaderData, and ReadNotify fires when that
                // read completes.
                m_Reader.Actions.Read(m_ReaderData);
            }
        }

        private void StopRead()
        {
            if (m_Reader != null)
            {
                m_Reader.ReadNotify -= ScanEventHandler;
                // Flush discards any read still pending, so no scan arrives after the handler is
                // gone.
                m_Reader.Actions.Flush();
            }
        }

        private void Reader_ScanNotify(Object sender, EventArgs e)
        {
            ReaderData TheReaderData = m_Reader.GetNextReaderData();

            // On any result other than SUCCESS the handler returns without calling StartRead, so
            // no further read is requested.
            if (TheReaderData.Result == Results.SUCCESS)
            {
                // A null LPNPreambles setting counts as empty, so no scan is trimmed; otherwise
                // TrimScanPreamble runs only when the first character of the scan is in that
                // string.
                string TheBarcode = TheReaderData.Text;

                // An LPN scan loses its preamble; any other scan is taken as it is.
                if ((ConfigurationManager.LPNPreambles ?? string.Empty).IndexOf(TheBarcode.Substring(0, 1)) > -1)
                {
                    TheBarcode = MatrixMobileAdHocConsol.TrimScanPreamble(TheBarcode, "LPN");
                }
                this.txtPackageLabel.Text = TheBarcode;

                // Start another read
                StartRead();
            }
        }

        #endregion

        private void btnReassign_Click(object sender, EventArgs e)
        {
            // The label is checked before the dealer, and each check shows one message and returns
            // before any request is built.
            if (string.IsNullOrEmpty(this.txtPackageLabel.Text))
            {
                MessageBox.Show("You must enter or scan a package label!", "Package Label Required",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            if (this.cboDealer.SelectedIndex == -1)
            {
                MessageBox.Show("You must select the dealer to reassign the freight to!", "Select a Dealer",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            MBLReassignFreightRequest request = new MBLReassignFreightRequest();
            request.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
            request.TRIP_INSTANCE_ID = MatrixMobileAdHocConsol.Trip.TRIP_INSTANCE_ID;
            request.PACKAGE_LABEL = this.txtPackageLabel.Text;
            // SelectedItem is cast to Dealer, so GetLocations must supply Dealer objects; their
            // StopDetailInstanceId becomes the new stop.
            request.NEW_STOP_DETAIL_INSTANCE_ID = ((Dealer)this.cboDealer.SelectedItem).StopDetailInstanceId;
            request.AUTHOR = MatrixMobileAdHocConsol.CurrentUserName;
            request.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();

            // The label text is not cleared after sending.
            Controller.ReassignFreight(request);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs for any close of the form and releases the scanner in order: handler removed and
        /// pending read flushed, then reader and buffer disposed.
        /// </summary>
        private void ReassignFreight_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StopRead();
            TermReader();
        }
    }
}
