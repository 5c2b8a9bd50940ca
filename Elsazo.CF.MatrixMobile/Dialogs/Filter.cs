/*
 * A modal search box: the caller shows it and, on DialogResult.OK, reads FilterText. The buttons
 * carry their DialogResult and serve as the Accept and Cancel buttons, so closing the dialog needs
 * no handler code.
 */
using System;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Dialog for the text the stop's delivery shipments are searched for.
    /// </summary>
    public class Filter : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblSearch;
        private TextBox txtFilter;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Read by the caller after DialogResult.OK.
        /// </summary>
        public string FilterText
        {
            // Trimmed on every read, so a blank entry gives an empty string.
            get { return txtFilter.Text.Trim(); }
        }

        public Filter()
        {
            InitializeComponent();
        }

        private void Filter_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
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
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSearch
            // 
            this.lblSearch.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSearch.Location = new System.Drawing.Point(4, 4);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(232, 20);
            this.lblSearch.Text = "Shipment, label or reference:";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(4, 28);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(232, 21);
            this.txtFilter.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(4, 62);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Search";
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
            // Filter
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 90);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.lblSearch);
            this.Name = "Filter";
            this.Text = "Search";
            this.Load += new System.EventHandler(this.Filter_Load);
            this.ResumeLayout(false);
        }
    }
}
