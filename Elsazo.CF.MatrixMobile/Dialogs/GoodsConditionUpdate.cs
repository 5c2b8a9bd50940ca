/*
 * A modal Windows Forms dialog that takes one discrepancy entry (type, status code, quantity,
 * comment). It either writes the entry into the record the caller passed in or stamps copies of it
 * onto the unscanned items of the current stop. Each constructor runs InitializeComponent, stores
 * the record and, for stop-level use, raises pnlPackage. The Load handler then labels the dialog,
 * sets the pickup and delivery boxes from StopDetails.Stop and calls PopulateType, whose
 * placeholder selection seeds the matching code box. btnOK_Click validates into m_gcValue, the
 * scratch record for every mode that NewPackageGC and NewShipmentGC copy from; callers read
 * gcValue or gcShipValue after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;
using System.Linq;
namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Dialog for entering one goods condition (type, code, quantity, comments). Single mode fills
    /// pnlShipment for the package or shipment passed in. Stop-level mode uses pnlPackage and
    /// applies the entry to the unscanned pickup and/or delivery items of StopDetails.Stop.
    /// </summary>
    public class GoodsConditionUpdate : Form
    {
        /// <summary>
        /// Only Dispose reads this container, and InitializeComponent as shown never assigns it, so
        /// it stays null and the dispose branch is skipped.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Top header line; the Load handler fills it from MatrixMobile.GetShipmentIdentifier with
        /// the shipment ID of whichever record the constructor stored.
        /// </summary>
        private Label lblSIN;
        /// <summary>
        /// Second header line: the package ID in package mode, blanked in shipment mode.
        /// </summary>
        private Label lblLabel;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Holds the single-record inputs (ddlType, ddlCode, numQty, txtComment); it is the panel
        /// used whenever the dialog is not stop-level, for packages and shipments alike.
        /// </summary>
        private Panel pnlShipment;
        private Label label1;
        private TextBox txtComment;
        private Label label4;
        private Label label3;
        private Label label2;
        /// <summary>
        /// Quantity picker read only in single mode; btnOK_Click ignores a value of 0, and under
        /// package tracking the Load handler pins it to 1.
        /// </summary>
        private Resco.Controls.NumericUpDown.NumericUpDown numQty;
        /// <summary>
        /// Filled only by ddlType_SelectedIndexChanged; index 0 is always its placeholder.
        /// </summary>
        private ComboBox ddlCode;
        /// <summary>
        /// Filled by PopulateType in single mode; each selection change rebuilds ddlCode.
        /// </summary>
        private ComboBox ddlType;
        /// <summary>
        /// Stop-level inputs; the designer places it at the top of the form with almost the full
        /// client height, so once shown and brought to the front it covers the header labels as
        /// well as pnlShipment.
        /// </summary>
        private Panel pnlPackage;
        private TextBox txtComment2;
        private Label label6;
        private Label label5;
        /// <summary>
        /// When checked, btnOK_Click routes the stop-level entry to ProcessWOGoodsCondition instead
        /// of ProcessAllGoodsCondition.
        /// </summary>
        private RadioButton rdoNoGC;
        /// <summary>
        /// Checked by the designer, so stop-level entries default to ProcessAllGoodsCondition.
        /// </summary>
        private RadioButton rdoAll;
        private Label label8;
        private ComboBox ddType2;
        private Label label7;
        private ComboBox ddCode2;
        private Label label9;
        /// <summary>
        /// Pre-checked by the Load handler only when the stop has delivery shipments and disabled
        /// otherwise; btnOK_Click reads its Checked state.
        /// </summary>
        private CheckBox cbDelv;
        /// <summary>
        /// Pickup counterpart of cbDelv, enabled when either pickup list has shipments.
        /// </summary>
        private CheckBox cbPU;
        /// <summary>
        /// Fixed at "1" by the designer; nothing in the code changes it.
        /// </summary>
        private Label lblQty;
        private Label label10;

        /// <summary>
        /// Read by the caller after DialogResult.OK. In stop-level mode each package gets a copy of
        /// its own (NewPackageGC).
        /// </summary>
        public MBLPackageGC gcValue
        {
            // Returns the object held in m_gcValue: in single package mode the record given to the
            // constructor as updated by btnOK_Click, otherwise the scratch record filled here.
            get { return m_gcValue; }
        }
        public MBLShipmentGC gcShipValue
        {
            // Returns m_gcShipValue, which btnOK_Click fills from m_gcValue in shipment mode.
            get { return m_gcShipValue; }
        }
        /// <summary>
        /// Starts as an empty object so the shipment constructor, which never sets it, can still
        /// collect the input here.
        /// </summary>
        public MBLPackageGC m_gcValue = new MBLPackageGC();
        /// <summary>
        /// Replaced by the shipment constructor; the package constructor leaves this empty default
        /// in place.
        /// </summary>
        public MBLShipmentGC m_gcShipValue = new MBLShipmentGC();
        /// <summary>
        /// Set only by a constructor; PopulateType and btnOK_Click read it to choose which panel's
        /// controls to use.
        /// </summary>
        private bool m_isStopLevel = false;
        /// <summary>
        /// True only when the shipment constructor gets isShipment true. It decides the header
        /// text, the copy into m_gcShipValue, and whether stop-level processing tags shipments or
        /// packages.
        /// </summary>
        private bool m_isShipment = false;
        /// <summary>
        /// Shipment variant: sets m_isShipment, so the dialog labels and stop-level processing work
        /// on shipments rather than packages.
        /// </summary>
        public GoodsConditionUpdate(MBLShipmentGC shipmentGC, bool isStopLevel, bool isShipment)
        {
            // Must run first, because the statements below touch pnlPackage, which
            // InitializeComponent creates.
            InitializeComponent();
            // When m_isShipment is true, the Load handler reads EM_SHIPMENT_ID from this record,
            // so it has to be non-null for that mode.
            m_gcShipValue = shipmentGC;
            m_isShipment = isShipment;
            if (isStopLevel)
            {
                // pnlPackage starts disabled and hidden. Showing it and bringing it to the front
                // covers pnlShipment, so only the stop-level inputs can be used.
                pnlPackage.Enabled = true;
                pnlPackage.Visible = true;
                pnlPackage.BringToFront();
                // Read later by PopulateType, which runs from the Load handler, so the flag must
                // be set here in the constructor.
                m_isStopLevel = true;
            }
        }
        /// <summary>
        /// Package variant: m_isShipment stays false, and m_gcShipValue remains the empty default.
        /// </summary>
        public GoodsConditionUpdate(MBLPackageGC pkgGC, bool isStopLevel)
        {
            // Must run before pnlPackage is touched, as in the shipment constructor.
            InitializeComponent();
            // In single package mode, btnOK_Click writes the input directly onto the record held
            // here.
            m_gcValue = pkgGC;
            if (isStopLevel)
            {
                pnlPackage.Enabled = true;
                pnlPackage.Visible = true;
                pnlPackage.BringToFront();
                m_isStopLevel = true;
            }
        }

        /// <summary>
        /// Runs after the constructor and before the dialog is shown, so the mode flags are already
        /// fixed when the labels, check boxes and type list are set up.
        /// </summary>
        private void GoodsConditionUpdate_Load(object sender, EventArgs e)
        {
            // Applies the configured night-mode styling to the whole form before any text is set.
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            // Chooses which record supplies the header: m_gcShipValue for shipments, m_gcValue for
            // packages.
            if (m_isShipment)
            {
                lblSIN.Text = MatrixMobile.GetShipmentIdentifier(m_gcShipValue.EM_SHIPMENT_ID);
                // A shipment has no package ID to show, so the second label is blanked.
                lblLabel.Text = "";
            }
            else
            {
                lblSIN.Text = MatrixMobile.GetShipmentIdentifier(m_gcValue.EM_SHIPMENT_ID);
                lblLabel.Text = m_gcValue.EM_SHIPMENT_PACKAGE_ID.ToString();
            }
            //if current stop has delivery or pickup shipments, check the corresponding checkbox; otherwise disable it.
            if ((StopDetails.Stop.DELIVERY_SHIPMENTS != null && StopDetails.Stop.DELIVERY_SHIPMENTS.Length > 0))
                cbDelv.Checked = true;
            else
                cbDelv.Enabled = false;
            // Pickups count as present if either the scheduled or the unscheduled pickup list is
            // non-empty. This mirrors the two lists that ProcessAllGoodsCondition and
            // ProcessWOGoodsCondition walk.
            if ((StopDetails.Stop.PICKUP_SHIPMENTS_SCHED != null && StopDetails.Stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
                || (StopDetails.Stop.PICKUP_SHIPMENTS != null && StopDetails.Stop.PICKUP_SHIPMENTS.Length > 0))
                cbPU.Checked = true;
            else
                 cbPU.Enabled = false;
            // Under package tracking, each condition covers exactly one package, so the quantity
            // is pinned to 1 and cannot be edited.
            if (ConfigurationManager.ShipmentType == DomainEnum.ShipmentType.PackageTracking)
            {
                // With both bounds at 1 and the control disabled, the driver cannot pick another
                // quantity in single mode.
                numQty.Maximum = 1;
                numQty.Minimum = 1; 
                numQty.Enabled = false;
            }

            // Runs last so that m_isStopLevel, already set by the constructor, decides which type
            // box gets filled.
            PopulateType();
        }

        /// <summary>
        /// Validation runs in the order type, code, then quantity and comment, and each failed
        /// check shows a message and returns with the dialog still open. Stop-level changes are
        /// made to the stop's items before DialogResult is set, so they are already in place when
        /// the caller sees OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The stop-level branch reads ddType2, ddCode2 and txtComment2; the single-record
            // branch reads the pnlShipment controls.
            if (m_isStopLevel)
            {

                // Index 0 is always the "- Not Selected -" placeholder, so only an index of 1 or
                // higher is a real selection. Returning here leaves the dialog open with nothing
                // applied to any package.
                if (ddType2.SelectedIndex > 0)
                {
                    // The item's Value is the ID string that PopulateType stored, so parsing gives
                    // back the original ID: a type with ID 7 is stored as "7" and parsed to 7.
                    m_gcValue.DISCREPANCY_TYPE_ID = int.Parse(((CodeValue)ddType2.SelectedItem).Value);
                }
                else
                {
                    MessageBox.Show("You must provide a Discrepancy Type!", "Discrepancy Type Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                if (ddCode2.SelectedIndex > 0)
                {
                    // Code IDs come from ddType2_SelectedIndexChanged the same way, as strings of
                    // DISCREPANCY_STATUS_CODE_ID.
                    m_gcValue.DISCREPANCY_STATUS_CODE_ID = int.Parse(((CodeValue)ddCode2.SelectedItem).Value);
                }
                else
                {
                    MessageBox.Show("You must provide a Discrepancy Code!", "Discrepancy Code Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // An empty comment leaves COMMENTS untouched, so the COMMENTSIsNull checks further
                // down can tell that no comment was entered. Trimming happens after this check, so
                // a whitespace-only entry is stored as an empty string.
                if (!String.IsNullOrEmpty(txtComment2.Text))
                {
                    m_gcValue.COMMENTS= txtComment2.Text.Trim();
                }

                // Stop-level entries always use a quantity of 1, which matches the fixed "1" shown
                // in lblQty.
                m_gcValue.DISCREPANCY_QUANTITY = 1;

                // rdoAll applies to all unscanned items; rdoNoGC only to those without a
                // condition. Deliveries are processed before pickups, and both run when both boxes
                // are checked.
                if (rdoAll.Checked)
                {
                    // Each call walks StopDetails.Stop directly and changes its shipments and
                    // packages in place, using the values already put into m_gcValue above.
                    if (cbDelv.Checked)
                        ProcessAllGoodsCondition(false);
                    // Runs after the delivery pass; with both boxes unchecked no item is changed,
                    // yet the dialog still closes with OK.
                    if (cbPU.Checked)
                        ProcessAllGoodsCondition(true);
                }
                else
                {
                    // Same delivery-then-pickup order, but only items without any condition are
                    // filled.
                    if (cbDelv.Checked)
                        ProcessWOGoodsCondition(false);
                    if (cbPU.Checked)
                       ProcessWOGoodsCondition(true);
                }
         
            }
            else
            {
                // Single-record mode applies the same placeholder rule as the stop-level branch,
                // this time to ddlType and ddlCode.
                if (ddlType.SelectedIndex > 0)
                {
                    m_gcValue.DISCREPANCY_TYPE_ID = int.Parse(((CodeValue)ddlType.SelectedItem).Value);
                }
                else
                {
                    MessageBox.Show("You must provide a Discrepancy Type!", "Discrepancy Type Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                if (ddlCode.SelectedIndex > 0)
                {
                    m_gcValue.DISCREPANCY_STATUS_CODE_ID = int.Parse(((CodeValue)ddlCode.SelectedItem).Value);
                }
                else
                {
                    MessageBox.Show("You must provide a Discrepancy Code!", "Discrepancy Code Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // A zero quantity leaves DISCREPANCY_QUANTITY as it was on the object passed to
                // the constructor.
                if (numQty.Value > 0)
                {
                    // The picker's value is cast to int; under package tracking the Load handler
                    // holds it at 1.
                    m_gcValue.DISCREPANCY_QUANTITY = (int)numQty.Value; 
                }

                if (!String.IsNullOrEmpty(txtComment.Text))
                {
                    m_gcValue.COMMENTS= txtComment.Text.Trim();
                }
            }
            // The input was collected into m_gcValue in both modes, so in shipment mode the
            // validated values are copied onto m_gcShipValue, which callers read through
            // gcShipValue.
            if (m_isShipment)
            {
                // Type and code are always set by this point, because both validations return on
                // failure.
                m_gcShipValue.DISCREPANCY_TYPE_ID = m_gcValue.DISCREPANCY_TYPE_ID;
                m_gcShipValue.DISCREPANCY_STATUS_CODE_ID = m_gcValue.DISCREPANCY_STATUS_CODE_ID;
                // Quantity is copied only if m_gcValue has one. In stop-level mode it is always 1,
                // and in single mode it is set only when numQty is above 0.
                if (!m_gcValue.DISCREPANCY_QUANTITYIsNull)
                    m_gcShipValue.DISCREPANCY_QUANTITY = m_gcValue.DISCREPANCY_QUANTITY;
                m_gcShipValue.COMMENTS = m_gcValue.COMMENTS;
            }
            // Setting DialogResult closes the modal dialog. Every validation failure above returns
            // before this line, so OK never closes the dialog with a missing type or code.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the modal dialog with Cancel; the stop-level processing calls run only on the
            // OK path, so no stop item is changed.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Fills the type box for the active mode from MatrixMobile.Trip.DISCREPANCY_TYPES, keeping
        /// the trip's order after the placeholder. It is called once, from the Load handler.
        /// </summary>
        private void PopulateType()
        {
            // With no discrepancy types on the trip, the box holds only the placeholder, and OK
            // keeps rejecting until a type exists.
            if (MatrixMobile.Trip.DISCREPANCY_TYPES != null && MatrixMobile.Trip.DISCREPANCY_TYPES.Length > 0)
            {
                foreach (MBLDiscrepancyType type in MatrixMobile.Trip.DISCREPANCY_TYPES)
                {
                    if (m_isStopLevel)
                    {
                        // Each item pairs the description shown to the driver with the type ID as
                        // a string, which btnOK_Click and the code handlers parse back.
                        ddType2.Items.Add(new CodeValue(type.DESCRIPTION, type.DISCREPANCY_TYPE_ID.ToString()));
                    }
                    else
                    {
                        ddlType.Items.Add(new CodeValue(type.DESCRIPTION, type.DISCREPANCY_TYPE_ID.ToString()));
                    }
                }
            }
            if (m_isStopLevel)
            {
                // The placeholder is inserted after the loop so that real types start at index 1.
                // Setting SelectedIndex to 0 raises SelectedIndexChanged, which seeds the code box
                // with its own placeholder.
                ddType2.Items.Insert(0, new CodeValue("- Not Selected -", "-1"));
                ddType2.SelectedIndex = 0;
            }
            else
            {
                ddlType.Items.Insert(0, new CodeValue("- Not Selected -", "-1"));
                ddlType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Applies the entered condition to every unscanned item of the stop for one direction.
        /// Pickups cover both PICKUP_SHIPMENTS_SCHED and PICKUP_SHIPMENTS; deliveries cover
        /// DELIVERY_SHIPMENTS. In shipment mode whole shipments are tagged; otherwise individual
        /// packages are.
        /// </summary>
        private void ProcessAllGoodsCondition(bool isPU)
        {
            #region PU
            // Pickups handle the scheduled list first and then the unscheduled list; only the
            // unscheduled pass is subject to the business-unit limit.
            if (isPU)
            {
                // A null or empty scheduled list is skipped, and the unscheduled list below is
                // still processed.
                if (StopDetails.Stop.PICKUP_SHIPMENTS_SCHED != null && StopDetails.Stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
                {

                    foreach (Shipment shp in StopDetails.Stop.PICKUP_SHIPMENTS_SCHED)
                    {
                        // In shipment mode packages are not visited at all; each matching shipment
                        // gets a one-element ShipmentGC array.
                        if (m_isShipment)
                        {
                            // A shipment is matched only if it is unscanned and has no shipment
                            // condition at all. Any existing ShipmentGC array is never merged with
                            // or replaced, in either mode.
                            if (shp.SHIPMENT_SCANNED_DATETIMEIsNull && shp.ShipmentGC.Length == 0)
                            {
                                List<MBLShipmentGC> lstShpGC = new List<MBLShipmentGC>();
                                // NewShipmentGC copies the values from m_gcValue, so each shipment
                                // gets its own record rather than a shared one.
                                lstShpGC.Add(NewShipmentGC(shp.EM_SHIPMENT_ID));
                                shp.ShipmentGC = lstShpGC.ToArray();
                            }
                        }
                        else
                        {
                            // Walks every package of the shipment; an unscanned package is updated
                            // whether or not it already has conditions.
                            for (int j = 0; j < shp.Packages.Length; j++)
                            {
                                // Scanned packages are skipped, so a condition is applied only to
                                // packages the driver has not scanned.
                                if (shp.Packages[j].PACKAGE_SCANNED_DATETIMEIsNull)
                                {
                                    if (shp.Packages[j].GoodsConditions != null && shp.Packages[j].GoodsConditions.Length > 0)
                                    {
                                        List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                        lstPkgGC.AddRange(shp.Packages[j].GoodsConditions);
                                        for (int k = 0; k < lstPkgGC.Count; k++)
                                        {
                                            // An existing entry with the same type and code only
                                            // gets its comment replaced, and only when a comment
                                            // was entered. Without a comment the existing entry is
                                            // left as it is. lstPkgGC is a copy of
                                            // GoodsConditions, so k indexes both.
                                            if (m_gcValue.DISCREPANCY_TYPE_ID == shp.Packages[j].GoodsConditions[k].DISCREPANCY_TYPE_ID &&
                                                m_gcValue.DISCREPANCY_STATUS_CODE_ID == shp.Packages[j].GoodsConditions[k].DISCREPANCY_STATUS_CODE_ID
                                                && m_gcValue.COMMENTSIsNull == false)
                                            {
                                                shp.Packages[j].GoodsConditions[k].COMMENTS = m_gcValue.COMMENTS;
                                            }
                                        }
                                        // Adds the entry only when the package has no condition
                                        // with this type and code yet. A package therefore never
                                        // gets two entries for the same type/code pair from this
                                        // dialog.
                                        if (!lstPkgGC.Exists(p => p.DISCREPANCY_TYPE_ID == m_gcValue.DISCREPANCY_TYPE_ID && p.DISCREPANCY_STATUS_CODE_ID == m_gcValue.DISCREPANCY_STATUS_CODE_ID))
                                        {
                                            // Trace: a package holding type 3/code 5 and type
                                            // 4/code 1 that receives type 3/code 5 keeps its two
                                            // entries, with only the comment possibly updated;
                                            // receiving type 3/code 6 gives it a third entry.
                                            lstPkgGC.Add(NewPackageGC(shp.Packages[j].EM_SHIPMENT_ID, shp.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                        }
                                        // Writes a new array back to the package, because the
                                        // existing array cannot grow.
                                        shp.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                    }
                                    else
                                    {
                                        // A package with a null or empty GoodsConditions gets a
                                        // one-element array holding just this entry.
                                        List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                        lstPkgGC.Add(NewPackageGC(shp.Packages[j].EM_SHIPMENT_ID, shp.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                        shp.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                    }
                                }
                            }
                        }
                    }
                }
                // Both variables live outside the shipment loop so the limit below applies to the
                // whole unscheduled pickup list, not to each shipment.
                bool breakFlag = false;
                // count tallies the unscanned packages already given the condition in this list;
                // it is compared against a limit only for business unit 214.
                int count = 0;
                if (StopDetails.Stop.PICKUP_SHIPMENTS != null && StopDetails.Stop.PICKUP_SHIPMENTS.Length > 0)
                {
                    foreach (Shipment shp1 in StopDetails.Stop.PICKUP_SHIPMENTS)
                    {
                        if(m_isShipment)
                        {
                            if (shp1.SHIPMENT_SCANNED_DATETIMEIsNull && shp1.ShipmentGC.Length == 0)
                            {
                                List<MBLShipmentGC> lstShpGC = new List<MBLShipmentGC>();
                                lstShpGC.Add(NewShipmentGC(shp1.EM_SHIPMENT_ID));
                                shp1.ShipmentGC = lstShpGC.ToArray();
                            }
                        }
                        else
                        {
                            for (int j = 0; j < shp1.Packages.Length; j++)
                            {
                                if (shp1.Packages[j].PACKAGE_SCANNED_DATETIMEIsNull)
                                {
                                    // For business unit 214, only the first two unscanned packages
                                    // across PICKUP_SHIPMENTS receive the condition. count is not
                                    // reset per shipment, and the scheduled pickups handled above
                                    // are not counted.
                                    if (ConfigurationManager.BusinessUnitId == 214 &&
                                       count == 2)
                                    {
                                        // The break only leaves the package loop, so breakFlag is
                                        // needed to also stop the outer shipment loop once the
                                        // limit of two is reached.
                                        breakFlag = true;
                                        // Trace for business unit 214: shipment A has one
                                        // unscanned package and shipment B has three. A's package
                                        // makes count 1 and B's first makes it 2, so B's second
                                        // hits the limit, and B's last two packages and any later
                                        // shipments are left untouched.
                                        break;
                                    }
                                    if (shp1.Packages[j].GoodsConditions != null && shp1.Packages[j].GoodsConditions.Length > 0)
                                    {
                                        List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                        lstPkgGC.AddRange(shp1.Packages[j].GoodsConditions);
                                        for (int k = 0; k < lstPkgGC.Count; k++)
                                        {
                                            if (m_gcValue.DISCREPANCY_TYPE_ID == shp1.Packages[j].GoodsConditions[k].DISCREPANCY_TYPE_ID &&
                                                m_gcValue.DISCREPANCY_STATUS_CODE_ID == shp1.Packages[j].GoodsConditions[k].DISCREPANCY_STATUS_CODE_ID
                                                 && m_gcValue.COMMENTSIsNull == false)
                                            {
                                                shp1.Packages[j].GoodsConditions[k].COMMENTS = m_gcValue.COMMENTS;
                                            }
                                        }
                                        if (!lstPkgGC.Exists(p => p.DISCREPANCY_TYPE_ID == m_gcValue.DISCREPANCY_TYPE_ID && p.DISCREPANCY_STATUS_CODE_ID == m_gcValue.DISCREPANCY_STATUS_CODE_ID))
                                        {
                                            lstPkgGC.Add(NewPackageGC(shp1.Packages[j].EM_SHIPMENT_ID, shp1.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                        }
                                        shp1.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                    }
                                    else
                                    {
                                        List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                        lstPkgGC.Add(NewPackageGC(shp1.Packages[j].EM_SHIPMENT_ID, shp1.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                        shp1.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                    }
                                    // Incremented only after an unscanned package was processed,
                                    // so scanned packages never use up the limit.
                                    count++;
                                }
                            }
                        }
                        // Checked after each shipment; in shipment mode breakFlag stays false, so
                        // the limit never applies to shipments.
                        if (breakFlag == true)
                            break;
                    }
                }
            }
            #endregion
            #region DEL
            else
            {
                // Deliveries use only DELIVERY_SHIPMENTS and have no count limit; otherwise the
                // logic is the same as for scheduled pickups.
                if (StopDetails.Stop.DELIVERY_SHIPMENTS != null && StopDetails.Stop.DELIVERY_SHIPMENTS.Length > 0)
                {

                    foreach (Shipment shp2 in StopDetails.Stop.DELIVERY_SHIPMENTS)
                    {
                        if (m_isShipment)
                        {
                            if (shp2.SHIPMENT_SCANNED_DATETIMEIsNull && shp2.ShipmentGC.Length == 0)
                            {
                                List<MBLShipmentGC> lstShpGC = new List<MBLShipmentGC>();
                                lstShpGC.Add(NewShipmentGC(shp2.EM_SHIPMENT_ID));
                                shp2.ShipmentGC = lstShpGC.ToArray();
                            }
                        }
                        else
                        {
                            for (int j = 0; j < shp2.Packages.Length; j++)
                            {
                                if (shp2.Packages[j].PACKAGE_SCANNED_DATETIMEIsNull)
                                {
                                    if (shp2.Packages[j].GoodsConditions != null && shp2.Packages[j].GoodsConditions.Length > 0)
                                    {
                                        List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                        lstPkgGC.AddRange(shp2.Packages[j].GoodsConditions);
                                        for (int k = 0; k < lstPkgGC.Count; k++)
                                        {
                                            if (m_gcValue.DISCREPANCY_TYPE_ID == shp2.Packages[j].GoodsConditions[k].DISCREPANCY_TYPE_ID &&
                                                m_gcValue.DISCREPANCY_STATUS_CODE_ID == shp2.Packages[j].GoodsConditions[k].DISCREPANCY_STATUS_CODE_ID
                                                 && m_gcValue.COMMENTSIsNull == false)
                                            {
                                                shp2.Packages[j].GoodsConditions[k].COMMENTS = m_gcValue.COMMENTS;
                                            }
                                        }
                                        if (!lstPkgGC.Exists(p => p.DISCREPANCY_TYPE_ID == m_gcValue.DISCREPANCY_TYPE_ID && p.DISCREPANCY_STATUS_CODE_ID == m_gcValue.DISCREPANCY_STATUS_CODE_ID))
                                        {
                                            lstPkgGC.Add(NewPackageGC(shp2.Packages[j].EM_SHIPMENT_ID, shp2.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                        }
                                        shp2.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                    }
                                    else
                                    {
                                        List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                        lstPkgGC.Add(NewPackageGC(shp2.Packages[j].EM_SHIPMENT_ID, shp2.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                        shp2.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Same traversal as ProcessAllGoodsCondition, but it only fills items that have no
        /// condition yet. It never edits comments on existing entries and has no per-business-unit
        /// limit.
        /// </summary>
        private void ProcessWOGoodsCondition(bool isPU)
        {
            #region PU
            // Pickups again cover the scheduled list and then the unscheduled list, with no
            // counter in either.
            if (isPU)
            {
                if (StopDetails.Stop.PICKUP_SHIPMENTS_SCHED != null && StopDetails.Stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
                {
                    foreach (Shipment shp in StopDetails.Stop.PICKUP_SHIPMENTS_SCHED)
                    {
                        if (m_isShipment)
                        {
                            // This shipment-mode test is identical to the one in
                            // ProcessAllGoodsCondition, so for shipments both radio buttons give
                            // the same result.
                            if (shp.SHIPMENT_SCANNED_DATETIMEIsNull && shp.ShipmentGC.Length == 0)
                            {
                                List<MBLShipmentGC> lstShpGC = new List<MBLShipmentGC>();
                                lstShpGC.Add(NewShipmentGC(shp.EM_SHIPMENT_ID));
                                shp.ShipmentGC = lstShpGC.ToArray();
                            }
                        }
                        else
                        {
                            for (int j = 0; j < shp.Packages.Length; j++)
                            {
                                // A null or empty GoodsConditions array counts as "no goods
                                // condition", as in ProcessAllGoodsCondition.
                                if (shp.Packages[j].PACKAGE_SCANNED_DATETIMEIsNull && (shp.Packages[j].GoodsConditions == null
                                    || shp.Packages[j].GoodsConditions.Length == 0))
                                {
                                    // Only packages with a null or empty array reach this point,
                                    // so the new one-element array replaces no existing entry.
                                    List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                    lstPkgGC.Add(NewPackageGC(shp.Packages[j].EM_SHIPMENT_ID, shp.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                    shp.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                }
                            }
                        }
                    }
                }
                if (StopDetails.Stop.PICKUP_SHIPMENTS != null && StopDetails.Stop.PICKUP_SHIPMENTS.Length > 0)
                {
                    foreach (Shipment shp1 in StopDetails.Stop.PICKUP_SHIPMENTS)
                    {
                        if(m_isShipment)
                        {
                            if (shp1.SHIPMENT_SCANNED_DATETIMEIsNull && shp1.ShipmentGC.Length == 0)
                            {
                                List<MBLShipmentGC> lstShpGC = new List<MBLShipmentGC>();
                                lstShpGC.Add(NewShipmentGC(shp1.EM_SHIPMENT_ID));
                                shp1.ShipmentGC = lstShpGC.ToArray();
                            }
                        }
                        else
                        {
                            for (int j = 0; j < shp1.Packages.Length; j++)
                            {
                                if (shp1.Packages[j].PACKAGE_SCANNED_DATETIMEIsNull && (shp1.Packages[j].GoodsConditions == null || shp1.Packages[j].GoodsConditions.Length == 0))
                                {
                                    List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                    lstPkgGC.Add(NewPackageGC(shp1.Packages[j].EM_SHIPMENT_ID, shp1.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                    shp1.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region DEL
            else
            {
                // Deliveries follow the same rule as pickups: only unscanned items with no
                // existing condition are filled.
                if (StopDetails.Stop.DELIVERY_SHIPMENTS != null && StopDetails.Stop.DELIVERY_SHIPMENTS.Length > 0)
                {
                    foreach (Shipment shp2 in StopDetails.Stop.DELIVERY_SHIPMENTS)
                    {
                        if (m_isShipment)
                        {
                            if (shp2.SHIPMENT_SCANNED_DATETIMEIsNull && shp2.ShipmentGC.Length == 0)
                            {
                                List<MBLShipmentGC> lstShpGC = new List<MBLShipmentGC>();
                                lstShpGC.Add(NewShipmentGC(shp2.EM_SHIPMENT_ID));
                                shp2.ShipmentGC = lstShpGC.ToArray();
                            }
                        }
                        else
                        {
                            for (int j = 0; j < shp2.Packages.Length; j++)
                            {
                                if (shp2.Packages[j].PACKAGE_SCANNED_DATETIMEIsNull && (shp2.Packages[j].GoodsConditions == null || shp2.Packages[j].GoodsConditions.Length == 0))
                                {
                                    List<MBLPackageGC> lstPkgGC = new List<MBLPackageGC>();
                                    lstPkgGC.Add(NewPackageGC(shp2.Packages[j].EM_SHIPMENT_ID, shp2.Packages[j].EM_SHIPMENT_PACKAGE_ID));
                                    shp2.Packages[j].GoodsConditions = lstPkgGC.ToArray();
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// A stop-level entry of its own for one package: the type, code, quantity and comment
        /// entered, the given ids, stamped in local device time when OK is processed.
        /// </summary>
        private MBLPackageGC NewPackageGC(int shipmentId, int packageId)
        {
            // Each call builds a separate object, so packages never share one record, and a later
            // change to one entry leaves the others as they are.
            MBLPackageGC gc = new MBLPackageGC();
            gc.EM_SHIPMENT_ID = shipmentId;
            gc.EM_SHIPMENT_PACKAGE_ID = packageId;
            gc.DISCREPANCY_TYPE_ID = m_gcValue.DISCREPANCY_TYPE_ID;
            gc.DISCREPANCY_STATUS_CODE_ID = m_gcValue.DISCREPANCY_STATUS_CODE_ID;
            // Stop-level processing runs only after btnOK_Click has set this to 1.
            gc.DISCREPANCY_QUANTITY = m_gcValue.DISCREPANCY_QUANTITY;
            // COMMENTS is copied only when a comment was entered, so an entry made without one
            // keeps COMMENTS unset.
            if (!m_gcValue.COMMENTSIsNull)
                gc.COMMENTS = m_gcValue.COMMENTS;
            // Every entry from one OK press takes its own DateTime.Now reading, so their times can
            // differ slightly.
            gc.CREATION_DATETIME = DateTime.Now;
            return gc;
        }

        /// <summary>
        /// Shipment twin of NewPackageGC.
        /// </summary>
        private MBLShipmentGC NewShipmentGC(int shipmentId)
        {
            // Same copy as NewPackageGC but without a package ID; only the shipment-mode branches
            // of both Process methods call it.
            MBLShipmentGC gc = new MBLShipmentGC();
            gc.EM_SHIPMENT_ID = shipmentId;
            gc.DISCREPANCY_TYPE_ID = m_gcValue.DISCREPANCY_TYPE_ID;
            gc.DISCREPANCY_STATUS_CODE_ID = m_gcValue.DISCREPANCY_STATUS_CODE_ID;
            gc.DISCREPANCY_QUANTITY = m_gcValue.DISCREPANCY_QUANTITY;
            if (!m_gcValue.COMMENTSIsNull)
                gc.COMMENTS = m_gcValue.COMMENTS;
            gc.CREATION_DATETIME = DateTime.Now;
            return gc;
        }

        /// <summary>
        /// Rebuilds ddlCode from the association table each time the type selection changes,
        /// including the placeholder selection that PopulateType makes.
        /// </summary>
        private void ddlType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The code list is rebuilt on every type change, so a code chosen for a previous type
            // cannot remain selected.
            ddlCode.Items.Clear();
            ddlCode.Items.Insert(0, new CodeValue("- Not Selected -", "-1"));
            // With the placeholder selected (index 0) or no association table, the code box keeps
            // only its placeholder, so OK rejects until a real type is chosen.
            if (ddlType.SelectedIndex > 0 && MatrixMobile.Trip.DISCREPANCY_TYPE_STATUS_CODE_ASSN != null)
            {
                if (MatrixMobile.Trip.DISCREPANCY_CODES != null &&
                        MatrixMobile.Trip.DISCREPANCY_CODES.Length > 0)
                {
                    // Codes appear in the order of the association table, not the order of
                    // DISCREPANCY_CODES.
                    foreach (MBLDiscrepancyTypeStatusCodeAssn assn in MatrixMobile.Trip.DISCREPANCY_TYPE_STATUS_CODE_ASSN)
                    {
                        // Codes are taken from the type-to-code association table. An association
                        // whose code ID is missing from DISCREPANCY_CODES is silently left out of
                        // the list.
                        if (assn.DISCREPANCY_TYPE_ID == int.Parse(((CodeValue)ddlType.SelectedItem).Value))
                        {
                            // If DISCREPANCY_CODES holds the same ID twice, the first description
                            // found is used.
                            MBLDiscrepancyStatusCode code = MatrixMobile.Trip.DISCREPANCY_CODES.FirstOrDefault(p => p.DISCREPANCY_STATUS_CODE_ID == assn.DISCREPANCY_STATUS_CODE_ID);
                            if (code != null)
                            {
                                ddlCode.Items.Add(new CodeValue(code.DESCRIPTION, code.DISCREPANCY_STATUS_CODE_ID.ToString()));
                            }
                        }
                    }
                }
            }
            // Always resets to the placeholder, so after changing the type the driver must pick a
            // code again.
            ddlCode.SelectedIndex = 0;
        }

        /// <summary>
        /// Stop-level twin of ddlType_SelectedIndexChanged, driving ddCode2 from ddType2.
        /// </summary>
        private void ddType2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same rebuild for the stop-level boxes; ddType2 only gets items in stop-level mode.
            ddCode2.Items.Clear();
            ddCode2.Items.Insert(0, new CodeValue("- Not Selected -", "-1"));
            if (ddType2.SelectedIndex > 0 && MatrixMobile.Trip.DISCREPANCY_TYPE_STATUS_CODE_ASSN != null)
            {
                if (MatrixMobile.Trip.DISCREPANCY_CODES != null &&
                        MatrixMobile.Trip.DISCREPANCY_CODES.Length > 0)
                {
                    foreach (MBLDiscrepancyTypeStatusCodeAssn assn in MatrixMobile.Trip.DISCREPANCY_TYPE_STATUS_CODE_ASSN)
                    {
                        if (assn.DISCREPANCY_TYPE_ID == int.Parse(((CodeValue)ddType2.SelectedItem).Value))
                        {
                            MBLDiscrepancyStatusCode code = MatrixMobile.Trip.DISCREPANCY_CODES.FirstOrDefault(p => p.DISCREPANCY_STATUS_CODE_ID == assn.DISCREPANCY_STATUS_CODE_ID);
                            if (code != null)
                            {
                                ddCode2.Items.Add(new CodeValue(code.DESCRIPTION, code.DISCREPANCY_STATUS_CODE_ID.ToString()));
                            }
                        }
                    }
                }
            }
            ddCode2.SelectedIndex = 0;
        }

        /// <summary>
        /// Releases the components container when disposing, then lets the Form base class release
        /// the form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sets its layout and wires btnOK, btnCancel, both type boxes and
        /// the Load event. pnlPackage starts disabled and hidden, and rdoAll starts checked, which
        /// the constructors and btnOK_Click rely on. Layout is suspended while the controls are
        /// added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSIN = new System.Windows.Forms.Label();
            this.lblLabel = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlShipment = new System.Windows.Forms.Panel();
            this.ddlCode = new System.Windows.Forms.ComboBox();
            this.ddlType = new System.Windows.Forms.ComboBox();
            this.numQty = new Resco.Controls.NumericUpDown.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.pnlPackage = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.lblQty = new System.Windows.Forms.Label();
            this.cbDelv = new System.Windows.Forms.CheckBox();
            this.cbPU = new System.Windows.Forms.CheckBox();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.rdoNoGC = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ddType2 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ddCode2 = new System.Windows.Forms.ComboBox();
            this.txtComment2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlShipment.SuspendLayout();
            this.pnlPackage.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSIN
            // 
            this.lblSIN.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSIN.Location = new System.Drawing.Point(4, 4);
            this.lblSIN.Name = "lblSIN";
            this.lblSIN.Size = new System.Drawing.Size(198, 20);
            // 
            // lblLabel
            // 
            this.lblLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLabel.Location = new System.Drawing.Point(4, 28);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(198, 20);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(4, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(165, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlShipment
            // 
            this.pnlShipment.Controls.Add(this.ddlCode);
            this.pnlShipment.Controls.Add(this.ddlType);
            this.pnlShipment.Controls.Add(this.numQty);
            this.pnlShipment.Controls.Add(this.label4);
            this.pnlShipment.Controls.Add(this.label3);
            this.pnlShipment.Controls.Add(this.label2);
            this.pnlShipment.Controls.Add(this.label1);
            this.pnlShipment.Controls.Add(this.txtComment);
            this.pnlShipment.Location = new System.Drawing.Point(4, 52);
            this.pnlShipment.Name = "pnlShipment";
            this.pnlShipment.Size = new System.Drawing.Size(233, 213);
            // 
            // ddlCode
            // 
            this.ddlCode.DisplayMember = "Code";
            this.ddlCode.Location = new System.Drawing.Point(54, 31);
            this.ddlCode.Name = "ddlCode";
            this.ddlCode.Size = new System.Drawing.Size(176, 22);
            this.ddlCode.TabIndex = 9;
            // 
            // ddlType
            // 
            this.ddlType.DisplayMember = "Code";
            this.ddlType.Location = new System.Drawing.Point(54, 3);
            this.ddlType.Name = "ddlType";
            this.ddlType.Size = new System.Drawing.Size(176, 22);
            this.ddlType.TabIndex = 8;
            this.ddlType.SelectedIndexChanged += new System.EventHandler(this.ddlType_SelectedIndexChanged);
            // 
            // numQty
            // 
            this.numQty.Location = new System.Drawing.Point(90, 82);
            this.numQty.MinusButton.BorderStyle = (Resco.Controls.NumericUpDown.RescoBorderStyle)4;
            this.numQty.Name = "numQty";
            this.numQty.PlusButton.BorderStyle = (Resco.Controls.NumericUpDown.RescoBorderStyle)8;
            this.numQty.Size = new System.Drawing.Size(52, 53);
            this.numQty.TabIndex = 7;
            this.numQty.UpDownAlign = (Resco.Controls.NumericUpDown.UpDownAlignment)5;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 20);
            this.label4.Text = "Quantity:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(4, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 20);
            this.label3.Text = "Code:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(4, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 20);
            this.label2.Text = "Type:";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 138);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Comments";
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(3, 164);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(227, 46);
            this.txtComment.TabIndex = 0;
            // 
            // pnlPackage
            // 
            this.pnlPackage.Controls.Add(this.label10);
            this.pnlPackage.Controls.Add(this.lblQty);
            this.pnlPackage.Controls.Add(this.cbDelv);
            this.pnlPackage.Controls.Add(this.cbPU);
            this.pnlPackage.Controls.Add(this.rdoAll);
            this.pnlPackage.Controls.Add(this.rdoNoGC);
            this.pnlPackage.Controls.Add(this.label9);
            this.pnlPackage.Controls.Add(this.label8);
            this.pnlPackage.Controls.Add(this.ddType2);
            this.pnlPackage.Controls.Add(this.label7);
            this.pnlPackage.Controls.Add(this.ddCode2);
            this.pnlPackage.Controls.Add(this.txtComment2);
            this.pnlPackage.Controls.Add(this.label6);
            this.pnlPackage.Controls.Add(this.label5);
            this.pnlPackage.Enabled = false;
            this.pnlPackage.Location = new System.Drawing.Point(4, 0);
            this.pnlPackage.Name = "pnlPackage";
            this.pnlPackage.Size = new System.Drawing.Size(233, 265);
            this.pnlPackage.Visible = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(29, 150);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(157, 20);
            this.label10.Text = "All un-scanned packages";
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(82, 55);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(22, 20);
            this.lblQty.Text = "1";
            // 
            // cbDelv
            // 
            this.cbDelv.Location = new System.Drawing.Point(3, 240);
            this.cbDelv.Name = "cbDelv";
            this.cbDelv.Size = new System.Drawing.Size(170, 20);
            this.cbDelv.TabIndex = 20;
            this.cbDelv.Text = " Apply to Deliveries";
            // 
            // cbPU
            // 
            this.cbPU.Location = new System.Drawing.Point(3, 214);
            this.cbPU.Name = "cbPU";
            this.cbPU.Size = new System.Drawing.Size(170, 20);
            this.cbPU.TabIndex = 19;
            this.cbPU.Text = " Apply to Pickups";
            // 
            // rdoAll
            // 
            this.rdoAll.Checked = true;
            this.rdoAll.Location = new System.Drawing.Point(3, 143);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(23, 27);
            this.rdoAll.TabIndex = 16;
            // 
            // rdoNoGC
            // 
            this.rdoNoGC.Location = new System.Drawing.Point(3, 173);
            this.rdoNoGC.Name = "rdoNoGC";
            this.rdoNoGC.Size = new System.Drawing.Size(23, 27);
            this.rdoNoGC.TabIndex = 17;
            this.rdoNoGC.TabStop = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(29, 173);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(201, 34);
            this.label9.Text = "Only to un-scanned packages with no Goods Condition";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(7, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 20);
            this.label8.Text = "Type:";
            // 
            // ddType2
            // 
            this.ddType2.DisplayMember = "Code";
            this.ddType2.Location = new System.Drawing.Point(54, 4);
            this.ddType2.Name = "ddType2";
            this.ddType2.Size = new System.Drawing.Size(176, 22);
            this.ddType2.TabIndex = 14;
            this.ddType2.SelectedIndexChanged += new System.EventHandler(this.ddType2_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(7, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(44, 20);
            this.label7.Text = "Code:";
            // 
            // ddCode2
            // 
            this.ddCode2.DisplayMember = "Code";
            this.ddCode2.Location = new System.Drawing.Point(54, 29);
            this.ddCode2.Name = "ddCode2";
            this.ddCode2.Size = new System.Drawing.Size(176, 22);
            this.ddCode2.TabIndex = 14;
            // 
            // txtComment2
            // 
            this.txtComment2.Location = new System.Drawing.Point(3, 95);
            this.txtComment2.Multiline = true;
            this.txtComment2.Name = "txtComment2";
            this.txtComment2.Size = new System.Drawing.Size(227, 42);
            this.txtComment2.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(7, 79);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 20);
            this.label6.Text = "Comments";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(7, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 20);
            this.label5.Text = "Quantity:";
            // 
            // GoodsConditionUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.pnlPackage);
            this.Controls.Add(this.pnlShipment);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.lblSIN);
            this.Name = "GoodsConditionUpdate";
            this.Text = "Goods Condition";
            this.Load += new System.EventHandler(this.GoodsConditionUpdate_Load);
            this.pnlShipment.ResumeLayout(false);
            this.pnlPackage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
