/*
 * Records an unplanned return picked up at the current stop. The Load handler fills the customer
 * list from the current user's customers and the ship-to list from the trip's origins and
 * destinations. btnOK_Click passes the entered values to AddReturn, which validates them in order.
 * AddReturn then builds an MBLReturnShipment with one MBLReturnPackage per LPN or asset and
 * appends it to the shared StopDetails list. The dialog closes with OK only when AddReturn returns
 * null, so a refused entry stays on screen for correction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// An unplanned return picked up at the current stop (StopDetails.Stop): return order number,
    /// customer, the trip stop it ships to and its packages (LPNs and assets). On OK it is added to
    /// StopDetails.m_ReturnShipment, which the Unplanned Returns tab lists and the departure sends.
    /// </summary>
    public class ReturnShipment : Form
    {
        // StopDetails counts containment type 10004 as an asset and every other type as an LPN.
        private const int CONTAINMENT_LPN = 10001;
        private const int CONTAINMENT_ASSET = 10004;

        private System.ComponentModel.IContainer components = null;
        private Label lblRON;
        private TextBox txtRON;
        private Label lblCustomer;
        private ComboBox ddlCustomer;
        private Label lblShipTo;
        private ComboBox ddlShipTo;
        private Label lblLPN;
        private Resco.Controls.NumericUpDown.NumericUpDown numLPN;
        private Label lblAsset;
        private Resco.Controls.NumericUpDown.NumericUpDown numAsset;
        private Button btnOK;
        private Button btnCancel;

        public ReturnShipment()
        {
            InitializeComponent();
        }

        private void ReturnShipment_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            foreach (CustomerName customer in MatrixMobile.CurrentUserCustomers)
                ddlCustomer.Items.Add(customer.NAME);
            // A customer is preselected only when there is exactly one; otherwise SelectedItem
            // stays null until the user picks, and AddReturn asks for a choice.
            if (ddlCustomer.Items.Count == 1)
                ddlCustomer.SelectedIndex = 0;
            // A return ships to another stop of the trip, an origin or a destination.
            List<string> aliases = new List<string>(MatrixMobile.GetOriginsForCurrentTrip());
            aliases.AddRange(MatrixMobile.GetDestinationsForCurrentTrip());
            foreach (string alias in aliases)
            {
                // The current stop is left out, and an alias that is both an origin and a
                // destination is listed once.
                if (alias != StopDetails.Stop.LOCATION_ALIAS && !ddlShipTo.Items.Contains(alias))
                    ddlShipTo.Items.Add(alias);
            }
        }

        /// <summary>
        /// Adds the return to StopDetails.m_ReturnShipment; returns the message telling why it
        /// cannot be added, or null.
        /// </summary>
        public string AddReturn(string returnOrderNumber, string customer, string shipTo, int lpns, int assets)
        {
            int stopId = StopDetails.Stop.STOP_DETAIL_INSTANCE_ID;
            returnOrderNumber = (returnOrderNumber ?? "").Trim();
            if (returnOrderNumber.Length == 0)
                return "Please enter the return order number.";
            // The duplicate check compares trimmed numbers and covers only returns from this stop;
            // the same return order number picked up at another stop is allowed.
            if (StopDetails.m_ReturnShipment.Exists(r => r.RETURN_ORDER_NUMBER == returnOrderNumber && r.ORIGIN_STOP_DETAIL_INSTANCE_ID == stopId))
                return "This return order has already been added.";
            int customerId = MatrixMobile.GetCustomerIDByName(customer);
            // int.MinValue is taken here to mean the name gave no customer id.
            if (customerId == int.MinValue)
                return "Please select the customer.";
            if (string.IsNullOrEmpty(shipTo))
                return "Please select where the return ships to.";
            // At least one package is needed in total; from the form, each count is 0 to 999.
            if (lpns + assets <= 0)
                return "Please enter the packages of the return.";

            List<MBLReturnPackage> packages = new List<MBLReturnPackage>();
            for (int i = 0; i < lpns + assets; i++)
            {
                MBLReturnPackage package = new MBLReturnPackage();
                package.CONTAINMENT_TYPE_ID = i < lpns ? CONTAINMENT_LPN : CONTAINMENT_ASSET;
                packages.Add(package);
            }
            MBLReturnShipment shipment = new MBLReturnShipment();
            shipment.ORIGIN_STOP_DETAIL_INSTANCE_ID = stopId;
            shipment.RETURN_ORDER_NUMBER = returnOrderNumber;
            shipment.CUSTOMER_ID = customerId;
            shipment.SHIP_TO_ALIAS = shipTo;
            shipment.PICKUP_DATETIME = DateTime.Now;
            shipment.MBLReturnPackages = packages.ToArray();
            StopDetails.m_ReturnShipment.Add(shipment);
            return null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The casts hold because both combo boxes are filled only with strings; an unselected
            // box gives null, which AddReturn reports.
            string error = AddReturn(txtRON.Text, (string)ddlCustomer.SelectedItem, (string)ddlShipTo.SelectedItem, (int)numLPN.Value, (int)numAsset.Value);
            if (error != null)
            {
                MessageBox.Show(error, "Return", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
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

        /// <summary>
        /// Lays out one label-and-field row at height y; the label sits 2 pixels lower so that its
        /// text lines up with the field.
        /// </summary>
        private static void Place(Label label, Control field, string text, int y, int tabIndex)
        {
            label.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            label.Location = new Point(4, y + 2);
            label.Size = new Size(80, 20);
            label.Text = text;
            field.Location = new Point(86, y);
            field.Size = new Size(151, 22);
            field.TabIndex = tabIndex;
        }

        private void InitializeComponent()
        {
            this.lblRON = new Label();
            this.txtRON = new TextBox();
            this.lblCustomer = new Label();
            this.ddlCustomer = new ComboBox();
            this.lblShipTo = new Label();
            this.ddlShipTo = new ComboBox();
            this.lblLPN = new Label();
            this.numLPN = new Resco.Controls.NumericUpDown.NumericUpDown();
            this.lblAsset = new Label();
            this.numAsset = new Resco.Controls.NumericUpDown.NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            Place(this.lblRON, this.txtRON, "Return #:", 4, 0);
            Place(this.lblCustomer, this.ddlCustomer, "Customer:", 32, 1);
            Place(this.lblShipTo, this.ddlShipTo, "Ship To:", 60, 2);
            Place(this.lblLPN, this.numLPN, "LPNs:", 88, 3);
            Place(this.lblAsset, this.numAsset, "Assets:", 116, 4);
            this.txtRON.MaxLength = 30;
            this.ddlCustomer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlShipTo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.numLPN.Maximum = 999;
            this.numAsset.Maximum = 999;
            this.btnOK.Location = new Point(4, 269);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 22);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Add";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(165, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 22);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(240, 294);
            this.Controls.AddRange(new Control[] { this.btnCancel, this.btnOK, this.numAsset, this.lblAsset, this.numLPN, this.lblLPN,
                this.ddlShipTo, this.lblShipTo, this.ddlCustomer, this.lblCustomer, this.txtRON, this.lblRON });
            this.Name = "ReturnShipment";
            this.Text = "Unplanned Return";
            this.Load += new EventHandler(this.ReturnShipment_Load);
            this.ResumeLayout(false);
        }
    }
}
