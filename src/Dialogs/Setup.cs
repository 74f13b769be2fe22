/*
 * Loads the saved business unit, customer and location alias into the form, refills the customer
 * list whenever the business unit changes, and on Ok checks the choices, stores them in
 * ConfigurationManager and asks Controller to fetch and save the configuration for them. The
 * customer list is kept in the shared MatrixMobileAdHocConsol.CurrentUserCustomers, so other code
 * sees the list for the last unit picked here. The dialog closes with OK only after that fetch
 * succeeds; a refused check or a failed fetch keeps it open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class Setup : Form
    {
        /// <summary>
        /// Picks the business unit, customer and location this handheld works for, saves them and
        /// downloads the scanning configuration for them.
        /// </summary>
        public Setup()
        {
            InitializeComponent();
        }

        private void Setup_Load(object sender, EventArgs e)
        {
            // The business unit is set before the customer because its SelectedIndexChanged
            // handler rebinds cboCustomer, so the saved customer can only be selected once that
            // unit's customers are loaded.
            cboBusinessUnit.DataSource = Controller.GetBusinessUnits();
            if (ConfigurationManager.BusinessUnitId.HasValue)
            {
                // The id is set as text, e.g. 12 becomes "12", to match how this class compares
                // the combo's value with "0" and parses it back in btnOk_Click.
                cboBusinessUnit.SelectedValue = ConfigurationManager.BusinessUnitId.Value.ToString();
            }
            if (ConfigurationManager.CustomerId.HasValue)
            {
                cboCustomer.SelectedValue = ConfigurationManager.CustomerId.Value;
            }
            txtLocationAlias.Text = ConfigurationManager.LocationAlias;
            if (!string.IsNullOrEmpty(ConfigurationManager.LocationAlias))
            {
                lblLocationName.Text = Controller.GetLocationName(ConfigurationManager.LocationAlias, false);
            }
        }

        private void cboBusinessUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "0" is the "- Not Selected -" entry, which has no customers.
            MatrixMobileAdHocConsol.CurrentUserCustomers = new List<CustomerName>();
            if (cboBusinessUnit.SelectedValue != null && cboBusinessUnit.SelectedValue.ToString() != "0")
            {
                MatrixMobileAdHocConsol.CurrentUserCustomers = Controller.GetCustomerIDs(int.Parse(cboBusinessUnit.SelectedValue.ToString()));
            }
            // The list is rebound on every change, so choosing the "0" entry leaves the customer
            // combo with no items and no selected value.
            cboCustomer.DataSource = MatrixMobileAdHocConsol.CurrentUserCustomers;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (cboBusinessUnit.SelectedValue == null || cboBusinessUnit.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Please select a business unit.", "Setup",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            if (cboCustomer.SelectedValue == null)
            {
                MessageBox.Show("Please select a customer.", "Setup",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            int buId = int.Parse(cboBusinessUnit.SelectedValue.ToString());
            // The customer value is unboxed straight to int, while the business unit value is
            // parsed from text.
            int customerId = (int)cboCustomer.SelectedValue;
            string locationAlias = txtLocationAlias.Text;

            // The location calls read the business unit from ConfigurationManager. The old one is
            // put back if the location is refused, so a cancel after that leaves nothing changed.
            int? oldBuId = ConfigurationManager.BusinessUnitId;
            ConfigurationManager.BusinessUnitId = buId;
            if (!Controller.IsValidLocation(locationAlias))
            {
                ConfigurationManager.BusinessUnitId = oldBuId;
                MessageBox.Show("The location alias is not valid for this business unit.", "Invalid Location",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            // This runs only after the alias is accepted, so the label shows the name looked up
            // under the newly chosen business unit.
            lblLocationName.Text = Controller.GetLocationName(locationAlias, true);

            // The settings are written and saved before the download, so they stay stored even if
            // GetAndSaveConfig then fails and the dialog stays open.
            ConfigurationManager.CustomerId = customerId;
            ConfigurationManager.LocationAlias = locationAlias;
            ConfigurationManager.SaveConfig();

            if (Controller.GetAndSaveConfig(buId, customerId))
            {
                // Setting DialogResult closes the modal dialog; the failure branch leaves it open
                // so the user can press Ok again.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Unable to retrieve the configuration for this business unit, please try again!", "Error retrieving configuration",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No setting is changed here, but CurrentUserCustomers keeps whatever list the last
            // business unit choice loaded.
            DialogResult = DialogResult.Cancel;
        }
    }
}
