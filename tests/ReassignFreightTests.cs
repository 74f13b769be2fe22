/*
 * These tests exercise the ReassignFreight dialog. A loaded LPN is first inserted for stop 9002
 * through Controller.InsertShipment, then the dialog's private label box and dealer combo are
 * filled by reflection and its reassign handler is invoked directly. The results are checked
 * against the message-box captions TestSupport records and against the XML server file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.CF.MatrixMobileAdHocConsol.Dialogs;
using Xunit;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Tests
{
    public class ReassignFreightTests
    {
        // Driver logged in for BU 1 / customer 10 with trip 5001 selected as the main form does.
        private static void SetUpTrip5001()
        {
            TestSupport.LogIn(10);
            TestSupport.SelectTrip(5001);
        }

        /// <summary>
        /// This builds the smallest loaded shipment: one package of type 1, shipped from PLANT1 to
        /// dealer 100001 and stamped with the load time.
        /// </summary>
        private static void LoadLPNForStop9002(string lpn)
        {
            AdHocShipmentLoadedDoc doc = new AdHocShipmentLoadedDoc();
            doc.BUSINESS_UNIT_ID = 1;
            doc.TRIP_INSTANCE_ID = 5001;
            doc.STOP_DETAIL_INSTANCE_ID = 9002;
            doc.LOADED_DATETIME = DateTime.Now;
            doc.AUTHOR = "driver";
            doc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
            doc.SHIPMENT = new AdHocShipment();
            doc.SHIPMENT.BUSINESS_UNIT_ID = 1;
            doc.SHIPMENT.CUSTOMER_ID = 10;
            doc.SHIPMENT.SHIP_DATETIME = doc.LOADED_DATETIME;
            doc.SHIPMENT.SHIPFROM_ALIAS = "PLANT1";
            doc.SHIPMENT.SHIPTO_ALIAS = "100001";
            doc.SHIPMENT.AUTHOR = "driver";
            doc.SHIPMENT.PACKAGES = new AdHocPackage[] { new AdHocPackage { PACKAGE_LABEL = lpn, PACKAGE_TYPE_ID = 1 } };
            // A non-null result shows the server accepted the shipment.
            Assert.NotNull(Controller.InsertShipment(doc));
        }

        private static void Reassign(ReassignFreight dialog, string label, string dealerAlias)
        {
            TestSupport.Field<TextBox>(dialog, "txtPackageLabel").Text = label;
            // A null alias leaves the combo without a selection, which the dialog refuses with
            // "Select a Dealer".
            if (dealerAlias != null) TestSupport.Field<ComboBox>(dialog, "cboDealer").SelectedValue = dealerAlias;
            TestSupport.Click(dialog, "btnReassign_Click");
        }

        [Fact]
        public void ReassignMovesALoadedLPNToTheChosenDealerStop()
        {
            SetUpTrip5001();
            LoadLPNForStop9002("12345678");
            // Clearing here drops captions raised during setup, so only the dialog's boxes are
            // compared.
            TestSupport.Shown.Clear();

            using (ReassignFreight dialog = new ReassignFreight())
            {
                Reassign(dialog, "12345678", "100002");
            }

            Assert.Equal(new[] { "Success" }, TestSupport.Shown);
            XmlDocument server = new XmlDocument();
            server.Load(TestSupport.ServerFile);
            // Dealer 100002 is stop 9003 on trip 5001, so the reassignment records a move from
            // 9002 to 9003.
            Assert.NotNull(server.SelectSingleNode("/MatrixServer/Reassignments/Reassignment[@PACKAGE_LABEL='12345678' and @TRIP_INSTANCE_ID=5001 and " +
                "@FROM_STOP_DETAIL_INSTANCE_ID=9002 and @NEW_STOP_DETAIL_INSTANCE_ID=9003 and @AUTHOR='driver']"));
            // The package now also appears under a loaded document for stop 9003.
            Assert.NotNull(server.SelectSingleNode("/MatrixServer/Shipments/Shipment/LoadedDoc[STOP_DETAIL_INSTANCE_ID=9003]/SHIPMENT/PACKAGES/AdHocPackage[PACKAGE_LABEL='12345678']"));
        }

        [Fact]
        public void ReassignOfAnUnknownLabelShowsTheServerError()
        {
            SetUpTrip5001();

            using (ReassignFreight dialog = new ReassignFreight())
            {
                // This label was never loaded, so the server reports a failure, shown with the
                // caption "Error".
                Reassign(dialog, "99999999", "100002");
            }

            Assert.Equal(new[] { "Error" }, TestSupport.Shown);
        }

        [Theory]
        [InlineData("", "100002", "Package Label Required")]
        [InlineData("12345678", null, "Select a Dealer")]
        public void ReassignIsRefusedWithoutALabelOrADealer(string label, string dealerAlias, string caption)
        {
            SetUpTrip5001();
            LoadLPNForStop9002("12345678");
            TestSupport.Shown.Clear();
            // The file is snapshotted first so the test can prove that a refused reassignment
            // writes nothing to the server.
            string before = File.ReadAllText(TestSupport.ServerFile);

            using (ReassignFreight dialog = new ReassignFreight())
            {
                Reassign(dialog, label, dealerAlias);
            }

            Assert.Equal(new[] { caption }, TestSupport.Shown);
            Assert.Equal(before, File.ReadAllText(TestSupport.ServerFile));
        }
    }
}
