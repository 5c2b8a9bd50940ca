/*
 * Handles the StopDetails form's menu, timer and focus events for one stop: toggling delivery
 * details as unloaded, showing detail, package and shipment information, manually loading pickup
 * packages or shipments, capturing images, opening goods-condition dialogs, tracking a scanned
 * dealer, clearing signature pads and removing assets. Most actions read the selection from
 * lvShipmentDetails or tvPickupShipments, change the domain objects under Stop, then call a
 * Populate method followed by MatrixMobile.SaveTripFile. Unload, return and image actions require
 * a recorded arrival time; load and goods-condition actions also accept an arrived IMC status.
 * Manual loads may add entries to m_Audits and raise PckScanCount, and dealerId is set by a scan
 * and cleared by a timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;

using Elsazo.CF.Controls;
using Elsazo.CF.MatrixMobile.Properties;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Constants;


namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {
        #region Delivery Events

        /// <summary>
        /// Toggles the scanned state of the focused delivery detail. It edits the detail found in
        /// Stop.DELIVERY_SHIPMENTS with the same EM_SHIPMENT_DETAIL_ID, not the list item's tag
        /// object.
        /// </summary>
        private void miUnloadDetails_Click(object sender, EventArgs e)
        {
            // IsStopArrived only checks whether an actual arrival time is recorded.
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot unload until you have arrived the stop!", "Stop Not Arrived",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            ListViewItem item = lvShipmentDetails.FocusedItem;

            if (item == null)
            {
                MessageBox.Show("You must select a detail to unload!", "Select a Detail",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            // A direct cast: a tag of another type throws InvalidCastException, and a null tag
            // makes the method do nothing.
            ShipmentDetail shipDet = (ShipmentDetail)item.Tag;
            if (shipDet != null)
            {
                foreach (Shipment s in Stop.DELIVERY_SHIPMENTS)
                {
                    foreach (ShipmentDetail detail in s.Details)
                    {
                        // The first detail with a matching id is changed, and the return after it
                        // ends both loops, so later duplicates are left alone.
                        if (detail.EM_SHIPMENT_DETAIL_ID == shipDet.EM_SHIPMENT_DETAIL_ID)
                        {
                            // A null scan time is stamped with the current time and marked "Y" for
                            // manual entry. A set time is cleared, which makes the detail
                            // unscanned again while MANUAL_ENTRY keeps its value.
                            if (detail.SCANNED_DATETIMEIsNull)
                            {
                                detail.SCANNED_DATETIME = DateTime.Now;
                                detail.MANUAL_ENTRY = "Y";
                            }
                            else
                            {
                                detail.SCANNED_DATETIMEIsNull = true;
                            }
                            // The list is rebuilt before the trip file is saved, so the screen
                            // shows the toggled state.
                            PopulateShipmentDetails();
                            MatrixMobile.SaveTripFile();
                            return;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Builds one text block from the focused detail: ids, part number and description,
        /// quantity, then each reference number on its own line. Nothing is shown when no item is
        /// focused or its tag is null.
        /// </summary>
        private void miViewPartDetails_Click(object sender, EventArgs e)
        {
            ListViewItem item = lvShipmentDetails.FocusedItem;

            if (item != null)
            {
                ShipmentDetail shipDet = (ShipmentDetail)item.Tag;
                if (shipDet != null)
                {
                    string strMessage = "";

                    strMessage += "Shipment Tracking Id: " + shipDet.EM_SHIPMENT_ID + "\n";
                    strMessage += "Detail Id:" + shipDet.EM_SHIPMENT_DETAIL_ID + "\n\n";

                    strMessage += "Part #: " + shipDet.PART_NUMBER + "\n";
                    strMessage += "Part Desc: " + shipDet.PART_DESCRIPTION + "\n\n";
                    strMessage += "Quantity: " + shipDet.QUANTITY + "\n\n";

                    foreach (ShipmentDetailReference shipDetRef in shipDet.References)
                    {
                        strMessage += shipDetRef.REFERENCE_NUMBER + "\n";
                    }

                    MessageBox.Show(strMessage, "Part Details:                 ");
                }
            }
        }

        /// <summary>
        /// Requires arrival and a focused detail, then opens the Return dialog modally and disposes
        /// it when it closes.
        /// </summary>
        private void miProcessReturn_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot process a return until you have arrived the stop!", "Stop Not Arrived",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            ListViewItem item = lvShipmentDetails.FocusedItem;
            if (item != null)
            {
                ShipmentDetail detail = (ShipmentDetail)item.Tag;
                using (Return frm = new Return())
                {
                    frm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Manual load of pickup freight. What is loaded depends on the shipment type and the
        /// selected node: a master label, a single package label or a shipment.
        /// </summary>
        private void miLoadPack_Click(object sender, EventArgs e)
        {
            // The stop passes if either check holds. For example, a stop with no arrival time but
            // IMC_ARRIVE_STATUS equal to ARRIVE may still load.
            if (!IsStopArrived() && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You must arrive the stop first!", "Stop Not Arrived",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            if (tvPickupShipments.SelectedNode == null)
            {
                // The wording names a shipment or a package depending on the configured shipment
                // type.
                string msg = string.Format("You must select a {0} to load!", (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment
                    ? "shipment"
                    : "package"));
                string caption = string.Format("Select a {0}", (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package"));

                MessageBox.Show(msg, caption, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Package-style modes (any type other than Shipment) take one of two paths: loading by
            // master label or loading a single package label.
            if (ConfigurationManager.ShipmentType != ConfigurationManager.ShipmentTypeCode.Shipment)
            {
                // The master path is used only when master preambles are configured and IsMaster
                // accepts the selected node's text. Otherwise the node text is treated as a
                // package label.
                if (!string.IsNullOrEmpty(ConfigurationManager.MasterPreambles) &&
                    MatrixMobile.IsMaster(tvPickupShipments.SelectedNode.Text))
                {
                    if (MessageBox.Show("Are you sure you want to manually load this master?", "Manual Load", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // After one confirmation, every package in every pickup shipment is
                        // checked. Each package with a reference of type 100463 whose number
                        // equals the node text is stamped, so one master can load many packages.
                        foreach (Shipment tmpShip in Stop.PICKUP_SHIPMENTS)
                        {
                            //handle shipment information if applicable
                            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                            {
                                using (ShipmentQty frm = new ShipmentQty(new ShipPcsWgt
                                {
                                    PIECES = tmpShip.PIECESIsNull ? 0 : tmpShip.PIECES,
                                    WEIGHT = tmpShip.WEIGHTIsNull ? 0m : tmpShip.WEIGHT,
                                    CUBE = 0m,
                                    PUDELV = string.Empty
                                }, null))
                                {
                                    if (frm.ShowDialog() == DialogResult.OK)
                                    {
                                        tmpShip.PIECES = frm.shipDet.PIECES;
                                        tmpShip.WEIGHT = frm.shipDet.WEIGHT;
                                        break;
                                    }
                                }
                            }
                            foreach (ShipmentPackage pck in tmpShip.Packages)
                            {
                                foreach (ShipmentPackageReference pckRef in pck.References)
                                {
                                    if (pckRef.REFERENCE_TYPE_ID == 100463 &&
                                    pckRef.REFERENCE_NUMBER == tvPickupShipments.SelectedNode.Text)
                                    {
                                        // Unlike the single-package path, this path does not
                                        // change PckScanCount or its label.
                                        pck.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                                        pck.MANUAL_ENTRY = "Y";

                                        // An audit is added only when IsManualAudit(true) allows
                                        // it. The audit records an UPDATE on the package entity,
                                        // with the label, stop id and current user in its comment,
                                        // and it is collected in m_Audits.
                                        if (MatrixMobile.IsManualAudit(true))
                                        {
                                            MBLAudit newAudit = new MBLAudit();
                                            newAudit.ACTION_ID = TMS_ACTION.UPDATE; // load
                                            newAudit.TMS_ENTITY_ID = pck.EM_SHIPMENT_PACKAGE_ID;
                                            newAudit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                                            newAudit.COMMENTS = string.Format("Label: {0}, Stop Id: {1}, Author: {2}",
                                                pck.PACKAGE_LABEL, Stop.STOP_DETAIL_INSTANCE_ID, MatrixMobile.CurrentUserName);
                                            m_Audits.Add(newAudit);
                                        }
                                    }

                                }

                            }
                        }

                        // Refresh and save run once after all matches, even when no package
                        // matched, but only if the user confirmed.
                        PopulateShipmentPickupPackages();
                        MatrixMobile.SaveTripFile();
                    }
                }
                else
                {
                    // The single-package path matches the node text against PACKAGE_LABEL. The
                    // user is asked once per matching package, so declining lets the loop move on
                    // and ask again for another package with the same label.
                    foreach (Shipment tmpShip in Stop.PICKUP_SHIPMENTS)
                    {
                        //handle shipment information if applicable
                        if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            using (ShipmentQty frm = new ShipmentQty(new ShipPcsWgt
                            {
                                PIECES = tmpShip.PIECESIsNull ? 0 : tmpShip.PIECES,
                                WEIGHT = tmpShip.WEIGHTIsNull ? 0m : tmpShip.WEIGHT,
                                CUBE = 0m,
                                PUDELV = string.Empty
                            }, null))
                            {
                                if (frm.ShowDialog() == DialogResult.OK)
                                {
                                    tmpShip.PIECES = frm.shipDet.PIECES;
                                    tmpShip.WEIGHT = frm.shipDet.WEIGHT;
                                    break;
                                }
                            }
                        }
                        foreach (ShipmentPackage pck in tmpShip.Packages)
                        {
                            if (tvPickupShipments.SelectedNode.Text == pck.PACKAGE_LABEL)
                            {
                                if (MessageBox.Show("Are you sure you want to manually load this package?", "Manual Load", MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    pck.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                                    pck.MANUAL_ENTRY = "Y";

                                    // The on-screen counter rises by one for each confirmed manual
                                    // package load.
                                    PckScanCount++;
                                    lblPckScan.Text = "Scanned: " + PckScanCount.ToString();

                                    if (MatrixMobile.IsManualAudit(true))
                                    {
                                        MBLAudit newAudit = new MBLAudit();
                                        newAudit.ACTION_ID = TMS_ACTION.UPDATE; // load
                                        newAudit.TMS_ENTITY_ID = pck.EM_SHIPMENT_PACKAGE_ID;
                                        newAudit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                                        newAudit.COMMENTS = string.Format("Label: {0}, Stop Id: {1}, Author: {2}",
                                            pck.PACKAGE_LABEL, Stop.STOP_DETAIL_INSTANCE_ID, MatrixMobile.CurrentUserName);
                                        m_Audits.Add(newAudit);
                                    }

                                    // The return makes this path load at most one package per
                                    // click.
                                    PopulateShipmentPickupPackages();
                                    MatrixMobile.SaveTripFile();

                                    return;
                                }
                            }
                        }
                    }
                }

            }

            // In Shipment mode the selected node's tag must be a Shipment, so selecting a package
            // node or an untagged node shows the selection warning.
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
            {
                Shipment shipment = null;

                // check if selected node is a shipment
                shipment = tvPickupShipments.SelectedNode.Tag as Shipment;

                if (shipment == null)
                {
                    string msg = string.Format("You must select a {0} to load!",
                        (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment
                            ? "shipment"
                            : "package"));
                    string caption = string.Format("Select a {0}",
                        (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment
                            ? "Shipment"
                            : "Package"));

                    MessageBox.Show(msg, caption, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // After confirmation, the ShipmentQty dialog starts with the current pieces
                    // and weight (null values shown as 0), cube 0 and an empty PUDELV.
                    if (MessageBox.Show("Are you sure you want to load this shipment?", "Manual Load", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {

                        //handle shipment information if applicable
                        if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            using (ShipmentQty frm = new ShipmentQty(new ShipPcsWgt
                            {
                                PIECES = shipment.PIECESIsNull ? 0 : shipment.PIECES,
                                WEIGHT = shipment.WEIGHTIsNull ? 0m : shipment.WEIGHT,
                                CUBE = 0m,
                                PUDELV = string.Empty
                            }, null))
                            {
                                // Pieces, weight, scan time and the manual flag are stored only on
                                // OK. Cancel leaves the shipment unchanged.
                                if (frm.ShowDialog() == DialogResult.OK)
                                {
                                    shipment.PIECES = frm.shipDet.PIECES;
                                    shipment.WEIGHT = frm.shipDet.WEIGHT;
                                    shipment.SHIPMENT_SCANNED_DATETIME = DateTime.Now;
                                    shipment.MANUAL_ENTRY = "Y";
                                }
                            }
                        }

                        // This runs after any confirmed load, whatever the quantity dialog
                        // returned.
                        PopulateShipmentPickupPackages();
                        MatrixMobile.SaveTripFile();
                    }
                }
            }
        }

        /// <summary>
        /// Shows details for the selected pickup node, chosen by the tag's type: a ShipmentPackage
        /// shows package ids and references, a Shipment shows ids, measures and references. Any
        /// other tag shows nothing.
        /// </summary>
        private void miViewPickupPackageDetails_Click(object sender, EventArgs e)
        {
            TreeNode item = tvPickupShipments.SelectedNode;

            if (item == null || item.Tag == null)
            {
                return;
            }

            Shipment ship = null;
            ShipmentPackage package = null;

            // check if selected node is a shipment
            ship = item.Tag as Shipment;
            if (ship == null)
            {
                package = item.Tag as ShipmentPackage;
            }

            if (package != null)
            {
                string strMessage = "";

                strMessage += "Shipment Tracking Id: " + package.EM_SHIPMENT_ID + "\n";
                strMessage += "Package Id:" + package.EM_SHIPMENT_PACKAGE_ID + "\n\n";

                foreach (ShipmentPackageReference pckRef in package.References)
                {
                    strMessage += pckRef.REFERENCE_NUMBER + "\n";
                }

                MessageBox.Show(strMessage, "Package Details:                 ");
            }
            else if (ship != null)
            {
                string strMessage = "";

                strMessage += "Shipment Tracking Id: " + ship.EM_SHIPMENT_ID + "\n";
                // The identifier line uses GetShipmentIdentifier only when SHIPMENT_IDENTIFICATION
                // is "SID" and ExtendedText is non-empty. Otherwise it falls back to
                // SHIPMENT_ID_NUMBER.
                if (MatrixMobile.ConfigDoc.ConfigResponse.SHIPMENT_IDENTIFICATION == "SID" && MatrixMobile.ConfigDoc.ExtendedText != null && MatrixMobile.ConfigDoc.ExtendedText.Length > 0)
                {
                    strMessage += MatrixMobile.GetShipmentIdentifier(ship) + "\n\n";
                }
                else
                {
                    strMessage += "Shipment ID: " + ship.SHIPMENT_ID_NUMBER + "\n\n";
                }

                // Null pieces, weight or cube show as empty text. Weight and cube are formatted by
                // the MatrixMobile converters with false as the second argument.
                string pieces = ship.PIECESIsNull ? string.Empty : ship.PIECES.ToString();
                string weight = ship.WEIGHTIsNull ? string.Empty : MatrixMobile.ConvertWeight(ship.WEIGHT, false);
                string cube = ship.CUBEIsNull ? string.Empty : MatrixMobile.ConvertCube(ship.CUBE, false);

                strMessage += "Pieces: " + pieces + "\n";
                strMessage += "Weight: " + weight + "\n";
                strMessage += "Cube: " + cube + "\n\n";

                foreach (ShipmentReference shipRef in ship.References)
                {
                    strMessage += shipRef.REFERENCE_NUMBER + "\n";
                }

                MessageBox.Show(strMessage, "Shipment Details:                 ");
            }
        }
        #endregion


        #region Capture Image
        /// <summary>
        /// Opens the imaging dialog for the focused delivery detail, passing its shipment and
        /// detail ids and no package id.
        /// </summary>
        private void miCapturePartImage_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot capture images until you have arrived the stop!", "Stop Not Arrived",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }


            ListViewItem item = lvShipmentDetails.FocusedItem;
            if (item != null)
            {
                ShipmentDetail detail = (ShipmentDetail)item.Tag;
                using (Imaging frm = new Imaging(m_MessageQueue, detail.EM_SHIPMENT_ID, detail.EM_SHIPMENT_DETAIL_ID, null))
                {
                    frm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens the imaging dialog for the selected pickup node. A shipment passes only its
        /// shipment id, and a package passes its shipment and package ids.
        /// </summary>
        private void miCapturePickupPackageImage_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot capture images until you have arrived the stop!", "Stop Not Arrived",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            TreeNode item = tvPickupShipments.SelectedNode;

            if (item == null || item.Tag == null)
            {
                return;
            }

            Shipment ship = null;
            ShipmentPackage package = null;

            // check if selected node is a shipment
            ship = item.Tag as Shipment;
            // Any tag that is not a Shipment is cast to ShipmentPackage, so a tag of another type
            // throws InvalidCastException.
            if (ship != null)
            {
                using (Imaging frm = new Imaging(m_MessageQueue, ship.EM_SHIPMENT_ID, null, null))
                {
                    frm.ShowDialog();
                }
            }
            else
            {
                package = (ShipmentPackage)item.Tag;
                using (Imaging frm = new Imaging(m_MessageQueue, package.EM_SHIPMENT_ID, null, package.EM_SHIPMENT_PACKAGE_ID))
                {
                    frm.ShowDialog();
                }
            }
        }
        #endregion

        #region GC Events

        /// <summary>
        /// Opens goods-condition entry for the selected pickup node, using the same arrival rule as
        /// manual loading.
        /// </summary>
        private void miPUGC_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived() && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You must arrive the stop first!", "Stop Not Arrived",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            if (tvPickupShipments.SelectedNode == null)
            {
                string msg = string.Format("You must select a {0} to load!",
                    ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment
                        ? "shipment"
                        : "package");
                string caption = string.Format("Select a {0}",
                    ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package");

                MessageBox.Show(msg, caption, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            TreeNode item = tvPickupShipments.SelectedNode;
            // An untagged node ends the handler without a message.
            if (item == null || item.Tag == null)
            {
                return;
            }

            Shipment ship = null;
            ShipmentPackage package = null;

            // check if selected node is a shipment
            ship = item.Tag as Shipment;
            // For a package node the parent shipment is looked up by EM_SHIPMENT_ID, first in
            // PICKUP_SHIPMENTS and then in PICKUP_SHIPMENTS_SCHED. It stays null if neither list
            // has it.
            if (ship == null)
            {
                package = item.Tag as ShipmentPackage;
                ship = Stop.PICKUP_SHIPMENTS.FirstOrDefault(s => s.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID) ??
                       Stop.PICKUP_SHIPMENTS_SCHED.FirstOrDefault(s => s.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);
            }

            // In Shipment mode the four-argument dialog opens; package is null when a shipment
            // node was selected.
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
            {
                using (GoodsCondition frm = new GoodsCondition(package, ship, true, true))
                {
                    frm.ShowDialog();
                }

            }

            // This dialog needs both a package and its shipment. In Shipment mode a package node
            // with a found shipment therefore opens two dialogs, one after the other.
            if (package != null && ship != null)
            {
                //Check if pkg was not deleted
                using (GoodsCondition frm = new GoodsCondition(package, ship, true))
                {
                    frm.ShowDialog();
                }
            }

        }

        #endregion

        #region Delivery Packages Events

        /// <summary>
        /// When the timer fires, the dealer scan expires: IsDealerScannedIn returns false
        /// afterwards and the delivery packages tab turns yellow.
        /// </summary>
        private void timerDealerScanned_Tick(object sender, EventArgs e)
        {
            dealerId = null;
            tpDelivery_Packages.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Records the scanned dealer and resets the tab color. Disabling and then enabling the
        /// timer restarts its countdown, so each scan gets a full interval before the next tick
        /// clears it.
        /// </summary>
        private void ScanDealer(string dealer)
        {
            dealerId = dealer;
            tpDelivery_Packages.BackColor = SystemColors.Window;
            timerDealerScanned.Enabled = false;
            timerDealerScanned.Enabled = true;
        }
        #endregion

        #region POD Events

        /// <summary>
        /// Any non-null dealerId counts as scanned, including an empty string.
        /// </summary>
        private bool IsDealerScannedIn()
        {
            if (dealerId == null) return false;
            return true;
        }

        #endregion

        /// <summary>
        /// Arrival is judged only by ACTUAL_ARRV_DATETIME being set. The load and goods-condition
        /// handlers also check IMC_ARRIVE_STATUS themselves.
        /// </summary>
        private bool IsStopArrived()
        {
            if (Stop.ACTUAL_ARRV_DATETIMEIsNull)
            {
                return false;
            }
            return true;
        }

        #region Form Controls

        #region Signatures Controls
        // Signature on close setup
        private void StopDetails_Closing(object sender, CancelEventArgs e)
        {
            // disable 
            timerDealerScanned.Enabled = false;
            // TermReader runs before KeepSignatures. The close is never cancelled here, because
            // e.Cancel is not touched.
            TermReader();

            // The signatures on the pads replace the ones stored for the stop.
            KeepSignatures();
        }


        /// <summary>
        /// Each clear button resets only its own pad, and only when that pad holds a signature.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (m_signature.HasSignature)
            {
                m_signature.Clear();
            }
        }

        private void btnClearPUSignature_Click(object sender, EventArgs e)
        {
            if (m_pu_signature.HasSignature)
            {
                m_pu_signature.Clear();
            }
        }

        private void btnClearPURP_Click(object sender, EventArgs e)
        {
            if (m_PURespPartySign.HasSignature)
            {
                m_PURespPartySign.Clear();
            }
        }

        private void btnClearDlvRP_Click(object sender, EventArgs e)
        {
            if (m_DelvRespPartySign.HasSignature)
            {
                m_DelvRespPartySign.Clear();
            }
        }
        #endregion

        #region Keyboard Controls
        /// <summary>
        /// The soft input panel is shown while a signer name box has focus, and hidden when the box
        /// loses focus or a POD tab page gets focus.
        /// </summary>
        private void txtSignerName_GotFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = true;
        }

        private void txtSignerName_LostFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = false;
        }

        private void tpPOD_GotFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = false;
        }

        private void txtPUSignerName_GotFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = true;
        }

        private void txtPUSignerName_LostFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = false;
        }

        private void tpPODPU_GotFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = false;
        }

        private void tpPODCRRP_GotFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = false;
        }

        private void tpPODCERP_GotFocus(object sender, EventArgs e)
        {
            inputPanel.Enabled = false;
        }

        /// <summary>
        /// Each pad's SignatureUpdate handler shows a plain "update" message box.
        /// </summary>
        private void m_signature_SignatureUpdate(object sender, System.EventArgs e)
        {
            MessageBox.Show("update");
        }

        private void m_pu_signature_SignatureUpdate(object sender, System.EventArgs e)
        {
            MessageBox.Show("update");
        }
        private void m_PURespPartySign_SignatureUpdate(object sender, System.EventArgs e)
        {
            MessageBox.Show("update");
        }

        private void m_DelvRespPartySign_SignatureUpdate(object sender, System.EventArgs e)
        {
            MessageBox.Show("update");
        }


        #endregion
        #endregion

        /// <summary>
        /// Closes the message box titled "Arrived", then disables the timer so it fires once per
        /// enable.
        /// </summary>
        private void timerCloseMessageBox_Tick(object sender, EventArgs e)
        {
            Utilities.CloseMessageBox("Arrived");
            timerCloseMessageBox.Enabled = false;
        }

        /// <summary>
        /// Enables menu items from configuration and stop times. ETA needs StopETA and no arrival
        /// yet. ETD needs StopETD, a recorded arrival and no departure. For example, an arrived,
        /// undeparted stop with both flags on gets ETD enabled and ETA disabled.
        /// </summary>
        private void EnableMiscItems()
        {
            if (ConfigurationManager.StopETA && Stop.ACTUAL_ARRV_DATETIMEIsNull)
            {
                miUpdateETA.Enabled = true;
            }
            else
            {
                miUpdateETA.Enabled = false;
            }

            if (ConfigurationManager.StopETD && Stop.ACTUAL_DEPART_DATETIMEIsNull && !Stop.ACTUAL_ARRV_DATETIMEIsNull)
            {
                miUpdateETD.Enabled = true;
            }
            else
            {
                miUpdateETD.Enabled = false;
            }
            // Goods Condition
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Package && MatrixMobile.ConfigDoc.ConfigResponse.GC)
            {
                miGC.Enabled = true;
            }
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment && MatrixMobile.IsShipmentGoodsCondition())
            {
                miGC.Enabled = true;
            }

        }

        #region Remove Asset

        /// <summary>
        /// Remove the asset from the list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miRemoveAsset_Click(object sender, EventArgs e)
        {
            // Removes the selected asset node and its matching containers, after confirmation.
            if (tvAssetPickup.SelectedNode == null)
            {
                MessageBox.Show("You must select an asset to remove!", "Select a Node",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            var item = tvAssetPickup.SelectedNode;
            if (item == null)
            {
                return;
            }

            if (MessageBox.Show("Are you sure you want to remove this Asset?", "Remove Asset", MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // remove Asset From the List
                for (var i = m_AssetContainers.Count - 1; i >= 0; i--)
                {
                    // only remove it if it's from this stop
                    if (item.Text == m_AssetContainers[i].ID_NUMBER && m_AssetContainers[i].STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID)
                    {
                        m_AssetContainers.RemoveAt(i);
                    }
                }
                // remove tree node
                item.Remove();
            }
        }
        #endregion

    }
}
