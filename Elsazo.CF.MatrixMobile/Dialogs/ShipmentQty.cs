using System;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Pieces, weight and cube of a shipment or package, in the trip's units (pounds, cubic feet). PUDELV is "PU"
    /// or "DELV", then '|' and the shipment identifier.
    /// </summary>
    public class ShipPcsWgt
    {
        private int m_PIECES;
        public int PIECES { get { return m_PIECES; } set { m_PIECES = value; } }
        private decimal m_WEIGHT;
        public decimal WEIGHT { get { return m_WEIGHT; } set { m_WEIGHT = value; } }
        private decimal m_CUBE;
        public decimal CUBE { get { return m_CUBE; } set { m_CUBE = value; } }
        private string m_PUDELV;
        public string PUDELV { get { return m_PUDELV; } set { m_PUDELV = value; } }
    }

    /// <summary>
    /// Dialog for the pieces, weight and cube counted. Weight and cube are shown and typed in kg and m3 on a
    /// metric site and handed back in the trip's units. The configuration for pickup or delivery decides whether
    /// the schedule is shown (else the boxes start empty for a blind count) and which boxes can be edited.
    /// </summary>
    public class ShipmentQty : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblShipment;
        private Label lblPcs;
        private TextBox txtPcs;
        private Label lblWgt;
        private TextBox txtWgt;
        private Label lblCube;
        private TextBox txtCube;
        private Button btnOK;
        private Button btnCancel;

        private ShipPcsWgt m_given;
        private ShipPcsWgt m_shipDet;

        /// <summary>
        /// Read by the caller after DialogResult.OK.
        /// </summary>
        public ShipPcsWgt shipDet
        {
            get { return m_shipDet; }
        }

        public ShipmentQty(ShipPcsWgt shipDet) : this(shipDet, null)
        {
        }

        /// <summary>
        /// actual: the values counted so far, shown in the boxes. Every caller passes null.
        /// </summary>
        public ShipmentQty(ShipPcsWgt shipDet, ShipPcsWgt actual)
        {
            InitializeComponent();
            m_given = shipDet;
            m_shipDet = shipDet;
            string[] puDelv = (shipDet.PUDELV ?? string.Empty).Split('|');
            // An empty PUDELV, as the manual loads and unloads of StopDetails pass, counts as a pickup.
            bool isPickup = puDelv[0] != "DELV";
            lblShipment.Text = puDelv.Length > 1 ? puDelv[1] : string.Empty;
            bool metric = Controller.IsMetric();
            lblWgt.Text = metric ? "Weight (kg):" : "Weight (lbs):";
            lblCube.Text = metric ? "Cube (m3):" : "Cube (ft3):";

            ShipPcsWgt start = actual ?? shipDet;
            txtPcs.Text = (actual != null || MatrixMobile.ShowSchedPcs(isPickup)) ? start.PIECES.ToString() : string.Empty;
            txtWgt.Text = (actual != null || MatrixMobile.ShowSchedWgt(isPickup)) ? ToShown(start.WEIGHT, false) : string.Empty;
            txtCube.Text = ToShown(start.CUBE, true);
            // In "BG" scan mode the scans count the pieces.
            txtPcs.ReadOnly = !MatrixMobile.ShowActPcs(isPickup) || MatrixMobile.ScanMode(isPickup) == "BG";
            txtWgt.ReadOnly = !MatrixMobile.ShowActWgt(isPickup);
        }

        /// <summary>
        /// A weight (pounds) or cube (cubic feet) as the driver reads it: kg or m3 on a metric site.
        /// </summary>
        public static string ToShown(decimal value, bool isCube)
        {
            if (!Controller.IsMetric())
                return value.ToString();
            double shown = isCube ? Controller.ConvertCFTtoCM(Convert.ToDouble(value)) : Controller.ConvertLBtoKG(Convert.ToDouble(value));
            return Math.Round(shown, 2).ToString();
        }

        /// <summary>
        /// What the driver typed back in pounds or cubic feet: the value given while the box still shows it (no
        /// rounding drift); false when it is not a number of 0 or more.
        /// </summary>
        public static bool FromShown(string text, decimal given, bool isCube, out decimal value)
        {
            text = (text ?? string.Empty).Trim();
            value = given;
            if (text == ToShown(given, isCube))
                return true;
            if (!decimal.TryParse(text, out value) || value < 0)
                return false;
            if (Controller.IsMetric())
                value = Math.Round(Convert.ToDecimal(isCube ? Controller.ConvertCMtoCFT(Convert.ToDouble(value)) : Controller.ConvertKGtoLB(Convert.ToDouble(value))), 2);
            return true;
        }

        /// <summary>
        /// Builds shipDet from the boxes; a box the driver cannot edit keeps the value given. False, with shipDet
        /// unchanged, when an editable box holds no number of 0 or more.
        /// </summary>
        public bool Accept(string pieces, string weight, string cube)
        {
            int pcs = m_given.PIECES;
            decimal wgt = m_given.WEIGHT;
            decimal cub;
            if ((!txtPcs.ReadOnly && (!int.TryParse((pieces ?? string.Empty).Trim(), out pcs) || pcs < 0))
                || (!txtWgt.ReadOnly && !FromShown(weight, m_given.WEIGHT, false, out wgt))
                || !FromShown(cube, m_given.CUBE, true, out cub))
                return false;
            m_shipDet = new ShipPcsWgt { PIECES = pcs, WEIGHT = wgt, CUBE = cub, PUDELV = m_given.PUDELV };
            return true;
        }

        private void ShipmentQty_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Accept(txtPcs.Text, txtWgt.Text, txtCube.Text))
                this.DialogResult = DialogResult.OK;
            else
                MessageBox.Show("Pieces, weight and cube must be numbers of 0 or more!", "Invalid Quantity", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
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
            this.lblShipment = new System.Windows.Forms.Label();
            this.lblPcs = new System.Windows.Forms.Label();
            this.txtPcs = new System.Windows.Forms.TextBox();
            this.lblWgt = new System.Windows.Forms.Label();
            this.txtWgt = new System.Windows.Forms.TextBox();
            this.lblCube = new System.Windows.Forms.Label();
            this.txtCube = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblShipment
            // 
            this.lblShipment.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblShipment.Location = new System.Drawing.Point(4, 4);
            this.lblShipment.Name = "lblShipment";
            this.lblShipment.Size = new System.Drawing.Size(232, 20);
            // 
            // lblPcs
            // 
            this.lblPcs.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblPcs.Location = new System.Drawing.Point(4, 34);
            this.lblPcs.Name = "lblPcs";
            this.lblPcs.Size = new System.Drawing.Size(110, 20);
            this.lblPcs.Text = "Pieces:";
            // 
            // txtPcs
            // 
            this.txtPcs.Location = new System.Drawing.Point(118, 32);
            this.txtPcs.Name = "txtPcs";
            this.txtPcs.Size = new System.Drawing.Size(110, 21);
            this.txtPcs.TabIndex = 0;
            // 
            // lblWgt
            // 
            this.lblWgt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblWgt.Location = new System.Drawing.Point(4, 64);
            this.lblWgt.Name = "lblWgt";
            this.lblWgt.Size = new System.Drawing.Size(110, 20);
            // 
            // txtWgt
            // 
            this.txtWgt.Location = new System.Drawing.Point(118, 62);
            this.txtWgt.Name = "txtWgt";
            this.txtWgt.Size = new System.Drawing.Size(110, 21);
            this.txtWgt.TabIndex = 1;
            // 
            // lblCube
            // 
            this.lblCube.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblCube.Location = new System.Drawing.Point(4, 94);
            this.lblCube.Name = "lblCube";
            this.lblCube.Size = new System.Drawing.Size(110, 20);
            // 
            // txtCube
            // 
            this.txtCube.Location = new System.Drawing.Point(118, 92);
            this.txtCube.Name = "txtCube";
            this.txtCube.Size = new System.Drawing.Size(110, 21);
            this.txtCube.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(4, 130);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(156, 130);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // ShipmentQty
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 160);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtCube);
            this.Controls.Add(this.lblCube);
            this.Controls.Add(this.txtWgt);
            this.Controls.Add(this.lblWgt);
            this.Controls.Add(this.txtPcs);
            this.Controls.Add(this.lblPcs);
            this.Controls.Add(this.lblShipment);
            this.Name = "ShipmentQty";
            this.Text = "Pieces and Weight";
            this.Load += new System.EventHandler(this.ShipmentQty_Load);
            this.ResumeLayout(false);
        }
    }
}
