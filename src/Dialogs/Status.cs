/*
 * Fills the status labels on load from ConfigurationManager, the current user name and Controller,
 * and lets Check ask the server again whether it answers without reloading the other fields.
 */
using System;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class Status : Form
    {
        /// <summary>
        /// Shows whether the server answers and the settings this handheld works with.
        /// </summary>
        public Status()
        {
            InitializeComponent();
        }

        private void Status_Load(object sender, EventArgs e)
        {
            CheckServer();
            lblUser.Text = MatrixMobileAdHocConsol.CurrentUserName;
            // A nullable id with no value prints as an empty string, so an unconfigured handheld
            // shows blank business unit and customer fields.
            lblBusinessUnit.Text = ConfigurationManager.BusinessUnitId.ToString();
            lblCustomer.Text = ConfigurationManager.CustomerId.ToString();
            lblLocationAlias.Text = ConfigurationManager.LocationAlias;
            lblLocationName.Text = Controller.GetLocationName(ConfigurationManager.LocationAlias, false);
            lblConnection.Text = ConfigurationManager.ConnectionType;
        }

        private void CheckServer()
        {
            lblServer.Text = Controller.ServerStatus(true) ? "Online" : "Offline";
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            CheckServer();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
