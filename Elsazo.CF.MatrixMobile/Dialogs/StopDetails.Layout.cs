/*
 * Builds the stop-details form as one tab control of sixteen pages for stop info, delivery and
 * pickup trees, returns, services, surveys and signatures, wiring their menu and button handlers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

using Elsazo.CF.Controls;
using Resco.Controls.AdvancedList;
using Resco.Controls.AdvancedTree;
using Resco.Controls.OutlookControls;
using Resco.Controls.CommonControls;
using log4net;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each top-level tab page's Tag holds its position as a string, "0" through "15", matching
        /// the order the pages are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StopDetails));
            this.tvShipments = new System.Windows.Forms.TreeView();
            this.cmPackageTreeView = new System.Windows.Forms.ContextMenu();
            this.miUnloadPack = new System.Windows.Forms.MenuItem();
            this.miViewPackageDetails = new System.Windows.Forms.MenuItem();
            this.miCapturePackageImage = new System.Windows.Forms.MenuItem();
            this.miDelvGC = new System.Windows.Forms.MenuItem();
            this.miCaptureDelvSCM = new System.Windows.Forms.MenuItem();
            this.miFullUnload = new System.Windows.Forms.MenuItem();
            this.tcStopDetailsTabControl = new System.Windows.Forms.TabControl();
            this.tpReminders = new System.Windows.Forms.TabPage();
            this.alInstructions = new Resco.Controls.AdvancedList.AdvancedList();
            this.cmReminders = new System.Windows.Forms.ContextMenu();
            this.remindersAdd = new System.Windows.Forms.MenuItem();
            this.remindersEdit = new System.Windows.Forms.MenuItem();
            this.rowTemplate4 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell84 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell86 = new Resco.Controls.AdvancedList.TextCell();
            this.separatorCell4 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.SelectedRow = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell87 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell88 = new Resco.Controls.AdvancedList.TextCell();
            this.separatorCell5 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.tpStopDetails = new System.Windows.Forms.TabPage();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblEveningPhoneValue = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblLocationAlias = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblActualDepart = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblActualArrive = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDayPhoneValue = new System.Windows.Forms.Label();
            this.lblPhone1 = new System.Windows.Forms.Label();
            this.lblAddressValue = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblScheduledDepart = new System.Windows.Forms.Label();
            this.lblScheduledArrive = new System.Windows.Forms.Label();
            this.lblStopNameValue = new System.Windows.Forms.Label();
            this.lblStopIdValue = new System.Windows.Forms.Label();
            this.btnDepart = new System.Windows.Forms.Button();
            this.btnArrive = new System.Windows.Forms.Button();
            this.lblDepartTime = new System.Windows.Forms.Label();
            this.lblArriveTime = new System.Windows.Forms.Label();
            this.lblStopDetailsName = new System.Windows.Forms.Label();
            this.lblStopDetailsId = new System.Windows.Forms.Label();
            this.tpInstructions = new System.Windows.Forms.TabPage();
            this.alStopInstructions = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate3 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell81 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell82 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell83 = new Resco.Controls.AdvancedList.TextCell();
            this.separatorCell3 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.textCell85 = new Resco.Controls.AdvancedList.TextCell();
            this.tpDelivery_Packages = new System.Windows.Forms.TabPage();
            this.lblDlvScan = new System.Windows.Forms.Label();
            this.lblDlvCnt = new System.Windows.Forms.Label();
            this.tpDelivery_Parts = new System.Windows.Forms.TabPage();
            this.lvShipmentDetails = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.cmShipmentDetails = new System.Windows.Forms.ContextMenu();
            this.miUnloadDetails = new System.Windows.Forms.MenuItem();
            this.miViewPartDetails = new System.Windows.Forms.MenuItem();
            this.miCapturePartImage = new System.Windows.Forms.MenuItem();
            this.miProcessReturn = new System.Windows.Forms.MenuItem();
            this.tpDelivery_PD = new System.Windows.Forms.TabPage();
            this.tcPDShipDel = new Resco.Controls.CommonControls.TabControl();
            this.tpUnload = new Resco.Controls.CommonControls.TabPage();
            this.lblDelvShipCount = new System.Windows.Forms.Label();
            this.lblDelvShipScanCount = new System.Windows.Forms.Label();
            this.tvPDShipDelv = new Resco.Controls.AdvancedTree.AdvancedTree();
            this.cmPDDelivery = new System.Windows.Forms.ContextMenu();
            this.miUpdate = new System.Windows.Forms.MenuItem();
            this.miViewDtls = new System.Windows.Forms.MenuItem();
            this.miCaptureImage = new System.Windows.Forms.MenuItem();
            this.miGoodsCondition = new System.Windows.Forms.MenuItem();
            this.miUnloadAll = new System.Windows.Forms.MenuItem();
            this.miCaptureSCM = new System.Windows.Forms.MenuItem();
            this.miFilter = new System.Windows.Forms.MenuItem();
            this.Shipment = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell2 = new Resco.Controls.AdvancedTree.TextCell();
            this.Begin = new Resco.Controls.AdvancedTree.TextCell();
            this.TextCell1 = new Resco.Controls.AdvancedTree.TextCell();
            this.TextCell3 = new Resco.Controls.AdvancedTree.TextCell();
            this.TextCell4 = new Resco.Controls.AdvancedTree.TextCell();
            this.Shipment_Selected = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell7 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell24 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell25 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell26 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell27 = new Resco.Controls.AdvancedTree.TextCell();
            this.Package = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell28 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell29 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell48 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell49 = new Resco.Controls.AdvancedTree.TextCell();
            this.Package_Selected = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell50 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell51 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell52 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell53 = new Resco.Controls.AdvancedTree.TextCell();
            this.tpUnloaded = new Resco.Controls.CommonControls.TabPage();
            this.lblDelvUnlddShipCount = new System.Windows.Forms.Label();
            this.lblDelvUnlddShipScanCount = new System.Windows.Forms.Label();
            this.tvPDShipDelv_Unloaded = new Resco.Controls.AdvancedTree.AdvancedTree();
            this.nodeTemplate1 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell5 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell6 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell9 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell10 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell11 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate2 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell12 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell30 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell31 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell32 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell33 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate7 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell34 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell35 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell54 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell55 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate8 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell56 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell57 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell58 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell59 = new Resco.Controls.AdvancedTree.TextCell();
            this.tpPickup_PD = new System.Windows.Forms.TabPage();
            this.tcPDPickups = new Resco.Controls.CommonControls.TabControl();
            this.tpPickups = new Resco.Controls.CommonControls.TabPage();
            this.lblPUShipScanCount = new System.Windows.Forms.Label();
            this.lblPUShipCount = new System.Windows.Forms.Label();
            this.tvPDShipPickup = new Resco.Controls.AdvancedTree.AdvancedTree();
            this.cmPDPickup = new System.Windows.Forms.ContextMenu();
            this.miPUUpdate = new System.Windows.Forms.MenuItem();
            this.miPUDetails = new System.Windows.Forms.MenuItem();
            this.miPUImage = new System.Windows.Forms.MenuItem();
            this.miPUGoodsCondition = new System.Windows.Forms.MenuItem();
            this.miLoadAll = new System.Windows.Forms.MenuItem();
            this.nodeTemplate3 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell8 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell13 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell14 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell15 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell16 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate4 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell17 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell36 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell37 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell38 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell39 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate9 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell40 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell41 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell60 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell61 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate10 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell62 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell63 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell64 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell65 = new Resco.Controls.AdvancedTree.TextCell();
            this.tpPULoaded = new Resco.Controls.CommonControls.TabPage();
            this.lblPULddShipScanCount = new System.Windows.Forms.Label();
            this.lblPULddShipCount = new System.Windows.Forms.Label();
            this.tvPDShipPickup_Loaded = new Resco.Controls.AdvancedTree.AdvancedTree();
            this.nodeTemplate5 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell18 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell19 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell20 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell21 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell22 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate6 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell23 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell42 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell43 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell44 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell45 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate11 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell46 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell47 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell66 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell67 = new Resco.Controls.AdvancedTree.TextCell();
            this.nodeTemplate12 = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell68 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell69 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell70 = new Resco.Controls.AdvancedTree.TextCell();
            this.textCell71 = new Resco.Controls.AdvancedTree.TextCell();
            this.tpPickup_Packages = new System.Windows.Forms.TabPage();
            this.lblPckScan = new System.Windows.Forms.Label();
            this.lblPckCnt = new System.Windows.Forms.Label();
            this.tvPickupShipments = new System.Windows.Forms.TreeView();
            this.cmPickupPackageTreeView = new System.Windows.Forms.ContextMenu();
            this.miLoadPack = new System.Windows.Forms.MenuItem();
            this.miViewPickupPackageDetails = new System.Windows.Forms.MenuItem();
            this.miCapturePickupPackageImage = new System.Windows.Forms.MenuItem();
            this.miPUGC = new System.Windows.Forms.MenuItem();
            this.miFullLoad = new System.Windows.Forms.MenuItem();
            this.tpAsset_Pickup = new System.Windows.Forms.TabPage();
            this.label8 = new System.Windows.Forms.Label();
            this.cboCID = new System.Windows.Forms.ComboBox();
            this.btnAddAsset = new System.Windows.Forms.Button();
            this.txtPUAsset = new System.Windows.Forms.TextBox();
            this.tvAssetPickup = new System.Windows.Forms.TreeView();
            this.cmAssetPickup = new System.Windows.Forms.ContextMenu();
            this.miRemoveAsset = new System.Windows.Forms.MenuItem();
            this.tpUnpReturn = new System.Windows.Forms.TabPage();
            this.alReturns = new Resco.Controls.AdvancedList.AdvancedList();
            this.cmUnpReturn = new System.Windows.Forms.ContextMenu();
            this.miRemoveReturn = new System.Windows.Forms.MenuItem();
            this.rowTemplate2 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell76 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell77 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell78 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell79 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell80 = new Resco.Controls.AdvancedList.TextCell();
            this.separatorCell2 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.btnAddReturn = new System.Windows.Forms.Button();
            this.tpVAS = new System.Windows.Forms.TabPage();
            this.btnDeleteService = new System.Windows.Forms.Button();
            this.btnAddService = new System.Windows.Forms.Button();
            this.lvStopServices = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.tpSurveys = new System.Windows.Forms.TabPage();
            this.alSurveys = new Resco.Controls.AdvancedList.AdvancedList();
            this.RowTemplate1 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell72 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell73 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell74 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell75 = new Resco.Controls.AdvancedList.TextCell();
            this.SeparatorCell1 = new Resco.Controls.AdvancedList.SeparatorCell();
            this.tpPOD = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSignerName = new System.Windows.Forms.TextBox();
            this.areaSignature = new System.Windows.Forms.Panel();
            this.btnClear = new System.Windows.Forms.Button();
            this.tpPODCERP = new System.Windows.Forms.TabPage();
            this.areaDelvRPSign = new System.Windows.Forms.Panel();
            this.ttDelvRP = new Resco.Controls.OutlookControls.ToolTip();
            this.imgDelvRP = new Resco.Controls.OutlookControls.ImageButton();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.btnClearDlvRP = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtDelvRespPartyEmail = new System.Windows.Forms.TextBox();
            this.txtDelvRespParty = new System.Windows.Forms.TextBox();
            this.tpPODPU = new System.Windows.Forms.TabPage();
            this.areaPUSignature = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPUEmail = new System.Windows.Forms.TextBox();
            this.txtPUSignerName = new System.Windows.Forms.TextBox();
            this.tpPODCRRP = new System.Windows.Forms.TabPage();
            this.areaPURPSign = new System.Windows.Forms.Panel();
            this.ttPURP = new Resco.Controls.OutlookControls.ToolTip();
            this.imgPURP = new Resco.Controls.OutlookControls.ImageButton();
            this.btnClearPURP = new System.Windows.Forms.Button();
            this.txtPURespPartyEmail = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPURespParty = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timerDealerScanned = new System.Windows.Forms.Timer();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.treeView2 = new System.Windows.Forms.TreeView();
            this.timerCloseMessageBox = new System.Windows.Forms.Timer();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.miMisc = new System.Windows.Forms.MenuItem();
            this.miUpdateETA = new System.Windows.Forms.MenuItem();
            this.miUpdateETD = new System.Windows.Forms.MenuItem();
            this.miGC = new System.Windows.Forms.MenuItem();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.tcStopDetailsTabControl.SuspendLayout();
            this.tpReminders.SuspendLayout();
            this.tpStopDetails.SuspendLayout();
            this.tpInstructions.SuspendLayout();
            this.tpDelivery_Packages.SuspendLayout();
            this.tpDelivery_Parts.SuspendLayout();
            this.tpDelivery_PD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcPDShipDel)).BeginInit();
            this.tcPDShipDel.SuspendLayout();
            this.tpUnload.SuspendLayout();
            this.tpUnloaded.SuspendLayout();
            this.tpPickup_PD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tcPDPickups)).BeginInit();
            this.tcPDPickups.SuspendLayout();
            this.tpPickups.SuspendLayout();
            this.tpPULoaded.SuspendLayout();
            this.tpPickup_Packages.SuspendLayout();
            this.tpAsset_Pickup.SuspendLayout();
            this.tpUnpReturn.SuspendLayout();
            this.tpVAS.SuspendLayout();
            this.tpSurveys.SuspendLayout();
            this.tpPOD.SuspendLayout();
            this.tpPODCERP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgDelvRP)).BeginInit();
            this.tpPODPU.SuspendLayout();
            this.tpPODCRRP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgPURP)).BeginInit();
            this.SuspendLayout();
            // tvShipments
            this.tvShipments.ContextMenu = this.cmPackageTreeView;
            this.tvShipments.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tvShipments.Location = new System.Drawing.Point(3, 3);
            this.tvShipments.Name = "tvShipments";
            this.tvShipments.Size = new System.Drawing.Size(233, 218);
            this.tvShipments.TabIndex = 23;
            // cmPackageTreeView
            this.cmPackageTreeView.MenuItems.Add(this.miUnloadPack);
            this.cmPackageTreeView.MenuItems.Add(this.miViewPackageDetails);
            this.cmPackageTreeView.MenuItems.Add(this.miCapturePackageImage);
            this.cmPackageTreeView.MenuItems.Add(this.miDelvGC);
            this.cmPackageTreeView.MenuItems.Add(this.miCaptureDelvSCM);
            this.cmPackageTreeView.MenuItems.Add(this.miFullUnload);
            this.cmPackageTreeView.Popup += new System.EventHandler(this.cmPackageTreeView_Popup);
            // miUnloadPack
            this.miUnloadPack.Text = "Unload";
            this.miUnloadPack.Click += new System.EventHandler(this.miUnloadPack_Click);
            // miViewPackageDetails
            this.miViewPackageDetails.Text = "View Details";
            this.miViewPackageDetails.Click += new System.EventHandler(this.miViewPackageDetails_Click);
            // miCapturePackageImage
            this.miCapturePackageImage.Enabled = false;
            this.miCapturePackageImage.Text = "Capture Image";
            this.miCapturePackageImage.Click += new System.EventHandler(this.miCapturePackageImage_Click);
            // miDelvGC
            this.miDelvGC.Enabled = false;
            this.miDelvGC.Text = "Goods Condition";
            this.miDelvGC.Click += new System.EventHandler(this.miDelvGC_Click);
            // miCaptureDelvSCM
            this.miCaptureDelvSCM.Enabled = false;
            this.miCaptureDelvSCM.Text = "Capture SCM Doc";
            this.miCaptureDelvSCM.Click += new System.EventHandler(this.miCaptureDelvSCM_Click);
            // miFullUnload
            this.miFullUnload.Text = "Full Trailer Delivery";
            this.miFullUnload.Click += new System.EventHandler(this.miFullUnload_Click);
            // tcStopDetailsTabControl
            this.tcStopDetailsTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tcStopDetailsTabControl.Controls.Add(this.tpReminders);
            this.tcStopDetailsTabControl.Controls.Add(this.tpStopDetails);
            this.tcStopDetailsTabControl.Controls.Add(this.tpInstructions);
            this.tcStopDetailsTabControl.Controls.Add(this.tpDelivery_Packages);
            this.tcStopDetailsTabControl.Controls.Add(this.tpDelivery_Parts);
            this.tcStopDetailsTabControl.Controls.Add(this.tpDelivery_PD);
            this.tcStopDetailsTabControl.Controls.Add(this.tpPickup_PD);
            this.tcStopDetailsTabControl.Controls.Add(this.tpPickup_Packages);
            this.tcStopDetailsTabControl.Controls.Add(this.tpAsset_Pickup);
            this.tcStopDetailsTabControl.Controls.Add(this.tpUnpReturn);
            this.tcStopDetailsTabControl.Controls.Add(this.tpVAS);
            this.tcStopDetailsTabControl.Controls.Add(this.tpSurveys);
            this.tcStopDetailsTabControl.Controls.Add(this.tpPOD);
            this.tcStopDetailsTabControl.Controls.Add(this.tpPODCERP);
            this.tcStopDetailsTabControl.Controls.Add(this.tpPODPU);
            this.tcStopDetailsTabControl.Controls.Add(this.tpPODCRRP);
            this.tcStopDetailsTabControl.Dock = System.Windows.Forms.DockStyle.None;
            this.tcStopDetailsTabControl.Location = new System.Drawing.Point(0, 3);
            this.tcStopDetailsTabControl.Name = "tcStopDetailsTabControl";
            this.tcStopDetailsTabControl.SelectedIndex = 0;
            this.tcStopDetailsTabControl.Size = new System.Drawing.Size(240, 265);
            this.tcStopDetailsTabControl.TabIndex = 28;
            // tpReminders
            this.tpReminders.Controls.Add(this.alInstructions);
            this.tpReminders.Location = new System.Drawing.Point(0, 0);
            this.tpReminders.Name = "tpReminders";
            this.tpReminders.Size = new System.Drawing.Size(240, 242);
            this.tpReminders.Tag = "0";
            this.tpReminders.Text = "Reminders";
            // alInstructions
            this.alInstructions.AutoSelectRow = false;
            this.alInstructions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.alInstructions.ContextMenu = this.cmReminders;
            ((System.Collections.CollectionBase)(this.alInstructions.DataRows)).Clear();
            this.alInstructions.Location = new System.Drawing.Point(0, -3);
            this.alInstructions.MultiSelect = true;
            this.alInstructions.Name = "alInstructions";
            this.alInstructions.SelectedTemplateIndex = 1;
            this.alInstructions.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.MultiExtended;
            this.alInstructions.ShowScrollbar = false;
            this.alInstructions.Size = new System.Drawing.Size(240, 242);
            this.alInstructions.TabIndex = 1;
            this.alInstructions.Templates.Add(this.rowTemplate4);
            this.alInstructions.Templates.Add(this.SelectedRow);
            this.alInstructions.TouchScrolling = true;
            // cmReminders
            this.cmReminders.MenuItems.Add(this.remindersAdd);
            this.cmReminders.MenuItems.Add(this.remindersEdit);
            // remindersAdd
            this.remindersAdd.Enabled = false;
            this.remindersAdd.Text = "Add";
            this.remindersAdd.Click += new System.EventHandler(this.remindersAdd_Click);
            // remindersEdit
            this.remindersEdit.Enabled = false;
            this.remindersEdit.Text = "Edit";
            this.remindersEdit.Click += new System.EventHandler(this.remindersEdit_Click);
            // rowTemplate4
            this.rowTemplate4.BackColor = System.Drawing.Color.Gray;
            this.rowTemplate4.CellTemplates.Add(this.textCell84);
            this.rowTemplate4.CellTemplates.Add(this.textCell86);
            this.rowTemplate4.CellTemplates.Add(this.separatorCell4);
            this.rowTemplate4.ForeColor = System.Drawing.Color.White;
            this.rowTemplate4.Height = 39;
            this.rowTemplate4.Name = "rowTemplate4";
            // textCell84
            this.textCell84.CellSource.ColumnName = "refType";
            this.textCell84.DesignName = "textCell84";
            this.textCell84.Location = new System.Drawing.Point(0, 0);
            this.textCell84.Name = "refType";
            this.textCell84.Size = new System.Drawing.Size(-1, 18);
            this.textCell84.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // textCell86
            this.textCell86.CellSource.ColumnName = "refNum";
            this.textCell86.DesignName = "textCell86";
            this.textCell86.Location = new System.Drawing.Point(0, 18);
            this.textCell86.Name = "refNum";
            this.textCell86.Size = new System.Drawing.Size(-1, 18);
            // separatorCell4
            this.separatorCell4.BackColor = System.Drawing.Color.Maroon;
            this.separatorCell4.DesignName = "separatorCell4";
            this.separatorCell4.Location = new System.Drawing.Point(0, 36);
            this.separatorCell4.Size = new System.Drawing.Size(-1, 3);
            // SelectedRow
            this.SelectedRow.BackColor = System.Drawing.Color.Gray;
            this.SelectedRow.CellTemplates.Add(this.textCell87);
            this.SelectedRow.CellTemplates.Add(this.textCell88);
            this.SelectedRow.CellTemplates.Add(this.separatorCell5);
            this.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.SelectedRow.Height = 39;
            this.SelectedRow.Name = "SelectedRow";
            // textCell87
            this.textCell87.CellSource.ColumnName = "refType";
            this.textCell87.DesignName = "textCell87";
            this.textCell87.Location = new System.Drawing.Point(0, 0);
            this.textCell87.Size = new System.Drawing.Size(-1, 18);
            this.textCell87.TextFont = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Strikeout))));
            // textCell88
            this.textCell88.CellSource.ColumnName = "refNum";
            this.textCell88.DesignName = "textCell88";
            this.textCell88.Location = new System.Drawing.Point(0, 18);
            this.textCell88.Size = new System.Drawing.Size(-1, 18);
            this.textCell88.TextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Strikeout);
            // separatorCell5
            this.separatorCell5.BackColor = System.Drawing.Color.Maroon;
            this.separatorCell5.DesignName = "separatorCell5";
            this.separatorCell5.Location = new System.Drawing.Point(0, 36);
            this.separatorCell5.Size = new System.Drawing.Size(239, 3);
            // tpStopDetails
            this.tpStopDetails.Controls.Add(this.btnOk);
            this.tpStopDetails.Controls.Add(this.lblEveningPhoneValue);
            this.tpStopDetails.Controls.Add(this.label6);
            this.tpStopDetails.Controls.Add(this.lblLocationAlias);
            this.tpStopDetails.Controls.Add(this.label4);
            this.tpStopDetails.Controls.Add(this.lblActualDepart);
            this.tpStopDetails.Controls.Add(this.label3);
            this.tpStopDetails.Controls.Add(this.lblActualArrive);
            this.tpStopDetails.Controls.Add(this.label2);
            this.tpStopDetails.Controls.Add(this.lblDayPhoneValue);
            this.tpStopDetails.Controls.Add(this.lblPhone1);
            this.tpStopDetails.Controls.Add(this.lblAddressValue);
            this.tpStopDetails.Controls.Add(this.label5);
            this.tpStopDetails.Controls.Add(this.lblScheduledDepart);
            this.tpStopDetails.Controls.Add(this.lblScheduledArrive);
            this.tpStopDetails.Controls.Add(this.lblStopNameValue);
            this.tpStopDetails.Controls.Add(this.lblStopIdValue);
            this.tpStopDetails.Controls.Add(this.btnDepart);
            this.tpStopDetails.Controls.Add(this.btnArrive);
            this.tpStopDetails.Controls.Add(this.lblDepartTime);
            this.tpStopDetails.Controls.Add(this.lblArriveTime);
            this.tpStopDetails.Controls.Add(this.lblStopDetailsName);
            this.tpStopDetails.Controls.Add(this.lblStopDetailsId);
            this.tpStopDetails.Location = new System.Drawing.Point(0, 0);
            this.tpStopDetails.Name = "tpStopDetails";
            this.tpStopDetails.Size = new System.Drawing.Size(232, 239);
            this.tpStopDetails.Tag = "1";
            this.tpStopDetails.Text = "Details";
            // btnOk
            this.btnOk.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnOk.Location = new System.Drawing.Point(87, 206);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(64, 33);
            this.btnOk.TabIndex = 30;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // lblEveningPhoneValue
            this.lblEveningPhoneValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblEveningPhoneValue.Location = new System.Drawing.Point(102, 140);
            this.lblEveningPhoneValue.Name = "lblEveningPhoneValue";
            this.lblEveningPhoneValue.Size = new System.Drawing.Size(134, 16);
            // label6
            this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(1, 140);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 16);
            this.label6.Text = "Evening Phone:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblLocationAlias
            this.lblLocationAlias.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblLocationAlias.Location = new System.Drawing.Point(102, 19);
            this.lblLocationAlias.Name = "lblLocationAlias";
            this.lblLocationAlias.Size = new System.Drawing.Size(134, 16);
            // label4
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(-7, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 16);
            this.label4.Text = "Alias:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblActualDepart
            this.lblActualDepart.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblActualDepart.Location = new System.Drawing.Point(102, 108);
            this.lblActualDepart.Name = "lblActualDepart";
            this.lblActualDepart.Size = new System.Drawing.Size(134, 16);
            // label3
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(-8, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 16);
            this.label3.Text = "Actual Depart:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblActualArrive
            this.lblActualArrive.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblActualArrive.Location = new System.Drawing.Point(102, 76);
            this.lblActualArrive.Name = "lblActualArrive";
            this.lblActualArrive.Size = new System.Drawing.Size(134, 16);
            // label2
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(-8, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.Text = "Actual Arrive:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblDayPhoneValue
            this.lblDayPhoneValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblDayPhoneValue.Location = new System.Drawing.Point(102, 124);
            this.lblDayPhoneValue.Name = "lblDayPhoneValue";
            this.lblDayPhoneValue.Size = new System.Drawing.Size(134, 16);
            // lblPhone1
            this.lblPhone1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblPhone1.Location = new System.Drawing.Point(0, 124);
            this.lblPhone1.Name = "lblPhone1";
            this.lblPhone1.Size = new System.Drawing.Size(96, 16);
            this.lblPhone1.Text = "Day Phone:";
            this.lblPhone1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblAddressValue
            this.lblAddressValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblAddressValue.Location = new System.Drawing.Point(103, 156);
            this.lblAddressValue.Name = "lblAddressValue";
            this.lblAddressValue.Size = new System.Drawing.Size(134, 37);
            // label5
            this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(0, 156);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 16);
            this.label5.Text = "Address:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblScheduledDepart
            this.lblScheduledDepart.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblScheduledDepart.Location = new System.Drawing.Point(102, 92);
            this.lblScheduledDepart.Name = "lblScheduledDepart";
            this.lblScheduledDepart.Size = new System.Drawing.Size(134, 16);
            // lblScheduledArrive
            this.lblScheduledArrive.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblScheduledArrive.Location = new System.Drawing.Point(102, 60);
            this.lblScheduledArrive.Name = "lblScheduledArrive";
            this.lblScheduledArrive.Size = new System.Drawing.Size(134, 16);
            // lblStopNameValue
            this.lblStopNameValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblStopNameValue.Location = new System.Drawing.Point(103, 35);
            this.lblStopNameValue.Name = "lblStopNameValue";
            this.lblStopNameValue.Size = new System.Drawing.Size(134, 25);
            // lblStopIdValue
            this.lblStopIdValue.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblStopIdValue.Location = new System.Drawing.Point(103, 3);
            this.lblStopIdValue.Name = "lblStopIdValue";
            this.lblStopIdValue.Size = new System.Drawing.Size(134, 16);
            // btnDepart
            this.btnDepart.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnDepart.Location = new System.Drawing.Point(157, 207);
            this.btnDepart.Name = "btnDepart";
            this.btnDepart.Size = new System.Drawing.Size(83, 33);
            this.btnDepart.TabIndex = 23;
            this.btnDepart.Text = "Depart";
            this.btnDepart.Click += new System.EventHandler(this.btnDepart_Click);
            // btnArrive
            this.btnArrive.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnArrive.Location = new System.Drawing.Point(0, 206);
            this.btnArrive.Name = "btnArrive";
            this.btnArrive.Size = new System.Drawing.Size(81, 33);
            this.btnArrive.TabIndex = 25;
            this.btnArrive.Text = "Arrive";
            this.btnArrive.Click += new System.EventHandler(this.btnArrive_Click);
            // lblDepartTime
            this.lblDepartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDepartTime.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblDepartTime.Location = new System.Drawing.Point(-8, 92);
            this.lblDepartTime.Name = "lblDepartTime";
            this.lblDepartTime.Size = new System.Drawing.Size(96, 16);
            this.lblDepartTime.Text = "Sched Depart:";
            this.lblDepartTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblArriveTime
            this.lblArriveTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblArriveTime.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblArriveTime.Location = new System.Drawing.Point(-8, 60);
            this.lblArriveTime.Name = "lblArriveTime";
            this.lblArriveTime.Size = new System.Drawing.Size(96, 16);
            this.lblArriveTime.Text = "Sched Arrive:";
            this.lblArriveTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblStopDetailsName
            this.lblStopDetailsName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStopDetailsName.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblStopDetailsName.Location = new System.Drawing.Point(-7, 35);
            this.lblStopDetailsName.Name = "lblStopDetailsName";
            this.lblStopDetailsName.Size = new System.Drawing.Size(96, 16);
            this.lblStopDetailsName.Text = "Name:";
            this.lblStopDetailsName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // lblStopDetailsId
            this.lblStopDetailsId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStopDetailsId.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblStopDetailsId.Location = new System.Drawing.Point(-8, 3);
            this.lblStopDetailsId.Name = "lblStopDetailsId";
            this.lblStopDetailsId.Size = new System.Drawing.Size(96, 16);
            this.lblStopDetailsId.Text = "Stop Id:";
            this.lblStopDetailsId.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // tpInstructions
            this.tpInstructions.Controls.Add(this.alStopInstructions);
            this.tpInstructions.Location = new System.Drawing.Point(0, 0);
            this.tpInstructions.Name = "tpInstructions";
            this.tpInstructions.Size = new System.Drawing.Size(232, 239);
            this.tpInstructions.Tag = "2";
            this.tpInstructions.Text = "Instructions";
            // alStopInstructions
            ((System.Collections.CollectionBase)(this.alStopInstructions.DataRows)).Clear();
            this.alStopInstructions.Location = new System.Drawing.Point(3, 0);
            this.alStopInstructions.Name = "alStopInstructions";
            this.alStopInstructions.Size = new System.Drawing.Size(234, 239);
            this.alStopInstructions.TabIndex = 1;
            this.alStopInstructions.Templates.Add(this.rowTemplate3);
            // rowTemplate3
            this.rowTemplate3.CellTemplates.Add(this.textCell81);
            this.rowTemplate3.CellTemplates.Add(this.textCell82);
            this.rowTemplate3.CellTemplates.Add(this.textCell83);
            this.rowTemplate3.CellTemplates.Add(this.separatorCell3);
            this.rowTemplate3.CellTemplates.Add(this.textCell85);
            this.rowTemplate3.Height = 76;
            this.rowTemplate3.Name = "rowTemplate3";
            // textCell81
            this.textCell81.BackColor = System.Drawing.Color.Gray;
            this.textCell81.CellSource.ColumnName = "Type";
            this.textCell81.DesignName = "textCell81";
            this.textCell81.ForeColor = System.Drawing.Color.White;
            this.textCell81.Location = new System.Drawing.Point(0, 0);
            this.textCell81.Size = new System.Drawing.Size(-1, 19);
            // textCell82
            this.textCell82.BackColor = System.Drawing.Color.Gray;
            this.textCell82.CellSource.ColumnName = "STI";
            this.textCell82.DesignName = "textCell82";
            this.textCell82.ForeColor = System.Drawing.Color.White;
            this.textCell82.Location = new System.Drawing.Point(0, 37);
            this.textCell82.Size = new System.Drawing.Size(234, 19);
            // textCell83
            this.textCell83.BackColor = System.Drawing.Color.Gray;
            this.textCell83.CellSource.ColumnName = "SID";
            this.textCell83.DesignName = "textCell83";
            this.textCell83.ForeColor = System.Drawing.Color.White;
            this.textCell83.Location = new System.Drawing.Point(0, 56);
            this.textCell83.Size = new System.Drawing.Size(-1, 18);
            // separatorCell3
            this.separatorCell3.BackColor = System.Drawing.Color.Black;
            this.separatorCell3.DesignName = "separatorCell3";
            this.separatorCell3.Location = new System.Drawing.Point(0, 74);
            this.separatorCell3.Size = new System.Drawing.Size(-1, 3);
            // textCell85
            this.textCell85.BackColor = System.Drawing.Color.Gray;
            this.textCell85.CellSource.ColumnName = "Comments";
            this.textCell85.DesignName = "textCell85";
            this.textCell85.ForeColor = System.Drawing.Color.White;
            this.textCell85.Location = new System.Drawing.Point(0, 18);
            this.textCell85.Size = new System.Drawing.Size(-1, 19);
            // tpDelivery_Packages
            this.tpDelivery_Packages.BackColor = System.Drawing.Color.Yellow;
            this.tpDelivery_Packages.Controls.Add(this.lblDlvScan);
            this.tpDelivery_Packages.Controls.Add(this.lblDlvCnt);
            this.tpDelivery_Packages.Controls.Add(this.tvShipments);
            this.tpDelivery_Packages.Location = new System.Drawing.Point(0, 0);
            this.tpDelivery_Packages.Name = "tpDelivery_Packages";
            this.tpDelivery_Packages.Size = new System.Drawing.Size(240, 242);
            this.tpDelivery_Packages.Tag = "3";
            this.tpDelivery_Packages.Text = "Deliver";
            // lblDlvScan
            this.lblDlvScan.Location = new System.Drawing.Point(158, 224);
            this.lblDlvScan.Name = "lblDlvScan";
            this.lblDlvScan.Size = new System.Drawing.Size(75, 16);
            this.lblDlvScan.Text = "Scanned:";
            this.lblDlvScan.Visible = false;
            // lblDlvCnt
            this.lblDlvCnt.Location = new System.Drawing.Point(3, 224);
            this.lblDlvCnt.Name = "lblDlvCnt";
            this.lblDlvCnt.Size = new System.Drawing.Size(59, 16);
            this.lblDlvCnt.Text = "Count:";
            this.lblDlvCnt.Visible = false;
            // tpDelivery_Parts
            this.tpDelivery_Parts.Controls.Add(this.lvShipmentDetails);
            this.tpDelivery_Parts.Location = new System.Drawing.Point(0, 0);
            this.tpDelivery_Parts.Name = "tpDelivery_Parts";
            this.tpDelivery_Parts.Size = new System.Drawing.Size(240, 242);
            this.tpDelivery_Parts.Tag = "4";
            this.tpDelivery_Parts.Text = "Deliver";
            // lvShipmentDetails
            this.lvShipmentDetails.Columns.Add(this.columnHeader4);
            this.lvShipmentDetails.Columns.Add(this.columnHeader5);
            this.lvShipmentDetails.Columns.Add(this.columnHeader6);
            this.lvShipmentDetails.Columns.Add(this.columnHeader7);
            this.lvShipmentDetails.ContextMenu = this.cmShipmentDetails;
            this.lvShipmentDetails.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lvShipmentDetails.FullRowSelect = true;
            this.lvShipmentDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvShipmentDetails.Location = new System.Drawing.Point(3, 3);
            this.lvShipmentDetails.Name = "lvShipmentDetails";
            this.lvShipmentDetails.Size = new System.Drawing.Size(234, 236);
            this.lvShipmentDetails.TabIndex = 12;
            this.lvShipmentDetails.View = System.Windows.Forms.View.Details;
            // columnHeader4
            this.columnHeader4.Text = "Part #";
            this.columnHeader4.Width = 64;
            // columnHeader5
            this.columnHeader5.Text = "Desc";
            this.columnHeader5.Width = 105;
            // columnHeader6
            this.columnHeader6.Text = "Qty";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader6.Width = 36;
            // columnHeader7
            this.columnHeader7.Text = "Unloaded";
            this.columnHeader7.Width = 60;
            // cmShipmentDetails
            this.cmShipmentDetails.MenuItems.Add(this.miUnloadDetails);
            this.cmShipmentDetails.MenuItems.Add(this.miViewPartDetails);
            this.cmShipmentDetails.MenuItems.Add(this.miCapturePartImage);
            this.cmShipmentDetails.MenuItems.Add(this.miProcessReturn);
            // miUnloadDetails
            this.miUnloadDetails.Text = "Unload Details";
            this.miUnloadDetails.Click += new System.EventHandler(this.miUnloadDetails_Click);
            // miViewPartDetails
            this.miViewPartDetails.Text = "View Details";
            this.miViewPartDetails.Click += new System.EventHandler(this.miViewPartDetails_Click);
            // miCapturePartImage
            this.miCapturePartImage.Enabled = false;
            this.miCapturePartImage.Text = "Capture Image";
            this.miCapturePartImage.Click += new System.EventHandler(this.miCapturePartImage_Click);
            // miProcessReturn
            this.miProcessReturn.Text = "Process Return";
            this.miProcessReturn.Click += new System.EventHandler(this.miProcessReturn_Click);
            // tpDelivery_PD
            this.tpDelivery_PD.Controls.Add(this.tcPDShipDel);
            this.tpDelivery_PD.Location = new System.Drawing.Point(0, 0);
            this.tpDelivery_PD.Name = "tpDelivery_PD";
            this.tpDelivery_PD.Size = new System.Drawing.Size(240, 242);
            this.tpDelivery_PD.Tag = "5";
            this.tpDelivery_PD.Text = "Deliver";
            // tcPDShipDel
            this.tcPDShipDel.BackColor = System.Drawing.Color.Gray;
            this.tcPDShipDel.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("tcPDShipDel.BackgroundImage")));
            this.tcPDShipDel.BmpArrowNext = ((System.Drawing.Bitmap)(resources.GetObject("tcPDShipDel.BmpArrowNext")));
            this.tcPDShipDel.BmpArrowPrevious = ((System.Drawing.Bitmap)(resources.GetObject("tcPDShipDel.BmpArrowPrevious")));
            this.tcPDShipDel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPDShipDel.ForeColor = System.Drawing.Color.White;
            this.tcPDShipDel.Location = new System.Drawing.Point(0, 0);
            this.tcPDShipDel.Name = "tcPDShipDel";
            this.tcPDShipDel.SelectedIndex = 0;
            this.tcPDShipDel.Size = new System.Drawing.Size(240, 242);
            this.tcPDShipDel.TabIndex = 0;
            this.tcPDShipDel.TabPages.Add(this.tpUnload);
            this.tcPDShipDel.TabPages.Add(this.tpUnloaded);
            this.tcPDShipDel.TabSpacing = 5;
            this.tcPDShipDel.Text = "tabControl1";
            this.tcPDShipDel.ToolbarSize = new System.Drawing.Size(240, 29);
            // tpUnload
            this.tpUnload.BackColor = System.Drawing.Color.Gray;
            this.tpUnload.Controls.Add(this.lblDelvShipCount);
            this.tpUnload.Controls.Add(this.lblDelvShipScanCount);
            this.tpUnload.Controls.Add(this.tvPDShipDelv);
            this.tpUnload.Location = new System.Drawing.Point(0, 0);
            this.tpUnload.Name = "tpUnload";
            this.tpUnload.Size = new System.Drawing.Size(240, 213);
            this.tpUnload.TabItem.BackColor = System.Drawing.Color.Gray;
            this.tpUnload.TabItem.CustomSize = new System.Drawing.Size(115, 20);
            this.tpUnload.TabItem.FocusedFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpUnload.TabItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpUnload.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault")));
            this.tpUnload.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed")));
            this.tpUnload.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.tpUnload.TabItem.Name = "";
            this.tpUnload.TabItem.StretchImage = true;
            this.tpUnload.TabItem.Text = "Needs Unloading";
            // lblDelvShipCount
            this.lblDelvShipCount.Location = new System.Drawing.Point(0, 195);
            this.lblDelvShipCount.Name = "lblDelvShipCount";
            this.lblDelvShipCount.Size = new System.Drawing.Size(59, 18);
            this.lblDelvShipCount.Text = "Count:";
            this.lblDelvShipCount.Visible = false;
            // lblDelvShipScanCount
            this.lblDelvShipScanCount.Location = new System.Drawing.Point(158, 195);
            this.lblDelvShipScanCount.Name = "lblDelvShipScanCount";
            this.lblDelvShipScanCount.Size = new System.Drawing.Size(75, 18);
            this.lblDelvShipScanCount.Text = "Scanned:";
            this.lblDelvShipScanCount.Visible = false;
            // tvPDShipDelv
            this.tvPDShipDelv.BackColor = System.Drawing.Color.Gray;
            this.tvPDShipDelv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvPDShipDelv.ContextMenu = this.cmPDDelivery;
            this.tvPDShipDelv.GridLines = false;
            this.tvPDShipDelv.Location = new System.Drawing.Point(0, 0);
            this.tvPDShipDelv.Name = "tvPDShipDelv";
            this.tvPDShipDelv.SelectionMode = Resco.Controls.AdvancedTree.SelectionMode.MultiExtended;
            this.tvPDShipDelv.ShowScrollbar = false;
            this.tvPDShipDelv.Size = new System.Drawing.Size(240, 195);
            this.tvPDShipDelv.TabIndex = 0;
            this.tvPDShipDelv.Templates.Add(this.Shipment);
            this.tvPDShipDelv.Templates.Add(this.Shipment_Selected);
            this.tvPDShipDelv.Templates.Add(this.Package);
            this.tvPDShipDelv.Templates.Add(this.Package_Selected);
            this.tvPDShipDelv.TouchScrolling = true;
            // cmPDDelivery
            this.cmPDDelivery.MenuItems.Add(this.miUpdate);
            this.cmPDDelivery.MenuItems.Add(this.miViewDtls);
            this.cmPDDelivery.MenuItems.Add(this.miCaptureImage);
            this.cmPDDelivery.MenuItems.Add(this.miGoodsCondition);
            this.cmPDDelivery.MenuItems.Add(this.miUnloadAll);
            this.cmPDDelivery.MenuItems.Add(this.miCaptureSCM);
            this.cmPDDelivery.MenuItems.Add(this.miFilter);
            this.cmPDDelivery.Popup += new System.EventHandler(this.cmPDDelivery_Popup);
            // miUpdate
            this.miUpdate.Text = "Update";
            this.miUpdate.Click += new System.EventHandler(this.miUpdate_Click);
            // miViewDtls
            this.miViewDtls.Text = "View Details";
            this.miViewDtls.Click += new System.EventHandler(this.miViewDtls_Click);
            // miCaptureImage
            this.miCaptureImage.Enabled = false;
            this.miCaptureImage.Text = "Capture Image";
            this.miCaptureImage.Click += new System.EventHandler(this.miCaptureImage_Click);
            // miGoodsCondition
            this.miGoodsCondition.Enabled = false;
            this.miGoodsCondition.Text = "Goods Condition";
            this.miGoodsCondition.Click += new System.EventHandler(this.miGoodsCondition_Click);
            // miUnloadAll
            this.miUnloadAll.Text = "Full Trailer Delivery";
            this.miUnloadAll.Click += new System.EventHandler(this.miUnloadAll_Click);
            // miCaptureSCM
            this.miCaptureSCM.Enabled = false;
            this.miCaptureSCM.Text = "Capture SCM Doc";
            this.miCaptureSCM.Click += new System.EventHandler(this.miCaptureSCM_Click);
            // miFilter
            this.miFilter.Text = "Search";
            this.miFilter.Click += new System.EventHandler(this.miFilter_Click);
            // Shipment
            this.Shipment.BackColor = System.Drawing.Color.Gray;
            this.Shipment.CellTemplates.Add(this.textCell2);
            this.Shipment.CellTemplates.Add(this.Begin);
            this.Shipment.CellTemplates.Add(this.TextCell1);
            this.Shipment.CellTemplates.Add(this.TextCell3);
            this.Shipment.CellTemplates.Add(this.TextCell4);
            this.Shipment.ForeColor = System.Drawing.Color.White;
            this.Shipment.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.Shipment.Height = 91;
            this.Shipment.Name = "Shipment";
            this.Shipment.UseTemplateBackground = true;
            // textCell2
            this.textCell2.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell2.CellSource.ColumnName = "Shipment";
            this.textCell2.DesignName = "textCell2";
            this.textCell2.Location = new System.Drawing.Point(1, 0);
            this.textCell2.Name = "Shipment";
            this.textCell2.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell2.Size = new System.Drawing.Size(207, 24);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // Begin
            this.Begin.CellSource.ColumnName = "Begin";
            this.Begin.DesignName = "Begin";
            this.Begin.Location = new System.Drawing.Point(0, 24);
            this.Begin.Name = "Begin";
            this.Begin.SelectedBackColor = System.Drawing.Color.Maroon;
            this.Begin.Size = new System.Drawing.Size(212, 18);
            // TextCell1
            this.TextCell1.CellSource.ColumnName = "Pieces";
            this.TextCell1.DesignName = "TextCell1";
            this.TextCell1.Location = new System.Drawing.Point(0, 43);
            this.TextCell1.Name = "Pieces";
            this.TextCell1.SelectedBackColor = System.Drawing.Color.Maroon;
            this.TextCell1.Size = new System.Drawing.Size(206, 15);
            // TextCell3
            this.TextCell3.CellSource.ColumnName = "Weight";
            this.TextCell3.DesignName = "TextCell3";
            this.TextCell3.Location = new System.Drawing.Point(0, 59);
            this.TextCell3.Name = "Weight";
            this.TextCell3.SelectedBackColor = System.Drawing.Color.Maroon;
            this.TextCell3.Size = new System.Drawing.Size(207, 15);
            // TextCell4
            this.TextCell4.CellSource.ColumnName = "Cube";
            this.TextCell4.DesignName = "TextCell4";
            this.TextCell4.Location = new System.Drawing.Point(0, 74);
            this.TextCell4.Name = "Cube";
            this.TextCell4.SelectedBackColor = System.Drawing.Color.Maroon;
            this.TextCell4.Size = new System.Drawing.Size(204, 15);
            // Shipment_Selected
            this.Shipment_Selected.BackColor = System.Drawing.Color.Maroon;
            this.Shipment_Selected.CellTemplates.Add(this.textCell7);
            this.Shipment_Selected.CellTemplates.Add(this.textCell24);
            this.Shipment_Selected.CellTemplates.Add(this.textCell25);
            this.Shipment_Selected.CellTemplates.Add(this.textCell26);
            this.Shipment_Selected.CellTemplates.Add(this.textCell27);
            this.Shipment_Selected.ForeColor = System.Drawing.Color.White;
            this.Shipment_Selected.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.Shipment_Selected.Height = 91;
            this.Shipment_Selected.Name = "Shipment_Selected";
            // textCell7
            this.textCell7.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell7.CellSource.ColumnName = "Shipment";
            this.textCell7.DesignName = "textCell7";
            this.textCell7.Location = new System.Drawing.Point(1, 1);
            this.textCell7.Size = new System.Drawing.Size(207, 24);
            this.textCell7.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // textCell24
            this.textCell24.CellSource.ColumnName = "Begin";
            this.textCell24.DesignName = "textCell24";
            this.textCell24.Location = new System.Drawing.Point(0, 26);
            this.textCell24.Size = new System.Drawing.Size(210, 18);
            // textCell25
            this.textCell25.CellSource.ColumnName = "Pieces";
            this.textCell25.DesignName = "textCell25";
            this.textCell25.Location = new System.Drawing.Point(0, 42);
            this.textCell25.Size = new System.Drawing.Size(206, 15);
            // textCell26
            this.textCell26.CellSource.ColumnName = "Weight";
            this.textCell26.DesignName = "textCell26";
            this.textCell26.Location = new System.Drawing.Point(0, 57);
            this.textCell26.Size = new System.Drawing.Size(206, 15);
            // textCell27
            this.textCell27.CellSource.ColumnName = "Cube";
            this.textCell27.DesignName = "textCell27";
            this.textCell27.Location = new System.Drawing.Point(0, 73);
            this.textCell27.Size = new System.Drawing.Size(204, 15);
            // Package
            this.Package.BackColor = System.Drawing.Color.Gray;
            this.Package.CellTemplates.Add(this.textCell28);
            this.Package.CellTemplates.Add(this.textCell29);
            this.Package.CellTemplates.Add(this.textCell48);
            this.Package.CellTemplates.Add(this.textCell49);
            this.Package.ForeColor = System.Drawing.Color.White;
            this.Package.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.Package.Height = 60;
            this.Package.Name = "Package";
            // textCell28
            this.textCell28.CellSource.ColumnName = "Package";
            this.textCell28.DesignName = "textCell28";
            this.textCell28.Location = new System.Drawing.Point(0, 0);
            this.textCell28.Name = "Package";
            this.textCell28.Size = new System.Drawing.Size(166, 16);
            // textCell29
            this.textCell29.CellSource.ColumnName = "PkgPcs";
            this.textCell29.DesignName = "textCell29";
            this.textCell29.Location = new System.Drawing.Point(0, 16);
            this.textCell29.Name = "PkgPcs";
            this.textCell29.Size = new System.Drawing.Size(208, 15);
            // textCell48
            this.textCell48.CellSource.ColumnName = "PkgWgt";
            this.textCell48.DesignName = "textCell48";
            this.textCell48.Location = new System.Drawing.Point(0, 30);
            this.textCell48.Name = "PkgWgt";
            this.textCell48.Size = new System.Drawing.Size(206, 15);
            // textCell49
            this.textCell49.CellSource.ColumnName = "PkgCube";
            this.textCell49.DesignName = "textCell49";
            this.textCell49.Location = new System.Drawing.Point(0, 44);
            this.textCell49.Name = "PkgCube";
            this.textCell49.Size = new System.Drawing.Size(207, 15);
            // Package_Selected
            this.Package_Selected.BackColor = System.Drawing.Color.Maroon;
            this.Package_Selected.CellTemplates.Add(this.textCell50);
            this.Package_Selected.CellTemplates.Add(this.textCell51);
            this.Package_Selected.CellTemplates.Add(this.textCell52);
            this.Package_Selected.CellTemplates.Add(this.textCell53);
            this.Package_Selected.ForeColor = System.Drawing.Color.White;
            this.Package_Selected.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.Package_Selected.Height = 70;
            this.Package_Selected.Name = "Package_Selected";
            // textCell50
            this.textCell50.CellSource.ColumnName = "Package";
            this.textCell50.DesignName = "textCell50";
            this.textCell50.Location = new System.Drawing.Point(0, 0);
            this.textCell50.Size = new System.Drawing.Size(166, 16);
            // textCell51
            this.textCell51.CellSource.ColumnName = "PkgPcs";
            this.textCell51.DesignName = "textCell51";
            this.textCell51.Location = new System.Drawing.Point(0, 19);
            this.textCell51.Size = new System.Drawing.Size(205, 15);
            // textCell52
            this.textCell52.CellSource.ColumnName = "PkgWgt";
            this.textCell52.DesignName = "textCell52";
            this.textCell52.Location = new System.Drawing.Point(0, 37);
            this.textCell52.Size = new System.Drawing.Size(207, 15);
            // textCell53
            this.textCell53.CellSource.ColumnName = "PkgCube";
            this.textCell53.DesignName = "textCell53";
            this.textCell53.Location = new System.Drawing.Point(0, 53);
            this.textCell53.Size = new System.Drawing.Size(206, 15);
            // tpUnloaded
            this.tpUnloaded.BackColor = System.Drawing.Color.Gray;
            this.tpUnloaded.Controls.Add(this.lblDelvUnlddShipCount);
            this.tpUnloaded.Controls.Add(this.lblDelvUnlddShipScanCount);
            this.tpUnloaded.Controls.Add(this.tvPDShipDelv_Unloaded);
            this.tpUnloaded.Location = new System.Drawing.Point(0, 0);
            this.tpUnloaded.Name = "tpUnloaded";
            this.tpUnloaded.Size = new System.Drawing.Size(240, 213);
            this.tpUnloaded.TabItem.BackColor = System.Drawing.Color.Gray;
            this.tpUnloaded.TabItem.CustomSize = new System.Drawing.Size(120, 20);
            this.tpUnloaded.TabItem.FocusedFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpUnloaded.TabItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpUnloaded.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault1")));
            this.tpUnloaded.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed1")));
            this.tpUnloaded.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.tpUnloaded.TabItem.Name = "";
            this.tpUnloaded.TabItem.StretchImage = true;
            this.tpUnloaded.TabItem.Text = "Unloaded Shipments";
            // lblDelvUnlddShipCount
            this.lblDelvUnlddShipCount.Location = new System.Drawing.Point(0, 195);
            this.lblDelvUnlddShipCount.Name = "lblDelvUnlddShipCount";
            this.lblDelvUnlddShipCount.Size = new System.Drawing.Size(59, 18);
            this.lblDelvUnlddShipCount.Text = "Count:";
            this.lblDelvUnlddShipCount.Visible = false;
            // lblDelvUnlddShipScanCount
            this.lblDelvUnlddShipScanCount.Location = new System.Drawing.Point(161, 195);
            this.lblDelvUnlddShipScanCount.Name = "lblDelvUnlddShipScanCount";
            this.lblDelvUnlddShipScanCount.Size = new System.Drawing.Size(76, 18);
            this.lblDelvUnlddShipScanCount.Text = "Scanned:";
            this.lblDelvUnlddShipScanCount.Visible = false;
            // tvPDShipDelv_Unloaded
            this.tvPDShipDelv_Unloaded.BackColor = System.Drawing.Color.Gray;
            this.tvPDShipDelv_Unloaded.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvPDShipDelv_Unloaded.ContextMenu = this.cmPDDelivery;
            this.tvPDShipDelv_Unloaded.GridLines = false;
            this.tvPDShipDelv_Unloaded.Location = new System.Drawing.Point(0, 0);
            this.tvPDShipDelv_Unloaded.Name = "tvPDShipDelv_Unloaded";
            this.tvPDShipDelv_Unloaded.SelectionMode = Resco.Controls.AdvancedTree.SelectionMode.MultiExtended;
            this.tvPDShipDelv_Unloaded.ShowScrollbar = false;
            this.tvPDShipDelv_Unloaded.Size = new System.Drawing.Size(240, 195);
            this.tvPDShipDelv_Unloaded.TabIndex = 1;
            this.tvPDShipDelv_Unloaded.Templates.Add(this.nodeTemplate1);
            this.tvPDShipDelv_Unloaded.Templates.Add(this.nodeTemplate2);
            this.tvPDShipDelv_Unloaded.Templates.Add(this.nodeTemplate7);
            this.tvPDShipDelv_Unloaded.Templates.Add(this.nodeTemplate8);
            this.tvPDShipDelv_Unloaded.TouchScrolling = true;
            // nodeTemplate1
            this.nodeTemplate1.BackColor = System.Drawing.Color.Gray;
            this.nodeTemplate1.CellTemplates.Add(this.textCell5);
            this.nodeTemplate1.CellTemplates.Add(this.textCell6);
            this.nodeTemplate1.CellTemplates.Add(this.textCell9);
            this.nodeTemplate1.CellTemplates.Add(this.textCell10);
            this.nodeTemplate1.CellTemplates.Add(this.textCell11);
            this.nodeTemplate1.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate1.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate1.Height = 91;
            this.nodeTemplate1.Name = "nodeTemplate1";
            this.nodeTemplate1.UseTemplateBackground = true;
            // textCell5
            this.textCell5.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell5.CellSource.ColumnName = "Shipment";
            this.textCell5.DesignName = "textCell5";
            this.textCell5.Location = new System.Drawing.Point(1, 0);
            this.textCell5.Name = "Shipment";
            this.textCell5.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell5.Size = new System.Drawing.Size(207, 24);
            this.textCell5.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // textCell6
            this.textCell6.CellSource.ColumnName = "Begin";
            this.textCell6.DesignName = "textCell6";
            this.textCell6.Location = new System.Drawing.Point(0, 24);
            this.textCell6.Name = "Begin";
            this.textCell6.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell6.Size = new System.Drawing.Size(212, 18);
            // textCell9
            this.textCell9.CellSource.ColumnName = "Pieces";
            this.textCell9.DesignName = "textCell9";
            this.textCell9.Location = new System.Drawing.Point(0, 43);
            this.textCell9.Name = "Pieces";
            this.textCell9.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell9.Size = new System.Drawing.Size(206, 15);
            // textCell10
            this.textCell10.CellSource.ColumnName = "Weight";
            this.textCell10.DesignName = "textCell10";
            this.textCell10.Location = new System.Drawing.Point(0, 59);
            this.textCell10.Name = "Weight";
            this.textCell10.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell10.Size = new System.Drawing.Size(207, 15);
            // textCell11
            this.textCell11.CellSource.ColumnName = "Cube";
            this.textCell11.DesignName = "textCell11";
            this.textCell11.Location = new System.Drawing.Point(0, 74);
            this.textCell11.Name = "Cube";
            this.textCell11.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell11.Size = new System.Drawing.Size(204, 15);
            // nodeTemplate2
            this.nodeTemplate2.BackColor = System.Drawing.Color.Maroon;
            this.nodeTemplate2.CellTemplates.Add(this.textCell12);
            this.nodeTemplate2.CellTemplates.Add(this.textCell30);
            this.nodeTemplate2.CellTemplates.Add(this.textCell31);
            this.nodeTemplate2.CellTemplates.Add(this.textCell32);
            this.nodeTemplate2.CellTemplates.Add(this.textCell33);
            this.nodeTemplate2.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate2.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate2.Height = 91;
            this.nodeTemplate2.Name = "nodeTemplate2";
            // textCell12
            this.textCell12.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell12.CellSource.ColumnName = "Shipment";
            this.textCell12.DesignName = "textCell12";
            this.textCell12.Location = new System.Drawing.Point(1, 1);
            this.textCell12.Size = new System.Drawing.Size(207, 24);
            this.textCell12.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // textCell30
            this.textCell30.CellSource.ColumnName = "Begin";
            this.textCell30.DesignName = "textCell30";
            this.textCell30.Location = new System.Drawing.Point(0, 26);
            this.textCell30.Size = new System.Drawing.Size(210, 18);
            // textCell31
            this.textCell31.CellSource.ColumnName = "Pieces";
            this.textCell31.DesignName = "textCell31";
            this.textCell31.Location = new System.Drawing.Point(0, 42);
            this.textCell31.Size = new System.Drawing.Size(206, 15);
            // textCell32
            this.textCell32.CellSource.ColumnName = "Weight";
            this.textCell32.DesignName = "textCell32";
            this.textCell32.Location = new System.Drawing.Point(0, 57);
            this.textCell32.Size = new System.Drawing.Size(206, 15);
            // textCell33
            this.textCell33.CellSource.ColumnName = "Cube";
            this.textCell33.DesignName = "textCell33";
            this.textCell33.Location = new System.Drawing.Point(0, 73);
            this.textCell33.Size = new System.Drawing.Size(204, 15);
            // nodeTemplate7
            this.nodeTemplate7.BackColor = System.Drawing.Color.Gray;
            this.nodeTemplate7.CellTemplates.Add(this.textCell34);
            this.nodeTemplate7.CellTemplates.Add(this.textCell35);
            this.nodeTemplate7.CellTemplates.Add(this.textCell54);
            this.nodeTemplate7.CellTemplates.Add(this.textCell55);
            this.nodeTemplate7.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate7.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate7.Height = 60;
            this.nodeTemplate7.Name = "nodeTemplate7";
            // textCell34
            this.textCell34.CellSource.ColumnName = "Package";
            this.textCell34.DesignName = "textCell34";
            this.textCell34.Location = new System.Drawing.Point(0, 0);
            this.textCell34.Name = "Package";
            this.textCell34.Size = new System.Drawing.Size(166, 16);
            // textCell35
            this.textCell35.CellSource.ColumnName = "PkgPcs";
            this.textCell35.DesignName = "textCell35";
            this.textCell35.Location = new System.Drawing.Point(0, 16);
            this.textCell35.Name = "PkgPcs";
            this.textCell35.Size = new System.Drawing.Size(208, 15);
            // textCell54
            this.textCell54.CellSource.ColumnName = "PkgWgt";
            this.textCell54.DesignName = "textCell54";
            this.textCell54.Location = new System.Drawing.Point(0, 30);
            this.textCell54.Name = "PkgWgt";
            this.textCell54.Size = new System.Drawing.Size(206, 15);
            // textCell55
            this.textCell55.CellSource.ColumnName = "PkgCube";
            this.textCell55.DesignName = "textCell55";
            this.textCell55.Location = new System.Drawing.Point(0, 44);
            this.textCell55.Name = "PkgCube";
            this.textCell55.Size = new System.Drawing.Size(207, 15);
            // nodeTemplate8
            this.nodeTemplate8.BackColor = System.Drawing.Color.Maroon;
            this.nodeTemplate8.CellTemplates.Add(this.textCell56);
            this.nodeTemplate8.CellTemplates.Add(this.textCell57);
            this.nodeTemplate8.CellTemplates.Add(this.textCell58);
            this.nodeTemplate8.CellTemplates.Add(this.textCell59);
            this.nodeTemplate8.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate8.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate8.Height = 70;
            this.nodeTemplate8.Name = "nodeTemplate8";
            // textCell56
            this.textCell56.CellSource.ColumnName = "Package";
            this.textCell56.DesignName = "textCell56";
            this.textCell56.Location = new System.Drawing.Point(0, 0);
            this.textCell56.Size = new System.Drawing.Size(166, 16);
            // textCell57
            this.textCell57.CellSource.ColumnName = "PkgPcs";
            this.textCell57.DesignName = "textCell57";
            this.textCell57.Location = new System.Drawing.Point(0, 19);
            this.textCell57.Size = new System.Drawing.Size(205, 15);
            // textCell58
            this.textCell58.CellSource.ColumnName = "PkgWgt";
            this.textCell58.DesignName = "textCell58";
            this.textCell58.Location = new System.Drawing.Point(0, 37);
            this.textCell58.Size = new System.Drawing.Size(207, 15);
            // textCell59
            this.textCell59.CellSource.ColumnName = "PkgCube";
            this.textCell59.DesignName = "textCell59";
            this.textCell59.Location = new System.Drawing.Point(0, 53);
            this.textCell59.Size = new System.Drawing.Size(206, 15);
            // tpPickup_PD
            this.tpPickup_PD.Controls.Add(this.tcPDPickups);
            this.tpPickup_PD.Location = new System.Drawing.Point(0, 0);
            this.tpPickup_PD.Name = "tpPickup_PD";
            this.tpPickup_PD.Size = new System.Drawing.Size(232, 239);
            this.tpPickup_PD.Tag = "6";
            this.tpPickup_PD.Text = "Pickup";
            // tcPDPickups
            this.tcPDPickups.BackColor = System.Drawing.Color.Gray;
            this.tcPDPickups.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("tcPDPickups.BackgroundImage")));
            this.tcPDPickups.BmpArrowNext = ((System.Drawing.Bitmap)(resources.GetObject("tcPDPickups.BmpArrowNext")));
            this.tcPDPickups.BmpArrowPrevious = ((System.Drawing.Bitmap)(resources.GetObject("tcPDPickups.BmpArrowPrevious")));
            this.tcPDPickups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcPDPickups.ForeColor = System.Drawing.Color.White;
            this.tcPDPickups.Location = new System.Drawing.Point(0, 0);
            this.tcPDPickups.Name = "tcPDPickups";
            this.tcPDPickups.SelectedIndex = 0;
            this.tcPDPickups.Size = new System.Drawing.Size(232, 239);
            this.tcPDPickups.TabIndex = 1;
            this.tcPDPickups.TabPages.Add(this.tpPickups);
            this.tcPDPickups.TabPages.Add(this.tpPULoaded);
            this.tcPDPickups.TabSpacing = 5;
            this.tcPDPickups.Text = "tabControl1";
            this.tcPDPickups.ToolbarSize = new System.Drawing.Size(232, 29);
            // tpPickups
            this.tpPickups.BackColor = System.Drawing.Color.Gray;
            this.tpPickups.Controls.Add(this.lblPUShipScanCount);
            this.tpPickups.Controls.Add(this.lblPUShipCount);
            this.tpPickups.Controls.Add(this.tvPDShipPickup);
            this.tpPickups.Location = new System.Drawing.Point(0, 0);
            this.tpPickups.Name = "tpPickups";
            this.tpPickups.Size = new System.Drawing.Size(232, 210);
            this.tpPickups.TabItem.BackColor = System.Drawing.Color.Gray;
            this.tpPickups.TabItem.CustomSize = new System.Drawing.Size(115, 20);
            this.tpPickups.TabItem.FocusedFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpPickups.TabItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpPickups.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault2")));
            this.tpPickups.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed2")));
            this.tpPickups.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.tpPickups.TabItem.Name = "";
            this.tpPickups.TabItem.StretchImage = true;
            this.tpPickups.TabItem.Text = "Needs Loading";
            // lblPUShipScanCount
            this.lblPUShipScanCount.Location = new System.Drawing.Point(157, 195);
            this.lblPUShipScanCount.Name = "lblPUShipScanCount";
            this.lblPUShipScanCount.Size = new System.Drawing.Size(76, 18);
            this.lblPUShipScanCount.Text = "Scanned:";
            this.lblPUShipScanCount.Visible = false;
            // lblPUShipCount
            this.lblPUShipCount.Location = new System.Drawing.Point(0, 195);
            this.lblPUShipCount.Name = "lblPUShipCount";
            this.lblPUShipCount.Size = new System.Drawing.Size(60, 18);
            this.lblPUShipCount.Text = "Count:";
            this.lblPUShipCount.Visible = false;
            // tvPDShipPickup
            this.tvPDShipPickup.BackColor = System.Drawing.Color.Gray;
            this.tvPDShipPickup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvPDShipPickup.ContextMenu = this.cmPDPickup;
            this.tvPDShipPickup.GridLines = false;
            this.tvPDShipPickup.Location = new System.Drawing.Point(0, 3);
            this.tvPDShipPickup.Name = "tvPDShipPickup";
            this.tvPDShipPickup.SelectionMode = Resco.Controls.AdvancedTree.SelectionMode.MultiExtended;
            this.tvPDShipPickup.ShowScrollbar = false;
            this.tvPDShipPickup.Size = new System.Drawing.Size(240, 190);
            this.tvPDShipPickup.TabIndex = 1;
            this.tvPDShipPickup.Templates.Add(this.nodeTemplate3);
            this.tvPDShipPickup.Templates.Add(this.nodeTemplate4);
            this.tvPDShipPickup.Templates.Add(this.nodeTemplate9);
            this.tvPDShipPickup.Templates.Add(this.nodeTemplate10);
            this.tvPDShipPickup.TouchScrolling = true;
            // cmPDPickup
            this.cmPDPickup.MenuItems.Add(this.miPUUpdate);
            this.cmPDPickup.MenuItems.Add(this.miPUDetails);
            this.cmPDPickup.MenuItems.Add(this.miPUImage);
            this.cmPDPickup.MenuItems.Add(this.miPUGoodsCondition);
            this.cmPDPickup.MenuItems.Add(this.miLoadAll);
            this.cmPDPickup.Popup += new System.EventHandler(this.cmPDPickup_Popup);
            // miPUUpdate
            this.miPUUpdate.Text = "Update";
            this.miPUUpdate.Click += new System.EventHandler(this.miPUUpdate_Click);
            // miPUDetails
            this.miPUDetails.Text = "View Details";
            this.miPUDetails.Click += new System.EventHandler(this.miPUDetails_Click);
            // miPUImage
            this.miPUImage.Enabled = false;
            this.miPUImage.Text = "Capture Image";
            this.miPUImage.Click += new System.EventHandler(this.miPUImage_Click);
            // miPUGoodsCondition
            this.miPUGoodsCondition.Enabled = false;
            this.miPUGoodsCondition.Text = "Goods Condition";
            this.miPUGoodsCondition.Click += new System.EventHandler(this.miPUGoodsCondition_Click);
            // miLoadAll
            this.miLoadAll.Text = "Full Trailer Pickup";
            this.miLoadAll.Click += new System.EventHandler(this.miLoadAll_Click);
            // nodeTemplate3
            this.nodeTemplate3.BackColor = System.Drawing.Color.Gray;
            this.nodeTemplate3.CellTemplates.Add(this.textCell8);
            this.nodeTemplate3.CellTemplates.Add(this.textCell13);
            this.nodeTemplate3.CellTemplates.Add(this.textCell14);
            this.nodeTemplate3.CellTemplates.Add(this.textCell15);
            this.nodeTemplate3.CellTemplates.Add(this.textCell16);
            this.nodeTemplate3.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate3.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate3.Height = 91;
            this.nodeTemplate3.Name = "nodeTemplate3";
            this.nodeTemplate3.UseTemplateBackground = true;
            // textCell8
            this.textCell8.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell8.CellSource.ColumnName = "Shipment";
            this.textCell8.DesignName = "textCell8";
            this.textCell8.Location = new System.Drawing.Point(1, 0);
            this.textCell8.Name = "Shipment";
            this.textCell8.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell8.Size = new System.Drawing.Size(207, 24);
            this.textCell8.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // textCell13
            this.textCell13.CellSource.ColumnName = "Begin";
            this.textCell13.DesignName = "textCell13";
            this.textCell13.Location = new System.Drawing.Point(0, 24);
            this.textCell13.Name = "Begin";
            this.textCell13.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell13.Size = new System.Drawing.Size(212, 18);
            // textCell14
            this.textCell14.CellSource.ColumnName = "Pieces";
            this.textCell14.DesignName = "textCell14";
            this.textCell14.Location = new System.Drawing.Point(0, 43);
            this.textCell14.Name = "Pieces";
            this.textCell14.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell14.Size = new System.Drawing.Size(206, 15);
            // textCell15
            this.textCell15.CellSource.ColumnName = "Weight";
            this.textCell15.DesignName = "textCell15";
            this.textCell15.Location = new System.Drawing.Point(0, 59);
            this.textCell15.Name = "Weight";
            this.textCell15.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell15.Size = new System.Drawing.Size(207, 15);
            // textCell16
            this.textCell16.CellSource.ColumnName = "Cube";
            this.textCell16.DesignName = "textCell16";
            this.textCell16.Location = new System.Drawing.Point(0, 74);
            this.textCell16.Name = "Cube";
            this.textCell16.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell16.Size = new System.Drawing.Size(204, 15);
            // nodeTemplate4
            this.nodeTemplate4.BackColor = System.Drawing.Color.Maroon;
            this.nodeTemplate4.CellTemplates.Add(this.textCell17);
            this.nodeTemplate4.CellTemplates.Add(this.textCell36);
            this.nodeTemplate4.CellTemplates.Add(this.textCell37);
            this.nodeTemplate4.CellTemplates.Add(this.textCell38);
            this.nodeTemplate4.CellTemplates.Add(this.textCell39);
            this.nodeTemplate4.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate4.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate4.Height = 91;
            this.nodeTemplate4.Name = "nodeTemplate4";
            // textCell17
            this.textCell17.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell17.CellSource.ColumnName = "Shipment";
            this.textCell17.DesignName = "textCell17";
            this.textCell17.Location = new System.Drawing.Point(1, 1);
            this.textCell17.Size = new System.Drawing.Size(207, 24);
            this.textCell17.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // textCell36
            this.textCell36.CellSource.ColumnName = "Begin";
            this.textCell36.DesignName = "textCell36";
            this.textCell36.Location = new System.Drawing.Point(0, 26);
            this.textCell36.Size = new System.Drawing.Size(210, 18);
            // textCell37
            this.textCell37.CellSource.ColumnName = "Pieces";
            this.textCell37.DesignName = "textCell37";
            this.textCell37.Location = new System.Drawing.Point(0, 42);
            this.textCell37.Size = new System.Drawing.Size(206, 15);
            // textCell38
            this.textCell38.CellSource.ColumnName = "Weight";
            this.textCell38.DesignName = "textCell38";
            this.textCell38.Location = new System.Drawing.Point(0, 57);
            this.textCell38.Size = new System.Drawing.Size(206, 15);
            // textCell39
            this.textCell39.CellSource.ColumnName = "Cube";
            this.textCell39.DesignName = "textCell39";
            this.textCell39.Location = new System.Drawing.Point(0, 73);
            this.textCell39.Size = new System.Drawing.Size(204, 15);
            // nodeTemplate9
            this.nodeTemplate9.BackColor = System.Drawing.Color.Gray;
            this.nodeTemplate9.CellTemplates.Add(this.textCell40);
            this.nodeTemplate9.CellTemplates.Add(this.textCell41);
            this.nodeTemplate9.CellTemplates.Add(this.textCell60);
            this.nodeTemplate9.CellTemplates.Add(this.textCell61);
            this.nodeTemplate9.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate9.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate9.Height = 60;
            this.nodeTemplate9.Name = "nodeTemplate9";
            // textCell40
            this.textCell40.CellSource.ColumnName = "Package";
            this.textCell40.DesignName = "textCell40";
            this.textCell40.Location = new System.Drawing.Point(0, 0);
            this.textCell40.Name = "Package";
            this.textCell40.Size = new System.Drawing.Size(166, 16);
            // textCell41
            this.textCell41.CellSource.ColumnName = "PkgPcs";
            this.textCell41.DesignName = "textCell41";
            this.textCell41.Location = new System.Drawing.Point(0, 16);
            this.textCell41.Name = "PkgPcs";
            this.textCell41.Size = new System.Drawing.Size(208, 15);
            // textCell60
            this.textCell60.CellSource.ColumnName = "PkgWgt";
            this.textCell60.DesignName = "textCell60";
            this.textCell60.Location = new System.Drawing.Point(0, 30);
            this.textCell60.Name = "PkgWgt";
            this.textCell60.Size = new System.Drawing.Size(206, 15);
            // textCell61
            this.textCell61.CellSource.ColumnName = "PkgCube";
            this.textCell61.DesignName = "textCell61";
            this.textCell61.Location = new System.Drawing.Point(0, 44);
            this.textCell61.Name = "PkgCube";
            this.textCell61.Size = new System.Drawing.Size(207, 15);
            // nodeTemplate10
            this.nodeTemplate10.BackColor = System.Drawing.Color.Maroon;
            this.nodeTemplate10.CellTemplates.Add(this.textCell62);
            this.nodeTemplate10.CellTemplates.Add(this.textCell63);
            this.nodeTemplate10.CellTemplates.Add(this.textCell64);
            this.nodeTemplate10.CellTemplates.Add(this.textCell65);
            this.nodeTemplate10.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate10.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate10.Height = 70;
            this.nodeTemplate10.Name = "nodeTemplate10";
            // textCell62
            this.textCell62.CellSource.ColumnName = "Package";
            this.textCell62.DesignName = "textCell62";
            this.textCell62.Location = new System.Drawing.Point(0, 0);
            this.textCell62.Size = new System.Drawing.Size(166, 16);
            // textCell63
            this.textCell63.CellSource.ColumnName = "PkgPcs";
            this.textCell63.DesignName = "textCell63";
            this.textCell63.Location = new System.Drawing.Point(0, 19);
            this.textCell63.Size = new System.Drawing.Size(205, 15);
            // textCell64
            this.textCell64.CellSource.ColumnName = "PkgWgt";
            this.textCell64.DesignName = "textCell64";
            this.textCell64.Location = new System.Drawing.Point(0, 37);
            this.textCell64.Size = new System.Drawing.Size(207, 15);
            // textCell65
            this.textCell65.CellSource.ColumnName = "PkgCube";
            this.textCell65.DesignName = "textCell65";
            this.textCell65.Location = new System.Drawing.Point(0, 53);
            this.textCell65.Size = new System.Drawing.Size(206, 15);
            // tpPULoaded
            this.tpPULoaded.BackColor = System.Drawing.Color.Gray;
            this.tpPULoaded.Controls.Add(this.lblPULddShipScanCount);
            this.tpPULoaded.Controls.Add(this.lblPULddShipCount);
            this.tpPULoaded.Controls.Add(this.tvPDShipPickup_Loaded);
            this.tpPULoaded.Location = new System.Drawing.Point(0, 0);
            this.tpPULoaded.Name = "tpPULoaded";
            this.tpPULoaded.Size = new System.Drawing.Size(232, 210);
            this.tpPULoaded.TabItem.BackColor = System.Drawing.Color.Gray;
            this.tpPULoaded.TabItem.CustomSize = new System.Drawing.Size(120, 20);
            this.tpPULoaded.TabItem.FocusedFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpPULoaded.TabItem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.tpPULoaded.TabItem.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImageDefault3")));
            this.tpPULoaded.TabItem.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("resource.ImagePressed3")));
            this.tpPULoaded.TabItem.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
            this.tpPULoaded.TabItem.Name = "";
            this.tpPULoaded.TabItem.StretchImage = true;
            this.tpPULoaded.TabItem.Text = "Loaded Shipments";
            // lblPULddShipScanCount
            this.lblPULddShipScanCount.Location = new System.Drawing.Point(158, 195);
            this.lblPULddShipScanCount.Name = "lblPULddShipScanCount";
            this.lblPULddShipScanCount.Size = new System.Drawing.Size(79, 18);
            this.lblPULddShipScanCount.Text = "Scanned:";
            this.lblPULddShipScanCount.Visible = false;
            // lblPULddShipCount
            this.lblPULddShipCount.Location = new System.Drawing.Point(0, 195);
            this.lblPULddShipCount.Name = "lblPULddShipCount";
            this.lblPULddShipCount.Size = new System.Drawing.Size(60, 18);
            this.lblPULddShipCount.Text = "Count:";
            this.lblPULddShipCount.Visible = false;
            // tvPDShipPickup_Loaded
            this.tvPDShipPickup_Loaded.BackColor = System.Drawing.Color.Gray;
            this.tvPDShipPickup_Loaded.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvPDShipPickup_Loaded.ContextMenu = this.cmPDPickup;
            this.tvPDShipPickup_Loaded.GridLines = false;
            this.tvPDShipPickup_Loaded.Location = new System.Drawing.Point(0, -2);
            this.tvPDShipPickup_Loaded.Name = "tvPDShipPickup_Loaded";
            this.tvPDShipPickup_Loaded.SelectionMode = Resco.Controls.AdvancedTree.SelectionMode.MultiExtended;
            this.tvPDShipPickup_Loaded.ShowScrollbar = false;
            this.tvPDShipPickup_Loaded.Size = new System.Drawing.Size(240, 195);
            this.tvPDShipPickup_Loaded.TabIndex = 2;
            this.tvPDShipPickup_Loaded.Templates.Add(this.nodeTemplate5);
            this.tvPDShipPickup_Loaded.Templates.Add(this.nodeTemplate6);
            this.tvPDShipPickup_Loaded.Templates.Add(this.nodeTemplate11);
            this.tvPDShipPickup_Loaded.Templates.Add(this.nodeTemplate12);
            this.tvPDShipPickup_Loaded.TouchScrolling = true;
            // nodeTemplate5
            this.nodeTemplate5.BackColor = System.Drawing.Color.Gray;
            this.nodeTemplate5.CellTemplates.Add(this.textCell18);
            this.nodeTemplate5.CellTemplates.Add(this.textCell19);
            this.nodeTemplate5.CellTemplates.Add(this.textCell20);
            this.nodeTemplate5.CellTemplates.Add(this.textCell21);
            this.nodeTemplate5.CellTemplates.Add(this.textCell22);
            this.nodeTemplate5.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate5.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.Color.LightGray, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.DarkGray, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate5.Height = 91;
            this.nodeTemplate5.Name = "nodeTemplate5";
            this.nodeTemplate5.UseTemplateBackground = true;
            // textCell18
            this.textCell18.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell18.CellSource.ColumnName = "Shipment";
            this.textCell18.DesignName = "textCell18";
            this.textCell18.Location = new System.Drawing.Point(1, 0);
            this.textCell18.Name = "Shipment";
            this.textCell18.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell18.Size = new System.Drawing.Size(207, 24);
            this.textCell18.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // textCell19
            this.textCell19.CellSource.ColumnName = "Begin";
            this.textCell19.DesignName = "textCell19";
            this.textCell19.Location = new System.Drawing.Point(0, 24);
            this.textCell19.Name = "Begin";
            this.textCell19.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell19.Size = new System.Drawing.Size(212, 18);
            // textCell20
            this.textCell20.CellSource.ColumnName = "Pieces";
            this.textCell20.DesignName = "textCell20";
            this.textCell20.Location = new System.Drawing.Point(0, 43);
            this.textCell20.Name = "Pieces";
            this.textCell20.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell20.Size = new System.Drawing.Size(206, 15);
            // textCell21
            this.textCell21.CellSource.ColumnName = "Weight";
            this.textCell21.DesignName = "textCell21";
            this.textCell21.Location = new System.Drawing.Point(0, 59);
            this.textCell21.Name = "Weight";
            this.textCell21.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell21.Size = new System.Drawing.Size(207, 15);
            // textCell22
            this.textCell22.CellSource.ColumnName = "Cube";
            this.textCell22.DesignName = "textCell22";
            this.textCell22.Location = new System.Drawing.Point(0, 74);
            this.textCell22.Name = "Cube";
            this.textCell22.SelectedBackColor = System.Drawing.Color.Maroon;
            this.textCell22.Size = new System.Drawing.Size(204, 15);
            // nodeTemplate6
            this.nodeTemplate6.BackColor = System.Drawing.Color.Maroon;
            this.nodeTemplate6.CellTemplates.Add(this.textCell23);
            this.nodeTemplate6.CellTemplates.Add(this.textCell42);
            this.nodeTemplate6.CellTemplates.Add(this.textCell43);
            this.nodeTemplate6.CellTemplates.Add(this.textCell44);
            this.nodeTemplate6.CellTemplates.Add(this.textCell45);
            this.nodeTemplate6.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate6.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate6.Height = 91;
            this.nodeTemplate6.Name = "nodeTemplate6";
            // textCell23
            this.textCell23.Alignment = Resco.Controls.AdvancedTree.Alignment.MiddleLeft;
            this.textCell23.CellSource.ColumnName = "Shipment";
            this.textCell23.DesignName = "textCell23";
            this.textCell23.Location = new System.Drawing.Point(1, 1);
            this.textCell23.Size = new System.Drawing.Size(207, 24);
            this.textCell23.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            // textCell42
            this.textCell42.CellSource.ColumnName = "Begin";
            this.textCell42.DesignName = "textCell42";
            this.textCell42.Location = new System.Drawing.Point(0, 26);
            this.textCell42.Size = new System.Drawing.Size(210, 18);
            // textCell43
            this.textCell43.CellSource.ColumnName = "Pieces";
            this.textCell43.DesignName = "textCell43";
            this.textCell43.Location = new System.Drawing.Point(0, 42);
            this.textCell43.Size = new System.Drawing.Size(206, 15);
            // textCell44
            this.textCell44.CellSource.ColumnName = "Weight";
            this.textCell44.DesignName = "textCell44";
            this.textCell44.Location = new System.Drawing.Point(0, 57);
            this.textCell44.Size = new System.Drawing.Size(206, 15);
            // textCell45
            this.textCell45.CellSource.ColumnName = "Cube";
            this.textCell45.DesignName = "textCell45";
            this.textCell45.Location = new System.Drawing.Point(0, 73);
            this.textCell45.Size = new System.Drawing.Size(204, 15);
            // nodeTemplate11
            this.nodeTemplate11.BackColor = System.Drawing.Color.Gray;
            this.nodeTemplate11.CellTemplates.Add(this.textCell46);
            this.nodeTemplate11.CellTemplates.Add(this.textCell47);
            this.nodeTemplate11.CellTemplates.Add(this.textCell66);
            this.nodeTemplate11.CellTemplates.Add(this.textCell67);
            this.nodeTemplate11.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate11.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate11.Height = 60;
            this.nodeTemplate11.Name = "nodeTemplate11";
            // textCell46
            this.textCell46.CellSource.ColumnName = "Package";
            this.textCell46.DesignName = "textCell46";
            this.textCell46.Location = new System.Drawing.Point(0, 0);
            this.textCell46.Name = "Package";
            this.textCell46.Size = new System.Drawing.Size(166, 16);
            // textCell47
            this.textCell47.CellSource.ColumnName = "PkgPcs";
            this.textCell47.DesignName = "textCell47";
            this.textCell47.Location = new System.Drawing.Point(0, 16);
            this.textCell47.Name = "PkgPcs";
            this.textCell47.Size = new System.Drawing.Size(208, 15);
            // textCell66
            this.textCell66.CellSource.ColumnName = "PkgWgt";
            this.textCell66.DesignName = "textCell66";
            this.textCell66.Location = new System.Drawing.Point(0, 30);
            this.textCell66.Name = "PkgWgt";
            this.textCell66.Size = new System.Drawing.Size(206, 15);
            // textCell67
            this.textCell67.CellSource.ColumnName = "PkgCube";
            this.textCell67.DesignName = "textCell67";
            this.textCell67.Location = new System.Drawing.Point(0, 44);
            this.textCell67.Name = "PkgCube";
            this.textCell67.Size = new System.Drawing.Size(207, 15);
            // nodeTemplate12
            this.nodeTemplate12.BackColor = System.Drawing.Color.Maroon;
            this.nodeTemplate12.CellTemplates.Add(this.textCell68);
            this.nodeTemplate12.CellTemplates.Add(this.textCell69);
            this.nodeTemplate12.CellTemplates.Add(this.textCell70);
            this.nodeTemplate12.CellTemplates.Add(this.textCell71);
            this.nodeTemplate12.ForeColor = System.Drawing.Color.White;
            this.nodeTemplate12.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Vertical);
            this.nodeTemplate12.Height = 70;
            this.nodeTemplate12.Name = "nodeTemplate12";
            // textCell68
            this.textCell68.CellSource.ColumnName = "Package";
            this.textCell68.DesignName = "textCell68";
            this.textCell68.Location = new System.Drawing.Point(0, 0);
            this.textCell68.Size = new System.Drawing.Size(166, 16);
            // textCell69
            this.textCell69.CellSource.ColumnName = "PkgPcs";
            this.textCell69.DesignName = "textCell69";
            this.textCell69.Location = new System.Drawing.Point(0, 19);
            this.textCell69.Size = new System.Drawing.Size(205, 15);
            // textCell70
            this.textCell70.CellSource.ColumnName = "PkgWgt";
            this.textCell70.DesignName = "textCell70";
            this.textCell70.Location = new System.Drawing.Point(0, 37);
            this.textCell70.Size = new System.Drawing.Size(207, 15);
            // textCell71
            this.textCell71.CellSource.ColumnName = "PkgCube";
            this.textCell71.DesignName = "textCell71";
            this.textCell71.Location = new System.Drawing.Point(0, 53);
            this.textCell71.Size = new System.Drawing.Size(206, 15);
            // tpPickup_Packages
            this.tpPickup_Packages.Controls.Add(this.lblPckScan);
            this.tpPickup_Packages.Controls.Add(this.lblPckCnt);
            this.tpPickup_Packages.Controls.Add(this.tvPickupShipments);
            this.tpPickup_Packages.Location = new System.Drawing.Point(0, 0);
            this.tpPickup_Packages.Name = "tpPickup_Packages";
            this.tpPickup_Packages.Size = new System.Drawing.Size(232, 239);
            this.tpPickup_Packages.Tag = "7";
            this.tpPickup_Packages.Text = "Pickup";
            // lblPckScan
            this.lblPckScan.Location = new System.Drawing.Point(132, 224);
            this.lblPckScan.Name = "lblPckScan";
            this.lblPckScan.Size = new System.Drawing.Size(78, 16);
            this.lblPckScan.Text = "Scanned:";
            this.lblPckScan.Visible = false;
            // lblPckCnt
            this.lblPckCnt.Location = new System.Drawing.Point(3, 224);
            this.lblPckCnt.Name = "lblPckCnt";
            this.lblPckCnt.Size = new System.Drawing.Size(59, 16);
            this.lblPckCnt.Text = "Count:";
            this.lblPckCnt.Visible = false;
            // tvPickupShipments
            this.tvPickupShipments.ContextMenu = this.cmPickupPackageTreeView;
            this.tvPickupShipments.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tvPickupShipments.Location = new System.Drawing.Point(3, 3);
            this.tvPickupShipments.Name = "tvPickupShipments";
            this.tvPickupShipments.Size = new System.Drawing.Size(233, 218);
            this.tvPickupShipments.TabIndex = 24;
            // cmPickupPackageTreeView
            this.cmPickupPackageTreeView.MenuItems.Add(this.miLoadPack);
            this.cmPickupPackageTreeView.MenuItems.Add(this.miViewPickupPackageDetails);
            this.cmPickupPackageTreeView.MenuItems.Add(this.miCapturePickupPackageImage);
            this.cmPickupPackageTreeView.MenuItems.Add(this.miPUGC);
            this.cmPickupPackageTreeView.MenuItems.Add(this.miFullLoad);
            this.cmPickupPackageTreeView.Popup += new System.EventHandler(this.cmPickupPackageTreeView_Popup);
            // miLoadPack
            this.miLoadPack.Text = "Load";
            this.miLoadPack.Click += new System.EventHandler(this.miLoadPack_Click);
            // miViewPickupPackageDetails
            this.miViewPickupPackageDetails.Text = "View Details";
            this.miViewPickupPackageDetails.Click += new System.EventHandler(this.miViewPickupPackageDetails_Click);
            // miCapturePickupPackageImage
            this.miCapturePickupPackageImage.Enabled = false;
            this.miCapturePickupPackageImage.Text = "Capture Image";
            this.miCapturePickupPackageImage.Click += new System.EventHandler(this.miCapturePickupPackageImage_Click);
            // miPUGC
            this.miPUGC.Enabled = false;
            this.miPUGC.Text = "Goods Condition";
            this.miPUGC.Click += new System.EventHandler(this.miPUGC_Click);
            // miFullLoad
            this.miFullLoad.Text = "Full Trailer Pickup";
            this.miFullLoad.Click += new System.EventHandler(this.miFullLoad_Click);
            // tpAsset_Pickup
            this.tpAsset_Pickup.Controls.Add(this.label8);
            this.tpAsset_Pickup.Controls.Add(this.cboCID);
            this.tpAsset_Pickup.Controls.Add(this.btnAddAsset);
            this.tpAsset_Pickup.Controls.Add(this.txtPUAsset);
            this.tpAsset_Pickup.Controls.Add(this.tvAssetPickup);
            this.tpAsset_Pickup.Location = new System.Drawing.Point(0, 0);
            this.tpAsset_Pickup.Name = "tpAsset_Pickup";
            this.tpAsset_Pickup.Size = new System.Drawing.Size(232, 239);
            this.tpAsset_Pickup.Tag = "8";
            this.tpAsset_Pickup.Text = "Asset Pickup";
            // label8
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(7, 40);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(28, 20);
            this.label8.Text = "CID";
            // cboCID
            this.cboCID.Location = new System.Drawing.Point(61, 40);
            this.cboCID.Name = "cboCID";
            this.cboCID.Size = new System.Drawing.Size(133, 22);
            this.cboCID.TabIndex = 18;
            // btnAddAsset
            this.btnAddAsset.Location = new System.Drawing.Point(148, 4);
            this.btnAddAsset.Name = "btnAddAsset";
            this.btnAddAsset.Size = new System.Drawing.Size(72, 24);
            this.btnAddAsset.TabIndex = 2;
            this.btnAddAsset.Text = "Add";
            this.btnAddAsset.Click += new System.EventHandler(this.btnAddAsset_Click);
            // txtPUAsset
            this.txtPUAsset.Location = new System.Drawing.Point(7, 3);
            this.txtPUAsset.Name = "txtPUAsset";
            this.txtPUAsset.Size = new System.Drawing.Size(117, 21);
            this.txtPUAsset.TabIndex = 1;
            // tvAssetPickup
            this.tvAssetPickup.ContextMenu = this.cmAssetPickup;
            this.tvAssetPickup.Location = new System.Drawing.Point(0, 68);
            this.tvAssetPickup.Name = "tvAssetPickup";
            this.tvAssetPickup.Size = new System.Drawing.Size(240, 171);
            this.tvAssetPickup.TabIndex = 0;
            // cmAssetPickup
            this.cmAssetPickup.MenuItems.Add(this.miRemoveAsset);
            // miRemoveAsset
            this.miRemoveAsset.Text = "Remove";
            this.miRemoveAsset.Click += new System.EventHandler(this.miRemoveAsset_Click);
            // tpUnpReturn
            this.tpUnpReturn.Controls.Add(this.alReturns);
            this.tpUnpReturn.Controls.Add(this.btnAddReturn);
            this.tpUnpReturn.Location = new System.Drawing.Point(0, 0);
            this.tpUnpReturn.Name = "tpUnpReturn";
            this.tpUnpReturn.Size = new System.Drawing.Size(232, 239);
            this.tpUnpReturn.Tag = "9";
            this.tpUnpReturn.Text = "Returns";
            // alReturns
            this.alReturns.AutoSelectRow = false;
            this.alReturns.ContextMenu = this.cmUnpReturn;
            ((System.Collections.CollectionBase)(this.alReturns.DataRows)).Clear();
            this.alReturns.Location = new System.Drawing.Point(3, 0);
            this.alReturns.Name = "alReturns";
            this.alReturns.Size = new System.Drawing.Size(234, 213);
            this.alReturns.TabIndex = 2;
            this.alReturns.Templates.Add(this.rowTemplate2);
            // cmUnpReturn
            this.cmUnpReturn.MenuItems.Add(this.miRemoveReturn);
            // miRemoveReturn
            this.miRemoveReturn.Text = "Remove";
            this.miRemoveReturn.Click += new System.EventHandler(this.miRemoveReturn_Click);
            // rowTemplate2
            this.rowTemplate2.BackColor = System.Drawing.Color.DarkRed;
            this.rowTemplate2.CellTemplates.Add(this.textCell76);
            this.rowTemplate2.CellTemplates.Add(this.textCell77);
            this.rowTemplate2.CellTemplates.Add(this.textCell78);
            this.rowTemplate2.CellTemplates.Add(this.textCell79);
            this.rowTemplate2.CellTemplates.Add(this.textCell80);
            this.rowTemplate2.CellTemplates.Add(this.separatorCell2);
            this.rowTemplate2.Height = 56;
            this.rowTemplate2.Name = "rowTemplate2";
            // textCell76
            this.textCell76.CellSource.ColumnName = "RON";
            this.textCell76.DesignName = "textCell76";
            this.textCell76.ForeColor = System.Drawing.Color.White;
            this.textCell76.Location = new System.Drawing.Point(0, 0);
            this.textCell76.Size = new System.Drawing.Size(-1, 16);
            // textCell77
            this.textCell77.CellSource.ConstantData = "LPN Count";
            this.textCell77.DesignName = "textCell77";
            this.textCell77.ForeColor = System.Drawing.Color.White;
            this.textCell77.Location = new System.Drawing.Point(0, 16);
            this.textCell77.Size = new System.Drawing.Size(72, 16);
            // textCell78
            this.textCell78.CellSource.ConstantData = "Asset Count";
            this.textCell78.DesignName = "textCell78";
            this.textCell78.ForeColor = System.Drawing.Color.White;
            this.textCell78.Location = new System.Drawing.Point(1, 35);
            this.textCell78.Size = new System.Drawing.Size(72, 16);
            // textCell79
            this.textCell79.CellSource.ColumnName = "LPNs";
            this.textCell79.DesignName = "textCell79";
            this.textCell79.ForeColor = System.Drawing.Color.White;
            this.textCell79.Location = new System.Drawing.Point(76, 16);
            this.textCell79.Size = new System.Drawing.Size(34, 16);
            // textCell80
            this.textCell80.CellSource.ColumnName = "Assets";
            this.textCell80.DesignName = "textCell80";
            this.textCell80.ForeColor = System.Drawing.Color.White;
            this.textCell80.Location = new System.Drawing.Point(76, 35);
            this.textCell80.Size = new System.Drawing.Size(34, 16);
            // separatorCell2
            this.separatorCell2.BackColor = System.Drawing.Color.Black;
            this.separatorCell2.DesignName = "separatorCell2";
            this.separatorCell2.Location = new System.Drawing.Point(0, 52);
            this.separatorCell2.Size = new System.Drawing.Size(232, 3);
            // btnAddReturn
            this.btnAddReturn.Location = new System.Drawing.Point(77, 219);
            this.btnAddReturn.Name = "btnAddReturn";
            this.btnAddReturn.Size = new System.Drawing.Size(72, 24);
            this.btnAddReturn.TabIndex = 1;
            this.btnAddReturn.Text = "Add";
            this.btnAddReturn.Click += new System.EventHandler(this.btnAddReturn_Click);
            // tpVAS
            this.tpVAS.Controls.Add(this.btnDeleteService);
            this.tpVAS.Controls.Add(this.btnAddService);
            this.tpVAS.Controls.Add(this.lvStopServices);
            this.tpVAS.Location = new System.Drawing.Point(0, 0);
            this.tpVAS.Name = "tpVAS";
            this.tpVAS.Size = new System.Drawing.Size(232, 239);
            this.tpVAS.Tag = "10";
            this.tpVAS.Text = "Services";
            // btnDeleteService
            this.btnDeleteService.Location = new System.Drawing.Point(162, 206);
            this.btnDeleteService.Name = "btnDeleteService";
            this.btnDeleteService.Size = new System.Drawing.Size(75, 33);
            this.btnDeleteService.TabIndex = 16;
            this.btnDeleteService.Text = "Delete";
            this.btnDeleteService.Click += new System.EventHandler(this.btnDeleteService_Click);
            // btnAddService
            this.btnAddService.Location = new System.Drawing.Point(3, 206);
            this.btnAddService.Name = "btnAddService";
            this.btnAddService.Size = new System.Drawing.Size(75, 33);
            this.btnAddService.TabIndex = 14;
            this.btnAddService.Text = "Add";
            this.btnAddService.Click += new System.EventHandler(this.btnAddService_Click);
            // lvStopServices
            this.lvStopServices.Columns.Add(this.columnHeader1);
            this.lvStopServices.Columns.Add(this.columnHeader2);
            this.lvStopServices.Columns.Add(this.columnHeader3);
            this.lvStopServices.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lvStopServices.FullRowSelect = true;
            this.lvStopServices.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvStopServices.Location = new System.Drawing.Point(3, 0);
            this.lvStopServices.Name = "lvStopServices";
            this.lvStopServices.Size = new System.Drawing.Size(234, 205);
            this.lvStopServices.TabIndex = 11;
            this.lvStopServices.View = System.Windows.Forms.View.Details;
            // columnHeader1
            this.columnHeader1.Text = "Code";
            this.columnHeader1.Width = 51;
            // columnHeader2
            this.columnHeader2.Text = "Desc";
            this.columnHeader2.Width = 118;
            // columnHeader3
            this.columnHeader3.Text = "Qty";
            this.columnHeader3.Width = 39;
            // tpSurveys
            this.tpSurveys.Controls.Add(this.alSurveys);
            this.tpSurveys.Location = new System.Drawing.Point(0, 0);
            this.tpSurveys.Name = "tpSurveys";
            this.tpSurveys.Size = new System.Drawing.Size(232, 239);
            this.tpSurveys.Tag = "11";
            this.tpSurveys.Text = "Surveys";
            // alSurveys
            this.alSurveys.AutoSelectRow = false;
            ((System.Collections.CollectionBase)(this.alSurveys.DataRows)).Clear();
            this.alSurveys.Location = new System.Drawing.Point(3, 7);
            this.alSurveys.Name = "alSurveys";
            this.alSurveys.Size = new System.Drawing.Size(234, 232);
            this.alSurveys.TabIndex = 1;
            this.alSurveys.Templates.Add(this.RowTemplate1);
            this.alSurveys.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.alSurveys_RowSelect);
            // RowTemplate1
            this.RowTemplate1.CellTemplates.Add(this.textCell72);
            this.RowTemplate1.CellTemplates.Add(this.textCell73);
            this.RowTemplate1.CellTemplates.Add(this.textCell74);
            this.RowTemplate1.CellTemplates.Add(this.textCell75);
            this.RowTemplate1.CellTemplates.Add(this.SeparatorCell1);
            this.RowTemplate1.Height = 59;
            this.RowTemplate1.Name = "RowTemplate1";
            // textCell72
            this.textCell72.CellSource.ColumnName = "SrvyName";
            this.textCell72.DesignName = "textCell72";
            this.textCell72.Location = new System.Drawing.Point(0, 0);
            this.textCell72.Size = new System.Drawing.Size(-1, 19);
            // textCell73
            this.textCell73.CellSource.ColumnName = "SrvyStatus";
            this.textCell73.DesignName = "textCell73";
            this.textCell73.Location = new System.Drawing.Point(0, 19);
            this.textCell73.Size = new System.Drawing.Size(179, 19);
            // textCell74
            this.textCell74.CellSource.ColumnName = "SrvyTemplate";
            this.textCell74.DesignName = "textCell74";
            this.textCell74.Location = new System.Drawing.Point(0, 38);
            this.textCell74.Size = new System.Drawing.Size(-1, 19);
            // textCell75
            this.textCell75.CellSource.ColumnName = "SrvyID";
            this.textCell75.DesignName = "textCell75";
            this.textCell75.Location = new System.Drawing.Point(182, 20);
            this.textCell75.Size = new System.Drawing.Size(50, 19);
            // SeparatorCell1
            this.SeparatorCell1.BackColor = System.Drawing.Color.Black;
            this.SeparatorCell1.DesignName = "SeparatorCell1";
            this.SeparatorCell1.Location = new System.Drawing.Point(0, 56);
            this.SeparatorCell1.Size = new System.Drawing.Size(-1, 3);
            // tpPOD
            this.tpPOD.Controls.Add(this.panel2);
            this.tpPOD.Controls.Add(this.label7);
            this.tpPOD.Controls.Add(this.txtEmail);
            this.tpPOD.Controls.Add(this.label1);
            this.tpPOD.Controls.Add(this.txtSignerName);
            this.tpPOD.Controls.Add(this.areaSignature);
            this.tpPOD.Controls.Add(this.btnClear);
            this.tpPOD.Location = new System.Drawing.Point(0, 0);
            this.tpPOD.Name = "tpPOD";
            this.tpPOD.Size = new System.Drawing.Size(232, 239);
            this.tpPOD.Tag = "12";
            this.tpPOD.Text = "POD";
            this.tpPOD.GotFocus += new System.EventHandler(this.tpPOD_GotFocus);
            this.tpPOD.Click += new System.EventHandler(this.tpPOD_GotFocus);
            // panel2
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Location = new System.Drawing.Point(3, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(234, 124);
            this.panel2.Visible = false;
            // label7
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(7, 162);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 20);
            this.label7.Text = "Email:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // txtEmail
            this.txtEmail.Location = new System.Drawing.Point(72, 161);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(165, 21);
            this.txtEmail.TabIndex = 35;
            // label1
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(7, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 20);
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // txtSignerName
            this.txtSignerName.Location = new System.Drawing.Point(72, 133);
            this.txtSignerName.Name = "txtSignerName";
            this.txtSignerName.Size = new System.Drawing.Size(165, 21);
            this.txtSignerName.TabIndex = 33;
            this.txtSignerName.LostFocus += new System.EventHandler(this.txtSignerName_LostFocus);
            // areaSignature
            this.areaSignature.BackColor = System.Drawing.Color.Gainsboro;
            this.areaSignature.Location = new System.Drawing.Point(3, 3);
            this.areaSignature.Name = "areaSignature";
            this.areaSignature.Size = new System.Drawing.Size(234, 124);
            this.areaSignature.Visible = false;
            // btnClear
            this.btnClear.Location = new System.Drawing.Point(142, 203);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(95, 33);
            this.btnClear.TabIndex = 13;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // tpPODCERP
            this.tpPODCERP.Controls.Add(this.areaDelvRPSign);
            this.tpPODCERP.Controls.Add(this.ttDelvRP);
            this.tpPODCERP.Controls.Add(this.imgDelvRP);
            this.tpPODCERP.Controls.Add(this.btnClearDlvRP);
            this.tpPODCERP.Controls.Add(this.label14);
            this.tpPODCERP.Controls.Add(this.label13);
            this.tpPODCERP.Controls.Add(this.txtDelvRespPartyEmail);
            this.tpPODCERP.Controls.Add(this.txtDelvRespParty);
            this.tpPODCERP.Location = new System.Drawing.Point(0, 0);
            this.tpPODCERP.Name = "tpPODCERP";
            this.tpPODCERP.Size = new System.Drawing.Size(232, 239);
            this.tpPODCERP.Tag = "13";
            this.tpPODCERP.Text = "Sign - Responsible Party";
            // areaDelvRPSign
            this.areaDelvRPSign.BackColor = System.Drawing.Color.Gainsboro;
            this.areaDelvRPSign.Location = new System.Drawing.Point(3, 0);
            this.areaDelvRPSign.Name = "areaDelvRPSign";
            this.areaDelvRPSign.Size = new System.Drawing.Size(234, 124);
            this.areaDelvRPSign.Visible = false;
            // ttDelvRP
            this.ttDelvRP.ForeColor = System.Drawing.SystemColors.InfoText;
            this.ttDelvRP.GradientBackColor = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.ttDelvRP.Location = new System.Drawing.Point(46, 190);
            this.ttDelvRP.MinimizeBox = true;
            this.ttDelvRP.Name = "ttDelvRP";
            this.ttDelvRP.ShowTitle = true;
            this.ttDelvRP.Size = new System.Drawing.Size(150, 49);
            this.ttDelvRP.TabIndex = 50;
            this.ttDelvRP.TitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ttDelvRP.TitleForeColor = System.Drawing.Color.White;
            this.ttDelvRP.TitleText = "Signature Info";
            this.ttDelvRP.Visible = false;
            // imgDelvRP
            this.imgDelvRP.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgDelvRP.ImageDefault")));
            this.imgDelvRP.ImageIndexDefault = 1;
            this.imgDelvRP.ImageIndexPressed = 1;
            this.imgDelvRP.ImageList = this.imageList1;
            this.imgDelvRP.ImagePressed = ((System.Drawing.Image)(resources.GetObject("imgDelvRP.ImagePressed")));
            this.imgDelvRP.Location = new System.Drawing.Point(28, 194);
            this.imgDelvRP.Name = "imgDelvRP";
            this.imgDelvRP.Size = new System.Drawing.Size(38, 35);
            this.imgDelvRP.TabIndex = 49;
            this.imgDelvRP.Visible = false;
            this.imgDelvRP.Click += new System.EventHandler(this.imgDelvRP_Click);
            // imageList1
            this.imageList1.ImageSize = new System.Drawing.Size(40, 42);
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            // btnClearDlvRP
            this.btnClearDlvRP.Location = new System.Drawing.Point(138, 206);
            this.btnClearDlvRP.Name = "btnClearDlvRP";
            this.btnClearDlvRP.Size = new System.Drawing.Size(95, 33);
            this.btnClearDlvRP.TabIndex = 45;
            this.btnClearDlvRP.Text = "Clear";
            this.btnClearDlvRP.Click += new System.EventHandler(this.btnClearDlvRP_Click);
            // label14
            this.label14.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label14.Location = new System.Drawing.Point(8, 157);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 20);
            this.label14.Text = "Email:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // label13
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label13.Location = new System.Drawing.Point(8, 131);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(58, 20);
            this.label13.Text = "Name:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // txtDelvRespPartyEmail
            this.txtDelvRespPartyEmail.Location = new System.Drawing.Point(72, 157);
            this.txtDelvRespPartyEmail.Name = "txtDelvRespPartyEmail";
            this.txtDelvRespPartyEmail.Size = new System.Drawing.Size(165, 21);
            this.txtDelvRespPartyEmail.TabIndex = 41;
            // txtDelvRespParty
            this.txtDelvRespParty.Location = new System.Drawing.Point(72, 130);
            this.txtDelvRespParty.Name = "txtDelvRespParty";
            this.txtDelvRespParty.Size = new System.Drawing.Size(165, 21);
            this.txtDelvRespParty.TabIndex = 36;
            // tpPODPU
            this.tpPODPU.Controls.Add(this.areaPUSignature);
            this.tpPODPU.Controls.Add(this.button1);
            this.tpPODPU.Controls.Add(this.label10);
            this.tpPODPU.Controls.Add(this.label9);
            this.tpPODPU.Controls.Add(this.txtPUEmail);
            this.tpPODPU.Controls.Add(this.txtPUSignerName);
            this.tpPODPU.Location = new System.Drawing.Point(0, 0);
            this.tpPODPU.Name = "tpPODPU";
            this.tpPODPU.Size = new System.Drawing.Size(232, 239);
            this.tpPODPU.Tag = "14";
            this.tpPODPU.Text = "Sign - Pickup";
            // areaPUSignature
            this.areaPUSignature.BackColor = System.Drawing.Color.Gainsboro;
            this.areaPUSignature.Location = new System.Drawing.Point(3, 0);
            this.areaPUSignature.Name = "areaPUSignature";
            this.areaPUSignature.Size = new System.Drawing.Size(234, 124);
            this.areaPUSignature.Visible = false;
            // button1
            this.button1.Location = new System.Drawing.Point(142, 206);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(95, 33);
            this.button1.TabIndex = 41;
            this.button1.Text = "Clear";
            // label10
            this.label10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(8, 158);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 20);
            this.label10.Text = "Email:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // label9
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(8, 131);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 20);
            this.label9.Text = "Name:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // txtPUEmail
            this.txtPUEmail.Location = new System.Drawing.Point(72, 157);
            this.txtPUEmail.Name = "txtPUEmail";
            this.txtPUEmail.Size = new System.Drawing.Size(165, 21);
            this.txtPUEmail.TabIndex = 36;
            // txtPUSignerName
            this.txtPUSignerName.Location = new System.Drawing.Point(72, 130);
            this.txtPUSignerName.Name = "txtPUSignerName";
            this.txtPUSignerName.Size = new System.Drawing.Size(165, 21);
            this.txtPUSignerName.TabIndex = 34;
            // tpPODCRRP
            this.tpPODCRRP.Controls.Add(this.areaPURPSign);
            this.tpPODCRRP.Controls.Add(this.ttPURP);
            this.tpPODCRRP.Controls.Add(this.imgPURP);
            this.tpPODCRRP.Controls.Add(this.btnClearPURP);
            this.tpPODCRRP.Controls.Add(this.txtPURespPartyEmail);
            this.tpPODCRRP.Controls.Add(this.label12);
            this.tpPODCRRP.Controls.Add(this.label11);
            this.tpPODCRRP.Controls.Add(this.txtPURespParty);
            this.tpPODCRRP.Controls.Add(this.panel1);
            this.tpPODCRRP.Location = new System.Drawing.Point(0, 0);
            this.tpPODCRRP.Name = "tpPODCRRP";
            this.tpPODCRRP.Size = new System.Drawing.Size(232, 239);
            this.tpPODCRRP.Tag = "15";
            this.tpPODCRRP.Text = "Sign - Pickup( Responsible Party )";
            // areaPURPSign
            this.areaPURPSign.BackColor = System.Drawing.Color.Gainsboro;
            this.areaPURPSign.Location = new System.Drawing.Point(3, 3);
            this.areaPURPSign.Name = "areaPURPSign";
            this.areaPURPSign.Size = new System.Drawing.Size(234, 124);
            this.areaPURPSign.Visible = false;
            // ttPURP
            this.ttPURP.ForeColor = System.Drawing.SystemColors.InfoText;
            this.ttPURP.GradientBackColor = new Resco.Controls.OutlookControls.GradientColor(System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, 50, 50, Resco.Controls.OutlookControls.FillDirection.Horizontal);
            this.ttPURP.Location = new System.Drawing.Point(46, 190);
            this.ttPURP.MinimizeBox = true;
            this.ttPURP.Name = "ttPURP";
            this.ttPURP.ShowTitle = true;
            this.ttPURP.Size = new System.Drawing.Size(150, 49);
            this.ttPURP.TabIndex = 49;
            this.ttPURP.TitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ttPURP.TitleForeColor = System.Drawing.Color.White;
            this.ttPURP.TitleText = "Signature Info";
            this.ttPURP.Visible = false;
            // imgPURP
            this.imgPURP.ImageDefault = ((System.Drawing.Image)(resources.GetObject("imgPURP.ImageDefault")));
            this.imgPURP.ImageIndexDefault = 1;
            this.imgPURP.ImageIndexPressed = 1;
            this.imgPURP.ImageList = this.imageList1;
            this.imgPURP.ImagePressed = ((System.Drawing.Image)(resources.GetObject("imgPURP.ImagePressed")));
            this.imgPURP.Location = new System.Drawing.Point(28, 194);
            this.imgPURP.Name = "imgPURP";
            this.imgPURP.Size = new System.Drawing.Size(38, 35);
            this.imgPURP.TabIndex = 45;
            this.imgPURP.Visible = false;
            this.imgPURP.Click += new System.EventHandler(this.imgPURP_Click);
            // btnClearPURP
            this.btnClearPURP.Location = new System.Drawing.Point(138, 206);
            this.btnClearPURP.Name = "btnClearPURP";
            this.btnClearPURP.Size = new System.Drawing.Size(95, 33);
            this.btnClearPURP.TabIndex = 44;
            this.btnClearPURP.Text = "Clear";
            this.btnClearPURP.Click += new System.EventHandler(this.btnClearPURP_Click);
            // txtPURespPartyEmail
            this.txtPURespPartyEmail.Location = new System.Drawing.Point(72, 157);
            this.txtPURespPartyEmail.Name = "txtPURespPartyEmail";
            this.txtPURespPartyEmail.Size = new System.Drawing.Size(165, 21);
            this.txtPURespPartyEmail.TabIndex = 40;
            // label12
            this.label12.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(8, 157);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 20);
            this.label12.Text = "Email:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // label11
            this.label11.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(8, 131);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(58, 20);
            this.label11.Text = "Name:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // txtPURespParty
            this.txtPURespParty.Location = new System.Drawing.Point(72, 130);
            this.txtPURespParty.Name = "txtPURespParty";
            this.txtPURespParty.Size = new System.Drawing.Size(165, 21);
            this.txtPURespParty.TabIndex = 35;
            // panel1
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Location = new System.Drawing.Point(3, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(234, 124);
            this.panel1.Visible = false;
            // timerDealerScanned
            this.timerDealerScanned.Interval = 45000;
            this.timerDealerScanned.Tick += new System.EventHandler(this.timerDealerScanned_Tick);
            // treeView1
            this.treeView1.ContextMenu = this.cmPackageTreeView;
            this.treeView1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.treeView1.Location = new System.Drawing.Point(3, 3);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(233, 265);
            this.treeView1.TabIndex = 23;
            // treeView2
            this.treeView2.ContextMenu = this.cmPackageTreeView;
            this.treeView2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.treeView2.Location = new System.Drawing.Point(3, 3);
            this.treeView2.Name = "treeView2";
            this.treeView2.Size = new System.Drawing.Size(233, 265);
            this.treeView2.TabIndex = 23;
            // timerCloseMessageBox
            this.timerCloseMessageBox.Interval = 3000;
            this.timerCloseMessageBox.Tick += new System.EventHandler(this.timerCloseMessageBox_Tick);
            // mainMenu1
            this.mainMenu1.MenuItems.Add(this.miMisc);
            // miMisc
            this.miMisc.MenuItems.Add(this.miUpdateETA);
            this.miMisc.MenuItems.Add(this.miUpdateETD);
            this.miMisc.MenuItems.Add(this.miGC);
            this.miMisc.Text = "Misc";
            // miUpdateETA
            this.miUpdateETA.Enabled = false;
            this.miUpdateETA.Text = "Update ETA";
            this.miUpdateETA.Click += new System.EventHandler(this.miUpdateETA_Click);
            // miUpdateETD
            this.miUpdateETD.Enabled = false;
            this.miUpdateETD.Text = "Update ETD";
            this.miUpdateETD.Click += new System.EventHandler(this.miUpdateETD_Click);
            // miGC
            this.miGC.Enabled = false;
            this.miGC.Text = "Goods Condition";
            this.miGC.Click += new System.EventHandler(this.miGC_Click);
            // inputPanel1
            this.inputPanel1.Enabled = true;
            // StopDetails
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tcStopDetailsTabControl);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "StopDetails";
            this.Text = "Stop Details";
            this.Load += new System.EventHandler(this.StopDetails_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.StopDetails_Closing);
            this.tcStopDetailsTabControl.ResumeLayout(false);
            this.tpReminders.ResumeLayout(false);
            this.tpStopDetails.ResumeLayout(false);
            this.tpInstructions.ResumeLayout(false);
            this.tpDelivery_Packages.ResumeLayout(false);
            this.tpDelivery_Parts.ResumeLayout(false);
            this.tpDelivery_PD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tcPDShipDel)).EndInit();
            this.tcPDShipDel.ResumeLayout(false);
            this.tpUnload.ResumeLayout(false);
            this.tpUnloaded.ResumeLayout(false);
            this.tpPickup_PD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tcPDPickups)).EndInit();
            this.tcPDPickups.ResumeLayout(false);
            this.tpPickups.ResumeLayout(false);
            this.tpPULoaded.ResumeLayout(false);
            this.tpPickup_Packages.ResumeLayout(false);
            this.tpAsset_Pickup.ResumeLayout(false);
            this.tpUnpReturn.ResumeLayout(false);
            this.tpVAS.ResumeLayout(false);
            this.tpSurveys.ResumeLayout(false);
            this.tpPOD.ResumeLayout(false);
            this.tpPODCERP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgDelvRP)).EndInit();
            this.tpPODPU.ResumeLayout(false);
            this.tpPODCRRP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imgPURP)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
