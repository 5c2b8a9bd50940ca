/*
 * Asks for a start or end odometer reading as a whole number. btnOK_Click calls CheckEntry and
 * then Save, and closes with OK only when the entry passes. Save stores a start reading on the
 * trip and keeps nothing for an end reading.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// The odometer reading. The start reading goes to the trip's START_ODOMETER_READING, which
    /// StopDetails checks before asking; Cancel leaves it empty and StopDetails then stops the arrival.
    /// </summary>
    public class Odometer : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblReading;
        private TextBox txtReading;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// True for the end reading; it sets the title and decides whether Save stores anything.
        /// </summary>
        private bool m_isEnd;

        public Odometer(bool isEnd)
        {
            InitializeComponent();
            m_isEnd = isEnd;
            this.Text = isEnd ? "End Odometer" : "Start Odometer";
        }

        private void Odometer_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        /// <summary>
        /// The message telling what is wrong with the entry, or null when it can be saved.
        /// </summary>
        public string CheckEntry()
        {
            int reading;
            // The text is trimmed first, so " 12345 " is accepted as 12345, while "12.5", "-5" and
            // an empty box are refused. MaxLength 9 keeps any typed number below int.MaxValue, so
            // a long entry cannot overflow the parse.
            if (!int.TryParse(txtReading.Text.Trim(), out reading) || reading < 0)
                return "You must provide the odometer reading as a whole number!";
            return null;
        }

        /// <summary>
        /// Relies on CheckEntry having passed first, since int.Parse throws on the text that
        /// CheckEntry refuses.
        /// </summary>
        public void Save()
        {
            // The trip holds only a start reading.
            if (!m_isEnd)
                MatrixMobile.Trip.START_ODOMETER_READING = int.Parse(txtReading.Text.Trim());
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = CheckEntry();
            if (error != null)
            {
                MessageBox.Show(error, "Odometer Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            Save();
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblReading = new Label();
            this.txtReading = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblReading.Location = new Point(4, 8);
            this.lblReading.Name = "lblReading";
            this.lblReading.Size = new Size(90, 20);
            this.lblReading.Text = "Odometer:";
            this.txtReading.Location = new Point(96, 6);
            this.txtReading.MaxLength = 9;
            this.txtReading.Name = "txtReading";
            this.txtReading.Size = new Size(141, 21);
            this.txtReading.TabIndex = 0;
            this.btnOK.Location = new Point(4, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(165, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtReading);
            this.Controls.Add(this.lblReading);
            this.Name = "Odometer";
            this.Text = "Odometer";
            this.Load += new EventHandler(this.Odometer_Load);
            this.ResumeLayout(false);
        }
    }
}
