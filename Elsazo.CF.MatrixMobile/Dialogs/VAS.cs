/*
 * Two linked drop-downs drive the form. Loading fills the codes and selects the first, which fires
 * ddlCode_SelectedIndexChanged to fill the services for that code. Add passes the chosen service
 * to AddService and closes with OK only when it returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Adds a value-added service to the stop: the driver picks a service code, then one of the
    /// configured services with that code. On OK it is in the stop's SERVICE_INSTANCES, marked as
    /// entered on the handheld (MANUAL_ENTRY "Y"), which is what the departure sends.
    /// </summary>
    public class VAS : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblCode;
        private ComboBox ddlCode;
        private Label lblService;
        private ComboBox ddlService;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// AddService replaces this stop's SERVICE_INSTANCES, and the caller sees the change
        /// through this same object.
        /// </summary>
        private Stop m_stop;

        public VAS(Stop stop)
        {
            InitializeComponent();
            m_stop = stop;
        }

        private void VAS_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            foreach (Service service in MatrixMobile.GetListOfServicesToAdd())
                ddlCode.Items.Add(service.SERVICE_CODE);
            // Selecting index 0 raises SelectedIndexChanged, so the service list fills without any
            // user action; with no codes, both lists stay empty.
            if (ddlCode.Items.Count > 0)
                ddlCode.SelectedIndex = 0;
        }

        private void ddlCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first so that services of the previous code never stay listed.
            ddlService.Items.Clear();
            foreach (Service service in MatrixMobile.GetServicesForServiceCode((string)ddlCode.SelectedItem))
                ddlService.Items.Add(service);
            if (ddlService.Items.Count > 0)
                ddlService.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds the service to the stop; returns the message telling why it cannot be added, or null.
        /// </summary>
        public string AddService(Service service)
        {
            if (service == null)
                return "Please select a service to add.";
            // A null SERVICE_INSTANCES is treated as empty; the list copies the existing instances
            // so that a new array can be built.
            List<ServiceInstance> instances = new List<ServiceInstance>(m_stop.SERVICE_INSTANCES ?? new ServiceInstance[0]);
            ServiceInstance instance = new ServiceInstance();
            instance.SERVICE_ID = service.SERVICE_ID;
            // Only SERVICE_ID and MANUAL_ENTRY are set; adding the same service twice appends a
            // second instance.
            instance.MANUAL_ENTRY = "Y";
            instances.Add(instance);
            // The stop gets a new array each time, one longer than before; for example, two
            // instances become three.
            m_stop.SERVICE_INSTANCES = instances.ToArray();
            return null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when no service is listed, and AddService turns that into the
            // please-select message.
            string error = AddService((Service)ddlService.SelectedItem);
            if (error != null)
            {
                MessageBox.Show(error, "Add Service", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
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
            this.lblCode = new Label();
            this.ddlCode = new ComboBox();
            this.lblService = new Label();
            this.ddlService = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblCode.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblCode.Location = new Point(4, 6);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new Size(60, 20);
            this.lblCode.Text = "Code:";
            this.ddlCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlCode.Location = new Point(66, 4);
            this.ddlCode.Name = "ddlCode";
            this.ddlCode.Size = new Size(171, 22);
            this.ddlCode.TabIndex = 0;
            this.ddlCode.SelectedIndexChanged += new EventHandler(this.ddlCode_SelectedIndexChanged);
            this.lblService.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblService.Location = new Point(4, 34);
            this.lblService.Name = "lblService";
            this.lblService.Size = new Size(60, 20);
            this.lblService.Text = "Service:";
            this.ddlService.DisplayMember = "DESCRIPTION";
            this.ddlService.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlService.Location = new Point(66, 32);
            this.ddlService.Name = "ddlService";
            this.ddlService.Size = new Size(171, 22);
            this.ddlService.TabIndex = 1;
            this.btnOK.Location = new Point(4, 269);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 22);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Add";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(165, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 22);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ddlService);
            this.Controls.Add(this.lblService);
            this.Controls.Add(this.ddlCode);
            this.Controls.Add(this.lblCode);
            this.Name = "VAS";
            this.Text = "Add Service";
            this.Load += new EventHandler(this.VAS_Load);
            this.ResumeLayout(false);
        }
    }
}
