/*
 * Menu handlers for the stop-details screen. They report a new ETA or ETD for the stop, open
 * goods-condition, detail and imaging dialogs, and load or unload shipments and packages between
 * the two delivery trees. cmPDDelivery_Popup sets the text and enabled state of the context-menu
 * items from the selected tab, the selected node and configuration flags. miUpdate_Click then
 * dispatches on the text the popup left on item 0 ("Load", "Unload" or "Update"), so the popup
 * must run before that item is clicked. The ETA and ETD handlers share MatrixMobile.StopInstance
 * and MatrixMobile.LateReasonCode with each other, and the load and unload paths share the
 * m_Audits list and the scan counters.
 */
namespace Elsazo.CF.MatrixMobile.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Elsazo.CF.MatrixMobile;
    using Elsazo.CF.MessageQueueManager;
    using Elsazo.MatrixMobile;
    using Elsazo.MatrixMobile.CF;
    using Elsazo.MatrixMobile.CF.DomainObjects;
    using Elsazo.MatrixMobile.CF.DomainObjects.Constants;
    using Microsoft.WindowsCE.Forms;
    using Resco.Controls.AdvancedList;
    using Resco.Controls.AdvancedTree;
    using Resco.Controls.CommonControls;
    using PELVAVIO.Common.CompactFramework;

    public partial class StopDetails
    {
        /// <summary>
        /// Queues an ETA update for a stop that has not arrived yet; a recorded arrival time ends
        /// the handler after a notice.
        /// </summary>
        private void miUpdateETA_Click(object sender, EventArgs e)
        {
            if (!Stop.ACTUAL_ARRV_DATETIMEIsNull)
            {
                MessageBox.Show("This stop has already Arrived.", "Stop Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // int.MinValue marks that no stop has been recorded yet. Seeding it with the current
            // stop keeps the check below from clearing the remembered late reason on first use.
            if (MatrixMobile.StopInstance == int.MinValue)
            {
                MatrixMobile.StopInstance = Stop.STOP_DETAIL_INSTANCE_ID;
            }
            // When ETA or ETD defaulting is set to SAME_STOP_ONLY and the last recorded stop
            // differs from this one, the remembered late reason code is cleared to -1. Example:
            // StopInstance is 101 and this stop is 205, so LateReasonCode becomes -1 and
            // StopInstance is then set to 205.
            if ((((ConfigurationManager.StopETA) && (ConfigurationManager.StopETADefaultToLastSelected == "SAME_STOP_ONLY")) || ((ConfigurationManager.StopETD) && (ConfigurationManager.StopETDDefaultToLastSelected == "SAME_STOP_ONLY"))) && MatrixMobile.StopInstance != Stop.STOP_DETAIL_INSTANCE_ID)
            {
                MatrixMobile.LateReasonCode = -1;
            }
            MatrixMobile.StopInstance = Stop.STOP_DETAIL_INSTANCE_ID;

            Elsazo.MatrixMobile.CF.DomainObjects.StopUpdateDoc stopUpdateDoc = new Elsazo.MatrixMobile.CF.DomainObjects.StopUpdateDoc();
            
            ReasonCommentObject rco = new ReasonCommentObject();

            // The response type tells the shared ReasonComment dialog that this is an arrival
            // estimate, and the scheduled arrival time is its starting value.
            rco.RCRESPTYPE = "ETA";
            rco.RCDATETIME = Stop.SCHED_ARRV_DATETIME;
            rco.stop = Stop;
            
            // Nothing is queued unless the dialog returns OK, so cancelling leaves the stop
            // unchanged apart from StopInstance.
            using (ReasonComment rc = new ReasonComment(rco, MatrixMobile.GetPUDELV(Stop)))
            {
                if (rc.ShowDialog() == DialogResult.OK)
                {
                    // The comment and reason code are optional. An empty comment or a reason code
                    // of 0 or below leaves those document fields unset.
                    if (!string.IsNullOrEmpty(rc.rcValue.RCCOMMENT))
                    {
                        stopUpdateDoc.COMMENTS = rc.rcValue.RCCOMMENT;
                    } 
                    if (rc.rcValue.RCREASONCODE > 0)
                    {
                        stopUpdateDoc.REASON_CODE = rc.rcValue.RCREASONCODE;
                    }
                    stopUpdateDoc.ETA_DATETIME = rc.rcValue.RCDATETIME;
                    stopUpdateDoc.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    // BusinessUnitId is read through Value, so it must already hold a value; an
                    // empty nullable throws InvalidOperationException here.
                    stopUpdateDoc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                    stopUpdateDoc.AUTHOR = MatrixMobile.CurrentUserName;

                    // The equipment id is a pipe-joined string of a fixed prefix, the device id, a
                    // fixed build string and the application version. It is only set when a device
                    // id is returned.
                    string serialnumber = Utilities.GetDeviceId();
                    if (serialnumber != null)
                    {
	                    stopUpdateDoc.HANDHELD_EQUIPMENT_ID = ("WIN65" + "|" + serialnumber + "|" + "5.2.23090" + "|" + MatrixMobile.GetVersion());
                    }
	                // The document is serialized and handed to the ETA queue instead of being sent
	                // directly, so delivery depends on the message queue.
	                this.m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_STOP_ETA, SerializationUtility.Serialize(stopUpdateDoc));
                }
            }
            // The stop is recorded again after the dialog closes, whether or not the user
            // confirmed.
            MatrixMobile.StopInstance = Stop.STOP_DETAIL_INSTANCE_ID;
        }

        /// <summary>
        /// Mirrors miUpdateETA_Click for the departure estimate: it refuses a stop with a recorded
        /// departure, seeds the schedule default from SCHED_DEPART_DATETIME and queues to the ETD
        /// queue.
        /// </summary>
        private void miUpdateETD_Click(object sender, EventArgs e)
        {
            if (!Stop.ACTUAL_DEPART_DATETIMEIsNull)
            {
                MessageBox.Show("This stop has already Departed.", "Stop Departed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            
            if (MatrixMobile.StopInstance == int.MinValue)
            {
                MatrixMobile.StopInstance = Stop.STOP_DETAIL_INSTANCE_ID;
            }
            // Same reset rule as the ETA handler. Either the ETA or the ETD setting being
            // SAME_STOP_ONLY is enough to clear the late reason when the stop changes.
            if ((((ConfigurationManager.StopETA) && (ConfigurationManager.StopETADefaultToLastSelected == "SAME_STOP_ONLY")) || ((ConfigurationManager.StopETD) && (ConfigurationManager.StopETDDefaultToLastSelected == "SAME_STOP_ONLY"))) && (MatrixMobile.StopInstance != Stop.STOP_DETAIL_INSTANCE_ID))
            {
                MatrixMobile.LateReasonCode = -1;
            }
            MatrixMobile.StopInstance = Stop.STOP_DETAIL_INSTANCE_ID;

            Elsazo.MatrixMobile.CF.DomainObjects.StopUpdateDoc stopUpdateDoc = new Elsazo.MatrixMobile.CF.DomainObjects.StopUpdateDoc();
            ReasonCommentObject rco = new ReasonCommentObject();
            
            // "ETD" selects the departure variant of the ReasonComment dialog.
            rco.RCRESPTYPE = "ETD";
            rco.RCDATETIME = Stop.SCHED_DEPART_DATETIME;
            rco.stop = Stop;

            using (ReasonComment rc = new ReasonComment(rco, MatrixMobile.GetPUDELV(Stop)))
            {
                if (rc.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(rc.rcValue.RCCOMMENT))
                    {
                        stopUpdateDoc.COMMENTS = rc.rcValue.RCCOMMENT;
                    }
                    if (rc.rcValue.RCREASONCODE > 0)
                    {
                        stopUpdateDoc.REASON_CODE = rc.rcValue.RCREASONCODE;
                    }
                    // Only ETD_DATETIME is filled here, so the queued document carries no ETA
                    // value.
                    stopUpdateDoc.ETD_DATETIME = rc.rcValue.RCDATETIME;
                    stopUpdateDoc.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    stopUpdateDoc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                    stopUpdateDoc.AUTHOR = MatrixMobile.CurrentUserName;

                    string serialnumber = Utilities.GetDeviceId();
                    if (serialnumber != null)
                    {
	                    stopUpdateDoc.HANDHELD_EQUIPMENT_ID = ("WIN65" + "|" + serialnumber + "|" + "5.2.23090" + "|" + MatrixMobile.GetVersion());
                    }

	                // Goes to the ETD queue name, which is separate from the ETA queue used above.
	                this.m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_STOP_ETD, SerializationUtility.Serialize(stopUpdateDoc));
                }
            }
            MatrixMobile.StopInstance = Stop.STOP_DETAIL_INSTANCE_ID;
        }

        /// <summary>
        /// Opens the goods-condition dialog once the stop is arrived by either check below.
        /// </summary>
        private void miGC_Click(object sender, EventArgs e)
        {
            // Either a local arrival (IsStopArrived) or an IMC arrive status of ARRIVE is enough;
            // only when both are missing is the user stopped.
            if (!IsStopArrived() && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You must arrive the stop first!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // A new, empty MBLPackageGC is passed in, so the dialog starts with no package data
            // from this screen.
            MBLPackageGC packageObj = new MBLPackageGC();
         
            using (GoodsConditionUpdate GC = new GoodsConditionUpdate(packageObj, true))
            {
                GC.ShowDialog();
            }
        }

        /// <summary>
        /// Runs when the delivery context menu opens. It labels and enables its items from the
        /// current tab and selection, then applies stop-status overrides last so they win over the
        /// branch results.
        /// </summary>
        private void cmPDDelivery_Popup(object sender, EventArgs e)
        {
            Node selecteddelvnode = new Node();
            // Items 0 and 3 are re-enabled before evaluation; items 1, 2 and 4 are not reset here,
            // so they keep their previous state unless a branch below sets them.
            cmPDDelivery.MenuItems[3].Enabled = true;
            cmPDDelivery.MenuItems[0].Enabled = true;
            // The unloaded tab offers "Load" to move items back; the other tab offers "Unload".
            if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
            {
                selecteddelvnode = this.tvPDShipDelv_Unloaded.SelectedNode;
                bool shipToUnLoad=false;
                // Nodes at template index 1 carry a Shipment in Tag. shipToUnLoad stays false for
                // any other node or when nothing is selected.
                if (selecteddelvnode != null && selecteddelvnode.SelectedTemplateIndex == 1) 
                {
                   Elsazo.MatrixMobile.CF.DomainObjects.Shipment shipment=selecteddelvnode.Tag as Elsazo.MatrixMobile.CF.DomainObjects.Shipment;
                   shipToUnLoad=MatrixMobile.IsShipmentToUnLoad(shipment);
                }

                // By operator precedence this reads as ((no selection or a shipment node) and ship
                // level required) or (package level required and the selected shipment is to
                // unload). Either case makes item 0 an enabled "Load".
                if ((this.tvPDShipDelv_Unloaded.SelectedCount == 0 ||
                    ((selecteddelvnode != null) && (selecteddelvnode.SelectedTemplateIndex == 1)))
                    && MatrixMobile.IsShipLevelRequired(false)||
                   (MatrixMobile.IsPackageLevelRequired(false) && shipToUnLoad != false))
                {
                    this.cmPDDelivery.MenuItems[0].Text = "Load";
                    cmPDDelivery.MenuItems[0].Enabled = true;
                    cmPDDelivery.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                    cmPDDelivery.MenuItems[4].Enabled = false;
                }
                else
                {
                    // With package level required and no selection or a shipment node selected,
                    // item 0 becomes a disabled "Update", because loading at package level needs a
                    // package node.
                    if ((this.tvPDShipDelv_Unloaded.SelectedCount == 0 ||
                        ((selecteddelvnode != null) && (selecteddelvnode.SelectedTemplateIndex == 1)))
                        && MatrixMobile.IsPackageLevelRequired(false))
                    {
                        this.cmPDDelivery.MenuItems[0].Text = "Update";
                        cmPDDelivery.MenuItems[0].Enabled = false;
                        cmPDDelivery.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                        cmPDDelivery.MenuItems[4].Enabled = false;
                    }
                    else
                    {
                        this.cmPDDelivery.MenuItems[0].Text = "Load";
                        // Only after a full-trailer unload are items 0 to 2 disabled and item 4
                        // enabled, so the bulk action can be undone.
                        if (m_isUnLoadAll)
                        {
                            cmPDDelivery.MenuItems[0].Enabled = false;
                            cmPDDelivery.MenuItems[1].Enabled = false;
                            cmPDDelivery.MenuItems[2].Enabled = false;
                            cmPDDelivery.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                            cmPDDelivery.MenuItems[4].Enabled = true;
                        }
                        // Item 4 is relabelled for undo even when m_isUnLoadAll is false; its
                        // enabled state then comes from earlier popups or the overrides below.
                        cmPDDelivery.MenuItems[4].Text = "Undo Full Trailer Delivery";
                    }
                }
            }
            else 
            {
                // Delivery tab: the same decision as above, with "Unload" in place of "Load".
                selecteddelvnode = this.tvPDShipDelv.SelectedNode;
                bool shipToUnLoad = false;
                if (selecteddelvnode != null && selecteddelvnode.SelectedTemplateIndex == 1)
                {
                    Elsazo.MatrixMobile.CF.DomainObjects.Shipment shipment = selecteddelvnode.Tag as Elsazo.MatrixMobile.CF.DomainObjects.Shipment;
                    shipToUnLoad = MatrixMobile.IsShipmentToUnLoad(shipment);
                }

                // Same precedence as the unloaded-tab check: the ship-level clause is grouped with
                // the selection test, and the package-level clause stands alone.
                if ((this.tvPDShipDelv.SelectedCount == 0 ||
                    ((selecteddelvnode != null) && (selecteddelvnode.SelectedTemplateIndex == 1)))
                    && MatrixMobile.IsShipLevelRequired(false)  ||
                   (MatrixMobile.IsPackageLevelRequired(false) && shipToUnLoad != false))
                {
                    this.cmPDDelivery.MenuItems[0].Text = "Unload";
                    cmPDDelivery.MenuItems[0].Enabled = true;
                    cmPDDelivery.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                    cmPDDelivery.MenuItems[4].Enabled = false;
                }
                else
                {
                    // Package level with no selection or a shipment node again disables item 0 as
                    // "Update".
                    if ((this.tvPDShipDelv.SelectedCount == 0 ||
                        ((selecteddelvnode != null) && (selecteddelvnode.SelectedTemplateIndex == 1)))
                        && MatrixMobile.IsPackageLevelRequired(false))
                    {
                        this.cmPDDelivery.MenuItems[0].Text = "Update";
                        cmPDDelivery.MenuItems[0].Enabled = false;
                        cmPDDelivery.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                        cmPDDelivery.MenuItems[4].Enabled = false;
                    }
                    else
                    {
                        // Item 1 and the full-trailer action are enabled here; item 0 keeps the
                        // enabled state set at the top.
                        this.cmPDDelivery.MenuItems[0].Text = "Unload";
                        cmPDDelivery.MenuItems[1].Enabled = true;

                        cmPDDelivery.MenuItems[4].Enabled = true;
                        cmPDDelivery.MenuItems[4].Text = "Full Trailer Delivery";
                    }
                }
            }

            // When the stop is both arrived and departed, or has neither time and neither IMC
            // status is ARRIVE, items 0, 3 and 4 are disabled regardless of the branches above.
            if ((!Stop.ACTUAL_DEPART_DATETIMEIsNull && !Stop.ACTUAL_ARRV_DATETIMEIsNull)
                || (Stop.ACTUAL_ARRV_DATETIMEIsNull && Stop.ACTUAL_DEPART_DATETIMEIsNull
                && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE && Stop.IMC_DEPART_STATUS != (int)CrossXArriveStatus.ARRIVE))
            {
                cmPDDelivery.MenuItems[0].Enabled = false;
                cmPDDelivery.MenuItems[3].Enabled = false;
                cmPDDelivery.MenuItems[4].Enabled = false;
            }
            // Full-trailer delivery also stays off unless unload-all is allowed, the stop has at
            // least one delivery shipment, and a shipment node is not selected under package-level
            // rules.
            if (!MatrixMobile.IsUnloadAll() ||
                (Stop.DELIVERY_SHIPMENTS == null || Stop.DELIVERY_SHIPMENTS.Length < 1)
                || (((selecteddelvnode != null) && (selecteddelvnode.SelectedTemplateIndex == 1)
                && MatrixMobile.IsPackageLevelRequired(false))))
            {
                cmPDDelivery.MenuItems[4].Enabled = false;
            }
        }

        /// <summary>
        /// Acts on the text the popup left on item 0: "Update" edits shipment quantities, "Load"
        /// moves an item back to the delivery list, and anything else unloads it.
        /// </summary>
        private void miUpdate_Click(object sender, EventArgs e)
        {
            // A selection in either tree passes this check; each branch below then checks the node
            // in its own tree.
            if (tvPDShipDelv.SelectedNode == null && tvPDShipDelv_Unloaded.SelectedNode == null)
            {
                string sMessageText = string.Empty;
				if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                {
                    sMessageText = "You must select a shipment to unload!";
                }
                else
                {
                    sMessageText = "You must select a package to unload!";
                }
                MessageBox.Show(sMessageText, "Select a " + (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            // The Update path reads only the delivery tree's selection.
            if (cmPDDelivery.MenuItems[0].Text == "Update")
            {
                Elsazo.MatrixMobile.CF.DomainObjects.Shipment shipment = tvPDShipDelv.SelectedNode.Tag as Elsazo.MatrixMobile.CF.DomainObjects.Shipment;
                if (shipment == null)
                {
                    string sMessageText = string.Empty;
					if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                    {
                        sMessageText = "You must select a shipment to Update!";
                    }
                    else
                    {
                        sMessageText = "You must select a package to Update!";
                    }
                    MessageBox.Show(sMessageText, "Select a " + (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
             
                DialogResult result = MessageBox.Show("Are you sure you want to Update this shipment?", "Update Shipment", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                // After a Yes, the quantity dialog opens for shipment-type configuration, or when
                // package-level pieces or weight are required but the shipment has no packages.
                if (result == DialogResult.Yes && (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment
                    || (MatrixMobile.IsPackageLevelRequired(false) && shipment.Packages.Length == 0)
                    || (MatrixMobile.IsPackageLevelWeight(false) && shipment.Packages.Length == 0)))
                {

                    // Null pieces, weight and cube start at 0. PUDELV is "DELV" joined by a pipe
                    // to the shipment identifier.
                    using (ShipmentQty shipmentQty = new ShipmentQty(new ShipPcsWgt()
                    {
                        PIECES = shipment.PIECESIsNull ? 0 : shipment.PIECES,
                        WEIGHT = shipment.WEIGHTIsNull ? 0 : shipment.WEIGHT,
                        CUBE = shipment.CUBEIsNull ? 0 : shipment.CUBE,
                        PUDELV = "DELV" + "|" + MatrixMobile.GetShipmentIdentifier(shipment)
                    }, null))
                    {

                        // Actual quantities are copied back onto the shipment only on OK.
                        if (shipmentQty.ShowDialog() == DialogResult.OK)
                        {
                            shipment.ACTUAL_PIECES = shipmentQty.shipDet.PIECES;
                            shipment.ACTUAL_WEIGHT = shipmentQty.shipDet.WEIGHT;
                            shipment.ACTUAL_CUBE = shipmentQty.shipDet.CUBE;

                        }
                    }

                }
            }
            else if (cmPDDelivery.MenuItems[0].Text == "Load")
            {
                // With package level required and packages at the stop, a package node is loaded
                // back. Otherwise the selected shipment is reset.
                if (MatrixMobile.IsPackageLevelRequired(false) && MatrixMobile.PackageExist(Stop, false))
                {
                    ShipmentPackage package = new ShipmentPackage();
                    package = tvPDShipDelv_Unloaded.SelectedNode == null ? null : tvPDShipDelv_Unloaded.SelectedNode.Tag as ShipmentPackage;
                    if (package == null)
                    {
                        string sMessageText = string.Empty;
						if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            sMessageText = "You must select a shipment to load!";
                        }
                        else
                        {
                            sMessageText = "You must select a package to load!";
                        }
                        MessageBox.Show(sMessageText, "Select a " + (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    package.ACTUAL_CUBE = 0;
                    package.ACTUAL_PIECES = 0;
                    package.ACTUAL_WEIGHT = 0;
                    package.PACKAGE_SCANNED_DATETIMEIsNull = true;

                    // Loading a package counts toward the unloaded-tab scan counter, and its label
                    // is refreshed at once.
                    this.DelvUnlddScanCnt = this.DelvUnlddScanCnt + 1;
                    lblDelvUnlddShipScanCount.Text = "Scanned: " + DelvUnlddScanCnt;

                    // Any manual-unload audit queued for this package is dropped, matched on the
                    // package id the unload path stores in TMS_ENTITY_ID.
                    if (MatrixMobile.IsManualAudit(true) && null != m_Audits && m_Audits.Count>0)
                    {
                        // The loop walks backwards so removing an entry does not shift the entries
                        // still to be checked.
                        for (int i = m_Audits.Count - 1; i >= 0;i-- )
                        {
                            if (m_Audits[i].TMS_ENTITY_ID == package.EM_SHIPMENT_PACKAGE_ID)
                            {
                                m_Audits.Remove(m_Audits[i]);
                            }
                        }
                    }
                }
                else
                {
                    // Shipment-level load: actual quantities go back to 0 and the scan time is
                    // cleared.
                    Elsazo.MatrixMobile.CF.DomainObjects.Shipment parent = tvPDShipDelv_Unloaded.SelectedNode == null ? null : tvPDShipDelv_Unloaded.SelectedNode.Tag as Elsazo.MatrixMobile.CF.DomainObjects.Shipment;
                    if (parent == null)
                    {
                        string sMessageText = string.Empty;
						if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            sMessageText = "You must select a shipment to load!";
                        }
                        else
                        {
                            sMessageText = "You must select a package to load!";
                        }
                        MessageBox.Show(sMessageText, "Select a " + (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    // At shipment level the unloaded counter only advances when the stop has no
                    // packages at all.
                    if (!MatrixMobile.PackageExist(Stop, false))
                    { this.DelvUnlddScanCnt = this.DelvUnlddScanCnt + 1; }
                    parent.ACTUAL_PIECES = 0;
                    parent.ACTUAL_WEIGHT = 0;
                    parent.ACTUAL_CUBE = 0;
                    parent.SHIPMENT_SCANNED_DATETIMEIsNull = true;
                }
                // The trip file is saved before the trees are rebuilt, so the reset values are
                // persisted before they are shown again.
                MatrixMobile.SaveTripFile();
                PopulateShipmentPackages();
               
            }
            else
            {
                // Unloading requires an arrival recorded through IsStopArrived; the IMC status
                // allowed in miGC_Click is not accepted here.
                if (!IsStopArrived())
                {
                    MessageBox.Show("You cannot unload until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                // Package-level unload works on a package node from the delivery tree.
                if (MatrixMobile.IsPackageLevelRequired(false) && MatrixMobile.PackageExist(Stop, false))
                {
                    ShipmentPackage selectedPackage = new ShipmentPackage();
                    selectedPackage = tvPDShipDelv.SelectedNode == null ? null : tvPDShipDelv.SelectedNode.Tag as ShipmentPackage;
                    // The owning shipment is found by EM_SHIPMENT_ID. The null test inside the
                    // lambda makes the lookup return null rather than throw when no package is
                    // selected.
                    Elsazo.MatrixMobile.CF.DomainObjects.Shipment shipment = Stop.DELIVERY_SHIPMENTS.FirstOrDefault(s => selectedPackage != null && s.EM_SHIPMENT_ID == selectedPackage.EM_SHIPMENT_ID);

                   
                    if (selectedPackage == null)
                    {
                        string sMessageText = string.Empty;
						if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            sMessageText = "You must select a shipment to unload!";
                        }
                        else
                        {
                            sMessageText = "You must select a package to unload!";
                        }
                        MessageBox.Show(sMessageText, "Select a " + (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }


                    if (MessageBox.Show("Are you sure you want to unload this shipment?", "Manual Unload", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
						// Labels are processed only under shipment-type configuration; in package
						// mode the confirmation still counts and audits the unload.
						if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            ProcessLabels(false, true, shipment, selectedPackage);
                        }

                    }
                    else
                    {
                        return; // nothing unloaded: no count, no audit
                    }
                    // The delivery scan counter and its label advance once per confirmed package
                    // unload.
                    DelvScanCnt = DelvScanCnt + 1;
                    lblDelvShipScanCount.Text = "Scanned: " + DelvScanCnt;

					// Add Manual Unload Audit
					if (MatrixMobile.IsManualAudit(true))
					{
						// The audit records an UPDATE on the package entity with its label, stop
						// id and user. The Load path removes it by the same package id if the
						// package is loaded back.
						MBLAudit audit = new MBLAudit();
						audit.ACTION_ID = TMS_ACTION.UPDATE;
						audit.TMS_ENTITY_ID = selectedPackage.EM_SHIPMENT_PACKAGE_ID;
						audit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
						audit.COMMENTS = string.Format("Label: {0}, Stop Id: {1}, Author: {2}", selectedPackage.PACKAGE_LABEL, Stop.STOP_DETAIL_INSTANCE_ID, MatrixMobile.CurrentUserName);
						m_Audits.Add(audit);
					}

                }
                else
                {
                    // Shipment-level unload works on a shipment node from the delivery tree.
                    Elsazo.MatrixMobile.CF.DomainObjects.Shipment shipment = tvPDShipDelv.SelectedNode == null ? null : tvPDShipDelv.SelectedNode.Tag as Elsazo.MatrixMobile.CF.DomainObjects.Shipment;
                    if (shipment == null)
                    {
                        string sMessageText = string.Empty;
						if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            sMessageText = "You must select a shipment to unload!";
                        }
                        else
                        {
                            sMessageText = "You must select a package to unload!";
                        }
                        MessageBox.Show(sMessageText, "Select a " + (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    if (MessageBox.Show("Are you sure you want to unload this shipment?", "Manual Unload", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        ProcessLabels(false, false, shipment, null);
                    }
                    // Like the load path, the counter here only moves when the stop has no
                    // packages.
                    if (!MatrixMobile.PackageExist(Stop, false))
                    {
                        DelvScanCnt = DelvScanCnt + 1;
                        lblDelvShipScanCount.Text = "Scanned: " + DelvScanCnt;
                    }
                }

                // The trees are rebuilt before the trip file is saved, the reverse of the Load
                // path's order.
                PopulateShipmentPackages();
                MatrixMobile.SaveTripFile();
            }
        }
        /// <summary>
        /// Shows details for the node selected in the active tab: a text box for a package, or the
        /// shipment details dialog for a shipment.
        /// </summary>
        private void miViewDtls_Click(object sender, EventArgs e)
        {
            Node selectedViewNode = new Node(); 
                if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
                {
                    selectedViewNode = this.tvPDShipDelv_Unloaded.SelectedNode;
                }
                else
                {
                    selectedViewNode = this.tvPDShipDelv.SelectedNode;
                }

                // An empty selection or a node without a Tag ends the handler silently.
                if (selectedViewNode == null || (selectedViewNode.Tag == null))
                {
                    return;
                }

                Elsazo.MatrixMobile.CF.DomainObjects.Shipment shipment = null;
                ShipmentPackage package = null;
                // The tag is tried as a Shipment first and as a ShipmentPackage only if that
                // fails, so at most one of the two branches below runs.
                shipment = selectedViewNode.Tag as Elsazo.MatrixMobile.CF.DomainObjects.Shipment;
                if (shipment == null)
                {
                    package = selectedViewNode.Tag as ShipmentPackage;
                }

                if (package != null)
                {
                    // The package text lists the shipment and package ids, then each reference
                    // number on its own line when any exist.
                    string message = "";
                    message += "Shipment Tracking Id: " + package.EM_SHIPMENT_ID + "\n";
                    message += "Package Id:" + package.EM_SHIPMENT_PACKAGE_ID + "\n\n";
                    if (package.References != null && package.References.Length > 0)
                    {
                        foreach (ShipmentPackageReference item in package.References)
                        {
                            message += item.REFERENCE_NUMBER + "\n";
                        }
                    }
                    MessageBox.Show(message, "Package Details:                 ");
                }

                if (shipment != null)
                {
                    // The extension record is matched on EM_SHIPMENT_ID and may be null when the
                    // trip has none. Qualifiers and instruction types are trip-wide arrays passed
                    // unchanged.
                    Elsazo.MatrixMobile.CF.DomainObjects.ShipmentEx shipmentEx = MatrixMobile.Trip.SHIPMENT_EX.FirstOrDefault(p => p.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID);
                    Elsazo.MatrixMobile.CF.DomainObjects.ShippingInstructionType[] shippingInstructionTypes = MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES;
                    Elsazo.MatrixMobile.CF.DomainObjects.ReferenceNumberQualifier[] referenceNumberQualifiers = MatrixMobile.Trip.REFERENCE_QUALIFIERS;
                    using (ShipmentDetails detailsView = new ShipmentDetails(Stop, shipment, false, shipmentEx, referenceNumberQualifiers, shippingInstructionTypes))
                    {

                        detailsView.ShowDialog();

                    }
                }

        }
        /// <summary>
        /// Opens imaging for the selected shipment or package, but only once the stop is arrived.
        /// </summary>
        private void miCaptureImage_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot capture images until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            Node selectedImgNode = new Node();

            if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
            {
                selectedImgNode = this.tvPDShipDelv_Unloaded.SelectedNode;
            }
            else
            {
                selectedImgNode = this.tvPDShipDelv.SelectedNode;
            }

            if (selectedImgNode == null || (selectedImgNode.Tag == null))
            {
                return;
            }

            Elsazo.MatrixMobile.CF.DomainObjects.Shipment shipment = null;
            ShipmentPackage package = null;
            // Shipment nodes open imaging with only the shipment id. Any other tag is treated as a
            // ShipmentPackage through a direct cast, which throws if the tag is some other type.
            shipment = selectedImgNode.Tag as Elsazo.MatrixMobile.CF.DomainObjects.Shipment;
            if (shipment != null)
            {
                using (Imaging imaging = new Imaging(m_MessageQueue, shipment.EM_SHIPMENT_ID))
                {
                    imaging.ShowDialog();
                }
            }
            else
            {
                package = (ShipmentPackage)selectedImgNode.Tag;
                // Package imaging passes both the shipment id and the package id, with null for
                // the argument between them.
                using (Imaging imaging = new Imaging(m_MessageQueue, package.EM_SHIPMENT_ID,null, package.EM_SHIPMENT_PACKAGE_ID))
                {
                    imaging.ShowDialog();
                }
            }
        }
    }
}
