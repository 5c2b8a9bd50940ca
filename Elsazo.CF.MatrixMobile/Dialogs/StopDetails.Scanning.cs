/*
 * Handles one barcode read on the stop-details form. It rejects the scan unless the stop has been
 * arrived at, then takes the pickup or the delivery path. Inside each path, the configured
 * preambles decide whether the code is treated as a master, a package label or a shipment label. A
 * matching package is stamped as scanned, the on-screen scan counters move, the form is refreshed
 * through LoadValues and the trip is persisted with MatrixMobile.SaveTripFile. An unknown pickup
 * label is first offered to AddMissingPickupLabel and then to a queued label alert. An unknown
 * delivery label is checked against every stop of the trip before AddMissingDeliveryLabel is
 * offered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq;

using Symbol.Barcode;
using Resco.Controls.AdvancedList;
using Resco.Controls.AdvancedTree;
using Resco.Controls.CommonControls;

using Elsazo.CF;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Constants;
using PELVAVIO.Common.CompactFramework;

using Reader = Symbol.Barcode.Reader;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {
        /// <summary>
        /// Runs once per reader event. It reads and writes the current Stop's PICKUP_SHIPMENTS or
        /// DELIVERY_SHIPMENTS, the form's scan counters, m_Audits and m_MessageQueue. The scan text
        /// must hold at least one character, because its first character is taken before any other
        /// check. Every path ends by returning or by falling off the end; no result is passed back
        /// to the caller.
        /// </summary>
        private void PickUpDeliveryScanning(ReaderData readerData)
        {
            // The raw reader text is kept here and is reassigned below once check-digit processing
            // has run, so later comparisons and messages use the processed value.
            string strBarCode = readerData.Text;
            // Only this single character is tested against the LPN preamble setting. Each
            // character of that setting therefore acts as one allowed prefix. For example, with an
            // LPN setting of "AB", the scan "B1234" qualifies because "B" is found at index 1.
            string strBarCodeFirstChar = strBarCode.Substring(0, 1);
            // The master preamble is matched as a whole prefix with StartsWith, unlike the LPN
            // preamble, which is matched one character at a time.
            string strMasterPreamble = ConfigurationManager.MasterPreambles;
            string strLPNPreamble = ConfigurationManager.LPNPreambles;
            // In the tab test below, this setting only has to be non-empty; the first character is
            // then looked up in the LPN list, not in this one.
            string strPickupPreambles = ConfigurationManager.PickupPreambles;
            // The master and shipment branches set this flag when at least one package is newly
            // marked, and check it once after their loops. The package branches return directly
            // from inside their loop and do not use it.
            bool IsPackageScanned = false;

            #region Pickup
            // This gate applies to pickups and deliveries alike, so nothing is marked or saved
            // until the stop is arrived.
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot unload until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }

            // The pickup path runs when a pickup tab is selected (tpPickup_Packages, or Tag 6), or when
            // the pickup preamble setting is non-empty and the first character is in the LPN preamble
            // list. Every other scan takes the delivery path. Each tab page's Tag must hold integer
            // text, because a null Tag or non-numeric text throws here.
            if (tcStopDetailsTabControl.SelectedTab == tpPickup_Packages || Convert.ToInt32(tcStopDetailsTabControl.TabPages[tcStopDetailsTabControl.SelectedIndex].Tag.ToString()) == 6 || (!string.IsNullOrEmpty(strPickupPreambles) && strLPNPreamble.IndexOf(strBarCodeFirstChar) > -1))
            {

                // The pickup path asks ScanMode with true and the delivery path asks with false.
                // "N" blocks every kind of scan. "BG" changes how the shipment branch below counts
                // pieces.
                if (MatrixMobile.ScanMode(true) == "N")
                {
                    MessageBox.Show("Scanning is not allowed at this time!", "Scan not allowed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // The master test runs before the LPN test, so a code that starts with the master
                // preamble never reaches the package branch, even when its first character is also
                // in the LPN list.
                if (!string.IsNullOrEmpty(strMasterPreamble) && strBarCode.StartsWith(strMasterPreamble))
                {
                    #region Master Package
                    // The whole scan, preamble included, goes through master check-digit
                    // processing, and the returned text is what is compared with the reference
                    // numbers.
                    strBarCode = Utilities.ProcessBarCode(strBarCode, MatrixMobile.MasterCheckDigit, MatrixMobile.IgnoreMasterCheckDigit);

                    // There is no break in these loops. Every pickup package that carries a
                    // type-100463 reference equal to the code is handled, so one master scan can
                    // mark many packages at once.
                    foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS)
                    {
                        foreach (ShipmentPackage package in shipment.Packages)
                        {
                            foreach (ShipmentPackageReference reference in package.References)
                            {
                                // Only references of type 100463 are compared; references of any
                                // other type are ignored even when the number is equal.
                                if (reference.REFERENCE_TYPE_ID == 100463 && reference.REFERENCE_NUMBER == strBarCode)
                                {
                                    // Set to Scanned flag
                                    if (!package.PACKAGE_SCANNED_DATETIMEIsNull)
                                    {
                                        // One message appears for each already-scanned match, and
                                        // the loop keeps going, so fresh packages under the same
                                        // master are still marked.
                                        MessageBox.Show("The package (" + package.PACKAGE_LABEL + ") found for master (" + strBarCode + ") was already loaded.  Check your labels and try again!", "Packaged Scanned",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                        // The fail sound is played per duplicate. A scan that
                                        // mixes duplicates and new packages plays it once for each
                                        // duplicate and then the success sound at the end.
                                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    }
                                    else
                                    {
                                        // The package is stamped with the reader's own time stamp
                                        // rather than the device clock. A non-null stamp is what
                                        // later scans treat as already loaded.
                                        IsPackageScanned = true;

                                        package.PACKAGE_SCANNED_DATETIME = readerData.TimeStamp;

                                        // Audits are only collected in m_Audits; this method never
                                        // sends or saves them. One audit is added for each package
                                        // newly marked by the master.
                                        if (MatrixMobile.IsMasterScanAudit(true))
                                        {
                                            MBLAudit audit = new MBLAudit();
                                            audit.ACTION_ID = 468;
                                            audit.TMS_ENTITY_ID = package.EM_SHIPMENT_PACKAGE_ID;
                                            audit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                                            // The comment text records the package label, the stop
                                            // instance id and the current user name in a fixed
                                            // format.
                                            audit.COMMENTS = string.Format("Label: {0}, Stop Id: {1}, Author: {2}", package.PACKAGE_LABEL, Stop.STOP_DETAIL_INSTANCE_ID, MatrixMobile.CurrentUserName); 
                                            m_Audits.Add(audit);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // When every match was already scanned, the flag is still false here. Control
                    // then continues into the missing-label lookup below, as it does for a code
                    // that matched nothing.
                    if (IsPackageScanned)
                    {
                        // LoadValues runs before SaveTripFile, so the screen reflects the new
                        // stamps even if saving takes time.
                        LoadValues();
                        MatrixMobile.SaveTripFile();
                        Utilities.PlaySound(ConfigurationManager.SuccessScanWaveFile);
                        return;
                    }

                    //If we have a new LPN, add it to the MBL TRIP file
                    MBLShipmentDoc NewShipments = AddMissingPickupLabel(strBarCode, true);
                    // AddMissingPickupLabel is called with true on this master path. A null
                    // result, a null SHIPMENTS array or an empty one all fall through to the
                    // manual-tracking prompt.
                    if (NewShipments != null && NewShipments.SHIPMENTS != null && NewShipments.SHIPMENTS.Length > 0)
                    {
                        // Set to Scanned flag
                        foreach (Shipment shipment in NewShipments.SHIPMENTS)
                        {
                            // Packages added here are stamped with the device clock, not the
                            // reader time stamp, and no audit is written for them.
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                package.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                            }
                        }

                        // The pickup shipments are stored as an array, so the list is rebuilt with
                        // the existing shipments first and the new ones appended, then assigned
                        // back to the stop.
                        List<Shipment> shipments = new List<Shipment>();
                        shipments.AddRange(Stop.PICKUP_SHIPMENTS);
                        shipments.AddRange(NewShipments.SHIPMENTS);
                        Stop.PICKUP_SHIPMENTS = shipments.ToArray();

                        // This path refreshes through PopulateShipmentPickupPackages instead of
                        // LoadValues, and plays no success sound.
                        PopulateShipmentPickupPackages();

                        MatrixMobile.SaveTripFile();

                        return;
                    }

                    // Answering No ends the method with nothing marked, saved or queued.
                    if (MessageBox.Show(
                        "The item you scanned is not a package in the system.\n\n Label: " + strBarCode + "\n\nDo you want to manually track this package?",
                        "Manually Track Package", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                        == DialogResult.Yes)
                    {
                        // The alert carries the processed code, the stop's entity id and the
                        // LPN-not-found type. It is serialized and placed on the label alert queue
                        // for sending outside this method.
                        LabelAlertObject laloMessage = new LabelAlertObject(strBarCode, true,Stop.ENTITY_ID, TradingPartner.EntityTypeIDs.Stop,
                            MBLLabelAlertTypeEnum.LPNNotFound);
                        m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_LABEL_ALERT, SerializationUtility.Serialize(laloMessage));
                        return;
                    }
                    #endregion
                }
                else if (string.IsNullOrEmpty(strLPNPreamble) || strLPNPreamble.IndexOf(strBarCodeFirstChar) > -1)
                {
                    #region Package
                    // This branch is reached either when the LPN list is empty, so every
                    // non-master scan counts as a package, or when the first character is in the
                    // list. Only in the second case is that one character removed. For example,
                    // "A1234" with a list of "AB" becomes "1234" before check-digit processing.
                    if (!string.IsNullOrEmpty(strLPNPreamble))
                    {
                        strBarCode = strBarCode.Substring(1);
                    }

                    // LPN check-digit settings apply here and in the shipment branches. The master
                    // settings are used only for master scans.
                    strBarCode = Utilities.ProcessBarCode(strBarCode, MatrixMobile.LPNCheckDigit, MatrixMobile.IgnoreLPNCheckDigit);

                    // Unlike the master search, the first package whose label matches ends the
                    // method, whether it was already scanned or not.
                    foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS)
                    {
                        foreach (ShipmentPackage package in shipment.Packages)
                        {
                            if (strBarCode == package.PACKAGE_LABEL)
                            {
                                // Set to Scanned flag
                                if (!package.PACKAGE_SCANNED_DATETIMEIsNull)
                                {
                                    // A duplicate returns at once without saving, so the trip file
                                    // and the counters stay unchanged.
                                    MessageBox.Show("The label you scanned (" + package.PACKAGE_LABEL + ") was already loaded.  Check your labels and try again!", "Packaged Scanned",
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    return;
                                }
                                else
                                {
                                    // PckScanCount only counts package-level pickup scans on this
                                    // form. Its label text is rebuilt from the running total after
                                    // each increment.
                                    PckScanCount++;
                                    package.PACKAGE_SCANNED_DATETIME = readerData.TimeStamp;
                                    LoadValues();
                                    lblPckScan.Text = "Scanned: " + Convert.ToString(PckScanCount);
                                    MatrixMobile.SaveTripFile();
                                    Utilities.PlaySound(ConfigurationManager.SuccessScanWaveFile);
                                    return;
                                }
                            }
                        }
                    }

                    //If we have a new LPN, add it to the MBL TRIP file
                    MBLShipmentDoc NewShipments = AddMissingPickupLabel(strBarCode, false);
                    // AddMissingPickupLabel is called with false here. The same null and empty
                    // checks decide between adding the result and prompting.
                    if (NewShipments != null && NewShipments.SHIPMENTS != null && NewShipments.SHIPMENTS.Length > 0)
                    {
                        foreach (Shipment shipment in NewShipments.SHIPMENTS)
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                // The counter rises once for each package in the returned
                                // shipments. For example, a result of one shipment with three
                                // packages adds 3.
                                PckScanCount++;
                                package.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                            }
                        }

                        List<Shipment> shipments = new List<Shipment>();
                        shipments.AddRange(Stop.PICKUP_SHIPMENTS);
                        shipments.AddRange(NewShipments.SHIPMENTS);
                        Stop.PICKUP_SHIPMENTS = shipments.ToArray();

                        // The count label is updated before the pickup list is repopulated and the
                        // trip saved.
                        lblPckScan.Text = "Scanned: " + Convert.ToString(PckScanCount);
                        PopulateShipmentPickupPackages();

                        MatrixMobile.SaveTripFile();

                        return;
                    }

                    // Answering No leaves the scan unrecorded; nothing is saved.
                    if (MessageBox.Show(
                        "The item you scanned is not a package in the system.\n\nPackage: " + strBarCode + "\n\n Do you want to manually track this package?",
                        "Manually Track Package", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                        == DialogResult.Yes)
                    {
                        // Unlike the master path, this alert is built with false.
                        LabelAlertObject laloMessage = new LabelAlertObject(strBarCode, false, Stop.ENTITY_ID, TradingPartner.EntityTypeIDs.Stop,
                            MBLLabelAlertTypeEnum.LPNNotFound);
                        m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_LABEL_ALERT, SerializationUtility.Serialize(laloMessage));
                        return;
                    }
                    #endregion
                }
                else
                {
                    #region Shipment
                    // A scan reaches this branch only when the LPN list is non-empty and its first
                    // character is not in it. No character is stripped before processing.
                    strBarCode = Utilities.ProcessBarCode(strBarCode, MatrixMobile.LPNCheckDigit, MatrixMobile.IgnoreLPNCheckDigit);

                    foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS)
                    {
                        // The setting is checked once per shipment. When it is off, the first
                        // shipment shows the message and returns. When the stop has no pickup
                        // shipments, no message appears and control goes on to
                        // AddMissingPickupLabel.
                        if (MatrixMobile.IsPackageLevelRequired(true))
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                // There is no break, so every package in every pickup shipment
                                // whose label equals the code is handled.
                                if (strBarCode == package.PACKAGE_LABEL)
                                {
                                    // Set to Scanned flag
                                    if (!package.PACKAGE_SCANNED_DATETIMEIsNull)
                                    {
                                        // Each duplicate shows its own message, and scanning
                                        // continues with the remaining packages.
                                        MessageBox.Show("The package (" + package.PACKAGE_LABEL + ") found for master (" + strBarCode + ") was already loaded.  Check your labels and try again!", "Packaged Scanned",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    }
                                    else
                                    {
                                        IsPackageScanned = true;
                                        // In "BG" mode the piece counts are kept here. A
                                        // unique-label setting forces the package count to 1.
                                        // Otherwise a null count starts at 1 and an existing count
                                        // goes up by one, for example 3 becomes 4. The shipment
                                        // count is raised the same way on each newly marked
                                        // package.
                                        if (MatrixMobile.ScanMode(true) == "BG")
                                        {
                                            if (MatrixMobile.IsUniqueLabel(true))
                                            {
                                                // Set ACTUAL_PIECES to 1 if it is unique label type
                                                package.ACTUAL_PIECES = 1;
                                            }
                                            else
                                            {
                                                package.ACTUAL_PIECES = package.ACTUAL_PIECESIsNull ? 1 : ++package.ACTUAL_PIECES;
                                            }

                                            package.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                                            // Both the package and its shipment are stamped with
                                            // the device clock in this mode, not with the reader
                                            // time stamp.
                                            shipment.SHIPMENT_SCANNED_DATETIME = DateTime.Now;
                                            shipment.ACTUAL_PIECES = shipment.ACTUAL_PIECESIsNull ? 1 : ++shipment.ACTUAL_PIECES;
                                        }
                                        else
                                        {

                                            // Every other scan mode hands the matched shipment,
                                            // package and processed code to ProcessLabelScan, with
                                            // false as the first argument.
                                            ProcessLabelScan(false, shipment, package, strBarCode);
                                        }

                                        // The counter that moves depends on which sub-tab of
                                        // tcPDPickups is selected: "tpPickups" feeds PUScanCnt,
                                        // and any other tab feeds PULddScanCnt.
                                        if (tcPDPickups.SelectedTab.Name == "tpPickups")
                                        {
                                            PUScanCnt++;
                                            lblPUShipScanCount.Text = "Scanned: " + Convert.ToString(PUScanCnt);
                                        }
                                        else
                                        {
                                            PULddScanCnt++;
                                            lblPULddShipScanCount.Text = "Scanned: " + Convert.ToString(PULddScanCnt);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Scanning is not allowed for shipments at this time!", "Scan not allowed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }

                    // The trip is saved once after the loops. As in the master branch, a scan
                    // whose matches were all duplicates goes on to the lookup below.
                    if (IsPackageScanned)
                    {
                        LoadValues();
                        MatrixMobile.SaveTripFile();
                        Utilities.PlaySound(ConfigurationManager.SuccessScanWaveFile);
                        return;
                    }

                    //If we have a new LPN, add it to the MBL TRIP file
                    MBLShipmentDoc NewShipments = AddMissingPickupLabel(strBarCode, false);
                    // This call also passes false, and the handling of the result matches the
                    // master branch, including the absence of a success sound.
                    if (NewShipments != null && NewShipments.SHIPMENTS != null && NewShipments.SHIPMENTS.Length > 0)
                    {
                        // Set to Scanned flag
                        foreach (Shipment shipment in NewShipments.SHIPMENTS)
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                package.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                            }
                        }

                        List<Shipment> shipments = new List<Shipment>();
                        shipments.AddRange(Stop.PICKUP_SHIPMENTS);
                        shipments.AddRange(NewShipments.SHIPMENTS);
                        Stop.PICKUP_SHIPMENTS = shipments.ToArray();

                        PopulateShipmentPickupPackages();

                        MatrixMobile.SaveTripFile();

                        return;
                    }

                    // Answering No ends the method with nothing changed.
                    if (MessageBox.Show(
                        "The item you scanned is not a package in the system.\n\n Label: " + strBarCode + "\n\nDo you want to manually track this package?",
                        "Manually Track Package", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                        == DialogResult.Yes)
                    {
                        // This alert is built with true, as in the master branch.
                        LabelAlertObject laloMessage = new LabelAlertObject(strBarCode, true, Stop.ENTITY_ID, TradingPartner.EntityTypeIDs.Stop,
                            MBLLabelAlertTypeEnum.LPNNotFound);
                        m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_LABEL_ALERT, SerializationUtility.Serialize(laloMessage));
                        return;
                    }
                    #endregion
                }
            }
            #endregion
            #region Delivery
            else
            {

                // The delivery path reads the scan mode with false. "N" blocks it here just as on
                // the pickup side.
                if (MatrixMobile.ScanMode(false) == "N")
                {
                    MessageBox.Show("Scanning is not allowed at this time!", "Scan not allowed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // The master test comes first here as well, and the whole scan is passed to master
                // check-digit processing.
                if (!string.IsNullOrEmpty(strMasterPreamble) && strBarCode.StartsWith(strMasterPreamble))
                {
                    #region Master Package
                    strBarCode = Utilities.ProcessBarCode(strBarCode, MatrixMobile.MasterCheckDigit, MatrixMobile.IgnoreMasterCheckDigit);

                    // This flag records whether any package carries the master at all. It
                    // separates "no match" from "every match already unloaded", so a
                    // pure-duplicate scan shows only the duplicate messages and no not-found
                    // message.
                    bool isMasterFound = false;
                    foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
                    {
                        foreach (ShipmentPackage package in shipment.Packages)
                        {
                            foreach (ShipmentPackageReference reference in package.References)
                            {
                                // Every delivery package with a matching type-100463 reference is
                                // handled; the loop does not stop at the first one.
                                if (reference.REFERENCE_TYPE_ID == 100463 && reference.REFERENCE_NUMBER == strBarCode)
                                {
                                    isMasterFound = true;
                                    // Set to Scanned flag
                                    if (!package.PACKAGE_SCANNED_DATETIMEIsNull)
                                    {
                                        // The message is repeated for each already-unloaded match,
                                        // and the loop continues.
                                        MessageBox.Show("The package (" + package.PACKAGE_LABEL + ") found for master (" + strBarCode + ") was already unloaded.  Check you labels and try again!", "Packaged Scanned",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    }
                                    else
                                    {
                                        // Newly marked packages are stamped with the reader time
                                        // stamp, as on the pickup side.
                                        IsPackageScanned = true;

                                        package.PACKAGE_SCANNED_DATETIME = readerData.TimeStamp;

                                        // The delivery audit setting is read with false, and
                                        // audits are only added to m_Audits here.
                                        if (MatrixMobile.IsMasterScanAudit(false))
                                        {
                                            MBLAudit audit = new MBLAudit();
                                            audit.ACTION_ID = 468;
                                            audit.TMS_ENTITY_ID = package.EM_SHIPMENT_PACKAGE_ID;
                                            audit.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                                            audit.COMMENTS = string.Format("Label: {0}, Stop Id: {1}, Author: {2}", package.PACKAGE_LABEL, Stop.STOP_DETAIL_INSTANCE_ID, MatrixMobile.CurrentUserName);
                                            m_Audits.Add(audit);
                                        }

                                        // The counter is chosen by the selected tab of
                                        // tcPDShipDel: "tpUnloaded" feeds DelvUnlddScanCnt, and
                                        // any other tab feeds DelvScanCnt. It rises once for each
                                        // package the master marks.
                                        if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
                                        {
                                            DelvUnlddScanCnt++;
                                            lblDelvUnlddShipScanCount.Text = "Scanned: " + Convert.ToString(DelvUnlddScanCnt);
                                        }
                                        else
                                        {
                                            DelvScanCnt++;
                                            lblDelvShipScanCount.Text = "Scanned: " + Convert.ToString(DelvScanCnt);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The trip is saved once after all matches are marked. A master that no
                    // package of this stop carries is reported as not found.
                    if (IsPackageScanned)
                    {
                        LoadValues();
                        MatrixMobile.SaveTripFile();
                        Utilities.PlaySound(ConfigurationManager.SuccessScanWaveFile);
                        return;
                    }
                    // A master scan on delivery never reaches AddMissingDeliveryLabel or the
                    // cross-stop check. It either succeeds, reports duplicates or reports not
                    // found.
                    if (!isMasterFound)
                    {
                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                        MessageBox.Show("The master you scanned \n\n Master: " + strBarCode + "\n\n was not found for this stop.",
                                    "Invalid Master", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                    #endregion
                }
                else if (string.IsNullOrEmpty(strLPNPreamble) || strLPNPreamble.IndexOf(strBarCodeFirstChar) > -1)
                {
                    #region Package
                    // The first character is removed only when the LPN list is set, matching the
                    // pickup package branch.
                    if (!string.IsNullOrEmpty(strLPNPreamble))
                    {
                        strBarCode = strBarCode.Substring(1);
                    }

                    strBarCode = Utilities.ProcessBarCode(strBarCode, MatrixMobile.LPNCheckDigit, MatrixMobile.IgnoreLPNCheckDigit);
                    
                    // The first matching label decides the outcome: a duplicate returns without
                    // saving, and a fresh match is stamped, counted, refreshed, saved and returns.
                    foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
                    {
                        foreach (ShipmentPackage package in shipment.Packages)
                        {
                            if (strBarCode == package.PACKAGE_LABEL)
                            {
                                // Set to Scanned flag
                                if (!package.PACKAGE_SCANNED_DATETIMEIsNull)
                                {
                                    MessageBox.Show("The package you scanned (" + package.PACKAGE_LABEL + ") was already unloaded.  Check you labels and try again!", "Packaged Scanned",
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    return;
                                }
                                else
                                {
                                    package.PACKAGE_SCANNED_DATETIME = readerData.TimeStamp;
                                    // Same tab-based counter choice as in the master branch,
                                    // applied to one package.
                                    if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
                                    {
                                        DelvUnlddScanCnt++;
                                        lblDelvUnlddShipScanCount.Text = "Scanned: " + Convert.ToString(DelvUnlddScanCnt);
                                    }
                                    else
                                    {
                                        DelvScanCnt++;
                                        lblDelvShipScanCount.Text = "Scanned: " + Convert.ToString(DelvScanCnt);
                                    }

                                    LoadValues();
                                    MatrixMobile.SaveTripFile();
                                    Utilities.PlaySound(ConfigurationManager.SuccessScanWaveFile);

                                    return;
                                }
                            }
                        }
                    }

                    //check if any other open shipments on trip contains pkg that was scanned
                    foreach (Stop stop in MatrixMobile.Trip.STOPS)
                    {
                        // Delivery shipments on all stops of the trip are searched. Since nothing
                        // on the current stop matched above, any hit means the package belongs to
                        // another stop, and the scan is refused without changing anything.
                        foreach (Shipment shipment in stop.DELIVERY_SHIPMENTS)
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                if (strBarCode == package.PACKAGE_LABEL)
                                {
                                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    // The message names the first stop found, by entity name and
                                    // stop instance id, and the method returns there.
                                    MessageBox.Show("The package you scanned is to be delivered to " + stop.ENTITY_NAME + " (stop number " + stop.STOP_DETAIL_INSTANCE_ID + "). You are not allowed to unload this package here.", "Incorrect Destination/Stop", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                            }
                        }
                    }

                    // The fail sound plays before the prompt whatever the answer. Answering No
                    // leaves the trip unchanged.
                    if (ConfigurationManager.AllowAddingPackages)
                    {
                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                        //if not in system, let user add it to shipment
                        if (MessageBox.Show(
                            "The item you scanned is not a package in the system.\n\nPackage: " + strBarCode + "\n\nDo you want to add the package into the system?",
                            "Invalid Package", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                            == DialogResult.Yes)
                        {
                            // AddMissingDeliveryLabel receives the reader data as well as the
                            // processed code. LoadValues and SaveTripFile then run so the added
                            // package appears and is stored.
                            AddMissingDeliveryLabel(strBarCode, readerData);
                            LoadValues();
                            MatrixMobile.SaveTripFile();
                            return;
                        }
                    }
                    else
                    {
                        // With adding disabled, the scan only produces the fail sound and the
                        // not-found message.
                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                        MessageBox.Show("The package you scanned \n\n Package: " + strBarCode + "\n\n was not found for this stop or any other stop on this trip.",
                                    "Invalid Package", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    #endregion
                }
                else
                {
                    #region Shipment
                    // A delivery scan lands here when its first character is not in a non-empty
                    // LPN list. The full text is processed with the LPN check-digit settings.
                    strBarCode = Utilities.ProcessBarCode(strBarCode, MatrixMobile.LPNCheckDigit, MatrixMobile.IgnoreLPNCheckDigit);
                    
                    foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
                    {
                        // The per-shipment setting check works as on the pickup side: off means a
                        // message and a return at the first delivery shipment.
                        if (MatrixMobile.IsPackageLevelRequired(false))
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                // Every matching package across the stop's delivery shipments is
                                // handled, with no break.
                                if (strBarCode == package.PACKAGE_LABEL)
                                {
                                    // Set to Scanned flag
                                    if (!package.PACKAGE_SCANNED_DATETIMEIsNull)
                                    {
                                        MessageBox.Show("The package (" + package.PACKAGE_LABEL + ") found for master (" + strBarCode + ") was already loaded.  Check your labels and try again!", "Packaged Scanned",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    }
                                    else
                                    {
                                        IsPackageScanned = true;

                                        // The "BG" piece counting and the hand-off to
                                        // ProcessLabelScan match the pickup shipment branch, using
                                        // the delivery settings.
                                        if (MatrixMobile.ScanMode(false) == "BG")
                                        {
                                            if (MatrixMobile.IsUniqueLabel(false))
                                            {
                                                // Set ACTUAL_PIECES to 1 if it is unique label type
                                                package.ACTUAL_PIECES = 1;
                                            }
                                            else
                                            {
                                                package.ACTUAL_PIECES = package.ACTUAL_PIECESIsNull ? 1 : ++package.ACTUAL_PIECES;
                                            }

                                            package.PACKAGE_SCANNED_DATETIME = DateTime.Now;
                                            shipment.SHIPMENT_SCANNED_DATETIME = DateTime.Now;
                                            shipment.ACTUAL_PIECES = shipment.ACTUAL_PIECESIsNull ? 1 : ++shipment.ACTUAL_PIECES;
                                        }
                                        else
                                        {
                                            ProcessLabelScan(false, shipment, package, strBarCode);
                                        }

                                        // The counter goes up once for each newly marked package,
                                        // on the tab-selected delivery counter.
                                        if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
                                        {
                                            DelvUnlddScanCnt++;
                                            lblDelvUnlddShipScanCount.Text = "Scanned: " + Convert.ToString(DelvUnlddScanCnt);
                                        }
                                        else
                                        {
                                            DelvScanCnt++;
                                            lblDelvShipScanCount.Text = "Scanned: " + Convert.ToString(DelvScanCnt);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Scanning is not allowed for shipments at this time!", "Scan not allowed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                            return;
                        }

                    }

                    // The stop is saved and the success sound played once, however many packages
                    // were marked.
                    if (IsPackageScanned)
                    {
                        LoadValues();
                        MatrixMobile.SaveTripFile();
                        Utilities.PlaySound(ConfigurationManager.SuccessScanWaveFile);
                        return;
                    }

                    //check if any other open shipments on trip contains shipment that was scanned
                    foreach (Stop stop in MatrixMobile.Trip.STOPS)
                    {
                        // This cross-stop check repeats the one in the package branch. It runs
                        // only when nothing on this stop was newly marked, including when every
                        // match was a duplicate.
                        foreach (Shipment shipment in stop.DELIVERY_SHIPMENTS)
                        {
                            foreach (ShipmentPackage package in shipment.Packages)
                            {
                                if (strBarCode == package.PACKAGE_LABEL)
                                {
                                    Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                                    MessageBox.Show("The package you scanned is to be delivered to " + stop.ENTITY_NAME + " (stop number " + stop.STOP_DETAIL_INSTANCE_ID + "). You are not allowed to unload this package here.", "Incorrect Destination/Stop", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                            }
                        }
                    }

                    // The choice of whether to add the package follows AllowAddingPackages, as in
                    // the package branch.
                    if (ConfigurationManager.AllowAddingPackages)
                    {
                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                        //if not in system, let user add it to shipment
                        if (MessageBox.Show(
                            "The item you scanned is not a package in the system.\n\n Label: " + strBarCode + "\n\nDo you want to add the package into the system?",
                            "Invalid Package", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                            == DialogResult.Yes)
                        {
                            // The added label is refreshed and saved before returning. A No answer
                            // leaves nothing saved.
                            AddMissingDeliveryLabel(strBarCode, readerData);
                            LoadValues();
                            MatrixMobile.SaveTripFile();
                            return;
                        }
                    }
                    else
                    {
                        // The fail sound is played and the not-found message shown; the method
                        // then ends without further changes.
                        Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                        MessageBox.Show("The package you scanned was not found for this stop or any other stop on this trip.\n\n Label:" + strBarCode,
                                    "Invalid Package", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                    #endregion
                }
            }
            #endregion
        }
    }
}
