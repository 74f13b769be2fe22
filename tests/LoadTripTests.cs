/*
 * Drives the LoadTrip form as scans and button presses would, and checks what it shows, what it
 * keeps unsent and what it writes. Start logs in and selects a trip before the form is built. Scan
 * then feeds barcode text one scan at a time to the form's HandleData. The asserts look at the
 * captions in TestSupport.Shown, at the current dealer's unsent packages as Unsent renders them,
 * and, after a load, at the SHIPMENT written to the server file. The last test checks the
 * PartQuantity dialog on its own.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Elsazo.CF.MatrixMobileAdHocConsol.Dialogs;
using Symbol.Barcode;
using Xunit;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Tests
{
    public class LoadTripTests
    {
        // Trip 5001 selected the way the main form does; dealers 100001 and 100002.
        private static LoadTrip Start()
        {
            // Login and trip selection come first, so the form is built against a trip that is
            // already chosen.
            TestSupport.LogIn(10);
            TestSupport.SelectTrip(5001);
            return new LoadTrip();
        }

        // Scans each barcode (space separated); "PAB100:3" answers the part quantity dialog with 3.
        internal static void Scan(LoadTrip load, string scans)
        {
            // Scans are split on single spaces. An empty string still yields one empty scan, which
            // reaches the handler.
            foreach (string scan in scans.Split(' '))
            {
                string[] parts = scan.Split(':');
                // Quantity is only ever set here. A part scan without ':' leaves whatever answer
                // TestSupport.Quantity already holds.
                if (parts.Length > 1) TestSupport.Quantity = parts[1];
                // Only the text before ':' becomes the barcode. It is sent by name to the form's
                // HandleData as text ReaderData.
                TestSupport.Call(load, "HandleData", new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText) { Text = parts[0] });
            }
        }

        // "LPN[child child]" per unsent LPN of the current dealer, parts with their quantity.
        private static string Unsent(LoadTrip load)
        {
            // Reads the form's private current dealer. An LPN without children is just its id, and
            // only part children carry ':' and a quantity, so "12345678[AB100:3 AST20001]" is one
            // LPN holding three of AB100 and one child that is not a part.
            return string.Join(" ", TestSupport.Field<Dealer>(load, "m_CurrentDealer").ScannedParentPackages.Select(p =>
                p.ParentPackageId + (p.ChildPackages.Count == 0 ? "" : "[" + string.Join(" ", p.ChildPackages.Select(c =>
                    c.ChildPackageId + (c.IsPart ? ":" + c.PartQuantity : ""))) + "]")));
        }

        [Fact]
        public void LoadingADealerSendsItsShipmentAndCountsIt()
        {
            using (LoadTrip load = Start())
            {
                // Rescanning the open first LPN after its children closes it. L22345678 then
                // starts a second LPN, which takes AB100 twice, first 3 and then 2.
                Scan(load, "D100001 L12345678 TOT10001 TOT10002 PCD200:4 L12345678 L22345678 PAB100:3 PAB100:2");
                System.ComponentModel.CancelEventArgs closing = new System.ComponentModel.CancelEventArgs();
                // The closing handler is called directly with a fresh CancelEventArgs. While scans
                // are unsent it must set Cancel.
                TestSupport.Call(load, "LoadTrip_Closing", load, closing);
                Assert.True(closing.Cancel);
                TestSupport.Click(load, "btnLoad_Click");

                // A successful load counts one shipment for the dealer, empties its scanned list
                // and marks both LPNs loaded.
                Dealer dealer = MatrixMobileAdHocConsol.GetLocation("100001");
                Assert.Equal(1, dealer.ShipmentCount);
                Assert.Empty(dealer.ScannedParentPackages);
                Assert.Equal(2, dealer.LoadedParentPackages.Count(p => p.IsLoaded));
                Assert.Contains("Load Successful", TestSupport.Shown);

                XElement shipment = XDocument.Load(TestSupport.ServerFile).Descendants("SHIPMENT").Single();
                // Parts are summed per part number and compared sorted: AB100 gives 3 + 2 = 5, and
                // CD200 stays 4.
                Assert.Equal(new[] { "AB100 5", "CD200 4" }, shipment.Descendants("Parts").Elements()
                    .Select(p => p.Element("PART_NUMBER").Value + " " + p.Element("QUANTITY").Value).OrderBy(t => t));
                // Details keep one row per part scan, in scan order, so AB100 appears twice and is
                // not summed.
                Assert.Equal(new[] { "CD200 4", "AB100 3", "AB100 2" }, shipment.Descendants("Details").Elements()
                    .Select(d => d.Element("PART_NUMBER").Value + " " + d.Element("QUANTITY").Value));
                // Only package rows with type id 2 are checked. There is one for each of the two
                // totes, and each names TOT.
                Assert.Equal(new[] { "TOT", "TOT" }, shipment.Descendants("PACKAGES").Elements()
                    .Where(p => (string)p.Element("PACKAGE_TYPE_ID") == "2").Select(p => (string)p.Element("CONTAINER_TYPE")));
            }
        }

        /// <summary>
        /// Every case is prefixed with dealer 100001. L plus 8 or 10 digits is accepted, while 7 or
        /// 11 digits or another leading letter is refused. Rescanning an open LPN with no children
        /// is refused, but rescanning one that holds a tote closes it, so the next LPN is taken.
        /// </summary>
        [Theory]
        [InlineData("L1234567890", "", "1234567890")]
        [InlineData("L1234567", "Invalid LPN Label", "")]
        [InlineData("L12345678901", "Invalid LPN Label", "")]
        [InlineData("X12345678", "Invalid LPN Label", "")]
        [InlineData("TOT10001", "No LPN", "")]
        [InlineData("D999999", "Dealer Not Found", "")]
        [InlineData("L12345678 PAB100:3 AST20001", "", "12345678[AB100:3 AST20001]")]
        [InlineData("L12345678 L12345678", "LPN Already Scanned", "12345678")]
        [InlineData("L12345678 TOT10001 TOT10001", "Asset Already Scanned", "12345678[TOT10001]")]
        [InlineData("L12345678 TOT10001 L22345678 D100002", "LPN Not Closed Complete Load", "12345678[TOT10001]")]
        [InlineData("L12345678 TOT10001 L12345678 L22345678", "", "12345678[TOT10001] 22345678")]
        public void ScansFollowTheLoadRules(string scans, string captions, string unsent)
        {
            using (LoadTrip load = Start())
            {
                Scan(load, "D100001 " + scans);

                // Captions are joined with spaces and any "Date/Time Error" is dropped, so that
                // caption never counts toward the expected text.
                Assert.Equal(captions, string.Join(" ", TestSupport.Shown.Where(c => c != "Date/Time Error")));
                Assert.Equal(unsent, Unsent(load));
            }
        }

        [Fact]
        public void LabelsLoadedForOneDealerAreRefusedForAnother()
        {
            using (LoadTrip load = Start())
            {
                // This load records L12345678 and TOT10001 against dealer 100001 before the second
                // dealer is scanned.
                Scan(load, "D100001 L12345678 TOT10001");
                TestSupport.Click(load, "btnLoad_Click");
                TestSupport.Shown.Clear();

                Scan(load, "D100002 L12345678 L22345678 TOT10001");

                // Both labels already loaded are refused, and only the new LPN stays unsent.
                Assert.Equal(new[] { "LPN Already Scanned", "Asset Already Scanned" }, TestSupport.Shown);
                Assert.Equal("22345678", Unsent(load));
            }
        }

        [Fact]
        public void TheTreeMenuRemovesAToteAPartAndTheOpenLPN()
        {
            using (LoadTrip load = Start())
            {
                Scan(load, "D100001 L12345678 TOT10001 PAB100:3");
                TreeView tree = TestSupport.Field<TreeView>(load, "tvDealer");
                foreach (string child in new[] { "TOT10001", "AB100 (qty 3)" })
                {
                    // Nodes[0].Nodes[0] is the LPN under the first top node. A part child is
                    // listed as its number with "(qty n)", not as the scanned text.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == child);
                    TestSupport.Click(load, "miRemove_Click");
                }

                Assert.Equal("12345678", Unsent(load));

                // Removing the LPN node itself drops the open LPN, so the next tote scan has
                // nothing to attach to and gives "No LPN".
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                TestSupport.Click(load, "miRemove_Click");
                Scan(load, "TOT10002");

                Assert.Equal("", Unsent(load));
                Assert.Equal("No LPN", TestSupport.Shown.Last());
            }
        }

        [Fact]
        public void EachReadKeepsOneScanHandler()
        {
            using (LoadTrip load = Start())
            {
                TestSupport.Call(load, "StartRead");
                // Two StartRead calls must still leave a single ReadNotify handler on the reader;
                // otherwise each scan would be handled more than once.
                TestSupport.Call(load, "StartRead");

                Assert.Single(TestSupport.Field<EventHandler>(TestSupport.Field<Reader>(load, "m_Reader"), "ReadNotify").GetInvocationList());
            }
        }

        [Fact]
        public void AMasterRouteLoadShipsToTheDealersLocation()
        {
            TestSupport.LogIn(10);
            // Trips come from a master route over a date range. The first one is chosen and set up
            // through the main form's SetupTrip, in place of Start.
            MatrixMobileAdHocConsol.MultiTrips = Controller.GetTripsByMasterRouteIDNumberAndDate("MR10", new DateTime(2026, 12, 1), new DateTime(2026, 12, 31)).ToList();
            MatrixMobileAdHocConsol.Trip = MatrixMobileAdHocConsol.MultiTrips[0];
            TestSupport.Call(new MatrixMobileAdHocConsol(), "SetupTrip");
            using (LoadTrip load = new LoadTrip())
            {
                Scan(load, "D100003 L12345678");
                TestSupport.Click(load, "btnLoad_Click");

                // SHIPTO_ALIAS holds the bare dealer number, while the shipment is counted on the
                // location looked up as "100003 - R200".
                Assert.Equal("100003", XDocument.Load(TestSupport.ServerFile).Descendants("SHIPTO_ALIAS").Single().Value);
                Assert.Equal(1, MatrixMobileAdHocConsol.GetLocation("100003 - R200").ShipmentCount);
            }
        }

        [Fact]
        public void AFailedInsertKeepsTheScansUnsent()
        {
            using (LoadTrip load = Start())
            {
                Scan(load, "D100001 L12345678 TOT10001");
                // With the trip's instance id changed to 9999 the insert fails, as the "Shipment
                // Failed" caption shows.
                MatrixMobileAdHocConsol.Trip.TRIP_INSTANCE_ID = 9999;
                TestSupport.Click(load, "btnLoad_Click");

                Assert.Contains("Shipment Failed", TestSupport.Shown);
                // A failed insert counts no shipment, stores no parent package and leaves the
                // scans unsent.
                Assert.Equal(0, MatrixMobileAdHocConsol.GetLocation("100001").ShipmentCount);
                Assert.False(MatrixMobileAdHocConsol.ParentPackageExists("12345678"));
                Assert.Equal("12345678[TOT10001]", Unsent(load));
            }
        }

        [Theory]
        [InlineData("3", DialogResult.OK, "")]
        [InlineData("", DialogResult.None, "Invalid Quantity")]
        public void PartQuantityTakesOnlyAWholeNumber(string text, DialogResult result, string caption)
        {
            // Reset and a zero CurrentPartQuantity keep values left by other tests away from the
            // asserts.
            TestSupport.Reset();
            MatrixMobileAdHocConsol.CurrentPartQuantity = 0;
            using (PartQuantity pq = new PartQuantity())
            {
                TestSupport.Field<TextBox>(pq, "txtQuantity").Text = text;
                TestSupport.Click(pq, "btnOk_Click");

                Assert.Equal(result, pq.DialogResult);
                // An accepted "3" is stored as 3 and closes with OK. An empty box leaves the
                // result None and the quantity 0, and shows "Invalid Quantity".
                Assert.Equal(result == DialogResult.OK ? 3 : 0, MatrixMobileAdHocConsol.CurrentPartQuantity);
                Assert.Equal(caption, string.Join(" ", TestSupport.Shown));
            }
        }
    }
}
