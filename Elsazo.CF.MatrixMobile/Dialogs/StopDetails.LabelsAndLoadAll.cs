/*
 * Handles the stop dialog's pickup and delivery quantity entry, goods condition, surveys, asset
 * scans, unplanned returns, reference reminders and full-trailer load or unload. ProcessLabels is
 * the shared step. It writes actual pieces and weight onto a package or shipment, copies them into
 * the shipment's matching references, saves the trip file and refreshes the package list. The
 * load-all and unload-all handlers set m_isLoadAll or m_isUnLoadAll before calling ProcessLabels
 * for each package, so it stamps packages as scanned without showing the quantity dialog. Undo
 * clears the flag, resets package actuals and removes the matching MBLStopAudit row from
 * MatrixMobile.m_stopAudit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Resco.Controls.AdvancedTree;
using Resco.Controls.AdvancedList;
using Resco.Controls.OutlookControls;
using Resco.Controls.CommonControls;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Constants;
using System.Linq;


namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {
        #region "Shipment Tab Code"


        #region "Form and Menu Event Code"
        
        /// <summary>
        /// Records actual quantities for a pickup (isPickup true) or a delivery, against either one
        /// package or the whole shipment. It then saves the trip and refreshes the package list.
        /// The save and refresh at the end run on every call, including when the quantity dialog is
        /// cancelled or the shipment type setting skips all entry.
        /// </summary>
        private void ProcessLabels(bool isPickup, bool isPackage, Shipment shipment, ShipmentPackage package)
        {
            
            // With any other configured shipment type nothing is entered or changed, but control
            // still reaches the save and refresh at the end.
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
            {
                // shipDet carries the planned values into the ShipmentQty dialog, and the dialog
                // hands the edited values back through its own shipDet.
                ShipPcsWgt shipDet = new ShipPcsWgt();

                if (isPickup)
                {
                    // PUDELV starts as the direction tag and later gets '|' plus the shipment
                    // identifier appended, so a pickup reads "PU|" followed by that identifier.
                    shipDet.PUDELV = "PU";
                }
                else
                {
                    shipDet.PUDELV = "DELV";
                }

                // The package path needs both the flag and a non-null package. A call with
                // isPackage true but a null package falls through to the shipment-level branch
                // instead.
                if (isPackage && package != null)
                {
                    // Null planned fields are shown as zero in the dialog rather than being passed
                    // on as null.
                    shipDet.PIECES = package.PIECES_QUANTITYIsNull ? 0 : Convert.ToInt32(package.PIECES_QUANTITY);
                    shipDet.WEIGHT = package.PACKAGE_WEIGHTIsNull ? 0m : package.PACKAGE_WEIGHT;
                    shipDet.CUBE = package.PACKAGE_CUBEIsNull ? 0m : package.PACKAGE_CUBE;                    
                    shipDet.PUDELV = shipDet.PUDELV + '|' + MatrixMobile.GetShipmentIdentifier(shipment);

                    // During load all or unload all, the caller has set the flag before this call,
                    // so no dialog appears. The package is only stamped as scanned and marked
                    // manual, and its actual pieces and weight are left as they were.
                    if (m_isLoadAll == true || m_isUnLoadAll == true)
                    {
                        package.PACKAGE_SCANNED_DATETIME = System.DateTime.Now;
                        package.MANUAL_ENTRY = "Y";
                        // The load-all handlers look at this shipment stamp to refuse a second
                        // run, and their undo path clears it again.
                        shipment.SHIPMENT_SCANNED_DATETIME = System.DateTime.Now;

                        // Only references whose EM_SHIPMENT_ID equals the shipment's get the
                        // shipment's actuals. In this branch the shipment actuals are not changed,
                        // so the references receive whatever actuals the shipment already held.
                        if (shipment.References != null && shipment.References.Length > 0)
                        {
                            foreach (ShipmentReference shipRef in shipment.References)
                            {
                                if (shipRef.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID)
                                {
                                    if (!shipment.ACTUAL_PIECESIsNull)
                                        shipRef.PIECES = shipment.ACTUAL_PIECES;

                                    if (!shipment.ACTUAL_WEIGHTIsNull)
                                        shipRef.WEIGHT = shipment.ACTUAL_WEIGHT;
                                }
                            }
                        }
                    }

                    else
                    {
                        // The second constructor argument is null here, as in the shipment-level
                        // branch. The using block disposes the form once ShowDialog returns.
                        using (ShipmentQty pkgEntry = new ShipmentQty(shipDet, null))
                        {
                            if (pkgEntry.ShowDialog() == DialogResult.OK)
                            {
                                // When labels are unique, the entered values replace the package
                                // actuals; otherwise they are added to them. Example:
                                // ACTUAL_PIECES 3 with 2 entered gives 2 when unique and 5 when
                                // not; a null ACTUAL_PIECES simply takes 2.
                                if (MatrixMobile.IsUniqueLabel(isPickup))
                                {
                                    package.ACTUAL_PIECES = pkgEntry.shipDet.PIECES;
                                    package.ACTUAL_WEIGHT = pkgEntry.shipDet.WEIGHT;
                                }
                                else
                                {
                                    package.ACTUAL_PIECES = package.ACTUAL_PIECESIsNull ? pkgEntry.shipDet.PIECES : package.ACTUAL_PIECES + pkgEntry.shipDet.PIECES;
                                    package.ACTUAL_WEIGHT = package.ACTUAL_WEIGHTIsNull ? pkgEntry.shipDet.WEIGHT : package.ACTUAL_WEIGHT + pkgEntry.shipDet.WEIGHT;
                                }

                                package.PACKAGE_SCANNED_DATETIME = System.DateTime.Now;
                                shipment.SHIPMENT_SCANNED_DATETIME = System.DateTime.Now;
                                package.MANUAL_ENTRY = "Y";
                                // The shipment actuals always accumulate, whatever IsUniqueLabel
                                // says. Example: shipment ACTUAL_PIECES 10 plus 2 entered gives
                                // 12; a null value becomes 2.
                                shipment.ACTUAL_PIECES = shipment.ACTUAL_PIECESIsNull ? pkgEntry.shipDet.PIECES : shipment.ACTUAL_PIECES + pkgEntry.shipDet.PIECES;
                                shipment.ACTUAL_WEIGHT = shipment.ACTUAL_WEIGHTIsNull ? pkgEntry.shipDet.WEIGHT : shipment.ACTUAL_WEIGHT + pkgEntry.shipDet.WEIGHT;
                                
                                // The totals are copied into references only after the shipment
                                // actuals above are updated, so the references get the new sums.
                                if (shipment.References != null && shipment.References.Length > 0)
                                {
                                    foreach (ShipmentReference shipRef in shipment.References)
                                    {
                                        if (shipRef.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID)
                                        {
                                            if (!shipment.ACTUAL_PIECESIsNull)
                                                shipRef.PIECES = shipment.ACTUAL_PIECES;

                                            if (!shipment.ACTUAL_WEIGHTIsNull)
                                                shipRef.WEIGHT = shipment.ACTUAL_WEIGHT;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                else
                {
                    // The shipment-level path prefills the dialog with planned shipment pieces,
                    // weight and cube, using zero for any null value.
                    shipDet.PIECES = shipment.PIECESIsNull ? 0 : shipment.PIECES;
                    shipDet.WEIGHT = shipment.WEIGHTIsNull ? 0m : shipment.WEIGHT;
                    shipDet.CUBE = shipment.CUBEIsNull ? 0m : shipment.CUBE;
                    shipDet.PUDELV = shipDet.PUDELV + '|' + MatrixMobile.GetShipmentIdentifier(shipment);

                    using (ShipmentQty frmShipQty = new ShipmentQty(shipDet, null))
                    {
                        if (frmShipQty.ShowDialog() == DialogResult.OK)
                        {
                            // On OK the shipment actuals are replaced outright rather than added
                            // to. Cube is also set here, which the package path never does.
                            shipment.ACTUAL_PIECES = frmShipQty.shipDet.PIECES;
                            shipment.ACTUAL_WEIGHT = frmShipQty.shipDet.WEIGHT;
                            shipment.ACTUAL_CUBE = frmShipQty.shipDet.CUBE;
                            shipment.SHIPMENT_SCANNED_DATETIME = System.DateTime.Now;
                            shipment.MANUAL_ENTRY = "Y";

                            // When package level is required, every package gets the same scan
                            // time. The package actuals themselves stay untouched.
                            if (MatrixMobile.IsPackageLevelRequired(isPickup))
                            {
                                if (shipment.Packages != null && shipment.Packages.Length > 0)
                                {
                                    foreach (ShipmentPackage pkg in shipment.Packages)
                                    {
                                        pkg.PACKAGE_SCANNED_DATETIME = System.DateTime.Now;
                                    }
                                }
                            }

                            // These references are updated from actuals just assigned from the
                            // dialog, which are therefore non-null at this point.
                            if (shipment.References != null && shipment.References.Length > 0)
                            {
                                foreach (ShipmentReference shipRef in shipment.References)
                                {
                                    if (shipRef.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID)
                                    {
                                        if (!shipment.ACTUAL_PIECESIsNull)
                                            shipRef.PIECES = shipment.ACTUAL_PIECES;

                                        if (!shipment.ACTUAL_WEIGHTIsNull)
                                            shipRef.WEIGHT = shipment.ACTUAL_WEIGHT;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The trip is saved before the list is rebuilt. Load-all calls this once per package,
            // so each package causes one save and one refresh.
            MatrixMobile.SaveTripFile();
            PopulateShipmentPackages();                      
        }                        

        /// <summary>
        /// Opens goods-condition entry for the pickup node selected on whichever pickup tab is
        /// active. A shipment node is used directly. For a package node, its shipment is looked up
        /// by EM_SHIPMENT_ID, first in PICKUP_SHIPMENTS and then in PICKUP_SHIPMENTS_SCHED.
        /// </summary>
        private void miPUGoodsCondition_Click(object sender, EventArgs e)
        {
            // The new Node is replaced in both branches below, so only the selected node is ever
            // used.
            Node selNode = new Node();

            // Any tab other than "tpPickups" reads the loaded-shipments tree.
            if (this.tcPDPickups.SelectedTab.Name == "tpPickups")
                selNode = this.tvPDShipPickup.SelectedNode;
            else
                selNode = this.tvPDShipPickup_Loaded.SelectedNode;

            // With no selection, or a node without a Tag, no dialog opens.
            if (selNode == null || selNode.Tag == null)
                return;

            Shipment shipment = null;
            ShipmentPackage package = null;

            shipment = selNode.Tag as Shipment;

            if (shipment == null)
            {
                package = selNode.Tag as ShipmentPackage;
                // The scheduled list is searched only when the shipment is not found in
                // PICKUP_SHIPMENTS.
                shipment = Stop.PICKUP_SHIPMENTS.FirstOrDefault(s => s.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);

                if (shipment == null)
                    shipment = Stop.PICKUP_SHIPMENTS_SCHED.FirstOrDefault(s => s.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);
            }

            // The shipment-level dialog comes first; a selected package then gets its own dialog.
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ||
                ((MatrixMobile.IsPackageLevelRequired(true) && shipment.Packages.Length == 0) ||
                (MatrixMobile.IsPackageLevelWeight(true) && shipment.Packages.Length == 0)))
            {
                // The four-argument form passes an extra true flag. package is null here when a
                // shipment node was selected. The condition holds for the Shipment type, or when
                // package-level pickup data is required or weighed but the shipment has no
                // packages.
                using (GoodsCondition gc = new GoodsCondition(package, shipment, true, true))
                {
                    gc.ShowDialog();
                }
            }

            // This runs only for a package node whose shipment was found, so with the Shipment
            // type both dialogs open one after the other.
            if (package != null && shipment != null)
            {
                using (GoodsCondition gc = new GoodsCondition(package, shipment, true))
                {
                    gc.ShowDialog();
                }
            }
        }

        #endregion "Form and Menu Event Code"

        #endregion "Shipment Tab Code"


        #region "Surveys Tab Code"        

        /// <summary>
        /// Acts only when the row's current template index equals its selected template index.
        /// After the checks it opens the survey template whose id is in the row. Each failed check
        /// returns early and skips the PopulateSurveys refresh at the end.
        /// </summary>
        private void alSurveys_RowSelect(object sender, RowEventArgs e)
        {
            if (e.DataRow.CurrentTemplateIndex == e.DataRow.SelectedTemplateIndex)
            {
                Resco.Controls.AdvancedList.Row row = this.alSurveys.SelectedRow;

                // The stop counts as arrived if either the actual arrival time is set or the
                // arrive status equals ARRIVE; only when both are missing is the survey refused.
                if (Stop.ACTUAL_ARRV_DATETIMEIsNull && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
                {
                    MessageBox.Show("You must arrive the stop before you can start a survey.", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                if (!Stop.ACTUAL_DEPART_DATETIMEIsNull)
                {
                    MessageBox.Show("You can not start a survey after the stop is departed.", "Stop Departed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // Completion is detected by the exact display text of the SrvyStatus cell, so a
                // change to that text changes this check.
                if (row["SrvyStatus"].ToString() == "Status: Complete")
                {
                    MessageBox.Show("You cannot open a completed survey", "Survey Complete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // Convert.ToInt32 throws if the SrvyID cell is not numeric.
                int srvyId = Convert.ToInt32(row["SrvyID"]);

                // m_srvyTemp is a form field, so it keeps the last template found. When no
                // template matches, nothing opens but the list is still repopulated.
                m_srvyTemp = MatrixMobile.Trip.SURVEY_TEMPLATES.FirstOrDefault(s => s.SCM_SURVEY_TEMPLATE_ID == srvyId);

                if (m_srvyTemp != null)
                {
                    using (Surveys frmSurvey = new Surveys(m_srvyTemp))
                    {
                        frmSurvey.ShowDialog();
                    }
                }
            }
            PopulateSurveys();
        }
               

        /// <summary>
        /// Checks the typed asset label against the configured preamble before handing it to
        /// ProcessAssetScans.
        /// </summary>
        private void btnAddAsset_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtPUAsset.Text))
            {
                MessageBox.Show("Invalid Asset Label.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            if (!string.IsNullOrEmpty(this.txtPUAsset.Text))
            {
                // A preamble longer than one character must appear at the start of the text.
                // Example: preamble "AB" rejects "A" as too short and "XB1" as a mismatch, but
                // accepts "AB1". The length test comes first so Substring never runs past the end
                // of a short entry.
                if (ConfigurationManager.AssetPreamble != null && ConfigurationManager.AssetPreamble.Length > 1 && (this.txtPUAsset.Text.Length < ConfigurationManager.AssetPreamble.Length || this.txtPUAsset.Text.Substring(0, ConfigurationManager.AssetPreamble.Length) != ConfigurationManager.AssetPreamble))
                {
                    MessageBox.Show("The preamble is incorrect. Please enter the correct Asset preamble!", "Incorrect Preamble", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // A one-character preamble is checked against the first character. The empty-text
                // check above makes Substring(0, 1) valid. An empty or null preamble passes both
                // checks.
                if (ConfigurationManager.AssetPreamble != null && ConfigurationManager.AssetPreamble.Length == 1 && this.txtPUAsset.Text.Substring(0, 1) != ConfigurationManager.AssetPreamble)
                {
                    MessageBox.Show("The preamble is incorrect. Please enter the correct Asset preamble!", "Incorrect Preamble", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                
               // Only input that passed every check reaches the asset scan processing.
               ProcessAssetScans(this.txtPUAsset.Text); 
            }
        }

        #endregion "Surveys Tab Code"


        #region "Unplanned Returns Tab Code"

        /// <summary>
        /// The scanner reader is torn down before the return dialog opens. It is set up and started
        /// again only after the dialog closes.
        /// </summary>
        private void btnAddReturn_Click(object sender, EventArgs e)
        {
            // Don't allow return until stop is arrived
            if (Stop.ACTUAL_ARRV_DATETIMEIsNull && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You must arrive the stop before you can scan a return.", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            TermReader();

            using (ReturnShipment returnShipment = new ReturnShipment())
            {
                returnShipment.ShowDialog();
                // The returns list is rebuilt after the dialog closes, whatever result it
                // returned.
                PopulateUnpReturns();
            }

            InitReader();
            StartRead();
        }

        /// <summary>
        /// The confirmation defaults to No (Button2). On Yes, one in-memory return whose order
        /// number and origin stop instance match the selected row is removed, and the list is
        /// rebuilt.
        /// </summary>
        private void miRemoveReturn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove this Return Order?", "Remove Return", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            { return; }
            returnsTable.Select("AutoID =' " + alReturns.SelectedRow["AutoID"] + " ' ");
            string RON = alReturns.SelectedRow["RON"].ToString();
            // The loop walks backward and breaks on the first match, so only the highest-index
            // matching entry is removed, even if several share the number.
            for(int i = m_ReturnShipment.Count-1; i >=0; i--)
            {
                if (m_ReturnShipment[i].RETURN_ORDER_NUMBER == RON && m_ReturnShipment[i].ORIGIN_STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID)
                {
                    m_ReturnShipment.RemoveAt(i);
                    break;
                }
            }

            PopulateUnpReturns();
        }

        

        #endregion "Unplanned Returns Tab Code"        
       

        #region "Instructions"

        /// <summary>
        /// Searches m_refNumQualifiers by description without breaking, so with duplicate
        /// descriptions the last match wins. It returns 0 when nothing matches or the collection is
        /// empty.
        /// </summary>
        private int getRefType(string refDesc)
        {
            int refTypeID = 0;

            foreach (ReferenceNumberQualifier refNumQual in m_refNumQualifiers)
            {
                if (refNumQual.DESCRIPTION == refDesc)
                {
                    refTypeID = refNumQual.TYPE_ID;
                }
            }

            return refTypeID;
        }

        /// <summary>
        /// Uses the first selected instruction row whose refNum mentions "Optional" or "Required".
        /// The shipment id is the part of refType after ':', and the qualifier description is the
        /// part of refNum before '-'. Example: refType "X: 123" gives "123", and refNum "PO -
        /// Required" gives "PO".
        /// </summary>
        private void remindersAdd_Click(object sender, EventArgs e)
        {
            // These placeholder objects are replaced when a matching row is found; otherwise added
            // stays false and they are never used.
            Shipment shipment = new Shipment();
            ReferenceNumberQualifier refType = new ReferenceNumberQualifier();
            bool added = false;

            foreach (Row row in this.alInstructions.DataRows)
            {
                if (row.Selected)
                {
                    if (row["refNum"].ToString().Contains("Optional") || row["refNum"].ToString().Contains("Required"))
                    {
                        added = true;

                        // refType must contain a ':' or refTypeParts[1] is out of range.
                        string[] refTypeParts = row["refType"].ToString().Split(':');
                        string[] refNumParts = row["refNum"].ToString().Split('-');

                        int shipID = Convert.ToInt32(refTypeParts[1].Trim());
                        shipment = MatrixMobile.GetShipment(refTypeParts[1].Trim());
                        refType = MatrixMobile.Trip.REFERENCE_QUALIFIERS.FirstOrDefault(p => p.DESCRIPTION == refNumParts[0].Trim());
                        break;
                    }
                }
            }

            if (added)
            {
                // The dialog is limited to the qualifier's type id found above.
                using (ReferenceEntry refEntry = new ReferenceEntry(true, refType.TYPE_ID))
                {
                    refEntry.ShowDialog();

                    if (refEntry.DialogResult == DialogResult.OK)
                    {
                        ShipmentReference shipRef = new ShipmentReference();

                        // The new reference gets id 0 and is flagged as updated. It copies the
                        // shipment's planned pieces and weight only when those are not null.
                        shipRef.EM_SHIPMENT_ID = shipment.EM_SHIPMENT_ID;
                        shipRef.EM_SHIPMENT_REFERENCE_ID = 0;
                        shipRef.UPDATED = true;
                        if (!shipment.PIECESIsNull)
                            shipRef.PIECES = shipment.PIECES;
                        shipRef.REFERENCE_NUMBER = refEntry.RefNumber.REFERENCE_NUMBER;
                        shipRef.REFERENCE_TYPE_ID = refEntry.RefNumber.REFERENCE_TYPE_ID;
                        if (!shipment.WEIGHTIsNull)
                            shipRef.WEIGHT = shipment.WEIGHT;

                        List<ShipmentReference> shipRefList = new List<ShipmentReference>();

                        // Existing references of the same type get their number overwritten with
                        // the newly entered one.
                        if (shipment.References != null && shipment.References.Count() > 0)
                        {
                            shipRefList.AddRange(shipment.References);

                            foreach (ShipmentReference sr in shipRefList)
                            {
                                if (shipRef.REFERENCE_TYPE_ID == sr.REFERENCE_TYPE_ID)
                                    sr.REFERENCE_NUMBER = shipRef.REFERENCE_NUMBER;
                            }
                        }

                        if (!shipRefList.Contains(shipRef))
                            shipRefList.Add(shipRef);

                        // The list is written back as a new array, replacing shipment.References.
                        shipment.References = shipRefList.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Selects and parses rows like the add handler, but only renumbers existing references of
        /// the chosen type. The new reference is never appended, so a type not already present
        /// leaves References unchanged.
        /// </summary>
        private void remindersEdit_Click(object sender, EventArgs e)
        {
            Shipment shipment = new Shipment();
            ReferenceNumberQualifier refType = new ReferenceNumberQualifier();
            bool edited = false;

            foreach (Row row in this.alInstructions.DataRows)
            {
                if (row.Selected)
                {
                    if (row["refNum"].ToString().Contains("Optional") || row["refNum"].ToString().Contains("Required"))
                    {
                        edited = true;
                        string[] refTypeParts = row["refType"].ToString().Split(':');
                        string[] refNumParts = row["refNum"].ToString().Split('-');

                        shipment = MatrixMobile.GetShipment(refTypeParts[1].Trim());
                        refType = MatrixMobile.Trip.REFERENCE_QUALIFIERS.FirstOrDefault(p => p.DESCRIPTION == refNumParts[0].Trim());
                        break;
                    }
                }
            }

            if (edited)
            {
                using (ReferenceEntry refEntry = new ReferenceEntry(true, refType.TYPE_ID))
                {
                    refEntry.ShowDialog();

                    if (refEntry.DialogResult == DialogResult.OK)
                    {
                        ShipmentReference shipRef = new ShipmentReference();

                        shipRef.EM_SHIPMENT_ID = shipment.EM_SHIPMENT_ID;
                        shipRef.EM_SHIPMENT_REFERENCE_ID = 0;
                        shipRef.UPDATED = true;
                        if (!shipment.PIECESIsNull)
                            shipRef.PIECES = shipment.PIECES;
                        shipRef.REFERENCE_NUMBER = refEntry.RefNumber.REFERENCE_NUMBER;
                        shipRef.REFERENCE_TYPE_ID = refEntry.RefNumber.REFERENCE_TYPE_ID;
                        if (!shipment.WEIGHTIsNull)
                            shipRef.WEIGHT = shipment.WEIGHT;

                        List<ShipmentReference> shipRefList = new List<ShipmentReference>();
                        // A null References is treated as empty, so the loop does nothing and an
                        // empty array is written back.
                        shipRefList.AddRange(shipment.References ?? new ShipmentReference[0]);

                        foreach (ShipmentReference sr in shipRefList)
                        {
                            if (shipRef.REFERENCE_TYPE_ID == sr.REFERENCE_TYPE_ID)
                                sr.REFERENCE_NUMBER = shipRef.REFERENCE_NUMBER;
                        }

                        shipment.References = shipRefList.ToArray();
                    }
                }
            }
        }

        #endregion "Instructions"


        #region "Load All and Unload All"

        
        /// <summary>
        /// Toggles full-trailer pickup based on the caption of menu item 4. Undo clears the flag,
        /// re-enables items 0 to 3, resets package data and removes the audit row. Otherwise it
        /// refuses if any scheduled pickup shipment is already scanned. After confirmation it sets
        /// the flag, disables items 0 to 3, processes every package and records an audit row.
        /// </summary>
        private void miLoadAll_Click(object sender, EventArgs e)
        {
            // The caption is compared exactly, and this handler never changes it.
            if (this.cmPDPickup.MenuItems[4].Text == "Undo Full Trailer Pickup")
            {
                // Clearing the flag first sends later ProcessLabels calls back to the
                // quantity-dialog path.
                m_isLoadAll = false;
                this.cmPDPickup.MenuItems[0].Enabled = true;
                this.cmPDPickup.MenuItems[1].Enabled = true;
                this.cmPDPickup.MenuItems[2].Enabled = true;
                this.cmPDPickup.MenuItems[3].Enabled = true;

                // Undo resets package actuals and the package and shipment scan times, and only
                // when package level is required. Shipment-level actuals keep their values.
                foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS_SCHED)
                {
                    if (MatrixMobile.IsPackageLevelRequired(true))
                    {
                        shipment.SHIPMENT_SCANNED_DATETIMEIsNull = true;
                        foreach (ShipmentPackage package in shipment.Packages)
                        {
                            package.ACTUAL_CUBE = 0m;
                            package.ACTUAL_PIECES = 0;
                            package.ACTUAL_WEIGHT = 0m;
                            package.PACKAGE_SCANNED_DATETIMEIsNull = true;
                        }
                    }
                }

                foreach(MBLStopAudit row in MatrixMobile.m_stopAudit)
                {
                    if (row.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID && row.ACTION_ID == SHIPMENT_ACTION.FULL_LOAD_ALL)
                    {
                        // The break right after Remove ends the loop before the enumeration moves
                        // on over the changed collection. Only the first FULL_LOAD_ALL entry for this
                        // stop is removed.
                        MatrixMobile.m_stopAudit.Remove(row);
                        break;
                    }
                }
            }
            else
            {

                foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS_SCHED)
                {
                    // A single scanned shipment blocks the whole operation before anything has
                    // been changed.
                    if (!shipment.SHIPMENT_SCANNED_DATETIMEIsNull)
                    {
                        MessageBox.Show("Some packages have already been loaded. All packages must be in “Needs Loading” to continue with this option!", "Can Not Load All", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                
                // The prompt defaults to No (Button2). Answering No still reaches the refresh and
                // save at the end.
                if (MessageBox.Show("All packages will be Loaded at their planned quantities. Continue?", "Load All", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The flag must be set before the loop below so that ProcessLabels takes the
                    // stamping branch instead of showing a dialog for each package.
                    m_isLoadAll = true;

                    this.cmPDPickup.MenuItems[0].Enabled = false;
                    this.cmPDPickup.MenuItems[1].Enabled = false;
                    this.cmPDPickup.MenuItems[2].Enabled = false;
                    this.cmPDPickup.MenuItems[3].Enabled = false;

                    foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS_SCHED)
                    {
                        // When package level is not required for pickup, no package is processed,
                        // yet the audit row below is still added.
                        if (MatrixMobile.IsPackageLevelRequired(true))
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                // Each call also saves the trip and refreshes the package list, so
                                // N packages cause N saves plus the final one below.
                                ProcessLabels(true, true, shipment, package);
                            }
                        }
                    }

                    // This audit row marks the full load for this stop. Undo finds it by stop
                    // instance and FULL_LOAD_ALL.
                    MBLStopAudit auditRow = new MBLStopAudit();
                    auditRow.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    // The audit row's SOURCE is the trip driver id.
                    auditRow.SOURCE = MatrixMobile.GetTripDriverId();
                    auditRow.ACTION_ID = SHIPMENT_ACTION.FULL_LOAD_ALL;
                    auditRow.CATEGORY_ID = STOP_CATEGORIES.SHIPMENT;
                    MatrixMobile.m_stopAudit.Add(auditRow);
                }
            }
            // The pickup list is rebuilt before the trip is saved.
            PopulatePDShipmentPickupPackages();
            // This save runs on the undo path, the confirmed path and the declined path alike.
            MatrixMobile.SaveTripFile();
        }

        /// <summary>
        /// Mirrors the load-all handler for deliveries, using DELIVERY_SHIPMENTS, the delivery
        /// menu, m_isUnLoadAll and FULL_UNLOAD_ALL. Unlike load all, it ends by saving and then
        /// calling PopulateShipmentPackages.
        /// </summary>
        private void miUnloadAll_Click(object sender, EventArgs e)
        {
            // The mode is chosen by the exact caption of delivery menu item 4, which this handler
            // never changes.
            if (this.cmPDDelivery.MenuItems[4].Text == "Undo Full Trailer Delivery")
            {
                // Clearing the flag first sends later delivery ProcessLabels calls back to the
                // quantity dialog.
                m_isUnLoadAll = false;
                this.cmPDDelivery.MenuItems[0].Enabled = true;
                this.cmPDDelivery.MenuItems[1].Enabled = true;
                this.cmPDDelivery.MenuItems[2].Enabled = true;
                this.cmPDDelivery.MenuItems[3].Enabled = true;

                // Resetting happens only when package level is required for delivery;
                // shipment-level actuals keep their values.
                foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
                {
                    if (MatrixMobile.IsPackageLevelRequired(false))
                    {
                        shipment.SHIPMENT_SCANNED_DATETIMEIsNull = true;
                        foreach (ShipmentPackage package in shipment.Packages)
                        {
                            package.ACTUAL_CUBE = 0m;
                            package.ACTUAL_PIECES = 0;
                            package.ACTUAL_WEIGHT = 0m;
                            package.PACKAGE_SCANNED_DATETIMEIsNull = true;
                        }
                    }
                }

                foreach (MBLStopAudit row in MatrixMobile.m_stopAudit)
                {
                    if (row.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID && row.ACTION_ID == SHIPMENT_ACTION.FULL_UNLOAD_ALL)
                    {
                        // The break right after Remove ends the loop before the enumeration moves
                        // on over the changed collection. Only the first FULL_UNLOAD_ALL entry for this
                        // stop is removed.
                        MatrixMobile.m_stopAudit.Remove(row);
                        break;
                    }
                }
            }
            else
            {
                foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
                {
                    // Any one scanned delivery shipment refuses the unload before anything has
                    // been changed.
                    if (!shipment.SHIPMENT_SCANNED_DATETIMEIsNull)
                    {
                        MessageBox.Show("Some packages have already been unloaded. All packages must be in “Needs Unloading” to continue with this option!", "Can Not Unload All", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }

                if (MessageBox.Show("All packages will be Loaded at their planned quantities. Continue?", "Unload All", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Set before the loop so that each ProcessLabels call stamps its package
                    // without opening a dialog.
                    m_isUnLoadAll = true;

                    this.cmPDDelivery.MenuItems[0].Enabled = false;
                    this.cmPDDelivery.MenuItems[1].Enabled = false;
                    this.cmPDDelivery.MenuItems[2].Enabled = false;
                    this.cmPDDelivery.MenuItems[3].Enabled = false;

                    foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
                    {
                        // With package level not required for delivery, no package is stamped, but
                        // the audit row is still recorded.
                        if (MatrixMobile.IsPackageLevelRequired(false))
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                // Each call saves the trip file and refreshes the list on its own.
                                ProcessLabels(false, true, shipment, package);
                            }
                        }
                    }

                    // This audit row marks the full unload for this stop. Undo finds it by stop
                    // instance and FULL_UNLOAD_ALL.
                    MBLStopAudit auditRow = new MBLStopAudit();
                    auditRow.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    auditRow.SOURCE = MatrixMobile.GetTripDriverId();
                    auditRow.ACTION_ID = SHIPMENT_ACTION.FULL_UNLOAD_ALL;
                    auditRow.CATEGORY_ID = STOP_CATEGORIES.SHIPMENT;
                    // Undo later finds and removes this row by stop instance id and
                    // FULL_UNLOAD_ALL.
                    MatrixMobile.m_stopAudit.Add(auditRow);
                }
            }
            // This save also runs after undo and after the user declines the prompt.
            MatrixMobile.SaveTripFile();
            PopulateShipmentPackages();
        }

        #endregion
    }
}
