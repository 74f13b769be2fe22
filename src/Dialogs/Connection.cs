/*
 * Lets the user choose the connection type and apply it at once. On load, the combo box shows the
 * current ConfigurationManager.ConnectionType. On Ok, the choice is written to
 * ConfigurationManager, whose setter picks the proxy configuration of the same name. The settings
 * are then saved to the .config file and the proxies are reloaded.
 */
using System;
using System.Windows.Forms;
using System.Web.Services.Protocols;


namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class Connection : Form
    {
        public Connection()
        {
            InitializeComponent();
        }

        private void Connection_Load(object sender, EventArgs e)
        {
            cboConnectionType.SelectedItem = ConfigurationManager.ConnectionType;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing may be selected if the stored type matched none of the three items.
            if (cboConnectionType.SelectedItem == null)
            {
                MessageBox.Show("Please select a connection type.", "Change Connection",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            try
            {
                // save selected action state
                ConfigurationManager.ConnectionType = cboConnectionType.SelectedItem.ToString();                
                
                // Writes BusinessUnitId, CustomerId, LocationAlias and ConnectionType back to the
                // .config file, so the choice survives a restart.
                ConfigurationManager.SaveConfig();

                // Runs only after the new selection is in memory and saved.
                Controller.LoadProxies();
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString(), "System Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
