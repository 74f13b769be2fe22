/*
 * Exercises the login, connection, setup, status, diagnostics and configuration paths against the
 * test server file and the application's exe.config. Most tests reset shared state and load the
 * config. They then fill a dialog's private controls, run its handlers by name, and check both the
 * dialog result and what was written. ConfigValue reads a value back from the saved exe.config.
 * LogIn validates the driver account between two LoadProxies calls, and the setup, status,
 * diagnostics and download tests start from it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Elsazo.CF.MatrixMobileAdHocConsol.Dialogs;
using Xunit;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Tests
{
    public class LoginSetupTests
    {
        private static string ConfigValue(string element)
        {
            // Reads the file on disk rather than the in-memory settings, so the asserts see what
            // was saved. Only the first element with the tag counts, and a missing one throws.
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(TestSupport.OutputDirectory, "MatrixMobileAdHocConsol.exe.config"));
            return doc.GetElementsByTagName(element)[0].InnerText;
        }

        private static void LogIn()
        {
            TestSupport.Reset();
            ConfigurationManager.LoadConfig();
            Controller.LoadProxies();
            Controller.ValidateUser("driver", "driver1");
            Controller.LoadProxies();
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndAcceptsTheRightOne()
        {
            TestSupport.Reset();
            ConfigurationManager.LoadConfig();
            // Clearing the user name first lets the null check after the wrong password show that
            // the failed try set nothing.
            MatrixMobileAdHocConsol.CurrentUserName = null;
            using (Login login = new Login())
            {
                TestSupport.Field<TextBox>(login, "txtUserName").Text = "driver";
                TestSupport.Field<TextBox>(login, "txtPassword").Text = "wrong";
                TestSupport.Click(login, "btnOk_Click");
                Assert.NotEqual(DialogResult.OK, login.DialogResult);
                // A wrong password keeps the dialog from closing with OK, shows "Login Failed" and
                // records no user. The same dialog then accepts the right password and records the
                // user name.
                Assert.Contains("Login Failed", TestSupport.Shown);
                Assert.Null(MatrixMobileAdHocConsol.CurrentUserName);

                TestSupport.Field<TextBox>(login, "txtPassword").Text = "driver1";
                TestSupport.Click(login, "btnOk_Click");
                Assert.Equal(DialogResult.OK, login.DialogResult);
                Assert.Equal("driver", MatrixMobileAdHocConsol.CurrentUserName);
            }
        }

        [Fact]
        public void ConnectionChangeIsSavedAndSwitchesTheProxies()
        {
            TestSupport.Reset();
            ConfigurationManager.LoadConfig();
            using (Connection connection = new Connection())
            {
                // The load handler runs first, as it would when the dialog opens, and only then is
                // "Extranet" selected.
                TestSupport.Call(connection, "Connection_Load", connection, System.EventArgs.Empty);
                TestSupport.Field<ComboBox>(connection, "cboConnectionType").SelectedItem = "Extranet";
                TestSupport.Click(connection, "btnOk_Click");
                Assert.Equal(DialogResult.OK, connection.DialogResult);
            }
            // The choice is written to the saved config and also applied as the selected proxy
            // configuration.
            Assert.Equal("Extranet", ConfigValue("ConnectionType"));
            Assert.Equal("Extranet", ConfigurationManager.SelectedProxyConfiguration.Name);
        }

        [Fact]
        public void SetupSavesTheChoiceAndDownloadsItsConfiguration()
        {
            LogIn();
            using (Setup setup = new Setup())
            {
                TestSupport.Call(setup, "Setup_Load", setup, System.EventArgs.Empty);
                // The business unit is selected by the string "1" but the customer by the integer
                // 10, which is saved as the text "10".
                TestSupport.Field<ComboBox>(setup, "cboBusinessUnit").SelectedValue = "1";
                TestSupport.Field<ComboBox>(setup, "cboCustomer").SelectedValue = 10;
                TestSupport.Field<TextBox>(setup, "txtLocationAlias").Text = "PLANT1";
                TestSupport.Click(setup, "btnOk_Click");
                Assert.Equal(DialogResult.OK, setup.DialogResult);
                // After OK, the location name for alias PLANT1 is shown as "North Plant".
                Assert.Equal("North Plant", TestSupport.Field<Label>(setup, "lblLocationName").Text);
            }
            Assert.Equal("1", ConfigValue("BusinessUnitId"));
            Assert.Equal("10", ConfigValue("CustomerId"));
            Assert.Equal("PLANT1", ConfigValue("LocationAlias"));
            // Settings from the configuration downloaded for that choice are applied at once:
            // packing is allowed and the dealer preamble is "D".
            Assert.True(ConfigurationManager.AllowPacking);
            Assert.Equal("D", ConfigurationManager.DealerPreamble);
        }

        /// <summary>
        /// Business unit "0" with a known alias, or unit "1" with alias PLANT2, keeps the dialog
        /// from closing with OK after one caption.
        /// </summary>
        [Theory]
        [InlineData("0", "PLANT1")]
        [InlineData("1", "PLANT2")]
        public void SetupKeepsItselfOpenWithoutABusinessUnitOrAKnownLocation(string bu, string alias)
        {
            LogIn();
            using (Setup setup = new Setup())
            {
                TestSupport.Call(setup, "Setup_Load", setup, System.EventArgs.Empty);
                TestSupport.Field<ComboBox>(setup, "cboBusinessUnit").SelectedValue = bu;
                TestSupport.Field<TextBox>(setup, "txtLocationAlias").Text = alias;
                TestSupport.Click(setup, "btnOk_Click");
                Assert.NotEqual(DialogResult.OK, setup.DialogResult);
            }
            Assert.Single(TestSupport.Shown);
            // Neither the in-memory business unit nor the saved one is set: it stays null and the
            // saved value stays empty.
            Assert.Null(ConfigurationManager.BusinessUnitId);
            Assert.Equal("", ConfigValue("BusinessUnitId"));
        }

        [Fact]
        public void StatusShowsTheServerOnline()
        {
            LogIn();
            using (Status status = new Status())
            {
                TestSupport.Call(status, "Status_Load", status, System.EventArgs.Empty);
                Assert.Equal("Online", TestSupport.Field<Label>(status, "lblServer").Text);
                Assert.Equal("driver", TestSupport.Field<Label>(status, "lblUser").Text);
            }
        }

        /// <summary>
        /// Builds one CHECK_DIGIT_VALUE_LIST entry: the type as VALUE, with a single child
        /// attribute of type id 306 holding the ignore flag as text.
        /// </summary>
        private static string CheckDigit(string type, string ignore)
        {
            return "<ConfigurationProcessingAttributeValue><VALUE>" + type + "</VALUE><ChildAttributeValues><ConfigurationProcessingAttributeValue>" +
                "<CONFIGURATION_ATTRIBUTE_TYPE_ID>306</CONFIGURATION_ATTRIBUTE_TYPE_ID><VALUE>" + ignore + "</VALUE></ConfigurationProcessingAttributeValue></ChildAttributeValues></ConfigurationProcessingAttributeValue>";
        }

        [Fact]
        public void ReloadConfigTakesTheServersNewSettingsAndPreambles()
        {
            // Only customer 10's configuration in the server file is edited and saved, so the
            // reload has new values to pick up.
            TestSupport.LogIn(10);
            XDocument server = XDocument.Load(TestSupport.ServerFile);
            XElement config = server.Descendants("Configuration").First(c => (string)c.Attribute("CUSTOMER_ID") == "10");
            config.Descendants("LPN_MIN_LENGTH").Single().Value = "9";
            config.Descendants("CONTAINER_PREAMBLE").Single().Value = "T";
            // CHECK_DIGIT becomes a list of the two types. It is followed by a value list in which
            // Master is not ignored and Asset is.
            config.Descendants("CHECK_DIGIT").Single().ReplaceWith(XElement.Parse("<CHECK_DIGIT><string>Master</string><string>Asset</string></CHECK_DIGIT>"),
                XElement.Parse("<CHECK_DIGIT_VALUE_LIST>" + CheckDigit("Master", "false") + CheckDigit("Asset", "true") + "</CHECK_DIGIT_VALUE_LIST>"));
            server.Save(TestSupport.ServerFile);

            TestSupport.Click(new MatrixMobileAdHocConsol(), "miReloadConfig_Click");

            // The reload applies the new minimum LPN length and container preamble, sets an ignore
            // flag per type and shows exactly one caption.
            Assert.Equal(9, ConfigurationManager.LPNMinLength);
            Assert.Equal("T", MatrixMobileAdHocConsol.ContainerPreambles);
            Assert.False(MatrixMobileAdHocConsol.IgnoreMasterCheckDigit);
            Assert.True(MatrixMobileAdHocConsol.IgnoreAssetCheckDigit);
            Assert.Equal(new[] { "Config Reload Sucessful" }, TestSupport.Shown);
        }

        [Fact]
        public void DiagnosticsNamesTheSelectedProxiesAndTheServerOnline()
        {
            LogIn();
            // The selected proxy configuration is captured after login, so its URLs can be looked
            // for in the text the menu shows.
            ProxyConfiguration proxy = ConfigurationManager.SelectedProxyConfiguration;

            TestSupport.Click(new MatrixMobileAdHocConsol(), "miDiagnostics_Click");

            // Exactly one text is shown. It must hold all seven proxy URLs and end with the server
            // status.
            string text = TestSupport.Texts.Single();
            foreach (string url in new[] { proxy.CommonProxyURL, proxy.DiagnosticProxyURL, proxy.AdHocShipmentProxyURL, proxy.ShipmentTrackingProxyURL,
                proxy.AuthenticationProxyURL, proxy.ConfigurationProxyURL, proxy.FreightStagingProxyURL })
            {
                Assert.Contains(url, text);
            }
            Assert.EndsWith("Server: Online", text);
        }

        /// <summary>
        /// Customer 10's download has container preambles "TA" and no dealer scanning. Customer
        /// 11's has no container preamble, which stays null, and has dealer scanning by both LPN
        /// and master label.
        /// </summary>
        [Theory]
        [InlineData(10, "TA", false, true, false)]
        [InlineData(11, null, true, false, true)]
        public void DownloadedConfigurationTurnsNullPreamblesAndCodesIntoSettings(int customer, string containerPreambles, bool dealerScan, bool mlaHierarchy, bool mllaHierarchy)
        {
            LogIn();
            Assert.True(Controller.GetAndSaveConfig(1, customer));

            Assert.Equal(containerPreambles, ConfigurationManager.ContainerPreambles);
            Assert.Null(ConfigurationManager.StopPreamble);
            Assert.Equal(dealerScan, ConfigurationManager.AllowDealerScanViaLPN);
            Assert.Equal(dealerScan, ConfigurationManager.AllowDealerScanViaMasterLabel);
            // "MLLA" holds "ML" and "LA" but not "MLA".
            Assert.Equal(mlaHierarchy, ConfigurationManager.AllowMasterLabelWithLPNsOrAssetsHierarchy);
            Assert.Equal(mllaHierarchy, ConfigurationManager.AllowMasterLabelOrLPNsWithLPNsOrAssetsHierarchy);
            // These three hierarchy settings come out the same for both customers.
            Assert.True(ConfigurationManager.AllowMasterLabelWithLPNsHierarchy);
            Assert.True(ConfigurationManager.AllowLPNWithAssetsHierarchy);
            Assert.False(ConfigurationManager.AllowMasterLabelWithAssetsHierarchy);
        }
    }
}
