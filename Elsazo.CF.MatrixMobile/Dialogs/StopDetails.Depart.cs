/*
 * Runs the depart action of the stop details dialog as one click handler. The handler validates
 * the stop, asks the driver to confirm, and then queues upload messages for the stop. It first
 * refuses or warns about a bypassed departure, a missing arrival, a missing conveyance or power
 * unit, missing signatures, names or required references, and completeness variances. Any refusal
 * or No answer returns early. After the final Yes, the StopUpdate dialog handles the departure,
 * or, when the stop has no departure time yet, the handler stamps the time itself and queues
 * arrival and depart messages on m_MessageQueue. It then saves the trip, queues delivery and
 * pickup documents, runs the asset pickup and unplanned return uploads, sets DialogResult to OK
 * and drops this stop's surveys from srvyInstances.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Common.CompactFramework;
using System.Linq;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {

        #region Private Methods
        /// <summary>
        /// Departs the stop. Each check before the final confirmation either shows a message and
        /// returns, so this method queues nothing, or falls through to the next check. The prompts
        /// therefore appear in the same order as the checks below, and moving a check changes which
        /// message the driver sees first.
        /// </summary>
        private void btnDepart_Click(object sender, EventArgs e)
        {
            // A depart status equal to CrossXArriveStatus.ARRIVE marks the departure as bypassed,
            // so the button refuses before any other check runs.
            if (Stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You cannot depart this stop because the departure is bypassed.", "Bypassed Departure", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            // The stop must have an actual arrival time unless its arrive status is 7. This
            // guarantees the arrival built below has a time.
            if (Stop.ACTUAL_ARRV_DATETIMEIsNull && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You must arrive the stop before you can depart the stop.", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }

            // The conveyance and power unit checks only apply when at least one of them is
            // updatable. PromptConveyance and PromptPowerUnit return a mode string. "REQUIRE" or
            // "-1" blocks the departure while the value is missing, and "REQUEST" only asks the
            // driver to confirm.
            if (MatrixMobile.UpdConveyanceId() || MatrixMobile.UpdPowerUnit())
            {
                // When both values are updatable and missing, and both modes are blocking in the
                // same way, one combined message replaces the two separate ones. For example,
                // conveyance "REQUIRE" with power unit "-1" does not match here, so the conveyance
                // check below reports it on its own.
                if (MatrixMobile.UpdConveyanceId() && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull &&
                   MatrixMobile.UpdPowerUnit() && MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull &&
                   (MatrixMobile.PromptConveyance(false) == "REQUIRE" && MatrixMobile.PromptPowerUnit(false) == "REQUIRE" ||
                   (MatrixMobile.PromptConveyance(false) == "-1" && MatrixMobile.PromptPowerUnit(false) == "-1")))
                {
                    MessageBox.Show("You are required to enter Conveyance Number and Power Unit .", "Conveyance and Power Unit are Missing", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    
                    return;
                }

                if (MatrixMobile.UpdConveyanceId() && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull)
                {
                    if (MatrixMobile.PromptConveyance(false) == "REQUIRE" || MatrixMobile.PromptConveyance(false) == "-1")
                    {
                        MessageBox.Show("You are required to enter Conveyance Number .", "Conveyance Number is Missing", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1); 
                        return;
                    }
                }

                // Because of short-circuit evaluation, the Yes/No box only appears when the
                // conveyance ID is updatable, the mode is "REQUEST" and the ID is missing.
                // Answering Yes continues with no conveyance ID.
                if (MatrixMobile.UpdConveyanceId() && MatrixMobile.PromptConveyance(false) == "REQUEST" && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull && 
                    MessageBox.Show("Conveyance ID is missing. Click Yes to continue if Conveyance ID is not available.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                // The power unit follows the same blocking rule and runs after all conveyance
                // prompts. A driver missing both, with conveyance "REQUEST" and power unit
                // "REQUIRE", first answers the conveyance question and is then refused here.
                if (MatrixMobile.UpdPowerUnit() && MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull)
                {
                    if (MatrixMobile.PromptPowerUnit(false) == "REQUIRE" || MatrixMobile.PromptPowerUnit(false) == "-1")
                    {
                        MessageBox.Show("You are required to enter Power Unit .", "Power Unit is Missing", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }

                // As for the conveyance ID, "REQUEST" lets the driver go on without a power unit.
                if (MatrixMobile.UpdPowerUnit() && MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull && MatrixMobile.PromptPowerUnit(false) == "REQUEST" && 
                    MessageBox.Show("Power Unit is missing. Click Yes to continue if Power Unit is not available.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }
           
            // Each e-mail box is copied to its member only when it is non-empty and passes
            // Controller.EmailValidator. An empty or invalid entry leaves the member with whatever
            // value it already had. These members are attached later to the matching captured
            // signatures.
            if (!string.IsNullOrEmpty(txtEmail.Text) && Controller.EmailValidator(txtEmail.Text))
            {
                m_Email = txtEmail.Text;
            }
            if (!string.IsNullOrEmpty(txtPUEmail.Text) && Controller.EmailValidator(txtPUEmail.Text))
            {
                m_pu_Email = txtPUEmail.Text;
            }
            if (!string.IsNullOrEmpty(txtDelvRespPartyEmail.Text) && Controller.EmailValidator(txtDelvRespPartyEmail.Text))
            {
                m_DelvRespPartyEmail = txtDelvRespPartyEmail.Text;
            }
            if (!string.IsNullOrEmpty(txtPURespPartyEmail.Text) && Controller.EmailValidator(txtPURespPartyEmail.Text))
            {
                m_PURespPartyEmail = txtPURespPartyEmail.Text;
            }

            // The warning only covers the optional case, when a signature is not required. A
            // required signature that is missing is only rejected by IsSignatureMissing, after the
            // final confirmation, so both places must agree on IsSignatureRequired.
            if (!noPODSignature && ConfigurationManager.SignatureCapture && !m_signature.HasSignature && !MatrixMobile.IsSignatureRequired())
            {
                if (MessageBox.Show("No signature found! Are you sure you want to continue without the signature?.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
                // Accepting a missing optional signature is logged as a warning, and the checks
                // continue.
                log.Warn("Signature warning ignored.");
            }

            // The cosignor pad is only checked when m_isPUSignature is set. It uses the same
            // optional-signature rule as the POD signature above.
            if (m_isPUSignature && ConfigurationManager.SignatureCapture && !m_pu_signature.HasSignature && !MatrixMobile.IsSignatureRequired())
            {
                if (MessageBox.Show("No cosignor signature found! Are you sure you want to continue without the signature?.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
                log.Warn("Signature warning ignored.");
            }

            // Whether a printed name is required comes from configuration, and the same flag
            // applies to the cosignor name below.
            bool manualname = MatrixMobile.ConfigDoc.ConfigResponse.SIGNATURE_CAPTURE_MANUAL_NAME_ENTRY(
                    MatrixMobile.ConfigDoc.ConfigResponse.SIGNATURE_CAPTURE_MANUAL_ENTRY);
            // Because of short-circuit evaluation, the box only appears when a name is required
            // and missing. It has a single OK button, so once it is shown the method always
            // returns. The same holds for the name and reference checks below.
            if (manualname && string.IsNullOrEmpty(this.txtSignerName.Text) && !noPODSignature && MessageBox.Show("No POD name entered! You must enter a name before you can depart?.", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            if (m_isPUSignature)
            {
                if (manualname && string.IsNullOrEmpty(this.txtPUSignerName.Text) && MessageBox.Show("No Cosignor POD name entered! You must enter a name before you can depart?.", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }

            // The delivery responsible party name has its own configuration flag. The name is only
            // demanded when IsCERespPartySignature reports that this signature applies to the
            // stop.
            bool manualnameCERParty = MatrixMobile.ConfigDoc.ConfigResponse.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_NAME_ENTRY(
                    MatrixMobile.ConfigDoc.ConfigResponse.SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY);
            if (manualnameCERParty && string.IsNullOrEmpty(this.txtDelvRespParty.Text) && IsCERespPartySignature() && MessageBox.Show("No Delivery Responsible Party name entered! You must enter a name before you can depart?.", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // Unlike the POD checks, this warning ignores ConfigurationManager.SignatureCapture.
            // It depends only on whether the responsible party signature applies, is missing and
            // is not required.
            if (IsCERespPartySignature() && !m_DelvRespPartySign.HasSignature && !IsCERespPartySignatureRequired())
            {
                if (MessageBox.Show("No Delivery Responsible Party signature found! Are you sure you want to continue without the signature?.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
                log.Warn("Signature warning ignored.");
            }

            // This is the pickup counterpart of the delivery responsible party checks above,
            // driven by the consignor configuration flags and IsCRRespPartySignature.
            bool manualnamePURParty = MatrixMobile.ConfigDoc.ConfigResponse.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_NAME_ENTRY(
                    MatrixMobile.ConfigDoc.ConfigResponse.SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY);
            if (manualnamePURParty && string.IsNullOrEmpty(this.txtPURespParty.Text) && IsCRRespPartySignature() && MessageBox.Show("No Pickup Responsible Party name entered! You must enter a name before you can depart?.", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            if (IsCRRespPartySignature() && !m_PURespPartySign.HasSignature && !IsCRRespPartySignatureRequired())
            {
                if (MessageBox.Show("No Pickup Responsible Party signature found! Are you sure you want to continue without the signature?.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
                log.Warn("Signature warning ignored.");
            }

            // A null or empty refRequired list means no reference is required, and the prompt is
            // skipped. Otherwise IsReqRefAdded must confirm that the references were added.
            if (refRequired != null && refRequired.Count > 0 && !IsReqRefAdded() && MessageBox.Show("A Required Reference was not added! You must add it before you can depart?.", "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // When conveyance transactions are enabled, the ConveyanceTransaction dialog is shown
            // modally before the final confirmation. Its result is not checked, so closing it in
            // any way lets the departure go on.
            if (MatrixMobile.ConfigDoc.ConfigResponse.CONVEYANCE_TRANSACTIONS)
            {
                using (ConveyanceTransaction ct = new ConveyanceTransaction(true))
                {
                    ct.ShowDialog();
                }
            }
            
            // These are out parameters of the IsStopComplete calls below. They are read as the
            // counts of what remains to unload and to load.
            int unloadRemains;
            int loadRemains;
            // Printed names are stored only when entered, so an empty box keeps the earlier
            // m_signeeName or m_pu_signeeName.
            if (!string.IsNullOrEmpty(this.txtSignerName.Text))
            {
                m_signeeName = this.txtSignerName.Text;
            }

            if (m_isPUSignature)
            {
                if (!string.IsNullOrEmpty(this.txtPUSignerName.Text))
                {
                    m_pu_signeeName = this.txtPUSignerName.Text;
                }
            }

            // Everything inside this block records the departure, and it is where the queued
            // uploads start. Declining skips to the survey cleanup at the end.
            if (MessageBox.Show("Are you sure you are ready to depart the stop? This action cannot be undone.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
            {
                // The completeness check depends on the configured shipment type. Stop mode asks
                // MatrixMobile.IsStopComplete, and Part mode below reads the check boxes of
                // lvShipmentDetails. The two tests are separate ifs, so at most the matching one
                // runs.
                if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Stop)
                {
                    if (MatrixMobile.IsStopComplete(Stop, out unloadRemains, out loadRemains) == false)
                    {
                        var stateDesc = "";
                        var remainStates = "";
                        // Together, these three cases fill the two words of the confirmation text.
                        // For example, loadRemains = 2 with unloadRemains = 0 produces "All Pickup
                        // packages for this stop haven't been loaded!".
                        if (loadRemains > 0 && unloadRemains == 0)
                        {
                            stateDesc = "Pickup";
                            remainStates = "loaded";
                        }
                        if (unloadRemains > 0 && loadRemains == 0)
                        {
                            stateDesc = "Delivery";
                            remainStates = "unloaded";
                        }
                        if (loadRemains > 0 && unloadRemains > 0)
                        {
                            stateDesc = "Pickup and Delivery";
                            remainStates = "loaded and unloaded";
                        }
                        // With goods and condition tracking on, packages still to be loaded first
                        // open GoodsConditionUpdate. Cancelling that dialog abandons the
                        // departure. Closing it any other way goes on to the variance prompt,
                        // which uses the counts computed before the dialog.
                        if (MatrixMobile.IsGoodsCondition() && loadRemains > 0)
                        {
                            MessageBox.Show("You have not loaded all packages. Please submit goods and condition for them", "Packages Not Loaded", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            using (GoodsConditionUpdate gcu = new GoodsConditionUpdate(new MBLPackageGC(), true))
                            {
                                gcu.ShowDialog();
                                if (gcu.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                                { return; }
                            }
                        }

                        // Answering No abandons the departure, and Yes accepts the variance and
                        // goes on.
                        if (MessageBox.Show(string.Format("All {0} packages for this stop haven't been {1}! Are you sure you want to continue with these variances?.",
                           stateDesc, remainStates), "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
                        {
                            log.Warn("Shipment/Part completion warning ignored.");
                            return;
                        }
                    }

                    // Completeness is computed again because the goods and condition dialog may
                    // have changed it. Only a complete stop, with nothing left to unload, is removed from the
                    // return-order list.
                    if (MatrixMobile.IsStopComplete(Stop, out unloadRemains, out loadRemains) && unloadRemains == 0)
                    {
                        // Contains is a quick test before the backward loop, and the loop removes
                        // every entry matching the alias. Walking from the end stops RemoveAt from
                        // shifting entries not yet visited. For example, [A, B, A] with alias A
                        // removes indexes 2 and 0 and leaves [B].
                        if ((MatrixMobile.m_returnOrderStopList.Contains(Stop.LOCATION_ALIAS)))
                        {
                            for (int i = MatrixMobile.m_returnOrderStopList.Count - 1; i >= 0; i--)
                            {
                                if (MatrixMobile.m_returnOrderStopList[i] == Stop.LOCATION_ALIAS)
                                { MatrixMobile.m_returnOrderStopList.RemoveAt(i); }
                            }
                        }
                    }
                    
                }
                if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Part)
                {

                    // The stop counts as complete only when every row of lvShipmentDetails is
                    // checked. An empty list counts as complete and shows no prompt.
                    bool IsComplete = true;
                    foreach (ListViewItem lvi in lvShipmentDetails.Items)
                    {
                        if (!lvi.Checked)
                        {
                            IsComplete = false;
                            break;
                        }
                    }
                    // Answering No abandons the departure before anything is queued.
                    if (IsComplete == false && System.Windows.Forms.MessageBox.Show("All shipments & parts for this stop have not been unloaded! Are you sure you want to continue with these variances?.",
                                                               "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        log.Warn("Shipment/Part completion warning ignored.");
                        return;
                    }
                }                
            
            // A missing required signature refuses both paths below, before anything is queued.
            if (Stop.ACTUAL_DEPART_DATETIMEIsNull && IsSignatureMissing())
            {
                return;
            }

            // This condition and the one below are exact opposites. Either the StopUpdate dialog
            // runs and must return OK, or the automatic path below stamps the departure time and
            // queues the arrival and depart messages itself. Change both together, or a departure
            // could be queued twice or not at all.
            if (!ConfigurationManager.AllowDepartureWithoutPrompt && !(Stop.SCHED_DEPART_DATETIME > DateTime.Now && ConfigurationManager.AllowEarlyStopUpdateWithoutPrompt))
            {
                KeepSignatures(); // StopUpdate sends the signatures stored for the stop
                // The dialog gets the same message queue. Any result other than OK abandons the
                // departure before this method saves the trip or queues anything.
                using (StopUpdate stopUpdate = new StopUpdate(Stop, m_MessageQueue, false))
                {
                    if (stopUpdate.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                }
            }

                // The arrival and depart messages below are built only when the stop still has no
                // departure time. An already departed stop skips straight to saving the trip and
                // the shipment documents.
                if (Stop.ACTUAL_DEPART_DATETIMEIsNull)
                {
                    if (ConfigurationManager.AllowDepartureWithoutPrompt || (Stop.SCHED_DEPART_DATETIME > DateTime.Now && ConfigurationManager.AllowEarlyStopUpdateWithoutPrompt))
                    {
                        // The departure time is stamped before any message is built. The depart
                        // message and the delivery and pickup documents below therefore all carry
                        // this same value.
                        Stop.ACTUAL_DEPART_DATETIME = DateTime.Now;
                        // An arrive status of 7 is the same value that let the departure skip the
                        // arrival check at the top. No arrival message is queued in that case.
                        if (Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
                        {
                            var arriveStop = new StopUpdateDoc();
                            // A cached arrival for this same stop is sent as it is and then
                            // cleared, so it is used only once. A cached arrival for another stop
                            // stays in place, and a new arrival is built from this stop's arrival
                            // time.
                            if (MatrixMobile.CachedArrival != null && MatrixMobile.CachedArrival.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID)
                            {
                                arriveStop = MatrixMobile.CachedArrival;
                                MatrixMobile.CachedArrival = null;
                            }
                            else
                            {
                                // ArrivalObject supplies the author, reason code and comments
                                // copied into the message. The stop ID and arrival time come from
                                // Stop.
                                ArrivalObject arrival = new ArrivalObject(Stop.STOP_DETAIL_INSTANCE_ID,
                                    Stop.ACTUAL_ARRV_DATETIME, MatrixMobile.GetTripDriverId(), 0, true, null, true);
                                arriveStop.STOP_DETAIL_INSTANCE_ID = arrival.StopDetailInstanceId;
                                arriveStop.ACTUAL_ARRIVAL_DATETIME = arrival.ArrivalDateTime;
                                arriveStop.AUTHOR = arrival.Author;
                                // The equipment ID has four pipe-separated fields: a fixed prefix,
                                // the device ID, a fixed number and the app version. The same
                                // string is built for every message queued here and should stay
                                // identical in all of them.
                                arriveStop.HANDHELD_EQUIPMENT_ID = "WIN65|" + Utilities.GetDeviceId() + "|5.2.23090|" +
                                                                    MatrixMobile.GetVersion();
                                if (!arrival.ReasonCodeIdIsNull)
                                {
                                    arriveStop.REASON_CODE = arrival.ReasonCodeId;
                                }
                                if (!arrival.CommentsIsNull)
                                {
                                    arriveStop.COMMENTS = arrival.Comments;
                                }

                                // The arrival carries the conveyance transactions and the trip's
                                // current power unit and conveyance ID. These are read before the
                                // depart block copies the first transaction's ID onto the trip, so
                                // the arrival keeps the earlier ID.
                                if (m_ConveyanceTX != null && m_ConveyanceTX.Count > 0)
                                {
                                    arriveStop.ConveyanceTransaction = m_ConveyanceTX.ToArray();
                                }
                                if (!MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull)
                                {
                                    arriveStop.POWER_UNIT_NUMBER = MatrixMobile.Trip.POWER_UNIT_NUMBER;
                                }
                                if (!MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull)
                                {
                                    arriveStop.CONVEYANCE_ID_NUMBER = MatrixMobile.Trip.CONVEYANCE_ID_NUMBER;
                                }
                            }
                            // The arrival is queued before the depart message is built, so it
                            // enters the queue first.
                            m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_ARRIVE_STOP,
                                SerializationUtility.Serialize(arriveStop));
                        }

                    // The depart message takes the departure time stamped above and uses the trip
                    // driver as author. The rest of the block adds optional parts, and each part
                    // is set only when it has content.
                    var departStop = new StopUpdateDoc();
                    departStop.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    departStop.ACTUAL_DEPARTURE_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    departStop.AUTHOR = MatrixMobile.GetTripDriverId();
                    departStop.HANDHELD_EQUIPMENT_ID = "WIN65|" + Utilities.GetDeviceId() + "|5.2.23090|" + MatrixMobile.GetVersion();
                    // BusinessUnitId is read through Value, so a missing business unit throws
                    // InvalidOperationException here and for the delivery and pickup messages.
                    departStop.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                    // Only completed surveys for this stop go into the message. For example, if
                    // this stop has three survey instances and two are complete, SURVEYS holds
                    // two. The incomplete one is left out and is later dropped by the cleanup at
                    // the end.
                    if (srvyInstances != null && srvyInstances.Count > 0)
                    {
                        var msi = new List<MBLSurveyInstance>();
                        foreach (MBLSurveyInstance m in srvyInstances)
                        {
                            if (m.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID && m.SURVEY_COMPLETE)
                                msi.Add(m);
                        }
                        departStop.SURVEYS = msi.ToArray();
                    }
                    
                    // The four signature blocks share stopSigs. Each block that captures a
                    // signature reassigns SIGNATURES with the whole list so far, so the array ends
                    // up holding every captured signature. For example, a POD signature plus a
                    // cosignor signature give two entries after the cosignor block.
                    var stopSigs = new List<StopSignature>();
                    // When noPODSignature is set, the POD signature is skipped entirely, matching
                    // the earlier checks that also skip it.
                    if (noPODSignature == false)
                    {
                        if (m_signature.HasSignature) //signature is given so save it
                        {

                            // Each signature block stores its pad as PNG bytes, along with the
                            // printed name from its text box and the e-mail kept earlier. It
                            // records the signature for the stop through SetSignatureForStop as
                            // well as adding it to the message. The blocks differ only in pad,
                            // name box, e-mail member and SIGNATURE_TYPE_ID.
                            StopSignature stopSig = new StopSignature();
                            stopSig.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                            stopSig.SIGNATURE_IMAGE = m_signature.GetPNGBytes();
                            stopSig.IMAGE_TYPE_ID = 100004;
                            stopSig.SIGNATURE_TYPE_ID = 100002;
                            stopSig.PRINTED_NAME = txtSignerName.Text;
                            stopSig.CAPTURED_DATETIME = DateTime.Now;
                            if (!string.IsNullOrEmpty(m_Email))
                            {
                                stopSig.EMAIL_ADDRESS = m_Email;
                            }
                            MatrixMobile.SetSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID, stopSig);
                            stopSigs.Add(stopSig);
                            departStop.SIGNATURES = stopSigs.ToArray();
                        }
                        else //signature is not given
                        {
                            // With no signature drawn, ClearSignatureForStop is called for the
                            // stop ID. All four blocks share that ID.
                            MatrixMobile.ClearSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID);
                        }
                    }

                    //PU signature
                    if (m_isPUSignature)
                    {
                        // The cosignor signature follows the same pattern as the POD block, gated
                        // by m_isPUSignature instead of noPODSignature.
                        if (m_pu_signature.HasSignature) //signature is given so save it
                        {
                            StopSignature stopSig = new StopSignature();
                            stopSig.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                            stopSig.SIGNATURE_IMAGE = m_pu_signature.GetPNGBytes();
                            stopSig.IMAGE_TYPE_ID = 100004;
                            stopSig.SIGNATURE_TYPE_ID = 100001;
                            stopSig.PRINTED_NAME = txtPUSignerName.Text;
                            stopSig.CAPTURED_DATETIME = DateTime.Now;
                            if (!string.IsNullOrEmpty(m_pu_Email))
                            {
                                stopSig.EMAIL_ADDRESS = m_pu_Email;
                            }
                            MatrixMobile.SetSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID, stopSig);
                            stopSigs.Add(stopSig);
                            departStop.SIGNATURES = stopSigs.ToArray();
                        }
                        else //signature is not given
                        {
                            MatrixMobile.ClearSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID);
                        }
                    }
                    //delivery responsible party signature
                    if (IsCERespPartySignature())
                    {
                        // The delivery responsible party signature is added only when
                        // IsCERespPartySignature applies. It uses the pad, name box and e-mail
                        // kept for that party.
                        if (m_DelvRespPartySign.HasSignature) //signature is given so save it
                        {
                            StopSignature stopSig = new StopSignature();
                            stopSig.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                            stopSig.SIGNATURE_IMAGE = m_DelvRespPartySign.GetPNGBytes();
                            stopSig.IMAGE_TYPE_ID = 100004;
                            stopSig.SIGNATURE_TYPE_ID = 100003;
                            stopSig.PRINTED_NAME = txtDelvRespParty.Text;
                            stopSig.CAPTURED_DATETIME = DateTime.Now;
                            if (!string.IsNullOrEmpty(m_DelvRespPartyEmail))
                            {
                                stopSig.EMAIL_ADDRESS = m_DelvRespPartyEmail;
                            }
                            MatrixMobile.SetSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID, stopSig);
                            stopSigs.Add(stopSig);
                            departStop.SIGNATURES = stopSigs.ToArray();
                        }
                        else //signature is not given
                        {
                            MatrixMobile.ClearSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID);
                        }
                    }
                    //pickup responsible party signature
                    if (IsCRRespPartySignature())
                    {
                        // The pickup responsible party signature follows the same pattern, gated
                        // by IsCRRespPartySignature.
                        if (m_PURespPartySign.HasSignature) //signature is given so save it
                        {
                            StopSignature stopSig = new StopSignature();
                            stopSig.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                            stopSig.SIGNATURE_IMAGE = m_PURespPartySign.GetPNGBytes();
                            stopSig.IMAGE_TYPE_ID = 100004;
                            stopSig.SIGNATURE_TYPE_ID = 100004;
                            stopSig.PRINTED_NAME = txtPURespParty.Text;
                            stopSig.CAPTURED_DATETIME = DateTime.Now;
                            if (!string.IsNullOrEmpty(m_PURespPartyEmail))
                            {
                                stopSig.EMAIL_ADDRESS = m_PURespPartyEmail;
                            }
                            MatrixMobile.SetSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID, stopSig);
                            stopSigs.Add(stopSig);
                            departStop.SIGNATURES = stopSigs.ToArray();

                        }
                        else //signature is not given
                        {
                            MatrixMobile.ClearSignatureForStop(Stop.STOP_DETAIL_INSTANCE_ID);
                        }
                    }

                    // Services are sent only when value-added services are enabled, and only those
                    // whose MANUAL_ENTRY is set and equals "Y". SERVICES is reassigned on every
                    // pass, so after the last service it holds the whole filtered list.
                    if (Stop.SERVICE_INSTANCES != null && Stop.SERVICE_INSTANCES.Length > 0 && ConfigurationManager.ValueAddedServices)
                    {
                        List<ServiceInstance> serviceInstance = new List<ServiceInstance>();
                        foreach (ServiceInstance svc in Stop.SERVICE_INSTANCES)
                        {
                            if (!svc.MANUAL_ENTRYIsNull && svc.MANUAL_ENTRY.CompareTo("Y") == 0)
                                serviceInstance.Add(svc);
                            departStop.SERVICES = serviceInstance.ToArray();
                        }
                    }

                    // Conveyance validation runs on the finished depart message. A communication
                    // failure or a failed validation asks the driver whether to continue.
                    // Answering No clears the stamped departure time so the stop can be departed
                    // again, and the depart message is not queued.
                    if (ConfigurationManager.ValidateConveyance)
                    {
                        if (!Controller.CheckCommunication() && MessageBox.Show("Unable to validate Conveyance Transaction. Continue with Depart Stop?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                           Stop.ACTUAL_DEPART_DATETIMEIsNull = true; // not departed after all
                           return;
                        }
                        if (!Controller.ValidateConveyanceTransactionForDepart(departStop) && MessageBox.Show("Error in the validation. Continue with Depart Stop?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                            Stop.ACTUAL_DEPART_DATETIMEIsNull = true; // not departed after all
                            return;
                        }
                    }

                    if (m_ConveyanceTX != null && m_ConveyanceTX.Count > 0)
                    {
                        // This must run before the lines below. It copies the first conveyance transaction's
                        // ID and SCAC onto the trip, and the depart message then carries that ID
                        // rather than the earlier one.
                        departStop.ConveyanceTransaction = m_ConveyanceTX.ToArray();
                        MatrixMobile.Trip.CONVEYANCE_ID_NUMBER = m_ConveyanceTX[0].ID_NUMBER;
                        MatrixMobile.Trip.CONVEYANCE_SCAC = m_ConveyanceTX[0].SCAC;
                    }

                    // Stop audits are copied from the shared MatrixMobile.m_stopAudit list as it
                    // stands.
                    if (MatrixMobile.m_stopAudit != null && MatrixMobile.m_stopAudit.Count > 0)
                    {
                        departStop.STOP_AUDITS = MatrixMobile.m_stopAudit.ToArray();                    
                    }
                    
                    // The power unit and conveyance ID are read from the trip after the conveyance
                    // copy above. A null value is left off the message.
                    if (!MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull)
                    {
                        departStop.POWER_UNIT_NUMBER = MatrixMobile.Trip.POWER_UNIT_NUMBER;
                    }
                    if (!MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull)
                    {
                        departStop.CONVEYANCE_ID_NUMBER = MatrixMobile.Trip.CONVEYANCE_ID_NUMBER;
                    }
                    // This is the only depart message this method queues itself, and only the
                    // automatic path reaches it.
                    m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_DEPART_STOP,
                        SerializationUtility.Serialize(departStop));
                    }
                }

                // The trip file is saved on both departure paths. The save happens before the
                // delivery and pickup loops below write their dates onto the shipments.
                MatrixMobile.SaveTripFile();
                //handle delivery exceptions/closeout
            foreach (Shipment s in Stop.DELIVERY_SHIPMENTS)
            {
                // A delivery shipment is reported only when at least one of its packages has a
                // scan time, and the loop stops at the first one found.
                bool anyScanned = false;
                foreach (ShipmentPackage p in s.Packages)
                {
                    if (!p.PACKAGE_SCANNED_DATETIMEIsNull)
                    {
                        anyScanned = true;
                        break;
                    }
                }

                if (anyScanned)
                {
                    // Each qualifying delivery shipment gets its own ShipmentDeliveryDoc, whose
                    // SHIPMENTS array holds just that shipment.
                    ShipmentDeliveryDoc doc = new ShipmentDeliveryDoc();

                    if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Part)
                    {
                        // In Part mode, the shipment's Details are replaced by the rows of
                        // lvShipmentDetails whose ShipmentDetail has a scan time.
                        List<ShipmentDetail> sdList = new List<ShipmentDetail>();
                        foreach (ListViewItem lvi in lvShipmentDetails.Items)
                        {
                            var sd = (ShipmentDetail)lvi.Tag;
                            if (!sd.SCANNED_DATETIMEIsNull)
                            {
                                sdList.Add(sd);
                            }
                        }
                        s.Details = sdList.ToArray();
                    }

                    var shps = new Shipment[1];
                    // The delivery time is the stop's departure time. A shipment with no scan time
                    // of its own also gets that time, while an existing scan time is kept.
                    s.DELIVERY_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    if (s.SHIPMENT_SCANNED_DATETIMEIsNull)
                    {
                        s.SHIPMENT_SCANNED_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    }
                    shps[0] = s;

                    doc.AUTHOR = MatrixMobile.GetTripDriverId();
                    doc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                    doc.HANDHELD_EQUIPMENT_ID = "WIN65|" + Utilities.GetDeviceId() + "|5.2.23090|" + MatrixMobile.GetVersion();
                    doc.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    doc.TRIP_INSTANCE_ID = Stop.TRIP_INSTANCE_ID;
                    doc.DELIVERY_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    doc.SHIPMENTS = shps;

                    m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_SHIPMENT_DELIVERY,
                        SerializationUtility.Serialize(doc));
                }
            }

            // pickedUp collects each pickup shipment once, at its first qualifying package.
            var pickedUp = new List<Shipment>();
            if (Stop.PICKUP_SHIPMENTS.Count() > 0)
            {
                foreach (Shipment s in Stop.PICKUP_SHIPMENTS)
                {
                    foreach (ShipmentPackage p in s.Packages)
                    {
                        //Goods and Condition candidate if package has a scan time or at least one Goods or Condition record
                        if (!p.PACKAGE_SCANNED_DATETIMEIsNull || (p.GoodsConditions.Length > 0))
                        {
                            pickedUp.Add(s);
                            break;
                        }
                    }
                }

                // Unlike deliveries, all picked-up shipments go into a single ShipmentPickupDoc.
                // It is queued whenever the stop has any pickup shipments, even when none
                // qualified and SHIPMENTS is empty.
                var pkcDoc = new ShipmentPickupDoc();
                foreach (Shipment s in pickedUp)
                {
                    // Each picked-up shipment takes the departure time as its pickup time, and as
                    // its scan time when it has none.
                    s.PICKUP_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    if (s.SHIPMENT_SCANNED_DATETIMEIsNull)
                    {
                        s.SHIPMENT_SCANNED_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    }
                }
                pkcDoc.AUTHOR = MatrixMobile.GetTripDriverId();
                pkcDoc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                pkcDoc.HANDHELD_EQUIPMENT_ID = "WIN65|" + Utilities.GetDeviceId() + "|5.2.23090|" + MatrixMobile.GetVersion();
                pkcDoc.ORIGIN_STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                pkcDoc.TRIP_INSTANCE_ID = Stop.TRIP_INSTANCE_ID;
                pkcDoc.PICKUP_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                pkcDoc.SHIPMENTS = pickedUp.ToArray();

                m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_SHIPMENT_PICKUP, SerializationUtility.Serialize(pkcDoc));
            }

            // Scheduled pickups are reported with one document per shipment, and only when the
            // shipment itself has a scan time. They go to QUEUENAME_SHIPMENT_PICKUP_SCHED.
            foreach (Shipment s in Stop.PICKUP_SHIPMENTS_SCHED)
            {
                if (!s.SHIPMENT_SCANNED_DATETIMEIsNull) //scanned, record it
                {
                    var pkcDoc = new ShipmentPickupDoc();
                    // Part mode fills Details from the scanned list view rows, as for deliveries.
                    if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Part)
                    {
                        List<ShipmentDetail> sdList = new List<ShipmentDetail>();
                        foreach (ListViewItem lvi in lvShipmentDetails.Items)
                        {
                            var sd = (ShipmentDetail)lvi.Tag;
                            if (!sd.SCANNED_DATETIMEIsNull)
                            {
                                sdList.Add(sd);
                            }
                        }
                        s.Details = sdList.ToArray();
                    }

                    var shps = new Shipment[1];
                    // The pickup time is the stop's departure time, as in the other documents.
                    s.PICKUP_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    if (s.SHIPMENT_SCANNED_DATETIMEIsNull)
                    {
                        s.SHIPMENT_SCANNED_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    }
                    shps[0] = s;

                    pkcDoc.AUTHOR = MatrixMobile.GetTripDriverId();
                    pkcDoc.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
                    pkcDoc.HANDHELD_EQUIPMENT_ID = "WIN65|" + Utilities.GetDeviceId() + "|5.2.23090|" + MatrixMobile.GetVersion();
                    pkcDoc.ORIGIN_STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
                    pkcDoc.TRIP_INSTANCE_ID = Stop.TRIP_INSTANCE_ID;
                    pkcDoc.PICKUP_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
                    pkcDoc.SHIPMENTS = shps;

                    m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_SHIPMENT_PICKUP_SCHED, SerializationUtility.Serialize(pkcDoc));
                }
            }

             //Start of Asset Pickup
                if (ConfigurationManager.AssetPickup)
                {
                    // Asset pickup uploads run through their own helper, only when the feature is
                    // enabled and m_AssetContainers has entries.
                    if (m_AssetContainers != null && m_AssetContainers.Count > 0)
                    {
                        ProcessAssetPickupUpload();
                       
                    }
                }
            //End of Asset Pickup
                if (ConfigurationManager.UnplannedReturn)
                {
                    // Unplanned returns are processed the same way, only when enabled and when
                    // m_ReturnShipment has entries.
                    if (m_ReturnShipment != null && m_ReturnShipment.Count > 0)
                    {
                        ProcessUnpReturns();
                    }
                }

                // OK is set only after every message above has been queued. For a modal form,
                // setting DialogResult also closes the dialog.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                
            }
            //remove any surveys that had previously been persisted for this stop
            {
                // This cleanup runs after a confirmed departure and also when the driver declines
                // the final confirmation. It rebuilds srvyInstances with only the surveys of other
                // stops, so all of this stop's surveys are dropped, complete or not. For example,
                // entries for stops [1, 2, 1] when departing stop 1 leave [2].
                var surveysToKeep = new List<MBLSurveyInstance>();
                foreach (MBLSurveyInstance m in srvyInstances)
                {
                    if (m.STOP_DETAIL_INSTANCE_ID != Stop.STOP_DETAIL_INSTANCE_ID)
                        surveysToKeep.Add(m);
                }
                // A new list is assigned rather than clearing the old one in place, so any other
                // reference to the old list still sees its entries.
                srvyInstances = new List<MBLSurveyInstance>();
                srvyInstances.AddRange(surveysToKeep);
            }
            
        }
        #endregion
    }
}
