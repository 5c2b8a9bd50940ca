/*
 * Asks for one reference number of a given type and hands it back as a ShipmentReference. The
 * constructor labels the field with the type's DESCRIPTION from the trip's reference qualifiers,
 * falling back to the type id. It then fills the combo box with the configured numbers.
 * btnOK_Click passes the box text to Accept, which builds RefNumber, and closes with OK only when
 * Accept succeeds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Dialog for one reference number of a given type. The numbers the configuration lists for the type are
    /// offered; another may be typed when the type is editable or no list is configured.
    /// </summary>
    public class ReferenceEntry : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblType;
        private ComboBox cbRefNum;
        private Button btnOK;
        private Button btnCancel;

        private bool m_isRequired;
        private int m_refTypeId;
        /// <summary>
        /// Null until Accept succeeds, so after Cancel RefNumber is null.
        /// </summary>
        private ShipmentReference m_RefNumber;

        /// <summary>
        /// Read by the caller after DialogResult.OK: REFERENCE_NUMBER and REFERENCE_TYPE_ID.
        /// </summary>
        public ShipmentReference RefNumber
        {
            get { return m_RefNumber; }
        }

        /// <summary>
        /// isRequired: an empty number is refused (both callers pass true).
        /// </summary>
        public ReferenceEntry(bool isRequired, int refTypeId)
        {
            InitializeComponent();
            m_isRequired = isRequired;
            m_refTypeId = refTypeId;
            // The trip may carry no qualifier list, or the list may lack this type; either way the
            // label shows the bare id, for example "12 (Required):".
            ReferenceNumberQualifier qualifier = MatrixMobile.Trip.REFERENCE_QUALIFIERS == null ? null
                : MatrixMobile.Trip.REFERENCE_QUALIFIERS.FirstOrDefault(q => q.TYPE_ID == refTypeId);
            lblType.Text = (qualifier != null ? qualifier.DESCRIPTION : refTypeId.ToString()) + (isRequired ? " (Required):" : ":");
            foreach (string number in MatrixMobile.ShipRefList(refTypeId))
                cbRefNum.Items.Add(number);
            // DropDown lets the user type a number that is not listed, while DropDownList allows
            // only listed ones. DropDownList is chosen only when the list is non-empty, so the
            // user is never left with nothing to pick.
            cbRefNum.DropDownStyle = MatrixMobile.IsReferenceEditable(refTypeId) || cbRefNum.Items.Count == 0
                ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Builds RefNumber from the number entered; false when a required number is empty.
        /// </summary>
        public bool Accept(string number)
        {
            // Null counts as empty and spaces are trimmed, so "  " counts as empty. When the
            // number is not required, an empty number is still accepted and stored.
            number = (number ?? string.Empty).Trim();
            if (m_isRequired && number.Length == 0)
                return false;
            m_RefNumber = new ShipmentReference { REFERENCE_NUMBER = number, REFERENCE_TYPE_ID = m_refTypeId };
            return true;
        }

        private void ReferenceEntry_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Accept(cbRefNum.Text))
                this.DialogResult = DialogResult.OK;
            else
                MessageBox.Show("You must provide a reference number!", "Reference Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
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
            this.lblType = new System.Windows.Forms.Label();
            this.cbRefNum = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblType
            // 
            this.lblType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblType.Location = new System.Drawing.Point(4, 4);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(232, 20);
            // 
            // cbRefNum
            // 
            this.cbRefNum.Location = new System.Drawing.Point(4, 28);
            this.cbRefNum.Name = "cbRefNum";
            this.cbRefNum.Size = new System.Drawing.Size(232, 22);
            this.cbRefNum.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(4, 62);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(164, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // ReferenceEntry
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 90);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbRefNum);
            this.Controls.Add(this.lblType);
            this.Name = "ReferenceEntry";
            this.Text = "Reference Number";
            this.Load += new System.EventHandler(this.ReferenceEntry_Load);
            this.ResumeLayout(false);
        }
    }
}
