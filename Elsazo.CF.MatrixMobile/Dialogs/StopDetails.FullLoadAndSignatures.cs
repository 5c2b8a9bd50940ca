/*
 * Decides whether a responsible-party signature is needed at this stop, fills the pickup and
 * delivery shipment search, and runs the full trailer load and unload actions of the StopDetails
 * dialog. Signature checks read MatrixMobile.ConfigDoc.ConfigResponse. When shipping-instruction
 * types are configured, the checks also match those types against the instructions on the stop's
 * shipments, and on a match they show a tooltip icon. The two popup handlers set the text of the
 * full-trailer menu item from m_isLoadAll or m_isUnLoadAll, and the click handlers branch on that
 * text. The load and unload actions change package scan state, keep m_Audits and
 * MatrixMobile.m_stopAudit in step, refresh the tree and save the trip file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;
using Elsazo.MatrixMobile.CF.DomainObjects.Constants;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {
        #region CAPTURE SIGNATURE RESPONSIBLE PARTY
        /// <summary>
        /// Returns false when no config response is loaded; otherwise the config response decides,
        /// passing in its own consignee manual-entry setting.
        /// </summary>
        private bool IsCERespPartySignatureRequired()
        {
            bool retVal = false;
            PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
            if (response != null)
            {
                retVal = response.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_REQUIRE_SIGNATURE(
                        response.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY);
            }
            return retVal;
        }

        /// <summary>
        /// Works like IsCERespPartySignatureRequired, but reads the consignor settings of the
        /// config response.
        /// </summary>
        private bool IsCRRespPartySignatureRequired()
        {
            bool retVal = false;
            PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
            if (response != null)
            {
                retVal = response.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_REQUIRE_SIGNATURE(
                        response.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY);
            }
            return retVal;
        }

        /// <summary>
        /// The result starts as the plain consignee flag from config, or false when no config is
        /// loaded. If no consignee shipping-instruction types are configured, that flag is returned
        /// unchanged. If any are configured, the result becomes true only when an instruction on
        /// one of the stop's delivery shipments has one of those types.
        /// </summary>
        private bool IsCERespPartySignature()
        {
            bool retVal = false;
            PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
            if (response != null)
            {
                retVal = response.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY;
            }
            // The && short-circuits, so the response is only dereferenced here once retVal has
            // been set from a non-null response.
            if (retVal && response.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE(
                response.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY).Count > 0)
            {
                List<ShipmentEx> shipExs = new List<ShipmentEx>();
                List<ShipmentInstruction> instructions = new List<ShipmentInstruction>();
                // Once instruction types are configured, the plain flag is dropped, and only a
                // matching instruction can make the result true.
                retVal = false;
                // This joins the trip's ShipmentEx records to this stop's delivery shipments on
                // EM_SHIPMENT_ID, keeping only the extensions that belong to the stop.
                if (MatrixMobile.Trip.SHIPMENT_EX != null && MatrixMobile.Trip.SHIPMENT_EX.Length > 0)
                {
                    foreach (ShipmentEx shipEx in MatrixMobile.Trip.SHIPMENT_EX)
                    {
                        foreach (Shipment ship in StopDetails.Stop.DELIVERY_SHIPMENTS)
                        {
                            if (shipEx.EM_SHIPMENT_ID == ship.EM_SHIPMENT_ID)
                                shipExs.Add(shipEx);
                        }
                    }
                }

                if (shipExs.Count > 0)
                {
                    foreach (ShipmentEx shipEx in shipExs)
                    {
                        // Instructions are only gathered when the trip's
                        // SHIPPING_INSTRUCTION_TYPES is non-null, so the description lookup
                        // further down never runs against a null collection.
                        if (shipEx.ShipmentInstructions != null && shipEx.ShipmentInstructions.Length > 0 &&
                            MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES != null)
                        {
                            foreach (ShipmentInstruction inst in shipEx.ShipmentInstructions)
                            {
                                instructions.Add(inst);
                            }
                        }
                    }
                }

                // Each configured item's VALUE is compared as a string with the instruction's type
                // id. For example, VALUE "12" matches an instruction whose
                // SHIPPING_INSTRUCTION_TYPE_ID is 12.
                foreach (var item in response.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE_DATA_SET(
                                response.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY))
                {
                    foreach (ShipmentInstruction inst in instructions)
                    {
                        // A match shows imgDelvRP and fills its tooltip. This method never hides
                        // the icon again when there is no match.
                        if (item.VALUE == inst.SHIPPING_INSTRUCTION_TYPE_ID.ToString())
                        {
                            retVal = true;
                            imgDelvRP.Visible = true;
                            // FirstOrDefault gives null when no trip type has this id, and
                            // String.Format then prints an empty description.
                            string typeDescription = MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES.Where(x => x.SHIPPING_INSTRUCTION_TYPE_ID == inst.SHIPPING_INSTRUCTION_TYPE_ID).Select(x => x.DESCRIPTION).FirstOrDefault();
                            ttDelvRP.Text = String.Format("Shipping Instruction Type: {0} \n Comment: {1} ", typeDescription, inst.COMMENTS);
                            // The break only leaves the inner loop, so later configured items are
                            // still checked, and the last match sets the tooltip text.
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Mirrors IsCERespPartySignature with the consignor settings. It looks at both pickup
        /// shipment arrays and drives imgPURP and ttPURP instead of the delivery controls.
        /// </summary>
        private bool IsCRRespPartySignature()
        {
            bool retVal = false;
            PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
            if (response != null)
            {
                retVal = response.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY;
            }
            // As on the consignee side, an empty list of configured types leaves the plain
            // consignor flag as the result.
            if (retVal && response.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE(
                response.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY).Count > 0)
            {
                List<ShipmentEx> shipExs = new List<ShipmentEx>();
                List<ShipmentInstruction> instructions = new List<ShipmentInstruction>();
                retVal = false;
                if (MatrixMobile.Trip.SHIPMENT_EX != null && MatrixMobile.Trip.SHIPMENT_EX.Length > 0)
                {
                    foreach (ShipmentEx shipEx in MatrixMobile.Trip.SHIPMENT_EX)
                    {
                        // A ShipmentEx that matches entries in both PICKUP_SHIPMENTS and
                        // PICKUP_SHIPMENTS_SCHED is added once for each. Repeated instructions do
                        // not change the result, because one match is enough.
                        foreach (Shipment ship in StopDetails.Stop.PICKUP_SHIPMENTS)
                        {
                            if (shipEx.EM_SHIPMENT_ID == ship.EM_SHIPMENT_ID)
                                shipExs.Add(shipEx);
                        }
                        foreach (Shipment ship in StopDetails.Stop.PICKUP_SHIPMENTS_SCHED)
                        {
                            if (shipEx.EM_SHIPMENT_ID == ship.EM_SHIPMENT_ID)
                                shipExs.Add(shipEx);
                        }
                    }
                }

                if (shipExs.Count > 0)
                {
                    foreach (ShipmentEx shipEx in shipExs)
                    {
                        if (shipEx.ShipmentInstructions != null && shipEx.ShipmentInstructions.Length > 0 &&
                            MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES != null)
                        {
                            foreach (ShipmentInstruction inst in shipEx.ShipmentInstructions)
                            {
                                instructions.Add(inst);
                            }
                        }
                    }
                }

                // The string comparison is the same as on the consignee side. A hit sets retVal,
                // shows imgPURP and writes ttPURP, and the last match wins.
                foreach (var item in response.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE_DATA_SET(
                                response.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY))
                {
                    foreach (ShipmentInstruction inst in instructions)
                    {
                        if (item.VALUE == inst.SHIPPING_INSTRUCTION_TYPE_ID.ToString())
                        {
                            retVal = true;
                            imgPURP.Visible = true;
                            string typeDescription = MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES.Where(x => x.SHIPPING_INSTRUCTION_TYPE_ID == inst.SHIPPING_INSTRUCTION_TYPE_ID).Select(x => x.DESCRIPTION).FirstOrDefault();
                            ttPURP.Text = String.Format("Shipping Instruction Type: {0} \n Comment: {1} ", typeDescription, inst.COMMENTS);
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Shows the tooltip whose text IsCERespPartySignature set when it found a match.
        /// </summary>
        private void imgDelvRP_Click(object sender, EventArgs e)
        {
            ttDelvRP.Visible = true;
            ttDelvRP.Show();
        }

        /// <summary>
        /// Shows the pickup tooltip filled by IsCRRespPartySignature.
        /// </summary>
        private void imgPURP_Click(object sender, EventArgs e)
        {
            ttPURP.Visible = true;
            ttPURP.Show();
        }
        #endregion


        #region Filter

        /// <summary>
        /// The menu text switches this handler between "Search", which opens the Filter dialog and
        /// collects matching delivery shipments, and "Clear Search", which drops the filter and
        /// repopulates.
        /// </summary>
        private void miFilter_Click(object sender, EventArgs e)
        {
            // filterShips starts empty on every click, so cancelling the dialog or clearing the
            // search leaves no earlier results behind.
            filterShips = new List<Shipment>();
            #region Search
            if (miFilter.Text == "Search")
            {
                using (Filter searchFilter = new Filter())
                {
                    if (searchFilter.ShowDialog() == DialogResult.OK)
                    {
                        #region Search Shipment
                        // Empty filter text skips the search. filterShips then stays empty and
                        // falls through to the "No shipment found" prompt.
                        if (!String.IsNullOrEmpty(searchFilter.FilterText))
                        {
                            isFiltered = true;
                            miFilter.Text = "Clear Search";
                            foreach (Shipment ship in Stop.DELIVERY_SHIPMENTS)
                            {
                                #region Shipment EMSHIPMENTID or ShipmentIDNumber
                                // Each check uses case-sensitive substring matching. For example,
                                // text "45" matches shipment id 12345. The Contains guard keeps
                                // each shipment in the list once, even when several fields match.
                                if (ship.EM_SHIPMENT_ID.ToString().Contains(searchFilter.FilterText))
                                {
                                    if (!filterShips.Contains(ship))
                                        filterShips.Add(ship);
                                }
                                // The IsNull flag is tested before SHIPMENT_ID_NUMBER is read, and
                                // only for this field and PACKAGE_LABEL. Reference numbers are
                                // read directly.
                                if (!ship.SHIPMENT_ID_NUMBERIsNull && ship.SHIPMENT_ID_NUMBER.Contains(searchFilter.FilterText))
                                {
                                    if (!filterShips.Contains(ship))
                                        filterShips.Add(ship);
                                }
                                #endregion
                                #region Shipment Reference
                                foreach (ShipmentReference shipRef in ship.References)
                                {
                                    if (shipRef.REFERENCE_NUMBER.Contains(searchFilter.FilterText))
                                    {
                                        if (!filterShips.Contains(ship))
                                            filterShips.Add(ship);
                                    }
                                }
                                #endregion
                                #region Package Label
                                foreach (ShipmentPackage pkg in ship.Packages)
                                {
                                    if (!pkg.PACKAGE_LABELIsNull && pkg.PACKAGE_LABEL.Contains(searchFilter.FilterText))
                                    {
                                        if (!filterShips.Contains(ship))
                                            filterShips.Add(ship);
                                    }
                                    #region Package Reference
                                    foreach (ShipmentPackageReference pkgRef in pkg.References)
                                    {
                                        if (pkgRef.REFERENCE_NUMBER.Contains(searchFilter.FilterText))
                                        {
                                            if (!filterShips.Contains(ship))
                                                filterShips.Add(ship);
                                        }
                                    }
                                    #endregion
                                }
                                #endregion
                            }
                        }
                        #endregion
                        // PopulatePDShipmentPackages runs with isFiltered and filterShips already
                        // set by this search.
                        if (filterShips.Count > 0)
                            PopulatePDShipmentPackages();
                        else
                        {
                            // Answering Yes resets the state to "Search" first and then calls this
                            // handler again, which opens a new Filter dialog. Answering No returns
                            // and leaves the menu text and isFiltered as the search set them.
                            if (MessageBox.Show("No shipment found! Would you like to try another search?.",
                                    "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                isFiltered = false;
                                miFilter.Text = "Search";
                                miFilter_Click(null, null);
                            }
                            else
                                return;
                        }
                    }
                }
            }
            #endregion
            else
            {
                #region Clear Search
                // Clearing resets the flag and the menu text before repopulating, so the next
                // click starts a new search.
                isFiltered = false;
                miFilter.Text = "Search";
                PopulatePDShipmentPackages();
                #endregion
            }
        }
        #endregion

        #region Load / Unload All methods
        /// <summary>
        /// Sets up menu item 5 of the delivery tree's context menu before it is shown. This handler
        /// only ever disables the item and never enables it. Its text reflects m_isUnLoadAll and
        /// decides which branch miFullUnload_Click takes.
        /// </summary>
        private void cmPackageTreeView_Popup(object sender, EventArgs e)
        {
            if (!MatrixMobile.IsUnloadAll())
            {
                // The item is disabled whenever MatrixMobile.IsUnloadAll() returns false.
                cmPackageTreeView.MenuItems[5].Enabled = false;
            }
            if (m_isUnLoadAll)
            {
                // This extra disable applies only when no full unload is in effect and both the
                // business unit id and stop entity type id meet these literal conditions.
                if (ConfigurationManager.BusinessUnitId == 214 && Stop.ENTITY_TYPE_ID != 100001)
                {
                    cmPackageTreeView.MenuItems[5].Enabled = false;
                }
            }
            // When m_isUnLoadAll is true, the full unload has not been applied yet and the action
            // is offered. When it is false, the undo is offered.
            if (m_isUnLoadAll)
                cmPackageTreeView.MenuItems[5].Text = "Full Trailer Delivery";
            if (!m_isUnLoadAll)
                cmPackageTreeView.MenuItems[5].Text = "Undo Full Trailer Delivery";
        }

        /// <summary>
        /// Works like cmPackageTreeView_Popup for the pickup tree's item 4, without the
        /// business-unit check. m_isLoadAll true offers the full pickup, and false offers the undo.
        /// </summary>
        private void cmPickupPackageTreeView_Popup(object sender, EventArgs e)
        {
            if (!MatrixMobile.IsLoadAll())
            {
                cmPickupPackageTreeView.MenuItems[4].Enabled = false;
            }
            if (m_isLoadAll)
                cmPickupPackageTreeView.MenuItems[4].Text = "Full Trailer Pickup";
            if (!m_isLoadAll)
                cmPickupPackageTreeView.MenuItems[4].Text = "Undo Full Trailer Pickup";
        }

        /// <summary>
        /// Marks every unscanned pickup shipment and package as loaded, or reverses that, depending
        /// on the menu text that cmPickupPackageTreeView_Popup set. Both paths, and also a declined
        /// confirmation, end by refreshing the label and tree and saving the trip file.
        /// </summary>
        private void miFullLoad_Click(object sender, EventArgs e)
        {
            // Arrival Time required to process Loading @ the stop.
            #region Stop not arrived
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot load until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            #endregion

            int ctr;

            #region undo full pickup
            // The undo branch is chosen by comparing text, so this string must stay the same as
            // the one set in cmPickupPackageTreeView_Popup.
            if (cmPickupPackageTreeView.MenuItems[4].Text == "Undo Full Trailer Pickup")
            {
                // Setting m_isLoadAll to true makes the next popup offer "Full Trailer Pickup"
                // again.
                m_isLoadAll = true;
                if (Stop.PICKUP_SHIPMENTS != null && Stop.PICKUP_SHIPMENTS.Length > 0)
                {
                    foreach (Shipment ship in Stop.PICKUP_SHIPMENTS)
                    {
                        ship.SHIPMENT_SCANNED_DATETIMEIsNull = true;
                        if (ship.Packages != null && ship.Packages.Length > 0)
                        {
                            foreach (ShipmentPackage pkg in ship.Packages)
                            {
                                pkg.ACTUAL_CUBE = 0;
                                pkg.ACTUAL_PIECES = 0;
                                pkg.ACTUAL_WEIGHT = 0;
                                pkg.PACKAGE_SCANNED_DATETIMEIsNull = true;

                                if (m_Audits != null && m_Audits.Count > 0)
                                {
                                    ctr = m_Audits.Count;
                                    // The walk goes from the end down to index 0, so RemoveAt
                                    // never moves an entry that has not been checked yet. Every
                                    // audit for this package id and type is removed, not only the
                                    // ones the full load added.
                                    while (ctr > 0)
                                    {
                                        ctr = ctr - 1;

                                        if (m_Audits[ctr].TMS_ENTITY_ID == pkg.EM_SHIPMENT_PACKAGE_ID &&
                                             m_Audits[ctr].TMS_ENTITY_TYPE_ID == TMS_TYPE.SHIPMENT_PACKAGE)
                                        {
                                            m_Audits.RemoveAt(ctr);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (Stop.PICKUP_SHIPMENTS_SCHED != null && Stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
                {
                    foreach (Shipment ship in Stop.PICKUP_SHIPMENTS_SCHED)
                    {
                        ship.SHIPMENT_SCANNED_DATETIMEIsNull = true;
                        if (ship.Packages != null && ship.Packages.Length > 0)
                        {
                            foreach (ShipmentPackage pkg in ship.Packages)
                            {
                                pkg.ACTUAL_CUBE = 0;
                                pkg.ACTUAL_PIECES = 0;
                                pkg.ACTUAL_WEIGHT = 0;
                                pkg.PACKAGE_SCANNED_DATETIMEIsNull = true;

                                if (m_Audits != null && m_Audits.Count > 0)
                                {
                                    ctr = m_Audits.Count;
                                    while (ctr > 0)
                                    {
                                        ctr = ctr - 1;

                                        if (m_Audits[ctr].TMS_ENTITY_ID == pkg.EM_SHIPMENT_PACKAGE_ID &&
                                             m_Audits[ctr].TMS_ENTITY_TYPE_ID == TMS_TYPE.SHIPMENT_PACKAGE)
                                        {
                                            m_Audits.RemoveAt(ctr);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Only the last FULL_LOAD_ALL stop audit for this stop is removed, because the
                // loop breaks after the first match from the end.
                if (MatrixMobile.m_stopAudit != null && MatrixMobile.m_stopAudit.Count > 0)
                {
                    ctr = MatrixMobile.m_stopAudit.Count;
                    while (ctr > 0)
                    {
                        ctr = ctr - 1;
                        if (MatrixMobile.m_stopAudit[ctr].STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID &&
                            MatrixMobile.m_stopAudit[ctr].ACTION_ID == SHIPMENT_ACTION.FULL_LOAD_ALL)
                        {
                            MatrixMobile.m_stopAudit.RemoveAt(ctr);
                            break;
                        }
                    }
                }

                // Every pickup package is unscanned again, so the count starts over.
                PckScanCount = 0;
            }
            #endregion
            #region full pickup
            else
            {
                // Button2 makes "No" the default. Declining leaves the scan state and m_isLoadAll
                // as they were, but the common tasks below still run.
                if (MessageBox.Show("All packages will be Loaded at their planned quantities. Continue?", "Load All", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // False means the full load is applied, so the popup will offer the undo next.
                    m_isLoadAll = false;
                    if (Stop.PICKUP_SHIPMENTS_SCHED != null && Stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
                    {
                        foreach (Shipment item in Stop.PICKUP_SHIPMENTS_SCHED)
                        {
                            // Shipments that already have a scan time are skipped, and their
                            // packages are neither restamped nor counted again.
                            if (item.SHIPMENT_SCANNED_DATETIMEIsNull)
                            {

                                item.SHIPMENT_SCANNED_DATETIME = System.DateTime.Now;
                                if (item.Packages != null && item.Packages.Length > 0)
                                {
                                    foreach (ShipmentPackage Pkg in item.Packages)
                                    {
                                        Pkg.PACKAGE_SCANNED_DATETIME = System.DateTime.Now;
                                        Pkg.MANUAL_ENTRY = "Y";
                                        // PckScanCount grows by one per package stamped here. For
                                        // example, a count of 1 with two unscanned shipments
                                        // holding 3 and 2 packages becomes 6.
                                        PckScanCount++;

                                        // An audit is added for each package of an unscanned
                                        // shipment whenever manual audit is on.
                                        if (MatrixMobile.IsManualAudit(true))
                                        {
                                            MBLAudit audit = new MBLAudit();
                                            audit.ACTION_ID = TMS_ACTION.UPDATE;
                                            audit.TMS_ENTITY_ID = Pkg.EM_SHIPMENT_PACKAGE_ID;
                                            audit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                                            audit.COMMENTS = string.Format(
                                                               "Label: {0}, Stop Id: {1}, Author: {2}",
                                                                Pkg.PACKAGE_LABEL,
                                                                Stop.STOP_DETAIL_INSTANCE_ID,
                                                                MatrixMobile.CurrentUserName);

                                            m_Audits.Add(audit);
                                        }
                                    }
                                }

                            }
                        }
                    }

                    // The unscheduled pickup shipments get the same treatment as the scheduled
                    // ones above, including the audit that depends on IsManualAudit(true).
                    if (Stop.PICKUP_SHIPMENTS != null && Stop.PICKUP_SHIPMENTS.Length > 0)
                    {
                        foreach (Shipment item in Stop.PICKUP_SHIPMENTS)
                        {
                            if (item.SHIPMENT_SCANNED_DATETIMEIsNull)
                            {
                                item.SHIPMENT_SCANNED_DATETIME = System.DateTime.Now;
                                if (item.Packages != null && item.Packages.Length > 0)
                                {
                                    foreach (ShipmentPackage Pkg in item.Packages)
                                    {
                                        Pkg.PACKAGE_SCANNED_DATETIME = System.DateTime.Now;
                                        Pkg.MANUAL_ENTRY = "Y";
                                        PckScanCount++;

                                        if (MatrixMobile.IsManualAudit(true))
                                        {
                                            MBLAudit audit = new MBLAudit();
                                            audit.ACTION_ID = TMS_ACTION.UPDATE;
                                            audit.TMS_ENTITY_ID = Pkg.EM_SHIPMENT_PACKAGE_ID;
                                            audit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                                            audit.COMMENTS = string.Format(
                                                                "Label: {0}, Stop Id: {1}, Author: {2}",
                                                                Pkg.PACKAGE_LABEL,
                                                                Stop.STOP_DETAIL_INSTANCE_ID,
                                                                MatrixMobile.CurrentUserName);

                                            m_Audits.Add(audit);
                                        }
                                    }
                                }

                            }
                        }
                    }

                    // One FULL_LOAD_ALL stop audit is added on every confirmed run, even when no
                    // shipment was unscanned. The undo branch removes this entry.
                    MBLStopAudit Stopaudit = new MBLStopAudit();
                    Stopaudit.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    Stopaudit.SOURCE = MatrixMobile.GetTripDriverId();
                    Stopaudit.ACTION_ID = SHIPMENT_ACTION.FULL_LOAD_ALL;
                    Stopaudit.CATEGORY_ID = STOP_CATEGORIES.SHIPMENT;

                    MatrixMobile.m_stopAudit.Add(Stopaudit);
                }
            }

            #endregion
            //--------- Common tasks


            lblPckScan.Text = "Scanned: " + PckScanCount.ToString();
            // The pickup tree is rebuilt from the changed shipments, and SaveTripFile stores them,
            // whichever branch ran.
            PopulateShipmentPickupPackages();
            MatrixMobile.SaveTripFile();
        }

        /// <summary>
        /// The delivery counterpart of miFullLoad_Click. It works only on Stop.DELIVERY_SHIPMENTS,
        /// and unlike the load it adds a package audit for each stamped package without checking
        /// IsManualAudit.
        /// </summary>
        private void miFullUnload_Click(object sender, EventArgs e)
        {
            // Arrival Time required to process Unloading @ the stop.
            #region Stop not arrived
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot unload until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            #endregion

            int ctr;

            // This text must match the undo label set in cmPackageTreeView_Popup for the undo path
            // to run.
            if (cmPackageTreeView.MenuItems[5].Text == "Undo Full Trailer Delivery")
            {
                #region undo full unload
                m_isUnLoadAll = true;
                // Each delivery shipment and package is reset to unscanned with zero actuals, and
                // its package audits are removed from the end backwards, as in the pickup undo.
                foreach (Shipment ship in Stop.DELIVERY_SHIPMENTS)
                {
                    ship.SHIPMENT_SCANNED_DATETIMEIsNull = true;
                    if (ship.Packages != null && ship.Packages.Length > 0)
                    {
                        foreach (ShipmentPackage pkg in ship.Packages)
                        {
                            pkg.ACTUAL_CUBE = 0;
                            pkg.ACTUAL_PIECES = 0;
                            pkg.ACTUAL_WEIGHT = 0;
                            pkg.PACKAGE_SCANNED_DATETIMEIsNull = true;

                            if (m_Audits != null && m_Audits.Count > 0)
                            {
                                ctr = m_Audits.Count;
                                while (ctr > 0)
                                {
                                    ctr = ctr - 1;

                                    if (m_Audits[ctr].TMS_ENTITY_ID == pkg.EM_SHIPMENT_PACKAGE_ID &&
                                         m_Audits[ctr].TMS_ENTITY_TYPE_ID == TMS_TYPE.SHIPMENT_PACKAGE)
                                    {
                                        m_Audits.RemoveAt(ctr);
                                    }
                                }
                            }
                        }
                    }
                }

                // Removes the last FULL_UNLOAD_ALL stop audit recorded for this stop and stops
                // there.
                if (MatrixMobile.m_stopAudit != null && MatrixMobile.m_stopAudit.Count > 0)
                {
                    ctr = MatrixMobile.m_stopAudit.Count;
                    while (ctr > 0)
                    {
                        ctr = ctr - 1;
                        if (MatrixMobile.m_stopAudit[ctr].STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID &&
                            MatrixMobile.m_stopAudit[ctr].ACTION_ID == SHIPMENT_ACTION.FULL_UNLOAD_ALL)
                        {
                            MatrixMobile.m_stopAudit.RemoveAt(ctr);
                            break;
                        }
                    }
                }

                DlvScanCount = 0;
                #endregion
            }
            else
            {
                #region full unload
                // No is the default button here too. Declining skips the changes, but the label,
                // tree and trip file are still refreshed below.
                if (MessageBox.Show("All packages will be Loaded at their planned quantities. Continue?", "Unload All", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    m_isUnLoadAll = false;
                    foreach (Shipment item in Stop.DELIVERY_SHIPMENTS)
                    {
                        // Only unscanned shipments are stamped, and DlvScanCount grows by one for
                        // each of their packages.
                        if (item.SHIPMENT_SCANNED_DATETIMEIsNull)
                        {
                            item.SHIPMENT_SCANNED_DATETIME = System.DateTime.Now;
                            foreach (ShipmentPackage Pkg in item.Packages)
                            {
                                Pkg.PACKAGE_SCANNED_DATETIME = System.DateTime.Now;
                                Pkg.MANUAL_ENTRY = "Y";
                                DlvScanCount++;

                                // The audit is added for every stamped package, so the undo
                                // branch's removal loop can find it by package id.
                                MBLAudit audit = new MBLAudit();
                                audit.ACTION_ID = TMS_ACTION.UPDATE;
                                audit.TMS_ENTITY_ID = Pkg.EM_SHIPMENT_PACKAGE_ID;
                                audit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                                audit.COMMENTS = string.Format(
                                                  "Label: {0}, Stop Id: {1}, Author: {2}",
                                                  Pkg.PACKAGE_LABEL,
                                                  Stop.STOP_DETAIL_INSTANCE_ID,
                                                  MatrixMobile.CurrentUserName);

                                m_Audits.Add(audit);
                            }
                        }
                    }

                    // Records the full unload as a stop-level audit, which the undo branch later
                    // looks up by this stop's id and the FULL_UNLOAD_ALL action.
                    MBLStopAudit Stopaudit = new MBLStopAudit();
                    Stopaudit.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    Stopaudit.SOURCE = MatrixMobile.GetTripDriverId();
                    Stopaudit.ACTION_ID = SHIPMENT_ACTION.FULL_UNLOAD_ALL;
                    Stopaudit.CATEGORY_ID = STOP_CATEGORIES.SHIPMENT;

                    MatrixMobile.m_stopAudit.Add(Stopaudit);
                }
                #endregion
            }

            #region Common tasks
            // The label shows the count after either branch: zero after an undo, or the running
            // total after a full unload.
            lblDlvScan.Text = "Scanned: " + DlvScanCount.ToString();

            PopulateShipmentPackages();
            MatrixMobile.SaveTripFile();
            #endregion
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit dispose and when it exists. base.Dispose
            // always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
