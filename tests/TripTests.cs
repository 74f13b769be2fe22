/*
 * These tests cover trip selection through the SelectTrip dialog, SetupTrip's building of the
 * dealer stop list and its lookups, the auto-load flag, the TripDetails screen, and the clear-trip
 * and exit prompts on the main form. Forms are driven by reflection, and modal prompts are
 * answered by timers. The static MatrixMobileAdHocConsol.Trip and MultiTrips fields carry state
 * between calls, so each test resets them first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Elsazo.CF.MatrixMobileAdHocConsol.Dialogs;
using Elsazo.MatrixMobile.CF.DomainObjects;
using log4net.Appender;
using log4net.Config;
using Xunit;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Tests
{
    public class TripTests
    {
        private static void SetUp(int customerId)
        {
            TestSupport.LogIn(customerId);
            // LogIn does not touch the static trip fields, so they are cleared here to stop an
            // earlier test's trip leaking in.
            MatrixMobileAdHocConsol.Trip = null;
            MatrixMobileAdHocConsol.MultiTrips = null;
        }

        private static void Search(SelectTrip select, int searchType, string value)
        {
            TestSupport.Field<ComboBox>(select, "cboSearchType").SelectedIndex = searchType;
            TestSupport.Field<TextBox>(select, "txtValue").Text = value;
            // A fixed start and end range keeps the search from depending on the pickers' default
            // values.
            TestSupport.Field<DateTimePicker>(select, "dtpStart").Value = new DateTime(2026, 12, 1);
            TestSupport.Field<DateTimePicker>(select, "dtpEnd").Value = new DateTime(2026, 12, 31);
            TestSupport.Click(select, "btnSearch_Click");
        }

        private static List<string> SetupTrip()
        {
            // SetupTrip runs on a throwaway form and builds the locations from the static Trip and
            // MultiTrips. Each location is returned as "alias/stop".
            TestSupport.Call(new MatrixMobileAdHocConsol(), "SetupTrip");
            return MatrixMobileAdHocConsol.GetLocations().ConvertAll(d => d.DealerAlias + "/" + d.StopDetailInstanceId);
        }

        /// <summary>
        /// The same trip 5001 is found by route for customer 10 and by trip id for customer 11, and
        /// its stops come back in opposite orders. Only the customer and the search differ between
        /// the rows.
        /// </summary>
        [Theory]
        [InlineData(10, 0, "R100", "100001/9002,100002/9003")]
        [InlineData(11, 3, "5001", "100002/9003,100001/9002")]
        public void ChoosingATripLoadsItsDealerStopsInOrderOrReversed(int customerId, int searchType, string value, string dealers)
        {
            SetUp(customerId);
            // Starting from a non-empty MultiTrips shows that choosing a single trip sets it back
            // to null.
            MatrixMobileAdHocConsol.MultiTrips = new List<Trip>();
            using (SelectTrip select = new SelectTrip())
            {
                Search(select, searchType, value);
                TestSupport.Field<ListBox>(select, "lstTrips").SelectedIndex = 0;
                TestSupport.Click(select, "btnOk_Click");

                Assert.Equal(DialogResult.OK, select.DialogResult);
            }
            Assert.Equal(5001, MatrixMobileAdHocConsol.Trip.TRIP_INSTANCE_ID);
            Assert.Null(MatrixMobileAdHocConsol.MultiTrips);

            Assert.Equal(dealers, string.Join(",", SetupTrip()));
        }

        [Fact]
        public void AMasterRouteLoadsEveryTripWithRouteSuffixedDealers()
        {
            SetUp(10);
            using (SelectTrip select = new SelectTrip())
            {
                // Search type 4 with MR10 finds trips 5001 and 5002, and OK without picking a list
                // item takes all of them.
                Search(select, 4, "MR10");
                TestSupport.Click(select, "btnOk_Click");

                Assert.Equal(DialogResult.OK, select.DialogResult);
            }
            Assert.Equal(new[] { 5001, 5002 }, MatrixMobileAdHocConsol.MultiTrips.ConvertAll(t => t.TRIP_INSTANCE_ID));
            Assert.Same(MatrixMobileAdHocConsol.MultiTrips[0], MatrixMobileAdHocConsol.Trip);

            // With several trips, each dealer name gets a " - route" suffix, so 100001 appears
            // once for each route.
            Assert.Equal("100001 - R100/9002,100002 - R100/9003,100003 - R200/9012,100001 - R200/9013", string.Join(",", SetupTrip()));

            // CheckLocation matches the bare alias (first dealer wins), GetLocation only the full name
            Assert.Equal(9002, MatrixMobileAdHocConsol.CheckLocation("100001").StopDetailInstanceId);
            // Dealer 100003 stops only on R200, so its single stop 9012 is found.
            Assert.Equal(9012, MatrixMobileAdHocConsol.CheckLocation("100003").StopDetailInstanceId);
            // PLANT1, the ship-from location, is not among the dealer stops.
            Assert.Null(MatrixMobileAdHocConsol.CheckLocation("PLANT1"));
            Assert.Null(MatrixMobileAdHocConsol.GetLocation("100001"));
            Assert.Equal(9013, MatrixMobileAdHocConsol.GetLocation("100001 - R200").StopDetailInstanceId);
        }

        /// <summary>
        /// Each row first runs a successful master-route search and then a failing one. OK is
        /// refused with "No Trip Selected", so the earlier results are discarded.
        /// </summary>
        [Theory]
        [InlineData(0, "", "No Search Value")]
        [InlineData(0, "R999", "No Trips Found")]
        [InlineData(3, "50x1", "Invalid Trip Id")]
        [InlineData(3, "9999", "Error")]
        public void AFailedSearchIsToldAndOkThenRefusesTheEarlierResults(int searchType, string value, string caption)
        {
            SetUp(10);
            using (SelectTrip select = new SelectTrip())
            {
                Search(select, 4, "MR10");
                Search(select, searchType, value);
                TestSupport.Click(select, "btnOk_Click");

                Assert.NotEqual(DialogResult.OK, select.DialogResult);
            }
            Assert.Equal(new[] { caption, "No Trip Selected" }, TestSupport.Shown);
            Assert.Null(MatrixMobileAdHocConsol.Trip);
            Assert.Null(MatrixMobileAdHocConsol.MultiTrips);
        }

        [Fact]
        public void AnAutoLoadTripLeavesNoAutoLoadToTheNextTrip()
        {
            SetUp(10);
            XDocument server = XDocument.Load(TestSupport.ServerFile);
            // An attribute of type 100016 with value Y is added to trip 5001 in the server file.
            // The assertions that follow show it turns AllowAutoLoad on.
            server.Descendants("Trip").First(t => (string)t.Element("TRIP_INSTANCE_ID") == "5001").Element("ATTRIBUTES").Add(
                XElement.Parse("<TripInstanceAttribute><TRIP_ATTRIBUTE_TYPE_ID>100016</TRIP_ATTRIBUTE_TYPE_ID><CODE_VALUE>Y</CODE_VALUE></TripInstanceAttribute>"));
            server.Save(TestSupport.ServerFile);

            TestSupport.SelectTrip(5001);
            Assert.True(ConfigurationManager.AllowAutoLoad);
            // Selecting trip 5003, which lacks the attribute, must turn the flag off again without
            // raising "Invalid Setup".
            TestSupport.SelectTrip(5003);

            Assert.False(ConfigurationManager.AllowAutoLoad);
            Assert.DoesNotContain("Invalid Setup", TestSupport.Shown);
        }

        [Fact]
        public void TripDetailsListsTheDealersWithTheirDeliveryAndShipments()
        {
            TestSupport.LogIn(10);
            TestSupport.SelectTrip(5001);
            using (LoadTrip load = new LoadTrip())
            {
                // Loading LPN 12345678 for dealer 100001 gives that dealer one shipment.
                LoadTripTests.Scan(load, "D100001 L12345678");
                TestSupport.Click(load, "btnLoad_Click");
            }

            using (TripDetails details = new TripDetails())
            {
                TestSupport.Call(details, "TripDetails_Load", details, EventArgs.Empty);
                Assert.Equal("R100", TestSupport.Field<Label>(details, "lblRouteNumber").Text);
                // Each row lists the dealer alias, the delivery time and the shipment count, so
                // 100001 shows 1 and 100002 shows 0.
                Assert.Equal(new[] { "100001 12/14 08:00 1", "100002 12/14 10:00 0" }, TestSupport.Field<ListView>(details, "lvDealers").Items.Cast<ListViewItem>()
                    .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))));
            }
        }

        [Fact]
        public void ClearTripAsksFirstAndTheDropdownSwitchesTheMasterRoutesTrip()
        {
            SetUp(10);
            using (MatrixMobileAdHocConsol form = new MatrixMobileAdHocConsol())
            {
                // btnSelectTrip_Click blocks on the modal SelectTrip dialog. This timer fills it
                // in once it becomes visible and stops itself after that first use.
                Timer answer = new Timer { Interval = 50 };
                answer.Tick += (sender, e) =>
                {
                    SelectTrip select = Application.OpenForms.OfType<SelectTrip>().FirstOrDefault(f => f.Visible);
                    if (select == null) return;
                    answer.Stop();
                    Search(select, 4, "MR10");
                    TestSupport.Click(select, "btnOk_Click");
                };
                answer.Start();
                TestSupport.Click(form, "btnSelectTrip_Click");
                answer.Dispose();

                Dealer first = MatrixMobileAdHocConsol.GetLocations()[0];
                // Choosing the second trip in the dropdown switches Trip to 5002 and rebuilds the
                // location objects.
                TestSupport.Field<ComboBox>(form, "ddlTripId").SelectedIndex = 1;
                Assert.Equal(5002, MatrixMobileAdHocConsol.Trip.TRIP_INSTANCE_ID);
                Assert.Equal("R200", TestSupport.Field<Label>(form, "lblRouteNumber").Text);
                // The location count stays at four because every trip of the master route is still
                // loaded.
                Assert.Equal(4, MatrixMobileAdHocConsol.GetLocations().Count);
                Assert.NotSame(first, MatrixMobileAdHocConsol.GetLocations()[0]);

                // Answering No keeps the current trip.
                TestSupport.Answer = DialogResult.No;
                TestSupport.Click(form, "btnClearTrip_Click");
                Assert.Same(MatrixMobileAdHocConsol.MultiTrips[1], MatrixMobileAdHocConsol.Trip);

                TestSupport.Answer = DialogResult.Yes;
                // The menu item with Yes clears both trip fields and the locations, and re-enables
                // trip selection.
                TestSupport.Click(form, "miClearTrip_Click");
                Assert.Null(MatrixMobileAdHocConsol.Trip);
                Assert.Null(MatrixMobileAdHocConsol.MultiTrips);
                Assert.Empty(MatrixMobileAdHocConsol.GetLocations());
                Assert.True(TestSupport.Field<Button>(form, "btnSelectTrip").Enabled);
            }
            // "Date/Time Error" captions are filtered out, leaving exactly the two clear-trip
            // prompts.
            Assert.Equal(new[] { "Clear Trip", "Clear Trip" }, TestSupport.Shown.Where(c => c != "Date/Time Error"));
            Assert.Equal("Some dealers have not been loaded.  \n\nAre you sure you want to clear these trips?", TestSupport.Texts.Last());
        }

        [Fact]
        public void ExitWithUnloadedDealersAsksNoKeepsTheTripAndYesLogsTheEnd()
        {
            TestSupport.LogIn(10);
            TestSupport.SelectTrip(5001);
            // The memory appender captures log events so the end-of-application message can be
            // looked for.
            MemoryAppender log = new MemoryAppender();
            BasicConfigurator.Configure(log);
            using (MatrixMobileAdHocConsol form = new MatrixMobileAdHocConsol())
            {
                CancelEventArgs closing = new CancelEventArgs();
                TestSupport.Answer = DialogResult.No;
                // Answering No cancels the close, keeps the trip and logs no end message.
                TestSupport.Call(form, "MatrixMobileAdHocConsol_Closing", form, closing);
                Assert.True(closing.Cancel);
                Assert.NotNull(MatrixMobileAdHocConsol.Trip);
                Assert.DoesNotContain(log.GetEvents(), e => e.RenderedMessage == "*** Application Ending ***");

                closing = new CancelEventArgs();
                TestSupport.Answer = DialogResult.Yes;
                // Answering Yes lets the close go ahead and logs the end message.
                TestSupport.Call(form, "MatrixMobileAdHocConsol_Closing", form, closing);
                Assert.False(closing.Cancel);
                Assert.Contains(log.GetEvents(), e => e.RenderedMessage == "*** Application Ending ***");
            }
            // Two exit prompts were shown, the last one warning about unloaded dealers.
            Assert.Equal(new[] { "Exit", "Exit" }, TestSupport.Shown.Where(c => c != "Date/Time Error"));
            Assert.StartsWith("Some dealers have not been loaded.", TestSupport.Texts.Last());
        }
    }
}
