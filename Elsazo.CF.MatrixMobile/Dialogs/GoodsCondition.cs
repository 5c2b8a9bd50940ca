/*
 * Shows the goods-condition notes of one shipment or one package in a list. The user can add notes
 * through GoodsConditionUpdate and delete ones marked deletable. Load fills a DataTable built by
 * SetupTable from the notes already on the object, keeping display strings and raw ids side by
 * side. The Add button and each row's delete button change only that table. When the form closes
 * with DialogResult OK, AddToStop rebuilds the notes from the rows and copies the edited shipment
 * back into StopDetails.Stop. The m_isShipment flag picks shipment or package notes in every
 * branching method, and m_isPickUp picks pickup or delivery arrays.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobile;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Resco.Controls.AdvancedList;
using System.Data;
using System.Linq;


namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Lists, adds and deletes goods-condition notes for one shipment or one package. Edits live
    /// only in myTable while the form is open; on OK AddToStop turns the rows back into note
    /// objects and stores them into the stop data.
    /// </summary>
    public class GoodsCondition : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnAdd;
        private Label lblSIN;
        private Label lblLabel;
        /// <summary>
        /// Bound to myView; each row is drawn with RowTemplate1, whose cells read columns of
        /// myTable by name.
        /// </summary>
        private AdvancedList alGoodsCond;
        /// <summary>
        /// Row height 87 fits the Type, Code, Qty and Comment cells stacked from the top, with the
        /// black separator at y 85. A column renamed in SetupTable must also be renamed in the
        /// CellSource of the cell that shows it.
        /// </summary>
        private RowTemplate RowTemplate1;
        private TextCell TextCell1;
        private TextCell TextCell2;
        private SeparatorCell SeparatorCell1;
        private TextCell TextCell3;
        private TextCell TextCell4;
        /// <summary>
        /// Cell1 and Cell2 are hidden and only carry AllowDelete and the note id along with each
        /// row.
        /// </summary>
        private Cell Cell1;
        private Cell Cell2;
        /// <summary>
        /// A click on this button in any row raises the list's ButtonClick, which
        /// alGoodsCond_ButtonClick handles.
        /// </summary>
        private ButtonCell btnDel;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Working copy of the notes while the form is open. The source objects are not touched
        /// until AddToStop, so closing with Cancel discards every change.
        /// </summary>
        private DataTable myTable;
        /// <summary>
        /// Rebuilt over myTable after each change and assigned again as the list's data source.
        /// </summary>
        private DataView myView;
        /// <summary>
        /// Chooses where AddToStop writes the shipment back: the pickup arrays (scheduled or not)
        /// when true, DELIVERY_SHIPMENTS when false.
        /// </summary>
        private bool m_isPickUp;
        /// <summary>
        /// True works on m_shipment.ShipmentGC and false on shipPkg.GoodsConditions. Only the
        /// four-argument constructor can set it.
        /// </summary>
        private bool m_isShipment;

        /// <summary>
        /// Returns m_gcValue, which starts as an empty array rather than null.
        /// </summary>
        public MBLPackageGC[] gcValue { get { return m_gcValue; } }
        public MBLShipmentGC[] gcShipValue { get { return m_gcShipValue; } }
        
        public MBLPackageGC[] m_gcValue = new MBLPackageGC[0];
        /// <summary>
        /// Filled by AddToStop with the package notes rebuilt from the rows, then turned into
        /// shipPkg.GoodsConditions.
        /// </summary>
        private List<MBLPackageGC> gcList = new List<MBLPackageGC>();

        public MBLShipmentGC[] m_gcShipValue = new MBLShipmentGC[0];
        /// <summary>
        /// Filled by AddToStop with the shipment notes rebuilt from the rows, then turned into
        /// m_shipment.ShipmentGC.
        /// </summary>
        private List<MBLShipmentGC> gcShipmentList = new List<MBLShipmentGC>();

        /// <summary>
        /// Starts as an empty package, so a null constructor argument still leaves an object to
        /// read. Otherwise the caller's package replaces it and is edited in place.
        /// </summary>
        private ShipmentPackage shipPkg = new ShipmentPackage();

        /// <summary>
        /// Same rule as shipPkg. In package mode this shipment is also where the edited package is
        /// put back.
        /// </summary>
        private Shipment m_shipment = new Shipment(); 

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form for a 240 by 294 client area and wires the handlers: the Add, OK and
        /// Cancel clicks, the list's button click, Load and Closing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoodsCondition));
            this.btnAdd = new Button();
            this.lblSIN = new Label();
            this.lblLabel = new Label();
            this.alGoodsCond = new AdvancedList();
            this.RowTemplate1 = new RowTemplate();
            this.TextCell1 = new TextCell();
            this.TextCell2 = new TextCell();
            this.SeparatorCell1 = new SeparatorCell();
            this.TextCell3 = new TextCell();
            this.TextCell4 = new TextCell();
            this.Cell1 = new Cell();
            this.Cell2 = new Cell();
            this.btnDel = new ButtonCell();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(87, 266);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(63, 24);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // lblSIN
            // 
            this.lblSIN.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblSIN.Location = new System.Drawing.Point(5, 9);
            this.lblSIN.Name = "lblSIN";
            this.lblSIN.Size = new System.Drawing.Size(200, 20);
            // 
            // lblLabel
            // 
            this.lblLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLabel.Location = new System.Drawing.Point(5, 29);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(200, 20);
            // 
            // alGoodsCond
            // 
            this.alGoodsCond.BorderStyle = BorderStyle.FixedSingle;
            this.alGoodsCond.DataRows.Clear();
            this.alGoodsCond.Location = new System.Drawing.Point(3, 52);
            this.alGoodsCond.Name = "alGoodsCond";
            this.alGoodsCond.Size = new System.Drawing.Size(234, 200);
            this.alGoodsCond.TabIndex = 4;
            this.alGoodsCond.Templates.Add(this.RowTemplate1);
            this.alGoodsCond.ButtonClick += new ButtonEventHandler(this.alGoodsCond_ButtonClick);
            // 
            // RowTemplate1
            // 
            this.RowTemplate1.CellTemplates.Add(this.TextCell1);
            this.RowTemplate1.CellTemplates.Add(this.TextCell2);
            this.RowTemplate1.CellTemplates.Add(this.SeparatorCell1);
            this.RowTemplate1.CellTemplates.Add(this.TextCell3);
            this.RowTemplate1.CellTemplates.Add(this.TextCell4);
            this.RowTemplate1.CellTemplates.Add(this.Cell1);
            this.RowTemplate1.CellTemplates.Add(this.Cell2);
            this.RowTemplate1.CellTemplates.Add(this.btnDel);
            this.RowTemplate1.Height = 87;
            this.RowTemplate1.Name = "RowTemplate1";
            // 
            // TextCell1
            // 
            this.TextCell1.CellSource.ColumnName = "Type";
            this.TextCell1.DesignName = "TextCell1";
            this.TextCell1.Location = new System.Drawing.Point(0, 0);
            this.TextCell1.Name = "tcType";
            this.TextCell1.Size = new System.Drawing.Size(190, 17);
            this.TextCell1.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // TextCell2
            // 
            this.TextCell2.CellSource.ColumnName = "Code";
            this.TextCell2.DesignName = "TextCell2";
            this.TextCell2.Location = new System.Drawing.Point(0, 17);
            this.TextCell2.Name = "tcCode";
            this.TextCell2.Size = new System.Drawing.Size(190, 17);
            this.TextCell2.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // SeparatorCell1
            // 
            this.SeparatorCell1.BackColor = System.Drawing.Color.Black;
            this.SeparatorCell1.DesignName = "SeparatorCell1";
            this.SeparatorCell1.Location = new System.Drawing.Point(1, 85);
            this.SeparatorCell1.Size = new System.Drawing.Size(233, 3);
            // 
            // TextCell3
            // 
            this.TextCell3.CellSource.ColumnName = "Qty";
            this.TextCell3.DesignName = "TextCell3";
            this.TextCell3.Location = new System.Drawing.Point(0, 35);
            this.TextCell3.Name = "tcQty";
            this.TextCell3.Size = new System.Drawing.Size(-1, 17);
            // 
            // TextCell4
            // 
            this.TextCell4.CellSource.ColumnName = "Comment";
            this.TextCell4.DesignName = "TextCell4";
            this.TextCell4.Location = new System.Drawing.Point(0, 52);
            this.TextCell4.Name = "tcComment";
            this.TextCell4.Size = new System.Drawing.Size(233, 33);
            // 
            // Cell1
            // 
            this.Cell1.CellSource.ColumnName = "AllowDelete";
            this.Cell1.DesignName = "Cell1";
            this.Cell1.Location = new System.Drawing.Point(218, 59);
            this.Cell1.Size = new System.Drawing.Size(10, 31);
            this.Cell1.Visible = false;
            // 
            // Cell2
            // 
            this.Cell2.CellSource.ColumnName = "gcID";
            this.Cell2.DesignName = "Cell2";
            this.Cell2.Location = new System.Drawing.Point(204, 59);
            this.Cell2.Size = new System.Drawing.Size(11, 29);
            this.Cell2.Visible = false;
            // 
            // btnDel
            // 
            this.btnDel.DesignName = "btnDel";
            this.btnDel.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnDel.ImageDefault")));
            this.btnDel.Location = new System.Drawing.Point(194, 3);
            this.btnDel.Name = "btnDel";
            this.btnDel.Selectable = true;
            this.btnDel.Size = new System.Drawing.Size(34, 27);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(0, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(165, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 24);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // GoodsCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.alGoodsCond);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.lblSIN);
            this.Controls.Add(this.btnAdd);
            this.Name = "GoodsCondition";
            this.Text = "Goods Condition";
            this.Load += new EventHandler(this.GoodsCondition_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GoodsCondition_Closing);
            this.ResumeLayout(false);
        }

        #region Constructors

        /// <summary>
        /// m_isShipment stays false with this constructor, so the dialog always edits the package's
        /// notes.
        /// </summary>
        public GoodsCondition(ShipmentPackage package, Shipment shipment, bool isPickUp)
        {
            InitializeComponent();
            if (package != null)
            {
                shipPkg = package;
            }
            if (shipment != null)
            {
                m_shipment = shipment;
            }
            if (isPickUp)
            {
                m_isPickUp = true;
            }
        }
        /// <summary>
        /// Same as the three-argument constructor, except that isShipment true switches every
        /// handler to the shipment's own notes.
        /// </summary>
        public GoodsCondition(ShipmentPackage package, Shipment shipment, bool isPickUp, bool isShipment)
        {
            InitializeComponent();
            if (package != null)
            {
                shipPkg = package;
            }
            if (shipment != null)
            {
                m_shipment = shipment;
            }
            if (isPickUp)
            {
                m_isPickUp = true;
            }
            if (isShipment)
            {
                m_isShipment = true;
            }
        }
        #endregion 

        /// <summary>
        /// SetupTable must run before any row is added, since myTable is only created there. The
        /// list is bound only when the object already has notes; with none it stays unbound until
        /// the first Add.
        /// </summary>
        private void GoodsCondition_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            SetupTable();
            if (m_isShipment)
            {
                // Shipment mode has no package label, so the second label is cleared.
                lblSIN.Text = MatrixMobile.GetShipmentIdentifier(m_shipment.EM_SHIPMENT_ID);
                lblLabel.Text = "";
                
                // See if there is anything to display
                string allowDelete = "N";
                if (m_shipment.ShipmentGC != null && m_shipment.ShipmentGC.Length > 0)
                {
                    #region Goods Conditions

                    // See if any may be deleted
                    foreach (MBLShipmentGC gcShip in m_shipment.ShipmentGC)
                    {
                        // if the goods_condition id is null then allow to be deleted
                        if (gcShip.GOODS_CONDITION_ID == int.MinValue)
                        {
                            allowDelete = "Y";
                        }
                        else
                        {
                            allowDelete = "N";
                        }

                        // Type and code descriptions are looked up by id in the trip's lists. Only
                        // the description is shown, while the id goes into its own column for
                        // AddToStop.
                        MBLDiscrepancyType dt = MatrixMobile.Trip.DISCREPANCY_TYPES.FirstOrDefault(t => t.DISCREPANCY_TYPE_ID == gcShip.DISCREPANCY_TYPE_ID);
                        MBLDiscrepancyStatusCode dc = MatrixMobile.Trip.DISCREPANCY_CODES.FirstOrDefault(c => c.DISCREPANCY_STATUS_CODE_ID == gcShip.DISCREPANCY_STATUS_CODE_ID);

                        // Values follow SetupTable's column order: AutoID (null, so the table
                        // assigns the next number), gcId, Type, TypeId, Code, CodeId, Qty,
                        // QtyValue, Comment, AllowDelete. A null or int.MinValue quantity shows an
                        // empty Qty, which AddToStop reads as no quantity; for example, quantity 3
                        // gives "Qty: 3" and QtyValue 3.
                        myTable.Rows.Add(
                                        null,
                                        gcShip.GOODS_CONDITION_ID,
                                        String.Format("Type: {0}", dt.DESCRIPTION),
                                        gcShip.DISCREPANCY_TYPE_ID,
                                        String.Format("Code: {0}", dc.DESCRIPTION),
                                        gcShip.DISCREPANCY_STATUS_CODE_ID,
                                        gcShip.DISCREPANCY_QUANTITYIsNull || gcShip.DISCREPANCY_QUANTITY == int.MinValue ? "" : String.Format("Qty: {0}", gcShip.DISCREPANCY_QUANTITY.ToString()),
                                        gcShip.DISCREPANCY_QUANTITY,
                                        gcShip.COMMENTSIsNull ? String.Empty : gcShip.COMMENTS,
                                        allowDelete
                                );
                    }
                    // The view is bound once, after all rows are in the table.
                    myView = new DataView(myTable);
                    alGoodsCond.DataSource = myView;

                    #endregion
                }
            }
            else
            {
                // Package mode shows the identifier of the package's shipment and, below it, the
                // package label.
                lblSIN.Text = MatrixMobile.GetShipmentIdentifier(shipPkg.EM_SHIPMENT_ID);
                lblLabel.Text = shipPkg.PACKAGE_LABEL.ToString();
                
                // See if there is anything to display
                string allowDelete = "N";
                if (shipPkg.GoodsConditions != null && shipPkg.GoodsConditions.Length > 0)
                {
                    #region Goods Conditions
                    // See if any may be deleted
                    foreach (MBLPackageGC gcPkg in shipPkg.GoodsConditions)
                    {
                        // if the goods_condition id is null then allow to be deleted
                        if (gcPkg.GOODS_CONDITION_ID == int.MinValue)
                        {
                            allowDelete = "Y";
                        }
                        else
                        {
                            allowDelete = "N";
                        }

                        MBLDiscrepancyType dt = MatrixMobile.Trip.DISCREPANCY_TYPES.FirstOrDefault(t => t.DISCREPANCY_TYPE_ID == gcPkg.DISCREPANCY_TYPE_ID);
                        MBLDiscrepancyStatusCode dc = MatrixMobile.Trip.DISCREPANCY_CODES.FirstOrDefault(c => c.DISCREPANCY_STATUS_CODE_ID == gcPkg.DISCREPANCY_STATUS_CODE_ID);

                        // Same column layout as the shipment branch above.
                        myTable.Rows.Add(
                                        null,
                                        gcPkg.GOODS_CONDITION_ID,
                                        String.Format("Type: {0}", dt.DESCRIPTION),
                                        gcPkg.DISCREPANCY_TYPE_ID,
                                        String.Format("Code: {0}", dc.DESCRIPTION),
                                        gcPkg.DISCREPANCY_STATUS_CODE_ID,
                                        gcPkg.DISCREPANCY_QUANTITYIsNull || gcPkg.DISCREPANCY_QUANTITY == int.MinValue ? "" : String.Format("Qty: {0}", gcPkg.DISCREPANCY_QUANTITY.ToString()),
                                        gcPkg.DISCREPANCY_QUANTITY,
                                        gcPkg.COMMENTSIsNull ? String.Empty : gcPkg.COMMENTS,
                                        allowDelete
                                );
                    }
                    myView = new DataView(myTable);
                    alGoodsCond.DataSource = myView;

                    #endregion
                }
            }
        }

        /// <summary>
        /// Creates a note tied to the current shipment or package, lets GoodsConditionUpdate fill
        /// it, and appends it as a row. Nothing reaches the stop data until the form closes with
        /// OK.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (m_isShipment)
            {
                MBLShipmentGC goodsCond = new MBLShipmentGC();
                goodsCond.EM_SHIPMENT_ID = m_shipment.EM_SHIPMENT_ID;
                goodsCond.CREATION_DATETIME = DateTime.Now;

                // The shipment branch passes a third argument, true, to the update dialog; the
                // package branch below passes only two arguments.
                using (GoodsConditionUpdate GC = new GoodsConditionUpdate(goodsCond, false, true))
                {
                    if (GC.ShowDialog() == DialogResult.OK && GC.gcValue != null)
                    {
                        // Quantity and comments are copied only when set, so an empty entry leaves
                        // the new note's own values. Type and code ids are always copied.
                        if (!GC.gcValue.DISCREPANCY_QUANTITYIsNull)
                        {
                            goodsCond.DISCREPANCY_QUANTITY = GC.gcValue.DISCREPANCY_QUANTITY;
                        }
                        if (!String.IsNullOrEmpty(GC.gcValue.COMMENTS))
                        {
                            goodsCond.COMMENTS = GC.gcValue.COMMENTS;
                        }
                        goodsCond.DISCREPANCY_TYPE_ID = GC.gcValue.DISCREPANCY_TYPE_ID;
                        goodsCond.DISCREPANCY_STATUS_CODE_ID = GC.gcValue.DISCREPANCY_STATUS_CODE_ID;

                        MBLDiscrepancyType dt = MatrixMobile.Trip.DISCREPANCY_TYPES.FirstOrDefault(t => t.DISCREPANCY_TYPE_ID == goodsCond.DISCREPANCY_TYPE_ID);
                        MBLDiscrepancyStatusCode dc = MatrixMobile.Trip.DISCREPANCY_CODES.FirstOrDefault(c => c.DISCREPANCY_STATUS_CODE_ID == goodsCond.DISCREPANCY_STATUS_CODE_ID);

                        // AllowDelete is always "Y" here, so the row's delete button works on a
                        // note added in this session.
                        myTable.Rows.Add(
                                        null,
                                        goodsCond.GOODS_CONDITION_ID,
                                        String.Format("Type: {0}", dt.DESCRIPTION),
                                        goodsCond.DISCREPANCY_TYPE_ID,
                                        String.Format("Code: {0}", dc.DESCRIPTION),
                                        goodsCond.DISCREPANCY_STATUS_CODE_ID,
                                        goodsCond.DISCREPANCY_QUANTITYIsNull ? "" : String.Format("Qty: {0}", goodsCond.DISCREPANCY_QUANTITY.ToString()),
                                        goodsCond.DISCREPANCY_QUANTITY,
                                        goodsCond.COMMENTSIsNull ? String.Empty : goodsCond.COMMENTS,
                                        "Y"
                            );
                        // AcceptChanges commits the new row. A fresh DataView is bound because at
                        // Load the list may have had no source at all.
                        myTable.AcceptChanges();
                        myView = new DataView(myTable);
                        alGoodsCond.DataSource = myView;
                        alGoodsCond.Refresh();
                    }
                }
            }
            else
            {
                MBLPackageGC goodsCond = new MBLPackageGC();
                // A package note carries both the shipment id and the package id.
                goodsCond.EM_SHIPMENT_ID = shipPkg.EM_SHIPMENT_ID;
                goodsCond.EM_SHIPMENT_PACKAGE_ID = shipPkg.EM_SHIPMENT_PACKAGE_ID;
                goodsCond.CREATION_DATETIME = DateTime.Now;

                using (GoodsConditionUpdate GC = new GoodsConditionUpdate(goodsCond, false))
                {
                    if (GC.ShowDialog() == DialogResult.OK && GC.gcValue != null)
                    {
                        if (!GC.gcValue.DISCREPANCY_QUANTITYIsNull)
                        {
                            goodsCond.DISCREPANCY_QUANTITY = GC.gcValue.DISCREPANCY_QUANTITY;
                        }
                        if (!String.IsNullOrEmpty(GC.gcValue.COMMENTS))
                        {
                            goodsCond.COMMENTS = GC.gcValue.COMMENTS;
                        }
                        goodsCond.DISCREPANCY_TYPE_ID = GC.gcValue.DISCREPANCY_TYPE_ID;
                        goodsCond.DISCREPANCY_STATUS_CODE_ID = GC.gcValue.DISCREPANCY_STATUS_CODE_ID;

                        MBLDiscrepancyType dt = MatrixMobile.Trip.DISCREPANCY_TYPES.FirstOrDefault(t => t.DISCREPANCY_TYPE_ID == goodsCond.DISCREPANCY_TYPE_ID);
                        MBLDiscrepancyStatusCode dc = MatrixMobile.Trip.DISCREPANCY_CODES.FirstOrDefault(c => c.DISCREPANCY_STATUS_CODE_ID == goodsCond.DISCREPANCY_STATUS_CODE_ID);

                        myTable.Rows.Add(
                                        null,
                                        goodsCond.GOODS_CONDITION_ID,
                                        String.Format("Type: {0}", dt.DESCRIPTION),
                                        goodsCond.DISCREPANCY_TYPE_ID,
                                        String.Format("Code: {0}", dc.DESCRIPTION),
                                        goodsCond.DISCREPANCY_STATUS_CODE_ID,
                                        goodsCond.DISCREPANCY_QUANTITYIsNull ? "" : String.Format("Qty: {0}", goodsCond.DISCREPANCY_QUANTITY.ToString()),
                                        goodsCond.DISCREPANCY_QUANTITY,
                                        goodsCond.COMMENTSIsNull ? String.Empty : goodsCond.COMMENTS,
                                        "Y"
                            );
                        myTable.AcceptChanges();
                        myView = new DataView(myTable);
                        alGoodsCond.DataSource = myView;
                        alGoodsCond.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The column order here fixes the value order of every myTable.Rows.Add call. Adding or
        /// moving a column must be matched in each of those calls.
        /// </summary>
        private void SetupTable()
        {
            // setup the columns in the datatable
            myTable = new DataTable();
            // create the autoIncrement key like this so that the value is not null
            DataColumn AutoKey = new DataColumn("AutoID", typeof(int));
            myTable.Columns.Add(AutoKey);
            AutoKey.AutoIncrement = true;
            // Seed 1 with the default step of 1 numbers rows 1, 2, 3 in the order they are added.
            // Numbers of deleted rows are not handed out again, so AutoID stays unique for the
            // form's lifetime.
            AutoKey.AutoIncrementSeed = 1;
            // ReadOnly keeps each row's key fixed once assigned; the delete handler finds rows by
            // that key.
            AutoKey.ReadOnly = true;

            // gcId carries GOODS_CONDITION_ID through to AddToStop. Load treats int.MinValue in it
            // as deletable.
            myTable.Columns.Add("gcId", typeof(int));
            myTable.Columns.Add("Type", typeof(string));
            myTable.Columns.Add("TypeId", typeof(int));
            myTable.Columns.Add("Code", typeof(string));
            myTable.Columns.Add("CodeId", typeof(int));
            // Qty holds the display text and QtyValue the number. AddToStop tests the text for
            // empty to decide whether the quantity is null.
            myTable.Columns.Add("Qty", typeof(string));
            myTable.Columns.Add("QtyValue", typeof(int));
            myTable.Columns.Add("Comment", typeof(string));
            myTable.Columns.Add("AllowDelete", typeof(string));
        }

        /// <summary>
        /// Rebuilds the whole note array from the rows, so deleted rows drop out. Every remaining
        /// note, old or new, gets CREATION_DATETIME set to now. The edited object is then written
        /// back into StopDetails.Stop by matching EM_SHIPMENT_ID and replacing that array element.
        /// </summary>
        private void AddToStop()
        {
            // Take all together
            foreach (DataRow dr in myTable.Rows)
            {
                if (m_isShipment)
                {
                    MBLShipmentGC goodsCond = new MBLShipmentGC();
    
                    goodsCond.EM_SHIPMENT_ID = m_shipment.EM_SHIPMENT_ID;
                    goodsCond.CREATION_DATETIME = DateTime.Now;
                    goodsCond.DISCREPANCY_TYPE_ID = Convert.ToInt32(dr["TypeId"].ToString());
                    goodsCond.DISCREPANCY_STATUS_CODE_ID = Convert.ToInt32(dr["CodeId"].ToString());
                    goodsCond.GOODS_CONDITION_ID = Convert.ToInt32(dr["gcId"].ToString());
                    // Empty Qty text means no quantity: the value becomes int.MinValue and its
                    // null flag is set, the same pair Load reads as empty.
                    if (dr["Qty"].ToString() == "")
                    {
                        goodsCond.DISCREPANCY_QUANTITY = Int32.MinValue;
                        goodsCond.DISCREPANCY_QUANTITYIsNull = true;
                    }
                    else
                    {
                        goodsCond.DISCREPANCY_QUANTITY = Convert.ToInt32(dr["QtyValue"].ToString());
                    }
                    // An empty comment is stored as null, with its null flag set.
                    if (String.IsNullOrEmpty(dr["Comment"].ToString()))
                    {
                        goodsCond.COMMENTS = null;
                        goodsCond.COMMENTSIsNull = true;
                    }
                    else
                    {
                        goodsCond.COMMENTS = dr["Comment"].ToString(); 
                    }

                    gcShipmentList.Add(goodsCond);
                }
                else
                {
                    MBLPackageGC goodsCond = new MBLPackageGC();
    
                    goodsCond.EM_SHIPMENT_ID = shipPkg.EM_SHIPMENT_ID;
                    goodsCond.EM_SHIPMENT_PACKAGE_ID = shipPkg.EM_SHIPMENT_PACKAGE_ID;
                    goodsCond.CREATION_DATETIME = DateTime.Now;
                    goodsCond.DISCREPANCY_TYPE_ID = Convert.ToInt32(dr["TypeId"].ToString());
                    goodsCond.DISCREPANCY_STATUS_CODE_ID = Convert.ToInt32(dr["CodeId"].ToString());
                    goodsCond.GOODS_CONDITION_ID = Convert.ToInt32(dr["gcId"].ToString());
                    if (dr["Qty"].ToString() == "")
                    {
                        goodsCond.DISCREPANCY_QUANTITY = Int32.MinValue;
                        goodsCond.DISCREPANCY_QUANTITYIsNull = true;
                    }
                    else
                    {
                        goodsCond.DISCREPANCY_QUANTITY = Convert.ToInt32(dr["QtyValue"].ToString());
                    }
                    if (String.IsNullOrEmpty(dr["Comment"].ToString()))
                    {
                        goodsCond.COMMENTS = null;
                        goodsCond.COMMENTSIsNull = true;
                    }
                    else
                    {
                        goodsCond.COMMENTS = dr["Comment"].ToString();
                    }

                    gcList.Add(goodsCond);
                }
                
            }
            if (m_isShipment)
            {
                // Assigning the array replaces all notes on the object; with zero rows the object
                // ends up with an empty array.
                m_shipment.ShipmentGC = gcShipmentList.ToArray();
            }
            else
            {
                shipPkg.GoodsConditions = gcList.ToArray();
            }
            
            if (m_isShipment)
            {
                if (m_isPickUp)
                {
                    // A pickup shipment lives either in the scheduled array or in
                    // PICKUP_SHIPMENTS. Contains picks the array, then the loop finds the slot by
                    // EM_SHIPMENT_ID and overwrites it.
                    if (StopDetails.Stop.PICKUP_SHIPMENTS_SCHED.Contains(m_shipment))
                    {
                        for (int i = 0; i < StopDetails.Stop.PICKUP_SHIPMENTS_SCHED.Length; i++)
                        {
                            if (StopDetails.Stop.PICKUP_SHIPMENTS_SCHED[i].EM_SHIPMENT_ID == m_shipment.EM_SHIPMENT_ID)
                            {
                                StopDetails.Stop.PICKUP_SHIPMENTS_SCHED[i] = m_shipment;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < StopDetails.Stop.PICKUP_SHIPMENTS.Length; i++)
                        {
                            if (StopDetails.Stop.PICKUP_SHIPMENTS[i].EM_SHIPMENT_ID == m_shipment.EM_SHIPMENT_ID)
                            {
                                StopDetails.Stop.PICKUP_SHIPMENTS[i] = m_shipment;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Deliveries use a single array; if no element matches the id, the loop ends
                    // without writing anything.
                    for (int i = 0; i < StopDetails.Stop.DELIVERY_SHIPMENTS.Length; i++)
                    {
                        if (StopDetails.Stop.DELIVERY_SHIPMENTS[i].EM_SHIPMENT_ID == m_shipment.EM_SHIPMENT_ID)
                        {
                            StopDetails.Stop.DELIVERY_SHIPMENTS[i] = m_shipment;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (m_isPickUp)
                {
                    // The package is first put back into its shipment by EM_SHIPMENT_PACKAGE_ID,
                    // and only then is that shipment written into the stop. If no package matches,
                    // the stop is left unchanged.
                    for (int x = 0; x < m_shipment.Packages.Length; x++)
                    {
                        if (m_shipment.Packages[x].EM_SHIPMENT_PACKAGE_ID == shipPkg.EM_SHIPMENT_PACKAGE_ID)
                        {
                            m_shipment.Packages[x] = shipPkg;

                            if (StopDetails.Stop.PICKUP_SHIPMENTS_SCHED.Contains(m_shipment))
                            {
                                for (int i = 0; i < StopDetails.Stop.PICKUP_SHIPMENTS_SCHED.Length; i++)
                                {
                                    if (StopDetails.Stop.PICKUP_SHIPMENTS_SCHED[i].EM_SHIPMENT_ID == m_shipment.EM_SHIPMENT_ID)
                                    {
                                        StopDetails.Stop.PICKUP_SHIPMENTS_SCHED[i] = m_shipment;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < StopDetails.Stop.PICKUP_SHIPMENTS.Length; i++)
                                {
                                    if (StopDetails.Stop.PICKUP_SHIPMENTS[i].EM_SHIPMENT_ID == m_shipment.EM_SHIPMENT_ID)
                                    {
                                        StopDetails.Stop.PICKUP_SHIPMENTS[i] = m_shipment;
                                        break;
                                    }
                                }
                            }
                            // Only the first matching package is replaced.
                            break;
                        }
                    }
                }
                else
                {
                    for (int x = 0; x < m_shipment.Packages.Length; x++)
                    {
                        if (m_shipment.Packages[x].EM_SHIPMENT_PACKAGE_ID == shipPkg.EM_SHIPMENT_PACKAGE_ID)
                        {
                            m_shipment.Packages[x] = shipPkg;
                            for (int i = 0; i < StopDetails.Stop.DELIVERY_SHIPMENTS.Length; i++)
                            {
                                if (StopDetails.Stop.DELIVERY_SHIPMENTS[i].EM_SHIPMENT_ID == m_shipment.EM_SHIPMENT_ID)
                                {
                                    StopDetails.Stop.DELIVERY_SHIPMENTS[i] = m_shipment;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }

        private void alGoodsCond_ButtonClick(object sender, CellEventArgs e)
        {
            // Rows are found by AutoID, the only key unique to each row. Every note added here
            // takes GOODS_CONDITION_ID from a fresh object, so unsaved notes share one gcId. The
            // key comes from the clicked row, and a saved note (AllowDelete "N") stays.
            if (e.DataRow["AllowDelete"].ToString() != "Y")
            {
                return;
            }
            // Select filters myTable by the clicked row's AutoID, so only that row is marked
            // deleted.
            foreach (DataRow dr in myTable.Select("AutoID =' " + e.DataRow["AutoID"] + " ' "))
            {
                dr.Delete();
            }
            // AcceptChanges removes the deleted row from the table for good. Without it, the row
            // would stay in Rows and reading its fields in AddToStop would throw. The view is then
            // rebuilt and bound again to show the result.
            myTable.AcceptChanges();
            myView = new DataView(myTable);
            alGoodsCond.DataSource = myView;
            alGoodsCond.Refresh(); 
        }

        /// <summary>
        /// This handler runs for OK, Cancel and any other close alike, because setting DialogResult
        /// on a modal form closes it and raises Closing. Only OK stores the notes, an empty list too.
        /// </summary>
        private void GoodsCondition_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                AddToStop();
            }
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form, and GoodsCondition_Closing then stores
            // the notes.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the shipment and package as they were, because only AddToStop copies
            // the table back into them.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
