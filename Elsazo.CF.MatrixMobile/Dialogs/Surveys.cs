/*
 * Shows the template's name and a yes/no question. Only the Complete button changes state, through
 * Complete(), and either button closes the form with its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Runs one survey of the current stop (StopDetails.Stop). The template carries only its name,
    /// so the answer is whether the survey was done: Complete records the stop's survey instance as
    /// complete in StopDetails.srvyInstances, which the departure sends.
    /// </summary>
    public class Surveys : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private Label lblPrompt;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Only SCM_SURVEY_TEMPLATE_ID and SURVEY_NAME of the template are used.
        /// </summary>
        private MBLSurveyTemplate m_template;

        public Surveys(MBLSurveyTemplate template)
        {
            InitializeComponent();
            m_template = template;
            lblName.Text = template.SURVEY_NAME;
        }

        private void Surveys_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        /// <summary>
        /// Marks the survey complete for the current stop, adding its instance when there is none.
        /// </summary>
        public void Complete()
        {
            // StopDetails.Stop must be set before this runs; its id, together with the template
            // id, keys the instance.
            int stopId = StopDetails.Stop.STOP_DETAIL_INSTANCE_ID;
            // Find returns the first match, so completing the same survey twice reuses one
            // instance instead of adding a duplicate.
            MBLSurveyInstance instance = StopDetails.srvyInstances.Find(s => s.STOP_DETAIL_INSTANCE_ID == stopId && s.SCM_SURVEY_TEMPLATE_ID == m_template.SCM_SURVEY_TEMPLATE_ID);
            if (instance == null)
            {
                instance = new MBLSurveyInstance();
                instance.STOP_DETAIL_INSTANCE_ID = stopId;
                instance.SCM_SURVEY_TEMPLATE_ID = m_template.SCM_SURVEY_TEMPLATE_ID;
                // The new instance joins the shared list, which StopUpdate.BuildDoc reads when it
                // gathers the stop's completed surveys.
                StopDetails.srvyInstances.Add(instance);
            }
            // This flag is only ever set to true here; Cancel never clears a completion made
            // earlier.
            instance.SURVEY_COMPLETE = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Complete();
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
            this.lblName = new Label();
            this.lblPrompt = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblName.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblName.Location = new Point(4, 4);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(233, 40);
            this.lblPrompt.Location = new Point(4, 50);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new Size(233, 40);
            this.lblPrompt.Text = "Has this survey been done with the customer?";
            this.btnOK.Location = new Point(4, 269);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 22);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Complete";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(165, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 22);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.lblName);
            this.Name = "Surveys";
            this.Text = "Survey";
            this.Load += new EventHandler(this.Surveys_Load);
            this.ResumeLayout(false);
        }
    }
}
