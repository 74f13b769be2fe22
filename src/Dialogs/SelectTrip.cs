/*
 * Searches trips over a date range by one of five criteria chosen by combo index, lists them, and
 * on OK publishes the choice to static state on MatrixMobileAdHocConsol. m_Trips mirrors lstTrips
 * item for item, so a list index picks the matching Trip. Each search first clears both lists and
 * m_MasterRoute. After a master route search, OK ignores the list selection and takes every trip
 * found.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class SelectTrip : Form
    {
        // trips of the last search, in list order
        private List<Trip> m_Trips = new List<Trip>();

        // the last search was by master route, so OK loads all of its trips
        private bool m_MasterRoute;

        /// <summary>
        /// Finds trips by route, location, trailer, trip id or master route. OK hands the chosen
        /// trip, or every trip of a master route, to the main form through Trip and MultiTrips.
        /// </summary>
        public SelectTrip()
        {
            // Route is the default search type, and the range runs from today to three days ahead.
            InitializeComponent();
            cboSearchType.SelectedIndex = 0;
            dtpStart.Value = DateTime.Today;
            dtpEnd.Value = DateTime.Today.AddDays(3);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            lstTrips.Items.Clear();
            m_Trips.Clear();
            // Reset happens before validation, so a refused or empty search leaves nothing for OK
            // to accept.
            m_MasterRoute = false;

            string value = txtValue.Text.Trim();
            if (value.Length == 0)
            {
                MessageBox.Show("Please enter a value to search for.", "No Search Value",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // The dates cover whole days, the end date included.
            DateTime start = dtpStart.Value.Date;
            // With an end date of 5 March this gives 5 March 23:59:59, while a start of 3 March
            // gives 3 March 00:00:00.
            DateTime end = dtpEnd.Value.Date.AddDays(1).AddSeconds(-1);
            Trip[] trips = null;
            // The indexes follow the designer's item order: Route, Location, Trailer, Trip Id,
            // Master Route.
            switch (cboSearchType.SelectedIndex)
            {
                case 0:
                    trips = Controller.GetTripsByRouteIDNumberAndDate(value, start, end);
                    break;
                case 1:
                    trips = Controller.GetTripsByLocationAndDate(value, start, end);
                    break;
                case 2:
                    trips = Controller.GetTripsByConveyanceIDNumberAndDate(value, start, end);
                    break;
                case 3:
                    int tripId;
                    try
                    {
                        // int.Parse throws on text such as "12a" or on a value beyond int range;
                        // the message is shown and the search stops.
                        tripId = int.Parse(value);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("The trip id must be a number.", "Invalid Trip Id",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    Trip trip = Controller.GetTripById(tripId);
                    // When no trip is found, trips stays null and the method returns below without
                    // the "No trips were found" message.
                    if (trip != null)
                    {
                        trips = new Trip[] { trip };
                    }
                    break;
                case 4:
                    trips = Controller.GetTripsByMasterRouteIDNumberAndDate(value, start, end);
                    break;
            }

            // Controller has already shown the error
            if (trips == null)
            {
                return;
            }
            if (trips.Length == 0)
            {
                MessageBox.Show("No trips were found for this search.", "No Trips Found",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            m_Trips.AddRange(trips);
            // Set only after a non-empty result, so OK in master route mode always has an
            // m_Trips[0].
            m_MasterRoute = cboSearchType.SelectedIndex == 4;
            foreach (Trip t in m_Trips)
            {
                // Each line shows the trip instance id, the route id number and the scheduled
                // start as month/day hour:minute, for example "1234  R17  03/05 08:30".
                lstTrips.Items.Add(String.Format("{0}  {1}  {2:MM/dd HH:mm}", t.TRIP_INSTANCE_ID, t.ROUTE_ID_NUMBER, t.SCHED_START_DATETIME));
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (m_MasterRoute)
            {
                // A copy is handed over, so a later search clearing m_Trips leaves MultiTrips
                // intact; the first trip becomes the current one.
                MatrixMobileAdHocConsol.MultiTrips = new List<Trip>(m_Trips);
                MatrixMobileAdHocConsol.Trip = m_Trips[0];
            }
            else if (lstTrips.SelectedIndex > -1)
            {
                // MultiTrips is cleared so that an earlier master route choice does not stay in
                // effect beside a single trip.
                MatrixMobileAdHocConsol.MultiTrips = null;
                // The list index matches m_Trips because both are filled in the same order from
                // the same search.
                MatrixMobileAdHocConsol.Trip = m_Trips[lstTrips.SelectedIndex];
            }
            else
            {
                MessageBox.Show("Please search for and choose a trip.", "No Trip Selected",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
