using System;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class Login : Form
    {
        /// <summary>
        /// Checks the driver's user name and password against the server. The connection type can
        /// be changed from here, before any call reaches the server.
        /// </summary>
        public Login()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (txtUserName.Text == "" || txtPassword.Text == "")
            {
                MessageBox.Show("Please enter a user name and password.", "Login",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // The proxies are null until they are loaded.
            Controller.LoadProxies();
            if (!Controller.ValidateUser(txtUserName.Text, txtPassword.Text))
            {
                MessageBox.Show("Invalid user name or password.", "Login Failed",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // Reload so the proxies carry the new credential.
            Controller.LoadProxies();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnConnection_Click(object sender, EventArgs e)
        {
            using (Connection connection = new Connection())
            {
                connection.ShowDialog();
            }
        }
    }
}
