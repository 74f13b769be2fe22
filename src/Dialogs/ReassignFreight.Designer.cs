namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    partial class ReassignFreight
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnReassign = new System.Windows.Forms.Button();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.txtPackageLabel = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboDealer = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(10, 234);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(74, 28);
            this.btnClose.TabIndex = 30;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnReassign
            // 
            this.btnReassign.Location = new System.Drawing.Point(156, 234);
            this.btnReassign.Name = "btnReassign";
            this.btnReassign.Size = new System.Drawing.Size(74, 28);
            this.btnReassign.TabIndex = 31;
            this.btnReassign.Text = "Reassign";
            this.btnReassign.Click += new System.EventHandler(this.btnReassign_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 20);
            this.label1.Text = "Package Label:";
            // 
            // txtPackageLabel
            // 
            this.txtPackageLabel.Location = new System.Drawing.Point(10, 29);
            this.txtPackageLabel.Name = "txtPackageLabel";
            this.txtPackageLabel.Size = new System.Drawing.Size(220, 21);
            this.txtPackageLabel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(10, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(220, 20);
            this.label2.Text = "New Dealer:";
            // 
            // cboDealer
            // 
            this.cboDealer.DisplayMember = "DealerAlias";
            this.cboDealer.Location = new System.Drawing.Point(10, 82);
            this.cboDealer.Name = "cboDealer";
            this.cboDealer.Size = new System.Drawing.Size(220, 22);
            this.cboDealer.TabIndex = 2;
            this.cboDealer.ValueMember = "DealerAlias";
            // 
            // ReassignFreight
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.cboDealer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPackageLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnReassign);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "ReassignFreight";
            this.Text = "Reassign Freight";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ReassignFreight_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnReassign;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPackageLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboDealer;
    }
}
