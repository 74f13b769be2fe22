namespace Elsazo.CF.MatrixMobileAdHocConsol
{
    partial class MatrixMobileAdHocConsol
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MatrixMobileAdHocConsol));
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miFile = new System.Windows.Forms.MenuItem();
            this.miStatus = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miSetup = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.miAbout = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.miClearTrip = new System.Windows.Forms.MenuItem();
            this.miReloadConfig = new System.Windows.Forms.MenuItem();
            this.miReFreight = new System.Windows.Forms.MenuItem();
            this.miDiagnostics = new System.Windows.Forms.MenuItem();
            this.btnLoad = new System.Windows.Forms.Button();
            this.pbClientLogo = new System.Windows.Forms.PictureBox();
            this.btnSelectTrip = new System.Windows.Forms.Button();
            this.btnDetails = new System.Windows.Forms.Button();
            this.lblTripId = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRouteNumber = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblTrailerNumber = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblDriver = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClearTrip = new System.Windows.Forms.Button();
            this.btnPack = new System.Windows.Forms.Button();
            this.ddlTripId = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.miFile);
            this.mainMenu.MenuItems.Add(this.menuItem4);
            // 
            // miFile
            // 
            this.miFile.MenuItems.Add(this.miStatus);
            this.miFile.MenuItems.Add(this.menuItem1);
            this.miFile.MenuItems.Add(this.miSetup);
            this.miFile.MenuItems.Add(this.menuItem2);
            this.miFile.MenuItems.Add(this.miExit);
            this.miFile.Text = "File";
            // 
            // miStatus
            // 
            this.miStatus.Text = "Status";
            this.miStatus.Click += new System.EventHandler(this.miStatus_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // miSetup
            // 
            this.miSetup.Text = "Setup";
            this.miSetup.Click += new System.EventHandler(this.miSetup_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // miExit
            // 
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.MenuItems.Add(this.miAbout);
            this.menuItem4.MenuItems.Add(this.menuItem6);
            this.menuItem4.MenuItems.Add(this.miClearTrip);
            this.menuItem4.MenuItems.Add(this.miReloadConfig);
            this.menuItem4.MenuItems.Add(this.miReFreight);
            this.menuItem4.MenuItems.Add(this.miDiagnostics);
            this.menuItem4.Text = "Misc";
            // 
            // miAbout
            // 
            this.miAbout.Text = "About";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "-";
            // 
            // miClearTrip
            // 
            this.miClearTrip.Text = "Clear Trip";
            this.miClearTrip.Click += new System.EventHandler(this.miClearTrip_Click);
            // 
            // miReloadConfig
            // 
            this.miReloadConfig.Text = "Reload Config";
            this.miReloadConfig.Click += new System.EventHandler(this.miReloadConfig_Click);
            // 
            // miReFreight
            // 
            this.miReFreight.Text = "Reassign Freight";
            this.miReFreight.Click += new System.EventHandler(this.miReFreight_Click);
            // 
            // miDiagnostics
            // 
            this.miDiagnostics.Text = "Diagnostics";
            this.miDiagnostics.Click += new System.EventHandler(this.miDiagnostics_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Enabled = false;
            this.btnLoad.Location = new System.Drawing.Point(12, 223);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(100, 36);
            this.btnLoad.TabIndex = 7;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // pbClientLogo
            // 
            this.pbClientLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbClientLogo.Image")));
            this.pbClientLogo.Location = new System.Drawing.Point(10, 6);
            this.pbClientLogo.Name = "pbClientLogo";
            this.pbClientLogo.Size = new System.Drawing.Size(65, 65);
            this.pbClientLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btnSelectTrip
            // 
            this.btnSelectTrip.Enabled = false;
            this.btnSelectTrip.Location = new System.Drawing.Point(12, 175);
            this.btnSelectTrip.Name = "btnSelectTrip";
            this.btnSelectTrip.Size = new System.Drawing.Size(100, 36);
            this.btnSelectTrip.TabIndex = 6;
            this.btnSelectTrip.Text = "Select Trip";
            this.btnSelectTrip.Click += new System.EventHandler(this.btnSelectTrip_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.Enabled = false;
            this.btnDetails.Location = new System.Drawing.Point(12, 175);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(100, 36);
            this.btnDetails.TabIndex = 13;
            this.btnDetails.Text = "Trip Details";
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // lblTripId
            // 
            this.lblTripId.Location = new System.Drawing.Point(124, 86);
            this.lblTripId.Name = "lblTripId";
            this.lblTripId.Size = new System.Drawing.Size(113, 20);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(8, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 20);
            this.label2.Text = "Trip Id:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblRouteNumber
            // 
            this.lblRouteNumber.Location = new System.Drawing.Point(124, 106);
            this.lblRouteNumber.Name = "lblRouteNumber";
            this.lblRouteNumber.Size = new System.Drawing.Size(113, 20);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(8, 106);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 20);
            this.label5.Text = "Route Number:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTrailerNumber
            // 
            this.lblTrailerNumber.Location = new System.Drawing.Point(124, 126);
            this.lblTrailerNumber.Name = "lblTrailerNumber";
            this.lblTrailerNumber.Size = new System.Drawing.Size(113, 20);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(8, 126);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(112, 20);
            this.label7.Text = "Trailer Number:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDriver
            // 
            this.lblDriver.Location = new System.Drawing.Point(124, 146);
            this.lblDriver.Name = "lblDriver";
            this.lblDriver.Size = new System.Drawing.Size(113, 20);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(8, 146);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 20);
            this.label3.Text = "Driver:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(86, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 63);
            this.label1.Text = "Shipment Consol";
            // 
            // btnClearTrip
            // 
            this.btnClearTrip.Enabled = false;
            this.btnClearTrip.Location = new System.Drawing.Point(128, 223);
            this.btnClearTrip.Name = "btnClearTrip";
            this.btnClearTrip.Size = new System.Drawing.Size(100, 36);
            this.btnClearTrip.TabIndex = 15;
            this.btnClearTrip.Text = "Clear Trip";
            this.btnClearTrip.Click += new System.EventHandler(this.btnClearTrip_Click);
            // 
            // btnPack
            // 
            this.btnPack.Enabled = false;
            this.btnPack.Location = new System.Drawing.Point(128, 175);
            this.btnPack.Name = "btnPack";
            this.btnPack.Size = new System.Drawing.Size(100, 36);
            this.btnPack.TabIndex = 26;
            this.btnPack.Text = "Pack";
            this.btnPack.Click += new System.EventHandler(this.btnPack_Click);
            // 
            // ddlTripId
            // 
            this.ddlTripId.Location = new System.Drawing.Point(124, 86);
            this.ddlTripId.Name = "ddlTripId";
            this.ddlTripId.Size = new System.Drawing.Size(100, 22);
            this.ddlTripId.TabIndex = 37;
            this.ddlTripId.Visible = false;
            this.ddlTripId.SelectedIndexChanged += new System.EventHandler(this.ddlTripId_SelectedIndexChanged);
            // 
            // MatrixMobileAdHocConsol
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.ddlTripId);
            this.Controls.Add(this.btnPack);
            this.Controls.Add(this.btnClearTrip);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDriver);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblTrailerNumber);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblRouteNumber);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblTripId);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.pbClientLogo);
            this.Controls.Add(this.btnSelectTrip);
            this.Controls.Add(this.btnDetails);
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "MatrixMobileAdHocConsol";
            this.Text = "Shipment Consol";
            this.Load += new System.EventHandler(this.MatrixMobileAdHocConsol_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MatrixMobileAdHocConsol_Closing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem miFile;
        private System.Windows.Forms.MenuItem miStatus;
        private System.Windows.Forms.MenuItem miSetup;
        private System.Windows.Forms.MenuItem miAbout;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.PictureBox pbClientLogo;
        private System.Windows.Forms.Button btnSelectTrip;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.Label lblTripId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblRouteNumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblTrailerNumber;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MenuItem miClearTrip;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.Button btnClearTrip;
        private System.Windows.Forms.MenuItem miReloadConfig;
        private System.Windows.Forms.Button btnPack;
        private System.Windows.Forms.MenuItem miReFreight;
        private System.Windows.Forms.MenuItem miDiagnostics;
        private System.Windows.Forms.ComboBox ddlTripId;
    }
}
