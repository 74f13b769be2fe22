/*
 * Reads the quantity as a whole number and publishes it to shared static state before closing, so
 * the caller reads the stored value only after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    public partial class PartQuantity : Form
    {
        /// <summary>
        /// Takes the quantity of a scanned part. On OK the quantity is left in
        /// MatrixMobileAdHocConsol.CurrentPartQuantity for the caller.
        /// </summary>
        public PartQuantity()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int quantity;
            // TryParse accepts zero and negative numbers, so "-3" passes, while "2.5" or an empty
            // box fails and keeps the dialog open with focus back in the box.
            if (!int.TryParse(txtQuantity.Text, out quantity))
            {
                MessageBox.Show("Please enter the part quantity as a whole number!", "Invalid Quantity",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                txtQuantity.Focus();
                return;
            }

            // The value is stored before DialogResult is set, because setting DialogResult closes
            // the modal dialog and the caller reads the value right after.
            MatrixMobileAdHocConsol.CurrentPartQuantity = quantity;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
