using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
	public partial class GPSStatus 
        : Form
	{
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)  
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

        public System.Windows.Forms.TextBox txtFixTime;
        public System.Windows.Forms.Label Label9;
        public System.Windows.Forms.TextBox txtFixStatus;
        public System.Windows.Forms.Label Label10;
        public System.Windows.Forms.ComboBox ComboLatLonFormat;
        public System.Windows.Forms.ComboBox ComboSpeedUnits;
        public System.Windows.Forms.ComboBox ComboAltUnits;
        public System.Windows.Forms.Label Label15;
        public System.Windows.Forms.Label Label8;
        public System.Windows.Forms.Label Label7;
        public System.Windows.Forms.TextBox txtMagVar;
        public System.Windows.Forms.TextBox txtTrueCourse;
        public System.Windows.Forms.TextBox txtSpeed;
        public System.Windows.Forms.Label Label17;
        public System.Windows.Forms.Label Label6;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox txtAlt;
        public System.Windows.Forms.TextBox txtLon;
        public System.Windows.Forms.TextBox txtLat;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label LabelAltitude;
        private System.Windows.Forms.Timer timerUpdateInfo;
        private System.Windows.Forms.MainMenu mainMenu;
        public System.Windows.Forms.TextBox txtSatInView;
        public System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox txtSatCount;
        public System.Windows.Forms.Label label5;

        private void InitializeComponent()
        {
            this.txtFixTime = new System.Windows.Forms.TextBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.txtFixStatus = new System.Windows.Forms.TextBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.ComboLatLonFormat = new System.Windows.Forms.ComboBox();
            this.ComboSpeedUnits = new System.Windows.Forms.ComboBox();
            this.ComboAltUnits = new System.Windows.Forms.ComboBox();
            this.Label15 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.txtMagVar = new System.Windows.Forms.TextBox();
            this.txtTrueCourse = new System.Windows.Forms.TextBox();
            this.txtSpeed = new System.Windows.Forms.TextBox();
            this.Label17 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAlt = new System.Windows.Forms.TextBox();
            this.txtLon = new System.Windows.Forms.TextBox();
            this.txtLat = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LabelAltitude = new System.Windows.Forms.Label();
            this.timerUpdateInfo = new System.Windows.Forms.Timer();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.txtSatInView = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSatCount = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtFixTime
            // 
            this.txtFixTime.AcceptsReturn = true;
            this.txtFixTime.BackColor = System.Drawing.SystemColors.Control;
            this.txtFixTime.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtFixTime.Location = new System.Drawing.Point(128, 22);
            this.txtFixTime.MaxLength = 0;
            this.txtFixTime.Name = "txtFixTime";
            this.txtFixTime.ReadOnly = true;
            this.txtFixTime.Size = new System.Drawing.Size(104, 19);
            this.txtFixTime.TabIndex = 205;
            this.txtFixTime.TabStop = false;
            // 
            // Label9
            // 
            this.Label9.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.Label9.Location = new System.Drawing.Point(128, 6);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(109, 17);
            this.Label9.Text = "Last Update - Local";
            // 
            // txtFixStatus
            // 
            this.txtFixStatus.AcceptsReturn = true;
            this.txtFixStatus.BackColor = System.Drawing.SystemColors.Control;
            this.txtFixStatus.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtFixStatus.Location = new System.Drawing.Point(8, 22);
            this.txtFixStatus.MaxLength = 0;
            this.txtFixStatus.Name = "txtFixStatus";
            this.txtFixStatus.ReadOnly = true;
            this.txtFixStatus.Size = new System.Drawing.Size(104, 19);
            this.txtFixStatus.TabIndex = 204;
            this.txtFixStatus.TabStop = false;
            // 
            // Label10
            // 
            this.Label10.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.Label10.Location = new System.Drawing.Point(8, 6);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(88, 17);
            this.Label10.Text = "Current Status";
            // 
            // ComboLatLonFormat
            // 
            this.ComboLatLonFormat.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.ComboLatLonFormat.Items.Add("Decimal Degrees");
            this.ComboLatLonFormat.Items.Add("Degrees Minutes Seconds");
            this.ComboLatLonFormat.Location = new System.Drawing.Point(98, 196);
            this.ComboLatLonFormat.Name = "ComboLatLonFormat";
            this.ComboLatLonFormat.Size = new System.Drawing.Size(135, 20);
            this.ComboLatLonFormat.TabIndex = 203;
            // 
            // ComboSpeedUnits
            // 
            this.ComboSpeedUnits.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.ComboSpeedUnits.Items.Add("mph");
            this.ComboSpeedUnits.Items.Add("kph");
            this.ComboSpeedUnits.Items.Add("knots");
            this.ComboSpeedUnits.Location = new System.Drawing.Point(98, 220);
            this.ComboSpeedUnits.Name = "ComboSpeedUnits";
            this.ComboSpeedUnits.Size = new System.Drawing.Size(135, 20);
            this.ComboSpeedUnits.TabIndex = 202;
            // 
            // ComboAltUnits
            // 
            this.ComboAltUnits.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.ComboAltUnits.Items.Add("feet");
            this.ComboAltUnits.Items.Add("meters");
            this.ComboAltUnits.Location = new System.Drawing.Point(98, 243);
            this.ComboAltUnits.Name = "ComboAltUnits";
            this.ComboAltUnits.Size = new System.Drawing.Size(135, 20);
            this.ComboAltUnits.TabIndex = 201;
            // 
            // Label15
            // 
            this.Label15.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.Label15.Location = new System.Drawing.Point(10, 198);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(82, 17);
            this.Label15.Text = "Lat/Lon Format:";
            this.Label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label8
            // 
            this.Label8.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.Label8.Location = new System.Drawing.Point(11, 222);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(81, 17);
            this.Label8.Text = "Speed Units:";
            this.Label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label7
            // 
            this.Label7.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.Label7.Location = new System.Drawing.Point(11, 245);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(81, 17);
            this.Label7.Text = "Altitude Units:";
            this.Label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtMagVar
            // 
            this.txtMagVar.AcceptsReturn = true;
            this.txtMagVar.BackColor = System.Drawing.SystemColors.Control;
            this.txtMagVar.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtMagVar.Location = new System.Drawing.Point(128, 130);
            this.txtMagVar.MaxLength = 0;
            this.txtMagVar.Name = "txtMagVar";
            this.txtMagVar.ReadOnly = true;
            this.txtMagVar.Size = new System.Drawing.Size(105, 19);
            this.txtMagVar.TabIndex = 200;
            this.txtMagVar.TabStop = false;
            this.txtMagVar.Visible = false;
            // 
            // txtTrueCourse
            // 
            this.txtTrueCourse.AcceptsReturn = true;
            this.txtTrueCourse.BackColor = System.Drawing.SystemColors.Control;
            this.txtTrueCourse.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtTrueCourse.Location = new System.Drawing.Point(128, 94);
            this.txtTrueCourse.MaxLength = 0;
            this.txtTrueCourse.Name = "txtTrueCourse";
            this.txtTrueCourse.ReadOnly = true;
            this.txtTrueCourse.Size = new System.Drawing.Size(105, 19);
            this.txtTrueCourse.TabIndex = 199;
            this.txtTrueCourse.TabStop = false;
            // 
            // txtSpeed
            // 
            this.txtSpeed.AcceptsReturn = true;
            this.txtSpeed.BackColor = System.Drawing.SystemColors.Control;
            this.txtSpeed.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtSpeed.Location = new System.Drawing.Point(128, 58);
            this.txtSpeed.MaxLength = 0;
            this.txtSpeed.Name = "txtSpeed";
            this.txtSpeed.ReadOnly = true;
            this.txtSpeed.Size = new System.Drawing.Size(105, 19);
            this.txtSpeed.TabIndex = 198;
            this.txtSpeed.TabStop = false;
            // 
            // Label17
            // 
            this.Label17.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.Label17.Location = new System.Drawing.Point(128, 114);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(104, 17);
            this.Label17.Text = "Mag. Variation (deg)";
            this.Label17.Visible = false;
            // 
            // Label6
            // 
            this.Label6.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.Label6.Location = new System.Drawing.Point(128, 78);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(94, 17);
            this.Label6.Text = "True Course (deg)";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(128, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 17);
            this.label3.Text = "Speed";
            // 
            // txtAlt
            // 
            this.txtAlt.AcceptsReturn = true;
            this.txtAlt.BackColor = System.Drawing.SystemColors.Control;
            this.txtAlt.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtAlt.Location = new System.Drawing.Point(8, 130);
            this.txtAlt.MaxLength = 0;
            this.txtAlt.Name = "txtAlt";
            this.txtAlt.ReadOnly = true;
            this.txtAlt.Size = new System.Drawing.Size(105, 19);
            this.txtAlt.TabIndex = 197;
            this.txtAlt.TabStop = false;
            // 
            // txtLon
            // 
            this.txtLon.AcceptsReturn = true;
            this.txtLon.BackColor = System.Drawing.SystemColors.Control;
            this.txtLon.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtLon.Location = new System.Drawing.Point(8, 94);
            this.txtLon.MaxLength = 0;
            this.txtLon.Name = "txtLon";
            this.txtLon.ReadOnly = true;
            this.txtLon.Size = new System.Drawing.Size(105, 19);
            this.txtLon.TabIndex = 196;
            this.txtLon.TabStop = false;
            // 
            // txtLat
            // 
            this.txtLat.AcceptsReturn = true;
            this.txtLat.BackColor = System.Drawing.SystemColors.Control;
            this.txtLat.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtLat.Location = new System.Drawing.Point(8, 58);
            this.txtLat.MaxLength = 0;
            this.txtLat.Name = "txtLat";
            this.txtLat.ReadOnly = true;
            this.txtLat.Size = new System.Drawing.Size(105, 19);
            this.txtLat.TabIndex = 195;
            this.txtLat.TabStop = false;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(8, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 17);
            this.label1.Text = "Latitude";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(8, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 17);
            this.label2.Text = "Longitude";
            // 
            // LabelAltitude
            // 
            this.LabelAltitude.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.LabelAltitude.Location = new System.Drawing.Point(8, 114);
            this.LabelAltitude.Name = "LabelAltitude";
            this.LabelAltitude.Size = new System.Drawing.Size(73, 17);
            this.LabelAltitude.Text = "Altitude";
            // 
            // timerUpdateInfo
            // 
            this.timerUpdateInfo.Interval = 5000;
            this.timerUpdateInfo.Tick += new System.EventHandler(this.timerUpdateInfo_Tick);
            // 
            // txtSatInView
            // 
            this.txtSatInView.AcceptsReturn = true;
            this.txtSatInView.BackColor = System.Drawing.SystemColors.Control;
            this.txtSatInView.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtSatInView.Location = new System.Drawing.Point(127, 167);
            this.txtSatInView.MaxLength = 0;
            this.txtSatInView.Name = "txtSatInView";
            this.txtSatInView.ReadOnly = true;
            this.txtSatInView.Size = new System.Drawing.Size(105, 19);
            this.txtSatInView.TabIndex = 231;
            this.txtSatInView.TabStop = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(127, 150);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 17);
            this.label4.Text = "Sat in View";
            // 
            // txtSatCount
            // 
            this.txtSatCount.AcceptsReturn = true;
            this.txtSatCount.BackColor = System.Drawing.SystemColors.Control;
            this.txtSatCount.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.txtSatCount.Location = new System.Drawing.Point(7, 167);
            this.txtSatCount.MaxLength = 0;
            this.txtSatCount.Name = "txtSatCount";
            this.txtSatCount.ReadOnly = true;
            this.txtSatCount.Size = new System.Drawing.Size(105, 19);
            this.txtSatCount.TabIndex = 230;
            this.txtSatCount.TabStop = false;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(7, 150);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 17);
            this.label5.Text = "Sat Count";
            // 
            // GPSStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.txtSatInView);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtSatCount);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtFixTime);
            this.Controls.Add(this.Label9);
            this.Controls.Add(this.txtFixStatus);
            this.Controls.Add(this.Label10);
            this.Controls.Add(this.ComboLatLonFormat);
            this.Controls.Add(this.ComboSpeedUnits);
            this.Controls.Add(this.ComboAltUnits);
            this.Controls.Add(this.Label15);
            this.Controls.Add(this.Label8);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.txtMagVar);
            this.Controls.Add(this.txtTrueCourse);
            this.Controls.Add(this.txtSpeed);
            this.Controls.Add(this.Label17);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtAlt);
            this.Controls.Add(this.txtLon);
            this.Controls.Add(this.txtLat);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LabelAltitude);
            this.KeyPreview = true;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "GPSStatus";
            this.Text = "GPS Info";
            this.Load += new System.EventHandler(this.GPSStatus_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GPSStatus_Closing);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
