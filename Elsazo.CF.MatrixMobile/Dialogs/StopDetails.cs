/*
 * Drives the detail dialog for one stop of the current trip. On load it lays signature pads over
 * their placeholder panels and fills them with any stored signatures. It reads the stop's audits
 * to set the load-all flags, fills every list and tree, and removes the tabs the configuration
 * does not use. It then enables the menus and starts the barcode reader, whose scans arrive in
 * HandleData and go to asset or label processing. The package trees store each Shipment or
 * ShipmentPackage in its node Tag, and the menu handlers read that Tag back to act on the stored
 * object. KeepSignatures and IsSignatureMissing rely on the pads that the Load handler creates, so
 * they only work once it has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Symbol.Barcode;
using Elsazo.CF.Controls;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Constants;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {
        /// <summary>
        /// Shown modally for one stop; DialogResult is OK after a departure.
        /// </summary>
        public StopDetails(Stop stop, MessageQueue messageQueue)
        {
            // The designer controls must exist before the fields below are set, and before Load
            // builds pads over the panels.
            InitializeComponent();
            // Every handler works on this Stop object in place, so changes made in the dialog go
            // straight to the caller's stop.
            Stop = stop;
            m_MessageQueue = messageQueue;
        }

        private void StopDetails_Load(object sender, EventArgs e)
        {
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            int id = Stop.STOP_DETAIL_INSTANCE_ID;
            // Each pad is matched to its own stored signature and its own name and email boxes; a
            // stop with no stored signature gets an empty pad.
            m_signature = NewPad(areaSignature, MatrixMobile.GetSignatureForStop(id), txtSignerName, txtEmail);
            m_pu_signature = NewPad(areaPUSignature, MatrixMobile.GetPUSignatureForStop(id), txtPUSignerName, txtPUEmail);
            m_DelvRespPartySign = NewPad(areaDelvRPSign, MatrixMobile.GetDelvRPSignatureForStop(id), txtDelvRespParty, txtDelvRespPartyEmail);
            m_PURespPartySign = NewPad(areaPURPSign, MatrixMobile.GetPURPSignatureForStop(id), txtPURespParty, txtPURespPartyEmail);
            button1.Click += new EventHandler(btnClearPUSignature_Click);
            txtSignerName.GotFocus += new EventHandler(txtSignerName_GotFocus);
            txtPUSignerName.GotFocus += new EventHandler(txtPUSignerName_GotFocus);
            txtPUSignerName.LostFocus += new EventHandler(txtPUSignerName_LostFocus);
            tpPODPU.GotFocus += new EventHandler(tpPODPU_GotFocus);
            tpPODCRRP.GotFocus += new EventHandler(tpPODCRRP_GotFocus);
            tpPODCERP.GotFocus += new EventHandler(tpPODCERP_GotFocus);

            m_isPUSignature = MatrixMobile.IsPUSignature();
            noPODSignature = !ConfigurationManager.SignatureCapture;
            m_refNumQualifiers = MatrixMobile.Trip.REFERENCE_QUALIFIERS;
            // The AdvancedTree menus (Shipment type) read true as "full load done", the TreeView
            // menus (the other types) read true as "not done yet"; the stop's audits tell which.
            bool treeView = ConfigurationManager.ShipmentType != ConfigurationManager.ShipmentTypeCode.Shipment;
            // Example: Part type with a FULL_LOAD_ALL audit for this stop gives treeView true and
            // Exists true, so m_isLoadAll is false; Shipment type with the same audit gives true.
            m_isLoadAll = treeView != MatrixMobile.m_stopAudit.Exists(a => a.STOP_DETAIL_INSTANCE_ID == id && a.ACTION_ID == SHIPMENT_ACTION.FULL_LOAD_ALL);
            m_isUnLoadAll = treeView != MatrixMobile.m_stopAudit.Exists(a => a.STOP_DETAIL_INSTANCE_ID == id && a.ACTION_ID == SHIPMENT_ACTION.FULL_UNLOAD_ALL);

            // The lists are filled before the tabs are removed, because the Surveys and Reminders
            // tabs are kept only when srvyTable or alInstructions ended up with rows.
            PopulateAssets();
            PopulateInstructions(new List<int>());
            LoadValues();

            // Only the tabs of the configured shipment type and features stay; Details is chosen
            // first, since Mono leaves the page blank when the selected Reminders tab is removed.
            tcStopDetailsTabControl.SelectedTab = tpStopDetails;
            DomainEnum.ShipmentType type = ConfigurationManager.ShipmentType;
            // Example: Part type keeps only the Parts delivery tab of the shipment tabs; Shipment
            // type keeps only the two PD tabs.
            KeepTab(tpDelivery_PD, !treeView);
            KeepTab(tpPickup_PD, !treeView);
            KeepTab(tpDelivery_Parts, type == ConfigurationManager.ShipmentTypeCode.Part);
            KeepTab(tpDelivery_Packages, treeView && type != ConfigurationManager.ShipmentTypeCode.Part);
            KeepTab(tpPickup_Packages, treeView && type != ConfigurationManager.ShipmentTypeCode.Part);
            KeepTab(tpAsset_Pickup, ConfigurationManager.AssetPickup);
            KeepTab(tpUnpReturn, ConfigurationManager.UnplannedReturn);
            KeepTab(tpVAS, ConfigurationManager.ValueAddedServices);
            KeepTab(tpSurveys, srvyTable.Rows.Count > 0);
            KeepTab(tpPOD, ConfigurationManager.SignatureCapture);
            KeepTab(tpPODPU, m_isPUSignature);
            KeepTab(tpPODCERP, IsCERespPartySignature());
            KeepTab(tpPODCRRP, IsCRRespPartySignature());
            KeepTab(tpReminders, alInstructions.DataRows.Count > 0);

            // Reopening the dialog on a stop that is already arrived turns the arrive button into
            // its undo.
            if (IsStopArrived())
            {
                btnArrive.Text = "Cancel Arrive";
            }
            // These flags are set once per load, so arriving later in the same dialog does not
            // enable image capture until it is reopened.
            miCapturePartImage.Enabled = miCapturePackageImage.Enabled = miCapturePickupPackageImage.Enabled =
                miCaptureImage.Enabled = miPUImage.Enabled = IsStopArrived() && ConfigurationManager.ShipmentImageCapture;
            miDelvGC.Enabled = miPUGC.Enabled = MatrixMobile.ConfigDoc.ConfigResponse.GC || MatrixMobile.IsShipmentGoodsCondition();
            miCaptureSCM.Enabled = miCaptureDelvSCM.Enabled = MatrixMobile.SCMShip().Count > 0 || MatrixMobile.SCMPkg().Count > 0;
            EnableMiscItems();

            // If InitReader fails, its catch path has already nulled both reader fields, so
            // StartRead then does nothing and scanning stays off for this dialog.
            InitReader();
            StartRead();
        }

        private void KeepTab(TabPage page, bool keep)
        {
            // A true flag leaves the page alone, so a tab is only ever removed here and never
            // added back.
            if (!keep)
                tcStopDetailsTabControl.TabPages.Remove(page);
        }

        /// <summary>
        /// A signature pad over its placeholder panel, showing the signature saved for the stop.
        /// </summary>
        private Signature NewPad(Panel area, StopSignature saved, TextBox name, TextBox email)
        {
            Signature pad = new Signature();
            // The pad takes the placeholder's bounds and parent, and BringToFront puts it on top
            // so it covers the placeholder panel.
            pad.Bounds = area.Bounds;
            area.Parent.Controls.Add(pad);
            pad.BringToFront();
            // Without a stored signature the name and email boxes keep their designer text.
            if (saved != null)
            {
                pad.LoadPNGBytes(saved.SIGNATURE_IMAGE);
                name.Text = saved.PRINTED_NAME;
                email.Text = saved.EMAIL_ADDRESS;
            }
            return pad;
        }

        /// <summary>
        /// The signatures on the pads become the ones stored for the stop.
        /// </summary>
        private void KeepSignatures()
        {
            // All stored signatures for the stop are cleared first, so a pad the driver has
            // emptied drops its stored signature rather than keeping the old one.
            MatrixMobile.ClearSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID);
            // Each pad is stored under its own signature type id, and the printed name is taken
            // from that pad's name box.
            KeepSignature(m_signature, 100002, txtSignerName.Text, m_Email);
            KeepSignature(m_pu_signature, 100001, txtPUSignerName.Text, m_pu_Email);
            KeepSignature(m_DelvRespPartySign, 100003, txtDelvRespParty.Text, m_DelvRespPartyEmail);
            KeepSignature(m_PURespPartySign, 100004, txtPURespParty.Text, m_PURespPartyEmail);
        }

        private void KeepSignature(Signature pad, int signatureTypeId, string name, string email)
        {
            // An empty pad stores nothing, which after the clear above leaves no signature of that
            // type for the stop.
            if (!pad.HasSignature)
                return;
            StopSignature signature = new StopSignature();
            signature.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
            signature.SIGNATURE_IMAGE = pad.GetPNGBytes();
            signature.IMAGE_TYPE_ID = 100004; // png
            signature.SIGNATURE_TYPE_ID = signatureTypeId;
            signature.PRINTED_NAME = name;
            signature.EMAIL_ADDRESS = email;
            // The capture time is the moment the signatures are kept, not when they were drawn.
            signature.CAPTURED_DATETIME = DateTime.Now;
            MatrixMobile.SetSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID, signature);
        }

        /// <summary>
        /// True, once the driver is told which, while a signature the stop requires is missing;
        /// both departure paths (the StopUpdate dialog and the automatic one) ask it first.
        /// </summary>
        private bool IsSignatureMissing()
        {
            string missing = null;
            // The checks run in a fixed order and only the first missing signature is named; if
            // the delivery and the pickup signature are both missing, the driver sees only
            // "Signature".
            if (!noPODSignature && !m_signature.HasSignature && MatrixMobile.IsSignatureRequired())
                missing = "Signature";
            else if (m_isPUSignature && !m_pu_signature.HasSignature && MatrixMobile.IsSignatureRequired())
                missing = "Cosignor Signature";
            else if (IsCERespPartySignature() && !m_DelvRespPartySign.HasSignature && IsCERespPartySignatureRequired())
                missing = "Cosignee Responsible Party Signature";
            else if (IsCRRespPartySignature() && !m_PURespPartySign.HasSignature && IsCRRespPartySignatureRequired())
                missing = "Cosignor Responsible Party Signature";
            if (missing != null)
                MessageBox.Show(missing + " is required before you can depart the stop.", "Signature Required", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            // Returns false when nothing is missing, and no message is shown in that case.
            return missing != null;
        }

        /// <summary>
        /// Shows the stop on the Details tab and refreshes every list of the dialog.
        /// </summary>
        private void LoadValues()
        {
            lblStopIdValue.Text = Stop.STOP_DETAIL_INSTANCE_ID.ToString();
            lblLocationAlias.Text = Stop.LOCATION_ALIAS;
            lblStopNameValue.Text = Stop.ENTITY_NAME;
            lblScheduledArrive.Text = Utilities.FormatDateTime(Stop.SCHED_ARRV_DATETIME);
            lblScheduledDepart.Text = Utilities.FormatDateTime(Stop.SCHED_DEPART_DATETIME);
            // A stop without an actual arrival or departure shows an empty label rather than a
            // formatted default date.
            lblActualArrive.Text = Stop.ACTUAL_ARRV_DATETIMEIsNull ? "" : Utilities.FormatDateTime(Stop.ACTUAL_ARRV_DATETIME);
            lblActualDepart.Text = Stop.ACTUAL_DEPART_DATETIMEIsNull ? "" : Utilities.FormatDateTime(Stop.ACTUAL_DEPART_DATETIME);
            PopulateShipmentPackages();
            PopulateShipmentPickupPackages();
            PopulateShipmentDetails();
            PopulateValueAddedServices();
            PopulateUnpReturns();
            PopulateSurveys();
            PopulateStopInstructions();
        }

        /// <summary>
        /// One scan: on the asset tab it is an asset label, otherwise a pickup or delivery label.
        /// </summary>
        private void HandleData(ReaderData readerData)
        {
            // A scan taken on the asset tab goes through the same add-asset handler as a label
            // typed into the text box.
            if (tcStopDetailsTabControl.SelectedTab == tpAsset_Pickup)
            {
                txtPUAsset.Text = readerData.Text;
                btnAddAsset_Click(this, EventArgs.Empty);
            }
            else
            {
                PickUpDeliveryScanning(readerData);
            }
        }

        private void ProcessAssetScans(string label)
        {
            // A label already recorded for this stop is not added twice, but the same label at
            // another stop becomes a separate container.
            if (!m_AssetContainers.Exists(c => c.ID_NUMBER == label && c.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID))
            {
                Elsazo.MatrixMobile.CF.DomainObjects.Container container = new Elsazo.MatrixMobile.CF.DomainObjects.Container();
                container.ID_NUMBER = label;
                container.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                m_AssetContainers.Add(container);
            }
            txtPUAsset.Text = "";
            // The asset tree is emptied before PopulateAssets refills it, so the new container
            // shows up in a fresh list.
            tvAssetPickup.Nodes.Clear();
            PopulateAssets();
        }

        /// <summary>
        /// Marks one scanned package; in Shipment mode the driver enters its pieces and weight.
        /// </summary>
        private void ProcessLabelScan(bool isPickup, Shipment shipment, ShipmentPackage package, string label)
        {
            // The label is processed first; for every type except Shipment, the package and its
            // shipment then get the current time as their scan time.
            ProcessLabels(isPickup, true, shipment, package);
            if (ConfigurationManager.ShipmentType != ConfigurationManager.ShipmentTypeCode.Shipment)
            {
                package.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                shipment.SHIPMENT_SCANNED_DATETIME = DateTime.Now;
            }
        }

        /// <summary>
        /// The shipments the server has for a pickup label unknown on the handheld, or null.
        /// </summary>
        private MBLShipmentDoc AddMissingPickupLabel(string label, bool isMaster)
        {
            try
            {
                // Any exception from the server lookup is logged and turned into null, so callers
                // see a failed lookup the same as an unknown label.
                return Controller.GetShipmentsByLabel(label, isMaster);
            }
            catch (Exception ex)
            {
                log.Error("Label lookup failed: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Adds a delivery package for an unknown label to the stop's first delivery shipment.
        /// </summary>
        private void AddMissingDeliveryLabel(string label, ReaderData readerData)
        {
            Shipment shipment = Stop.DELIVERY_SHIPMENTS.FirstOrDefault();
            // A stop with no delivery shipments adds nothing and does not change the scan count.
            if (shipment == null)
                return;
            ShipmentPackage package = new ShipmentPackage();
            package.EM_SHIPMENT_ID = shipment.EM_SHIPMENT_ID;
            package.PACKAGE_LABEL = label;
            package.PACKAGE_SCANNED_DATETIME = readerData.TimeStamp;
            // The package array is rebuilt with the new package at its end, and the package's scan
            // time is the reader's timestamp rather than DateTime.Now.
            shipment.Packages = shipment.Packages.Concat(new ShipmentPackage[] { package }).ToArray();
            DelvScanCnt++;
        }

        /// <summary>
        /// True when every required reference type is on one of the stop's shipments.
        /// </summary>
        private bool IsReqRefAdded()
        {
            IEnumerable<Shipment> shipments = Stop.DELIVERY_SHIPMENTS.Concat(Stop.PICKUP_SHIPMENTS).Concat(Stop.PICKUP_SHIPMENTS_SCHED);
            // Each required type may sit on a different shipment, and shipments with null
            // References are skipped. An empty refRequired list yields true.
            return refRequired.All(t => shipments.Any(s => s.References != null && s.References.Any(r => r.REFERENCE_TYPE_ID == t)));
        }

        #region TreeView lists

        private void PopulateShipmentPackages()
        {
            // The Count label shows how many packages FillTree placed in the tree, including those
            // already scanned.
            lblDlvCnt.Text = "Count: " + FillTree(tvShipments, Stop.DELIVERY_SHIPMENTS);
            lblDlvScan.Text = "Scanned: " + DlvScanCount;
            PopulatePDShipmentPackages();
        }

        private void PopulateShipmentPickupPackages()
        {
            // Planned and scheduled pickup shipments share one tree and one count.
            lblPckCnt.Text = "Count: " + FillTree(tvPickupShipments, Stop.PICKUP_SHIPMENTS.Concat(Stop.PICKUP_SHIPMENTS_SCHED));
            lblPckScan.Text = "Scanned: " + PckScanCount;
            PopulatePDShipmentPickupPackages();
        }

        /// <summary>
        /// A node per shipment (Tag Shipment), under it a node per master label and per package
        /// (Tag ShipmentPackage; text the label the menus match on). Scanned packages are gray.
        /// Returns the number of packages.
        /// </summary>
        private int FillTree(TreeView tree, IEnumerable<Shipment> shipments)
        {
            int count = 0;
            tree.BeginUpdate();
            // BeginUpdate and EndUpdate bracket the rebuild, so the tree is redrawn once instead
            // of once per node.
            tree.Nodes.Clear();
            foreach (Shipment shipment in shipments)
            {
                TreeNode shipNode = tree.Nodes.Add(MatrixMobile.GetShipmentIdentifier(shipment).ToString());
                shipNode.Tag = shipment;
                // A shipment with null Packages gets a node of its own but no children and adds
                // nothing to the count.
                foreach (ShipmentPackage package in shipment.Packages ?? new ShipmentPackage[0])
                {
                    // A package carrying a reference of type 100463 is grouped under a node named
                    // by that reference's number, and a package without one goes directly under
                    // its shipment.
                    ShipmentPackageReference master = package.References.FirstOrDefault(r => r.REFERENCE_TYPE_ID == 100463);
                    // The master node is looked up by its text and a null Tag, so a package node
                    // with the same text is never taken for a master. Example: two packages with
                    // master M1 share one M1 node, created by the first one.
                    TreeNode parent = master == null ? shipNode : shipNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == master.REFERENCE_NUMBER && n.Tag == null) ?? shipNode.Nodes.Add(master.REFERENCE_NUMBER);
                    // A package without a label is shown by its package id, which the
                    // label-matching menus then compare against.
                    TreeNode node = parent.Nodes.Add(package.PACKAGE_LABEL ?? package.EM_SHIPMENT_PACKAGE_ID.ToString());
                    node.Tag = package;
                    if (!package.PACKAGE_SCANNED_DATETIMEIsNull)
                        node.ForeColor = Color.Gray;
                    // Only package nodes are counted; master and shipment nodes are not.
                    count++;
                }
            }
            tree.ExpandAll();
            tree.EndUpdate();
            return count;
        }

        private void PopulateShipmentDetails()
        {
            lvShipmentDetails.CheckBoxes = true;
            lvShipmentDetails.BeginUpdate();
            lvShipmentDetails.Items.Clear();
            foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
            {
                foreach (ShipmentDetail detail in shipment.Details)
                {
                    // The fourth column shows "Y" for a scanned detail and stays blank otherwise.
                    ListViewItem item = new ListViewItem(new string[] { detail.PART_NUMBER, detail.PART_DESCRIPTION, detail.QUANTITY.ToString(), detail.SCANNED_DATETIMEIsNull ? "" : "Y" });
                    item.Tag = detail;
                    // The check box mirrors the scan state when the list is filled.
                    item.Checked = !detail.SCANNED_DATETIMEIsNull;
                    lvShipmentDetails.Items.Add(item);
                }
            }
            lvShipmentDetails.EndUpdate();
        }

        /// <summary>
        /// A row per service with its count; rows added on the handheld have no Tag.
        /// </summary>
        private void PopulateValueAddedServices()
        {
            lvStopServices.BeginUpdate();
            lvStopServices.Items.Clear();
            // The group key joins the service id and the manual-entry flag. The same service from
            // the server and from the handheld therefore gets two rows, each counting its own
            // instances.
            foreach (IGrouping<string, ServiceInstance> service in Stop.SERVICE_INSTANCES.GroupBy(s => s.SERVICE_ID + "|" + s.MANUAL_ENTRY))
            {
                ServiceInstance first = service.First();
                ListViewItem item = new ListViewItem(new string[] { MatrixMobile.GetServiceCodeforServiceId(first.SERVICE_ID), MatrixMobile.GetServiceNameforServiceId(first.SERVICE_ID), service.Count().ToString() });
                // A null Tag marks a handheld-entered row, and btnDeleteService_Click only deletes
                // rows without a Tag.
                item.Tag = first.MANUAL_ENTRY == "Y" ? null : first;
                lvStopServices.Items.Add(item);
            }
            lvStopServices.EndUpdate();
        }

        #endregion

        #region Delivery TreeView menu (twins of the pickup menu)

        private void miUnloadPack_Click(object sender, EventArgs e)
        {
            // An IMC arrive status of ARRIVE also lets the unload go ahead when the stop itself is
            // not arrived.
            if (!IsStopArrived() && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You must arrive the stop first!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            bool isShipment = ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment;
            TreeNode node = tvShipments.SelectedNode;
            Shipment shipment = node == null ? null : node.Tag as Shipment;
            // Shipment mode needs a shipment node. Other modes accept any selected node, because
            // the match below goes by the node's text.
            if (node == null || (isShipment && shipment == null))
            {
                MessageBox.Show(isShipment ? "You must select a shipment to unload!" : "You must select a package to unload!", isShipment ? "Select a Shipment" : "Select a Package", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            // Master handling applies only outside Shipment mode, and only when master preambles
            // are configured and the node text counts as a master label.
            bool isMaster = !isShipment && !string.IsNullOrEmpty(ConfigurationManager.MasterPreambles) && MatrixMobile.IsMaster(node.Text);
            // Button2 makes No the default, so a stray Enter does not unload anything.
            if (MessageBox.Show("Are you sure you want to manually unload this " + (isShipment ? "shipment" : isMaster ? "master" : "package") + "?", "Manual Unload", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            if (isShipment)
            {
                // Null pieces and weight are shown as zero, and the cube is always passed as zero.
                using (ShipmentQty frm = new ShipmentQty(new ShipPcsWgt { PIECES = shipment.PIECESIsNull ? 0 : shipment.PIECES, WEIGHT = shipment.WEIGHTIsNull ? 0m : shipment.WEIGHT, CUBE = 0m, PUDELV = string.Empty }, null))
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        // The shipment changes only when the quantity dialog returns OK.
                        shipment.PIECES = frm.shipDet.PIECES;
                        shipment.WEIGHT = frm.shipDet.WEIGHT;
                        shipment.SHIPMENT_SCANNED_DATETIME = DateTime.Now;
                        shipment.MANUAL_ENTRY = "Y";
                    }
                }
            }
            else
            {
                // The match runs over every delivery shipment of the stop, so every package with
                // that label, or with that master reference, is marked.
                foreach (ShipmentPackage pck in Stop.DELIVERY_SHIPMENTS.SelectMany(s => s.Packages))
                {
                    if (isMaster ? !pck.References.Any(r => r.REFERENCE_TYPE_ID == 100463 && r.REFERENCE_NUMBER == node.Text) : pck.PACKAGE_LABEL != node.Text)
                        continue;
                    pck.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                    pck.MANUAL_ENTRY = "Y";
                    DlvScanCount++;
                    // An audit is added for each matched package, and only when manual audits are
                    // switched on.
                    if (MatrixMobile.IsManualAudit(false))
                    {
                        MBLAudit audit = new MBLAudit();
                        audit.ACTION_ID = TMS_ACTION.UPDATE; // unload
                        audit.TMS_ENTITY_ID = pck.EM_SHIPMENT_PACKAGE_ID;
                        audit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                        audit.COMMENTS = string.Format("Label: {0}, Stop Id: {1}, Author: {2}", pck.PACKAGE_LABEL, Stop.STOP_DETAIL_INSTANCE_ID, MatrixMobile.CurrentUserName);
                        m_Audits.Add(audit);
                    }
                }
            }
            // The tree is refreshed and the trip file saved after both branches, including when
            // the quantity dialog was cancelled.
            PopulateShipmentPackages();
            MatrixMobile.SaveTripFile();
        }

        private void miViewPackageDetails_Click(object sender, EventArgs e)
        {
            TreeNode item = tvShipments.SelectedNode;
            ShipmentPackage pckDet = item == null ? null : item.Tag as ShipmentPackage;
            Shipment ship = item == null ? null : item.Tag as Shipment;
            // Master nodes carry no Tag, so selecting one here shows nothing.
            if (pckDet != null)
            {
                MessageBox.Show("Shipment Tracking Id: " + pckDet.EM_SHIPMENT_ID + "\nPackage Id:" + pckDet.EM_SHIPMENT_PACKAGE_ID + "\n\n" +
                    string.Concat(pckDet.References.Select(r => r.REFERENCE_NUMBER + "\n")), "Package Details:                 ");
            }
            else if (ship != null)
            {
                // The configured identifier is shown when identification is "SID" and extended
                // text exists; in every other case the plain shipment id number is shown.
                MessageBox.Show("Shipment Tracking Id: " + ship.EM_SHIPMENT_ID + "\n" +
                    (MatrixMobile.ConfigDoc.ConfigResponse.SHIPMENT_IDENTIFICATION == "SID" && MatrixMobile.ConfigDoc.ExtendedText != null && MatrixMobile.ConfigDoc.ExtendedText.Length > 0
                        ? MatrixMobile.GetShipmentIdentifier(ship).ToString() : "Shipment ID: " + ship.SHIPMENT_ID_NUMBER) + "\n\n" +
                    "Pieces: " + (ship.PIECESIsNull ? "" : ship.PIECES.ToString()) + "\n" +
                    "Weight: " + (ship.WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(ship.WEIGHT, false)) + "\n" +
                    "Cube: " + (ship.CUBEIsNull ? "" : MatrixMobile.ConvertCube(ship.CUBE, false)) + "\n\n" +
                    string.Concat(ship.References.Select(r => r.REFERENCE_NUMBER + "\n")), "Shipment Details:                 ");
            }
        }

        private void miCapturePackageImage_Click(object sender, EventArgs e)
        {
            // Unlike unload, this check has no IMC arrive-status alternative, and the menu was
            // also enabled at load only for an arrived stop.
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot capture images until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            TreeNode item = tvShipments.SelectedNode;
            // Master nodes and an empty selection do nothing.
            if (item == null || item.Tag == null)
                return;
            Shipment ship = item.Tag as Shipment;
            ShipmentPackage pckDet = item.Tag as ShipmentPackage;
            // A shipment node passes no package id, and a package node passes both its shipment id
            // and its package id.
            using (Imaging frm = ship != null ? new Imaging(m_MessageQueue, ship.EM_SHIPMENT_ID, null, null) : new Imaging(m_MessageQueue, pckDet.EM_SHIPMENT_ID, null, pckDet.EM_SHIPMENT_PACKAGE_ID))
            {
                frm.ShowDialog();
            }
        }

        private void miDelvGC_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived() && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You must arrive the stop first!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            TreeNode item = tvShipments.SelectedNode;
            if (item == null || item.Tag == null)
                return;
            Shipment ship = item.Tag as Shipment;
            ShipmentPackage package = item.Tag as ShipmentPackage;
            // For a package node, the owning shipment is found among the delivery shipments by
            // shipment id.
            if (ship == null)
                ship = Stop.DELIVERY_SHIPMENTS.FirstOrDefault(s => s.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);
            // In Shipment mode this four-argument dialog is always shown. For a package node the
            // package dialog below then follows, so the driver sees two dialogs.
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
            {
                using (GoodsCondition frm = new GoodsCondition(package, ship, false, true))
                {
                    frm.ShowDialog();
                }
            }
            // The package-level dialog needs both a package and its shipment; for a shipment node
            // the package is null and this step is skipped.
            if (package != null && ship != null)
            {
                using (GoodsCondition frm = new GoodsCondition(package, ship, false))
                {
                    frm.ShowDialog();
                }
            }
        }

        private void miCaptureDelvSCM_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived() && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You cannot capture images until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            TreeNode item = tvShipments.SelectedNode;
            if (item == null || item.Tag == null)
                return;
            Shipment ship = item.Tag as Shipment;
            // A shipment node is captured with entity type 100003 and a package node with the
            // shipment-package type, each tied to this stop.
            using (SCMDocCapture cs = ship != null
                ? new SCMDocCapture(m_MessageQueue, ship.EM_SHIPMENT_ID, 100003, Stop.STOP_DETAIL_INSTANCE_ID)
                : new SCMDocCapture(m_MessageQueue, ((ShipmentPackage)item.Tag).EM_SHIPMENT_PACKAGE_ID, TMS_TYPE.SHIPMENT_PACKAGE, Stop.STOP_DETAIL_INSTANCE_ID))
            {
                cs.ShowDialog();
            }
        }

        #endregion
    }
}
