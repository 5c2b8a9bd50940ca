using System;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// A new ETA or ETD for a stop with a reason code and a comment; StopDetails queues them after
    /// OK from rcValue. A time that makes the stop late needs a reason, and an ETD cannot come before
    /// the stop's arrival.
    /// </summary>
    public class ReasonComment : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblTime;
        private DateTimePicker dtpTime;
        private Label lblReason;
        private ComboBox ddlReason;
        private Label lblComment;
        private TextBox txtComment;
        private Button btnOK;
        private Button btnCancel;

        private ReasonCommentObject m_rcValue;

        /// <summary>
        /// The object passed in, holding the chosen time, reason code and comment after OK.
        /// </summary>
        public ReasonCommentObject rcValue
        {
            get { return m_rcValue; }
        }

        public ReasonComment(ReasonCommentObject rco, string puDelv)
        {
            InitializeComponent();
            m_rcValue = rco;
            // puDelv is MatrixMobile.GetPUDELV: "PU", "DELV", or null for a stop with both or neither.
            lblTitle.Text = (puDelv == "PU" ? "Pickup " : puDelv == "DELV" ? "Delivery " : "Stop ") + rco.RCRESPTYPE;
            // A stop without a schedule has DateTime.MinValue, which the picker cannot show.
            dtpTime.Value = rco.RCDATETIME > dtpTime.MinDate ? rco.RCDATETIME : DateTime.Now;
            // The last late reason is offered again when the ETA/ETD setting asks for it; StopDetails
            // resets it to -1 for SAME_STOP_ONLY when the driver changes stops.
            string lastSelected = IsETA ? ConfigurationManager.StopETADefaultToLastSelected : ConfigurationManager.StopETDDefaultToLastSelected;
            PopulateReasons(ddlReason, string.IsNullOrEmpty(lastSelected) ? -1 : MatrixMobile.LateReasonCode);
        }

        private bool IsETA
        {
            get { return m_rcValue.RCRESPTYPE == "ETA"; }
        }

        private void ReasonComment_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        /// <summary>
        /// The message telling what is wrong with the entry, or null when it can be saved.
        /// </summary>
        public string CheckEntry()
        {
            Stop stop = m_rcValue.stop;
            DateTime time = dtpTime.Value;
            if (!IsETA && time < (stop.ACTUAL_ARRV_DATETIMEIsNull ? stop.SCHED_ARRV_DATETIME : stop.ACTUAL_ARRV_DATETIME))
                return "The ETD cannot be before the arrival at the stop.";
            if ((IsETA ? MatrixMobile.IsArriveLate(stop, time) : MatrixMobile.IsDepartLate(stop, time)) && ReasonId(ddlReason) <= 0)
                return "The " + m_rcValue.RCRESPTYPE + " is late. You must provide a Reason Code!";
            return null;
        }

        /// <summary>
        /// Puts the entry into rcValue; a chosen reason becomes the late reason offered next time.
        /// </summary>
        public void Save()
        {
            m_rcValue.RCDATETIME = dtpTime.Value;
            m_rcValue.RCREASONCODE = ReasonId(ddlReason);
            m_rcValue.RCCOMMENT = txtComment.Text.Trim();
            if (m_rcValue.RCREASONCODE > 0)
                MatrixMobile.LateReasonCode = m_rcValue.RCREASONCODE;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = CheckEntry();
            if (error != null)
            {
                MessageBox.Show(error, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            Save();
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Fills a reason box with the reason codes allowed at the current stop, after a
        /// "- Not Selected -" entry (id -1), and selects selectedId when it is listed.
        /// </summary>
        internal static void PopulateReasons(ComboBox box, int selectedId)
        {
            box.Items.Clear();
            box.Items.Add(new ReasonCode { REASON_CODE_ID = -1, DESCRIPTION = "- Not Selected -" });
            box.SelectedIndex = 0;
            foreach (int id in MatrixMobile.GetReasonCodeIDsForCurrentStop(null, true))
            {
                box.Items.Add(Array.Find(MatrixMobile.ConfigDoc.ReasonCodes, rc => rc.REASON_CODE_ID == id));
                if (id == selectedId)
                    box.SelectedIndex = box.Items.Count - 1;
            }
        }

        internal static int ReasonId(ComboBox box)
        {
            return box.SelectedItem == null ? -1 : ((ReasonCode)box.SelectedItem).REASON_CODE_ID;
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
            this.lblTitle = new Label();
            this.lblTime = new Label();
            this.dtpTime = new DateTimePicker();
            this.lblReason = new Label();
            this.ddlReason = new ComboBox();
            this.lblComment = new Label();
            this.txtComment = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblTitle.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblTitle.Location = new Point(4, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(233, 20);
            this.lblTime.Location = new Point(4, 32);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(60, 20);
            this.lblTime.Text = "Time:";
            this.dtpTime.CustomFormat = "MM/dd/yy HH:mm";
            this.dtpTime.Format = DateTimePickerFormat.Custom;
            this.dtpTime.Location = new Point(64, 30);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.Size = new Size(173, 22);
            this.dtpTime.TabIndex = 0;
            this.lblReason.Location = new Point(4, 62);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new Size(60, 20);
            this.lblReason.Text = "Reason:";
            this.ddlReason.DisplayMember = "DESCRIPTION";
            this.ddlReason.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlReason.Location = new Point(64, 60);
            this.ddlReason.Name = "ddlReason";
            this.ddlReason.Size = new Size(173, 22);
            this.ddlReason.TabIndex = 1;
            this.lblComment.Location = new Point(4, 92);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new Size(100, 20);
            this.lblComment.Text = "Comments:";
            this.txtComment.Location = new Point(4, 114);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new Size(233, 80);
            this.txtComment.TabIndex = 2;
            this.btnOK.Location = new Point(4, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(165, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.ddlReason);
            this.Controls.Add(this.lblReason);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblTitle);
            this.Name = "ReasonComment";
            this.Text = "Reason";
            this.Load += new EventHandler(this.ReasonComment_Load);
            this.ResumeLayout(false);
        }
    }
}
