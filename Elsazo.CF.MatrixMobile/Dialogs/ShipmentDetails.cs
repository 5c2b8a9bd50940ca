/*
 * Builds a plain-text summary of one shipment and shows it, one item a line, in a read-only
 * multiline text box. The constructor stores its inputs, swaps null lookup arrays for empty ones
 * and then calls Describe once, so the text is fixed when the dialog is built. Describe adds lines
 * to a StringBuilder and passes each pieces, weight and cube block to AddQuantities, which filters
 * the parts through a predicate and hands scheduled/actual pairs to AddRow. The qualifier and
 * instruction-type arrays only turn numeric type ids into descriptions, and the id itself is used
 * when no match exists.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Read-only view of one shipment: time window, the pieces, weight and cube rows the configuration shows on
    /// the pickup or delivery tab (for the shipment and each package), origin and destination, references named by
    /// their qualifiers and instructions named by their types.
    /// </summary>
    public class ShipmentDetails : Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtDetails;
        private Button btnClose;

        private Stop m_stop;
        private Shipment m_shipment;
        private bool m_isPickup;
        private ShipmentEx m_shipmentEx;
        private ReferenceNumberQualifier[] m_qualifiers;
        private ShippingInstructionType[] m_instructionTypes;

        /// <summary>
        /// shipmentEx is null when the trip holds no extra data for the shipment.
        /// </summary>
        public ShipmentDetails(Stop stop, Shipment shipment, bool isPickup, ShipmentEx shipmentEx,
            ReferenceNumberQualifier[] qualifiers, ShippingInstructionType[] instructionTypes)
        {
            InitializeComponent();
            m_stop = stop;
            m_shipment = shipment;
            m_isPickup = isPickup;
            m_shipmentEx = shipmentEx;
            // Empty arrays in place of null let Describe call FirstOrDefault without checks, and
            // every reference then shows its raw type id.
            m_qualifiers = qualifiers ?? new ReferenceNumberQualifier[0];
            m_instructionTypes = instructionTypes ?? new ShippingInstructionType[0];
            // AppendLine ends each line with a line break, so removing "\r" and the trailing "\n"
            // before splitting keeps an empty last entry out of Lines: "A\r\nB\r\n" becomes
            // "A\nB", then ["A", "B"].
            txtDetails.Lines = Describe().Replace("\r", string.Empty).TrimEnd('\n').Split('\n');
        }

        /// <summary>
        /// The text the dialog shows, one item a line.
        /// </summary>
        public string Describe()
        {
            Shipment s = m_shipment;
            ShipmentEx ex = m_shipmentEx;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(MatrixMobile.GetShipmentIdentifier(s));
            // The shipment's own window needs both ends and TIME_WINDOWS_SHP; otherwise the stop's is shown.
            bool own = ex != null && MatrixMobile.ConfigDoc.ConfigResponse.TIME_WINDOWS_SHP
                && (m_isPickup ? !ex.FPDIsNull && !ex.TPDIsNull : !ex.FDDIsNull && !ex.TDDIsNull);
            // Both ends come from the same source, so a pickup with FPD set but TPD null uses the
            // stop's scheduled arrival and departure for both, never one of each.
            DateTime begin = own ? (m_isPickup ? ex.FPD : ex.FDD) : m_stop.SCHED_ARRV_DATETIME;
            DateTime end = own ? (m_isPickup ? ex.TPD : ex.TDD) : m_stop.SCHED_DEPART_DATETIME;
            // "hh" is the 12-hour clock and the format has no AM/PM marker, so 14:30 and 02:30
            // print alike.
            sb.AppendLine(string.Format("Begin: {0}, End: {1}", begin.ToString("MM/dd/yy hh:mm"), end.ToString("MM/dd/yy hh:mm")));
            // A missing scheduled value prints "NA" but a missing actual prints "", and AddRow
            // suppresses only null, so an allowed but empty actual still yields "Actual: " with
            // nothing after it.
            AddQuantities(sb, t => MatrixMobile.ShowShipDtls(m_isPickup, t),
                s.PIECESIsNull ? "NA" : s.PIECES.ToString(), s.ACTUAL_PIECESIsNull ? "" : s.ACTUAL_PIECES.ToString(),
                s.WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(s.WEIGHT, false),
                s.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(s.ACTUAL_WEIGHT, false),
                s.CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(s.CUBE, false));
            // A null Packages list counts as no packages; each package is named by its label, or
            // by its id when the label is null.
            foreach (ShipmentPackage p in s.Packages ?? new ShipmentPackage[0])
            {
                sb.AppendLine("Package: " + (p.PACKAGE_LABEL ?? p.EM_SHIPMENT_PACKAGE_ID.ToString()));
                AddQuantities(sb, t => MatrixMobile.ShowPkgDtls(m_isPickup, t),
                    p.PIECES_QUANTITYIsNull ? "NA" : p.PIECES_QUANTITY.ToString(), p.ACTUAL_PIECESIsNull ? "" : p.ACTUAL_PIECES.ToString(),
                    p.PACKAGE_WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(p.PACKAGE_WEIGHT, false),
                    p.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(p.ACTUAL_WEIGHT, false),
                    p.PACKAGE_CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(p.PACKAGE_CUBE, false));
            }
            // Without ShipmentEx both addresses are empty, and an empty address also drops its
            // "Origin:" or "Destination:" header.
            string origin = ex != null ? MatrixMobile.GetShipmentAddress(ex, true) : string.Empty;
            string destination = ex != null ? MatrixMobile.GetShipmentAddress(ex, false) : string.Empty;
            if (origin.Length > 0)
                sb.AppendLine("Origin:").AppendLine(origin);
            if (destination.Length > 0)
                sb.AppendLine("Destination:").AppendLine(destination);
            foreach (ShipmentReference r in s.References ?? new ShipmentReference[0])
            {
                // When several qualifiers share a TYPE_ID, the first in the array supplies the
                // description.
                ReferenceNumberQualifier q = m_qualifiers.FirstOrDefault(x => x.TYPE_ID == r.REFERENCE_TYPE_ID);
                sb.AppendLine((q != null ? q.DESCRIPTION : r.REFERENCE_TYPE_ID.ToString()) + ": " + r.REFERENCE_NUMBER);
            }
            // Instructions are read only from ShipmentEx, so a null ShipmentEx or a null list
            // shows none.
            foreach (ShipmentInstruction i in ex != null && ex.ShipmentInstructions != null ? ex.ShipmentInstructions : new ShipmentInstruction[0])
            {
                ShippingInstructionType t = m_instructionTypes.FirstOrDefault(x => x.SHIPPING_INSTRUCTION_TYPE_ID == i.SHIPPING_INSTRUCTION_TYPE_ID);
                sb.AppendLine((t != null ? t.DESCRIPTION : i.SHIPPING_INSTRUCTION_TYPE_ID.ToString()) + ": " + i.COMMENTS);
            }
            return sb.ToString();
        }

        // "SP"/"AP" scheduled/actual pieces, "SW"/"AW" weight, "SC" cube: a row appears when show allows a part of it.
        private static void AddQuantities(StringBuilder sb, Func<string, bool> show, string sp, string ap, string sw, string aw, string sc)
        {
            // A part the predicate rejects becomes null, which AddRow treats as hidden.
            AddRow(sb, "Pieces", show("SP") ? sp : null, show("AP") ? ap : null);
            AddRow(sb, "Weight", show("SW") ? sw : null, show("AW") ? aw : null);
            if (show("SC"))
                sb.AppendLine("Cube: " + sc);
        }

        private static void AddRow(StringBuilder sb, string name, string sched, string actual)
        {
            // A row appears when either part is non-null: scheduled "10" with actual hidden gives
            // "Pieces: Sched: 10 " with a trailing space.
            if (sched != null || actual != null)
                sb.AppendLine(name + ": " + (sched != null ? "Sched: " + sched + " " : "") + (actual != null ? "Actual: " + actual : ""));
        }

        private void ShipmentDetails_Load(object sender, EventArgs e)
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
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtDetails
            // 
            this.txtDetails.Location = new System.Drawing.Point(4, 4);
            this.txtDetails.Multiline = true;
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDetails.Size = new System.Drawing.Size(232, 256);
            this.txtDetails.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(84, 265);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(72, 24);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            // 
            // ShipmentDetails
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtDetails);
            this.Name = "ShipmentDetails";
            this.Text = "Shipment Details";
            this.Load += new System.EventHandler(this.ShipmentDetails_Load);
            this.ResumeLayout(false);
        }
    }
}
