namespace Elsazo.CF.MatrixMobileAdHocConsol.Dialogs
{
    partial class TripDetails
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
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTripId = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRouteNumber = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblTrailerNumber = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblDriver = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.lvDealers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(156, 234);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 28);
            this.btnOk.TabIndex = 31;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 20);
            this.label1.Text = "Trip Id:";
            // 
            // lblTripId
            // 
            this.lblTripId.Location = new System.Drawing.Point(86, 8);
            this.lblTripId.Name = "lblTripId";
            this.lblTripId.Size = new System.Drawing.Size(144, 20);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(10, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 20);
            this.label2.Text = "Route:";
            // 
            // lblRouteNumber
            // 
            this.lblRouteNumber.Location = new System.Drawing.Point(86, 28);
            this.lblRouteNumber.Name = "lblRouteNumber";
            this.lblRouteNumber.Size = new System.Drawing.Size(144, 20);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(10, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 20);
            this.label3.Text = "Trailer:";
            // 
            // lblTrailerNumber
            // 
            this.lblTrailerNumber.Location = new System.Drawing.Point(86, 48);
            this.lblTrailerNumber.Name = "lblTrailerNumber";
            this.lblTrailerNumber.Size = new System.Drawing.Size(144, 20);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(10, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 20);
            this.label4.Text = "Driver:";
            // 
            // lblDriver
            // 
            this.lblDriver.Location = new System.Drawing.Point(86, 68);
            this.lblDriver.Name = "lblDriver";
            this.lblDriver.Size = new System.Drawing.Size(144, 20);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(10, 88);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 20);
            this.label5.Text = "Start:";
            // 
            // lblStart
            // 
            this.lblStart.Location = new System.Drawing.Point(86, 88);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(144, 20);
            // 
            // lvDealers
            // 
            this.lvDealers.Columns.Add(this.columnHeader1);
            this.lvDealers.Columns.Add(this.columnHeader2);
            this.lvDealers.Columns.Add(this.columnHeader3);
            this.lvDealers.FullRowSelect = true;
            this.lvDealers.Location = new System.Drawing.Point(10, 114);
            this.lvDealers.Name = "lvDealers";
            this.lvDealers.Size = new System.Drawing.Size(220, 112);
            this.lvDealers.TabIndex = 1;
            this.lvDealers.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Dealer";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Delivery";
            this.columnHeader2.Width = 76;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Ships";
            this.columnHeader3.Width = 40;
            // 
            // TripDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lvDealers);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblDriver);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblTrailerNumber);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblRouteNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblTripId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOk);
            this.MinimizeBox = false;
            this.Name = "TripDetails";
            this.Text = "Trip Details";
            this.Load += new System.EventHandler(this.TripDetails_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblTripId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblRouteNumber;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblTrailerNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblDriver;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.ListView lvDealers;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
    }
}
