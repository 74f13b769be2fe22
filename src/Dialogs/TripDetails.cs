/*
 * Fills the dialog from the trip and dealer list held by MatrixMobileAdHocConsol when the form
 * loads; the OK button only sets the dialog result, which closes a modal dialog.
 */
using System;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class TripDetails : Form
    {
        /// <summary>
        /// Shows the loaded trip and its dealers with their delivery times and loaded shipments.
        /// </summary>
        public TripDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Load, after InitializeComponent has built the labels and list view, and adds one
        /// row per dealer without clearing the list first.
        /// </summary>
        private void TripDetails_Load(object sender, EventArgs e)
        {
            lblTripId.Text = MatrixMobileAdHocConsol.Trip.TRIP_INSTANCE_ID.ToString();
            lblRouteNumber.Text = MatrixMobileAdHocConsol.Trip.ROUTE_ID_NUMBER;
            lblTrailerNumber.Text = MatrixMobileAdHocConsol.Trip.CONVEYANCE_ID_NUMBER;
            lblDriver.Text = MatrixMobileAdHocConsol.Trip.ROUTE_MGR1_NAME;
            // Month/day/year with a 24-hour clock; the dealer rows below leave out the year.
            lblStart.Text = MatrixMobileAdHocConsol.Trip.SCHED_START_DATETIME.ToString("MM/dd/yyyy HH:mm");

            foreach (Dealer dealer in MatrixMobileAdHocConsol.GetLocations())
            {
                ListViewItem item = new ListViewItem(dealer.DealerAlias);
                // Sub-items are added in column order: alias, delivery time, then shipment count.
                item.SubItems.Add(dealer.DeliveryDateTime.ToString("MM/dd HH:mm"));
                item.SubItems.Add(dealer.ShipmentCount.ToString());
                lvDealers.Items.Add(item);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
