/*
 * The constructor fills the labels and defaults the time to now. OK then runs CheckEntry, the
 * optional server check of the conveyance, and finally Submit, which stamps the stop and queues
 * documents from BuildDoc. BuildDoc and ArrivalDoc both start from NewDoc and end with
 * AddConveyance, so every queued document carries the handheld id and the trip's conveyance data
 * as they stand at build time. The form reads and writes shared static state:
 * MatrixMobile.CachedArrival, Trip and m_stopAudit, and StopDetails' surveys and conveyance
 * transactions. What is queued therefore depends on what other screens stored before OK.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// The actual arrive or depart time of a stop (now by default), with a reason code and comments
    /// that a late stop must have. OK stamps the stop and queues what the automatic paths of
    /// StopDetails.Arrive/.Depart queue, since on the dialog path those queue nothing: the arrival (held in
    /// MatrixMobile.CachedArrival unless published IMMEDIATE), or the held arrival and the departure.
    /// </summary>
    public class StopUpdate : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblStop;
        private Label lblSched;
        private Label lblTime;
        private DateTimePicker dtpTime;
        private Label lblReason;
        private ComboBox ddlReason;
        private Label lblComment;
        private TextBox txtComment;
        private Button btnOK;
        private Button btnCancel;

        private Stop m_Stop;
        private MessageQueue m_MessageQueue;
        /// <summary>
        /// Fixed at construction; every method branches on it, so one form serves both the arrive
        /// entry and the depart entry.
        /// </summary>
        private bool m_isArrive;

        public StopUpdate(Stop stop, MessageQueue mq, bool isArrive)
        {
            InitializeComponent();
            m_Stop = stop;
            m_MessageQueue = mq;
            m_isArrive = isArrive;
            this.Text = isArrive ? "Arrive Stop" : "Depart Stop";
            lblStop.Text = stop.ENTITY_NAME;
            lblSched.Text = "Scheduled: " + Utilities.FormatDateTime(isArrive ? stop.SCHED_ARRV_DATETIME : stop.SCHED_DEPART_DATETIME);
            // Set before OK can be pressed, so an unedited time is always earlier than
            // DateTime.Now in CheckEntry and passes the future check.
            dtpTime.Value = DateTime.Now;
            ReasonComment.PopulateReasons(ddlReason, -1);
        }

        private void StopUpdate_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        /// <summary>
        /// The message telling what is wrong with the entry, or null when it can be saved.
        /// </summary>
        public string CheckEntry()
        {
            DateTime time = dtpTime.Value;
            if (time > DateTime.Now)
                return "The " + (m_isArrive ? "arrival" : "departure") + " time cannot be in the future.";
            // Example: a stop that arrived at 10:00 with a departure entered as 09:50 gives this
            // message. With no recorded arrival this check is skipped.
            if (!m_isArrive && !m_Stop.ACTUAL_ARRV_DATETIMEIsNull && time < m_Stop.ACTUAL_ARRV_DATETIME)
                return "The departure time cannot be before the arrival time.";
            // Lateness is judged on the entered time, not the current time. A reason id of 0 or
            // less counts as none chosen, and an on-time stop may be saved without a reason.
            if ((m_isArrive ? MatrixMobile.IsArriveLate(m_Stop, time) : MatrixMobile.IsDepartLate(m_Stop, time)) && ReasonComment.ReasonId(ddlReason) <= 0)
                return "The stop is late. You must provide a Reason Code!";
            return null;
        }

        /// <summary>
        /// The arrival or departure document as StopDetails.Arrive/.Depart build it, with the entered time,
        /// reason and comments.
        /// </summary>
        public StopUpdateDoc BuildDoc()
        {
            int reason = ReasonComment.ReasonId(ddlReason);
            // Trimmed, so comments made only of spaces count as empty.
            string comments = txtComment.Text.Trim();
            if (m_isArrive)
            {
                // The flags after the reason and after the comments are true when the reason is 0
                // or less and when the comments are empty.
                return ArrivalDoc(new ArrivalObject(m_Stop.STOP_DETAIL_INSTANCE_ID, dtpTime.Value, MatrixMobile.GetTripDriverId(), reason, reason <= 0, comments, comments.Length == 0));
            }
            DepartureObject departure = new DepartureObject(m_Stop.STOP_DETAIL_INSTANCE_ID, dtpTime.Value, MatrixMobile.GetTripDriverId(), reason, reason <= 0, comments, comments.Length == 0);
            StopUpdateDoc doc = NewDoc(departure.StopDetailInstanceId, departure.Author);
            doc.ACTUAL_DEPARTURE_DATETIME = departure.DepartureDateTime;
            if (!departure.ReasonCodeIdIsNull)
                doc.REASON_CODE = departure.ReasonCodeId;
            if (!departure.CommentsIsNull)
                doc.COMMENTS = departure.Comments;
            doc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
            // Completed surveys of this stop only.
            List<MBLSurveyInstance> surveys = new List<MBLSurveyInstance>();
            // Surveys reach this list through Surveys.Complete; when none match, SURVEYS is an
            // empty array rather than null.
            foreach (MBLSurveyInstance survey in StopDetails.srvyInstances)
            {
                if (survey.STOP_DETAIL_INSTANCE_ID == m_Stop.STOP_DETAIL_INSTANCE_ID && survey.SURVEY_COMPLETE)
                    surveys.Add(survey);
            }
            doc.SURVEYS = surveys.ToArray();
            // The signatures StopDetails stored on the stop (MatrixMobile.SetSignatureForStop).
            if (m_Stop.Signatures != null)
                doc.SIGNATURES = m_Stop.Signatures;
            // Services are sent only when ValueAddedServices is on, and only those flagged
            // MANUAL_ENTRY Y, which is how VAS.AddService adds them.
            if (m_Stop.SERVICE_INSTANCES != null && ConfigurationManager.ValueAddedServices)
                doc.SERVICES = Array.FindAll(m_Stop.SERVICE_INSTANCES, svc => !svc.MANUAL_ENTRYIsNull && svc.MANUAL_ENTRY.CompareTo("Y") == 0);
            // STOP_AUDITS stays unset when MatrixMobile.m_stopAudit is null or empty.
            if (MatrixMobile.m_stopAudit != null && MatrixMobile.m_stopAudit.Count > 0)
                doc.STOP_AUDITS = MatrixMobile.m_stopAudit.ToArray();
            AddConveyance(doc);
            return doc;
        }

        /// <summary>
        /// Stamps the stop with the entered time and queues the arrival, or the departure with the
        /// arrival it carries (the held one of this stop, else one built from the stop's arrival).
        /// </summary>
        public void Submit()
        {
            if (m_isArrive)
            {
                // The stamp lets a later departure's CheckEntry compare against this arrival; the
                // document itself takes its time from the picker.
                m_Stop.ACTUAL_ARRV_DATETIME = dtpTime.Value;
                StopUpdateDoc arrival = BuildDoc();
                // The arrival is queued at once when the depart status equals
                // CrossXArriveStatus.ARRIVE or publishing is IMMEDIATE. Otherwise it is only held,
                // replacing any arrival already held.
                if (m_Stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE || ConfigurationManager.ArriveStopMessagePublishing == "IMMEDIATE")
                    m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_ARRIVE_STOP, SerializationUtility.Serialize(arrival));
                else
                    MatrixMobile.CachedArrival = arrival;
                return;
            }
            m_Stop.ACTUAL_DEPART_DATETIME = dtpTime.Value;
            // Unless the arrive status is CrossXArriveStatus.ARRIVE, an arrival is queued before
            // the departure.
            if (m_Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                StopUpdateDoc arrival = MatrixMobile.CachedArrival;
                // The held arrival is used and cleared only when it belongs to this stop; one held
                // for another stop stays cached.
                if (arrival != null && arrival.STOP_DETAIL_INSTANCE_ID == m_Stop.STOP_DETAIL_INSTANCE_ID)
                    MatrixMobile.CachedArrival = null;
                else
                    arrival = ArrivalDoc(new ArrivalObject(m_Stop.STOP_DETAIL_INSTANCE_ID, m_Stop.ACTUAL_ARRV_DATETIME, MatrixMobile.GetTripDriverId(), 0, true, null, true));
                m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_ARRIVE_STOP, SerializationUtility.Serialize(arrival));
            }
            // The first conveyance transaction becomes the trip's conveyance, which the departure carries.
            if (StopDetails.m_ConveyanceTX != null && StopDetails.m_ConveyanceTX.Count > 0)
            {
                // Must run before the BuildDoc call below, because AddConveyance copies the trip's
                // CONVEYANCE_ID_NUMBER into the departure.
                MatrixMobile.Trip.CONVEYANCE_ID_NUMBER = StopDetails.m_ConveyanceTX[0].ID_NUMBER;
                MatrixMobile.Trip.CONVEYANCE_SCAC = StopDetails.m_ConveyanceTX[0].SCAC;
            }
            m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_DEPART_STOP, SerializationUtility.Serialize(BuildDoc()));
        }

        private static StopUpdateDoc NewDoc(int stopDetailInstanceId, string author)
        {
            StopUpdateDoc doc = new StopUpdateDoc();
            doc.STOP_DETAIL_INSTANCE_ID = stopDetailInstanceId;
            doc.AUTHOR = author;
            // Four pipe-separated fields: fixed text, the device id, fixed text and
            // MatrixMobile.GetVersion().
            doc.HANDHELD_EQUIPMENT_ID = "WIN65|" + Utilities.GetDeviceId() + "|5.2.23090|" + MatrixMobile.GetVersion();
            return doc;
        }

        private static StopUpdateDoc ArrivalDoc(ArrivalObject arrival)
        {
            StopUpdateDoc doc = NewDoc(arrival.StopDetailInstanceId, arrival.Author);
            doc.ACTUAL_ARRIVAL_DATETIME = arrival.ArrivalDateTime;
            if (!arrival.ReasonCodeIdIsNull)
                doc.REASON_CODE = arrival.ReasonCodeId;
            if (!arrival.CommentsIsNull)
                doc.COMMENTS = arrival.Comments;
            AddConveyance(doc);
            return doc;
        }

        private static void AddConveyance(StopUpdateDoc doc)
        {
            // ToArray copies the list, so transactions added after the build do not reach this
            // document.
            if (StopDetails.m_ConveyanceTX != null && StopDetails.m_ConveyanceTX.Count > 0)
                doc.ConveyanceTransaction = StopDetails.m_ConveyanceTX.ToArray();
            if (!MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull)
                doc.POWER_UNIT_NUMBER = MatrixMobile.Trip.POWER_UNIT_NUMBER;
            if (!MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull)
                doc.CONVEYANCE_ID_NUMBER = MatrixMobile.Trip.CONVEYANCE_ID_NUMBER;
        }

        /// <summary>
        /// With ValidateConveyance the server checks the conveyance data first, as StopDetails does
        /// (when it can be reached); either failure only stops the update when the driver answers No.
        /// </summary>
        private bool ConveyanceValidated()
        {
            string action = m_isArrive ? "Arrive" : "Depart";
            // Without a connection the driver decides; Yes is the default button and lets the
            // update go on.
            if (!Controller.CheckCommunication())
                return MessageBox.Show("Unable to validate Conveyance Transaction. Continue with " + action + " Stop?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
            // This document is built only for the check and then dropped. On the depart path it is
            // built before Submit copies the first conveyance transaction into the trip.
            bool valid = m_isArrive ? Controller.ValidateConveyanceTransactionForArrive(BuildDoc()) : Controller.ValidateConveyanceTransactionForDepart(BuildDoc());
            return valid || MessageBox.Show("Error in the validation. Continue with " + action + " Stop?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The order is entry check, optional conveyance check, then Submit. Any failure
            // returns with nothing stamped or queued and the dialog still open.
            string error = CheckEntry();
            if (error != null)
            {
                MessageBox.Show(error, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            if (ConfigurationManager.ValidateConveyance && !ConveyanceValidated())
                return;
            Submit();
            // Set only after Submit returns, so an exception in Submit leaves the dialog open.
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
            this.lblStop = new Label();
            this.lblSched = new Label();
            this.lblTime = new Label();
            this.dtpTime = new DateTimePicker();
            this.lblReason = new Label();
            this.ddlReason = new ComboBox();
            this.lblComment = new Label();
            this.txtComment = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblStop.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblStop.Location = new Point(4, 4);
            this.lblStop.Name = "lblStop";
            this.lblStop.Size = new Size(233, 20);
            this.lblSched.Location = new Point(4, 26);
            this.lblSched.Name = "lblSched";
            this.lblSched.Size = new Size(233, 20);
            this.lblTime.Location = new Point(4, 54);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(60, 20);
            this.lblTime.Text = "Actual:";
            this.dtpTime.CustomFormat = "MM/dd/yy HH:mm";
            this.dtpTime.Format = DateTimePickerFormat.Custom;
            this.dtpTime.Location = new Point(64, 52);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.Size = new Size(173, 22);
            this.dtpTime.TabIndex = 0;
            this.lblReason.Location = new Point(4, 84);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new Size(60, 20);
            this.lblReason.Text = "Reason:";
            this.ddlReason.DisplayMember = "DESCRIPTION";
            this.ddlReason.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlReason.Location = new Point(64, 82);
            this.ddlReason.Name = "ddlReason";
            this.ddlReason.Size = new Size(173, 22);
            this.ddlReason.TabIndex = 1;
            this.lblComment.Location = new Point(4, 114);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new Size(100, 20);
            this.lblComment.Text = "Comments:";
            this.txtComment.Location = new Point(4, 136);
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
            this.Controls.Add(this.lblSched);
            this.Controls.Add(this.lblStop);
            this.Name = "StopUpdate";
            this.Text = "Stop Update";
            this.Load += new EventHandler(this.StopUpdate_Load);
            this.ResumeLayout(false);
        }
    }
}
