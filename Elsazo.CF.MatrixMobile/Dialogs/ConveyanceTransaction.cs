/*
 * The constructor prefills the fields from MatrixMobile.Trip and decides whether the power unit is
 * shown. OK runs CheckEntry and, only when it returns null, runs Save and closes the dialog. Save
 * writes into two shared places, the static StopDetails.m_ConveyanceTX list and MatrixMobile.Trip,
 * so only Cancel leaves both untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// One conveyance transaction (conveyance id and SCAC) at arrive or depart, added on OK to
    /// StopDetails.m_ConveyanceTX, which the ArriveStop/DepartStop documents carry. The first one
    /// also becomes the trip's conveyance, and the power unit is asked when the trip update settings
    /// prompt for it, so the checks StopDetails runs after this dialog see what was entered.
    /// </summary>
    public class ConveyanceTransaction : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblConveyance;
        private TextBox txtConveyance;
        private Label lblSCAC;
        private TextBox txtSCAC;
        private Label lblPowerUnit;
        private TextBox txtPowerUnit;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Selects the arrive or depart prompts: the prompt helpers receive !m_isDepart, which is
        /// true for arrive.
        /// </summary>
        private bool m_isDepart;
        /// <summary>
        /// Fixed in the constructor. When false, the power unit is hidden, never required and never
        /// saved.
        /// </summary>
        private bool m_askPowerUnit;

        public ConveyanceTransaction(bool isDepart)
        {
            InitializeComponent();
            m_isDepart = isDepart;
            this.Text = isDepart ? "Depart Conveyance" : "Arrive Conveyance";
            // With auto spot the trip's conveyance is offered as the transaction.
            if (MatrixMobile.IsAutoSpot() && !MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull)
            {
                txtConveyance.Text = MatrixMobile.Trip.CONVEYANCE_ID_NUMBER;
                txtSCAC.Text = MatrixMobile.Trip.CONVEYANCE_SCAC;
            }
            // The power unit is asked only where the trip update settings prompt for it.
            m_askPowerUnit = MatrixMobile.UpdPowerUnit() && MatrixMobile.PromptPowerUnit(!isDepart) != null;
            lblPowerUnit.Visible = m_askPowerUnit;
            txtPowerUnit.Visible = m_askPowerUnit;
            // The trip's power unit is filled in even when the box stays hidden, but Save ignores
            // it in that case.
            if (!MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull)
                txtPowerUnit.Text = MatrixMobile.Trip.POWER_UNIT_NUMBER;
        }

        private void ConveyanceTransaction_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        // "REQUIRE" or "-1" makes the number required, as StopDetails reads the prompts.
        private static bool IsRequired(string prompt)
        {
            // Exact, case-sensitive comparison, so null or any other text means the number is
            // optional.
            return prompt == "REQUIRE" || prompt == "-1";
        }

        /// <summary>
        /// The message telling what is wrong with the entry, or null when it can be saved.
        /// </summary>
        public string CheckEntry()
        {
            // An empty conveyance is accepted unless a SCAC was typed without it, or unless
            // conveyance updates apply, the trip has none and the prompt requires one. When an
            // empty entry is accepted, Save adds no transaction.
            if (txtConveyance.Text.Trim().Length == 0)
            {
                if (txtSCAC.Text.Trim().Length > 0 || (MatrixMobile.UpdConveyanceId() && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull && IsRequired(MatrixMobile.PromptConveyance(!m_isDepart))))
                    return "You must provide a Conveyance ID!";
            }
            if (m_askPowerUnit && txtPowerUnit.Text.Trim().Length == 0 && IsRequired(MatrixMobile.PromptPowerUnit(!m_isDepart)))
                return "You must provide a Power Unit!";
            return null;
        }

        /// <summary>
        /// Adds the entered conveyance to StopDetails.m_ConveyanceTX and fills the trip's numbers
        /// that are still empty (the power unit whenever it is entered).
        /// </summary>
        public void Save()
        {
            string id = txtConveyance.Text.Trim();
            if (id.Length > 0)
            {
                MBLConveyanceTransaction tx = new MBLConveyanceTransaction();
                tx.ID_NUMBER = id;
                tx.SCAC = txtSCAC.Text.Trim();
                StopDetails.m_ConveyanceTX.Add(tx);
                // Only the first conveyance entered while the trip has none becomes the trip's;
                // later ones go only into the list.
                if (MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull)
                {
                    MatrixMobile.Trip.CONVEYANCE_ID_NUMBER = tx.ID_NUMBER;
                    MatrixMobile.Trip.CONVEYANCE_SCAC = tx.SCAC;
                }
            }
            // Unlike the conveyance, an entered power unit always replaces the trip's.
            if (m_askPowerUnit && txtPowerUnit.Text.Trim().Length > 0)
                MatrixMobile.Trip.POWER_UNIT_NUMBER = txtPowerUnit.Text.Trim();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string error = CheckEntry();
            if (error != null)
            {
                MessageBox.Show(error, "Conveyance Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // The dialog stays open so the entry can be completed.
                return;
            }
            Save();
            // Setting DialogResult closes the modal dialog and returns OK to the code that showed
            // it.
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

        /// <summary>
        /// txtSCAC upper-cases its input and accepts at most 4 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConveyance = new Label();
            this.txtConveyance = new TextBox();
            this.lblSCAC = new Label();
            this.txtSCAC = new TextBox();
            this.lblPowerUnit = new Label();
            this.txtPowerUnit = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblConveyance.Location = new Point(4, 8);
            this.lblConveyance.Name = "lblConveyance";
            this.lblConveyance.Size = new Size(90, 20);
            this.lblConveyance.Text = "Conveyance ID:";
            this.txtConveyance.Location = new Point(96, 6);
            this.txtConveyance.Name = "txtConveyance";
            this.txtConveyance.Size = new Size(141, 21);
            this.txtConveyance.TabIndex = 0;
            this.lblSCAC.Location = new Point(4, 38);
            this.lblSCAC.Name = "lblSCAC";
            this.lblSCAC.Size = new Size(90, 20);
            this.lblSCAC.Text = "SCAC:";
            this.txtSCAC.CharacterCasing = CharacterCasing.Upper;
            this.txtSCAC.Location = new Point(96, 36);
            this.txtSCAC.MaxLength = 4;
            this.txtSCAC.Name = "txtSCAC";
            this.txtSCAC.Size = new Size(141, 21);
            this.txtSCAC.TabIndex = 1;
            this.lblPowerUnit.Location = new Point(4, 68);
            this.lblPowerUnit.Name = "lblPowerUnit";
            this.lblPowerUnit.Size = new Size(90, 20);
            this.lblPowerUnit.Text = "Power Unit:";
            this.txtPowerUnit.Location = new Point(96, 66);
            this.txtPowerUnit.Name = "txtPowerUnit";
            this.txtPowerUnit.Size = new Size(141, 21);
            this.txtPowerUnit.TabIndex = 2;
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
            this.Controls.Add(this.txtPowerUnit);
            this.Controls.Add(this.lblPowerUnit);
            this.Controls.Add(this.txtSCAC);
            this.Controls.Add(this.lblSCAC);
            this.Controls.Add(this.txtConveyance);
            this.Controls.Add(this.lblConveyance);
            this.Name = "ConveyanceTransaction";
            this.Text = "Conveyance";
            this.Load += new EventHandler(this.ConveyanceTransaction_Load);
            this.ResumeLayout(false);
        }
    }
}
