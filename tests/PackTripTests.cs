/*
 * These tests drive the Pack screen through reflection. Each one logs in, selects trip 5001 and
 * feeds barcode strings one at a time to the private HandleData handler. It then checks three
 * things: the current dealer's pending parent/child tree, the packages staged on the server as
 * read back through Controller.GetFreightStaging, and the message-box captions TestSupport
 * records. Start must run before Scan, and every helper reads the same static login, trip and
 * server-file state.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Elsazo.CF.MatrixMobileAdHocConsol.Pack;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Symbol.Barcode;
using Xunit;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Tests
{
    public class PackTripTests
    {
        // Trip 5001 selected the way the main form does, then the Pack screen
        private static PackTrip Start(bool reset = true)
        {
            // With reset false the server file and config are not re-copied, so packages staged
            // earlier in the same test stay visible to the new screen.
            if (reset)
            {
                TestSupport.LogIn(10);
            }
            TestSupport.SelectTrip(5001);
            // Clearing here leaves Shown holding only the captions this Pack screen raises.
            TestSupport.Shown.Clear();
            return new PackTrip();
        }

        private static void Scan(PackTrip pack, string scans)
        {
            // Each space-separated token becomes one scan, delivered in order, so a parent label
            // must come before the labels meant to join it.
            foreach (string scan in scans.Split(' '))
            {
                // Going through TestSupport.Call means an exception thrown inside the handler
                // surfaces unwrapped rather than as a TargetInvocationException.
                TestSupport.Call(pack, "HandleData", new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText) { Text = scan });
            }
        }

        // "parent[child,child] parent[]" for the current dealer's pending scans
        private static string Pending(PackTrip pack)
        {
            Dealer dealer = TestSupport.Field<Dealer>(pack, "m_CurrentDealer");
            // Before any dealer has been scanned the field is null, and the helper reports no
            // pending packages.
            if (dealer == null) return "";
            // For example, a master 5000001 holding two LPNs renders as
            // "5000001[12345678,12345679]", and a parent with no children as "12345678[]".
            return string.Join(" ", dealer.ScannedParentPackages.Select(p => p.ParentPackageId + "[" + string.Join(",", p.ChildPackages.Select(c => c.ChildPackageId)) + "]"));
        }

        private static string Staged(int deliveryId)
        {
            // Each package renders as label:type:parent:container, with empty fields leaving bare
            // colons, e.g. "12345680:1::" for a top-level LPN.
            return string.Join(" ", Controller.GetFreightStaging(deliveryId).Packages
                .Select(p => p.PACKAGE_LABEL + ":" + p.PACKAGE_TYPE_ID + ":" + p.PARENT_PACKAGE_LABEL + ":" + p.CONTAINER_TYPE));
        }

        private static bool CloseRefused(PackTrip pack)
        {
            CancelEventArgs e = new CancelEventArgs();
            // The closing handler is invoked directly with a fresh CancelEventArgs, and a Cancel
            // of true means the screen refused to close.
            TestSupport.Call(pack, "PackTrip_Closing", pack, e);
            return e.Cancel;
        }

        [Fact]
        public void PacksTwoLPNsUnderAMasterLabelAndAToteUnderAnLPN()
        {
            PackTrip pack = Start();
            // TestSupport's timer types this quantity into the part quantity dialog that the
            // PAB100 scan opens, which is why the staged part later carries QUANTITY 3.
            TestSupport.Quantity = "3";
            // Rescanning an open parent's label ends it: the second M5000001 closes the master,
            // and the final L12345680 closes the LPN that took the tote and the part.
            Scan(pack, "D1000019 M5000001 L12345678 L12345679 M5000001 L12345680 TOT10001 PAB100 L12345680");
            Assert.Equal("5000001[12345678,12345679] 12345680[TOT10001,AB100]", Pending(pack));
            // While scans are still pending, closing is refused.
            Assert.True(CloseRefused(pack));

            TestSupport.Click(pack, "btnPack_Click");

            // Packing gives the dealer's location a freight staging delivery id, which is used to
            // read the staged packages back.
            int deliveryId = MatrixMobileAdHocConsol.GetLocation("100001").FreightStagingDeliveryId.Value;
            Assert.Equal("5000001:3:: 12345678:1:5000001: 12345679:1:5000001: 12345680:1:: TOT10001:2:12345680:TOT AB100:4:12345680:", Staged(deliveryId));
            Assert.Equal(3, Controller.GetFreightStaging(deliveryId).Packages.Last().Details.Single().QUANTITY);
            Assert.Equal("", Pending(pack));
            // One root node per top-level parent: the master and LPN 12345680.
            Assert.Equal(2, TestSupport.Field<TreeView>(pack, "tvStaged").Nodes.Count);
            Assert.Contains("Pack Successful", TestSupport.Shown);
            // Once the pack has committed, nothing is pending and the screen may close.
            Assert.False(CloseRefused(pack));
        }

        [Fact]
        public void MovesRemovesReleasesAndUnreleasesStagedPackages()
        {
            PackTrip pack = Start();
            Scan(pack, "D100001 M5000001 L12345678 L12345679 M5000001 L12345680 TOT10001 L12345680");
            TestSupport.Click(pack, "btnPack_Click");
            int deliveryId = MatrixMobileAdHocConsol.GetLocation("100001").FreightStagingDeliveryId.Value;
            TreeView tree = TestSupport.Field<TreeView>(pack, "tvStaged");

            // 12345679 under 12345680
            tree.Nodes[0].Nodes[1].Checked = true;
            // Checking a child node and a root node selects the package to move and its new
            // parent.
            tree.Nodes[1].Checked = true;
            TestSupport.Click(pack, "btnMove_Click");
            Assert.Equal("5000001:3:: 12345678:1:5000001: 12345679:1:12345680: 12345680:1:: TOT10001:2:12345680:TOT", Staged(deliveryId));

            // By the time of this line, index 1 under 12345680 is TOT10001, as the staged string
            // after removal shows.
            tree.Nodes[1].Nodes[1].Checked = true;
            TestSupport.Click(pack, "btnRemove_Click");
            Assert.Equal("5000001:3:: 12345678:1:5000001: 12345679:1:12345680: 12345680:1::", Staged(deliveryId));
            Assert.Single(tree.Nodes[1].Nodes);

            // Release and Unrelease flip the RELEASED attribute on the delivery in the server
            // file, and Released reads that attribute back.
            TestSupport.Click(pack, "btnRelease_Click");
            Assert.Equal("true", Released(deliveryId));
            TestSupport.Click(pack, "btnUnrelease_Click");
            Assert.Equal("false", Released(deliveryId));

            // a new session sees the stop's staged packages and refuses them
            pack = Start(false);
            Scan(pack, "D100001 L12345679");
            Assert.Equal("Package Already Scanned", TestSupport.Shown.Last());
            Assert.Equal("", Pending(pack));
        }

        private static string Released(int deliveryId)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(TestSupport.ServerFile);
            // The XPath finds the delivery by id and returns its RELEASED attribute text.
            return doc.SelectSingleNode("//Delivery[@FREIGHT_STAGING_DELIVERY_ID='" + deliveryId + "']/@RELEASED").Value;
        }

        /// <summary>
        /// Each row gives the scans, the expected pending tree, and the last caption shown, or null
        /// when no box appears. A new LPN is refused while the open parent has children, but it is
        /// accepted while the open parent has none.
        /// </summary>
        [Theory]
        [InlineData("D100001 L12345678 TOT10001 L12345678 TOT10002", "12345678[TOT10001]", "No Parent")]
        [InlineData("D100001 L12345678 TOT10001 L12345679", "12345678[TOT10001]", "Package Not Closed")]
        [InlineData("D100001 L12345678 L12345679 TOT10001", "12345678[] 12345679[TOT10001]", null)]
        [InlineData("D100001 M5000001 L12345678 AST20001", "5000001[12345678,AST20001]", null)]
        [InlineData("D100001 M5000001 L12345678 L12345678", "5000001[12345678]", "Package Already Scanned")]
        [InlineData("D100001 L12345678 D100002", "12345678[]", "Complete Pack")]
        [InlineData("D100003", "", "Dealer Not Found")]
        [InlineData("L12345678", "", "No Dealer")]
        [InlineData("D100001 X12345678", "", "Invalid Label")]
        [InlineData("D100001 L1234567 L12345678901", "", "Invalid LPN Label")]
        [InlineData("D100001 M123456 M12345678901", "", "Invalid Master Label")]
        public void ScansJoinTheOpenParentOrAreRefused(string scans, string pending, string refusal)
        {
            PackTrip pack = Start();
            Scan(pack, scans);

            Assert.Equal(pending, Pending(pack));
            // LastOrDefault yields null when no message box was shown.
            Assert.Equal(refusal, TestSupport.Shown.LastOrDefault());
        }

        [Fact]
        public void AnLPNChoosesTheDealerWhereDealerScanViaLPNIsOn()
        {
            PackTrip pack = Start();
            // With a prefix length of 6, the scanned LPN 1000029 selects dealer 100002. The
            // 7-digit minimum lets that LPN pass the length check.
            ConfigurationManager.AllowDealerScanViaLPN = true;
            ConfigurationManager.DealerScanViaLPNLength = 6;
            ConfigurationManager.LPNMinLength = 7;

            Scan(pack, "L1000029");

            Assert.Equal("100002", TestSupport.Field<Dealer>(pack, "m_CurrentDealer").DealerAlias);
            Assert.Equal("1000029[]", Pending(pack));
            // This reloads the business unit 1 / customer 10 configuration, the same call LogIn
            // makes.
            Controller.GetAndSaveConfig(1, 10);
        }
    }
}
