/*
 * Handles the stop screen's Arrive button, which moves a stop between arrived and not arrived. For
 * a stop with no arrival time, it runs a chain of checks in order: an out-of-order notice, the
 * conveyance refresh and dialog, conveyance and power unit checks, origin-departure checks for
 * deliveries, and odometer capture. Most of these can end the handler with an early return. When
 * the checks pass, the arrival time is set, and on some paths a serialized stop update is queued.
 * For an arrived stop, it clears the arrival and the delivery scans after confirmation. Both paths
 * then enable image menu items and save the trip file.
 */
using System;
using System.Windows.Forms;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
	public partial class StopDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stop.ACTUAL_ARRV_DATETIMEIsNull decides the mode: null means the click arrives the stop,
		/// and a set time means it cancels the arrival, matching the button text set further down.
		/// </summary>
		private void btnArrive_Click(object sender, EventArgs e)
		{
			// A stop whose arrive status equals ARRIVE is treated as bypassed and cannot be
			// arrived or cancelled; it returns before the menu and save steps at the end.
			if (Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
			{
				if (Stop.ACTUAL_ARRV_DATETIMEIsNull)
				{
					// The out-of-order notice only informs; the user cannot abort the arrival
					// here.
					if (MatrixMobile.IsStopOutOfOrder(Stop))
					{
						MessageBox.Show("You are starting to work on a stop out of order.", "Out of Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					}
					if (ConfigurationManager.ValidateConveyance)
					{
						MatrixMobile.RefreshTripByPopulationLevel(Stop.TRIP_INSTANCE_ID.ToString(), 0);
					}
					if (MatrixMobile.ConfigDoc.ConfigResponse.CONVEYANCE_TRANSACTIONS)
					{
						using (ConveyanceTransaction conveyanceTransaction = new ConveyanceTransaction(false))
						{
							conveyanceTransaction.ShowDialog();
						}
					}
					// These checks run only when at least one of conveyance or power unit is
					// updatable. Each return below leaves the stop unarrived and skips the trip
					// save.
					if (MatrixMobile.UpdConveyanceId() || MatrixMobile.UpdPowerUnit())
					{
						// Both are required at once when both are updatable, both are missing on
						// the trip and both prompts give the same "REQUIRE" or "-1", or when both
						// prompts called with false give REQUIRE while the depart status is
						// ARRIVE.
						if ((MatrixMobile.UpdConveyanceId() && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull && MatrixMobile.UpdPowerUnit() && MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull && MatrixMobile.PromptConveyance(true) == "REQUIRE" && MatrixMobile.PromptPowerUnit(true) == "REQUIRE") || (MatrixMobile.UpdConveyanceId() && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull && MatrixMobile.UpdPowerUnit() && MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull && MatrixMobile.PromptConveyance(true) == "-1" && MatrixMobile.PromptPowerUnit(true) == "-1") || (MatrixMobile.PromptConveyance(false) == "REQUIRE" && Stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE && MatrixMobile.PromptPowerUnit(false) == "REQUIRE" && Stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE))
						{
							MessageBox.Show("You are required to enter Conveyance Number and Power Unit .", "Conveyance and Power Unit are Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
							return;
						}
						else if ((MatrixMobile.UpdConveyanceId() && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull && (MatrixMobile.PromptConveyance(true) == "REQUIRE" || MatrixMobile.PromptConveyance(true) == "-1")) || (MatrixMobile.PromptConveyance(false) == "REQUIRE" && Stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE))
						{
							MessageBox.Show("You are required to enter Conveyance Number.", "Conveyance Number is Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
							return;
						}
						else
						{
							// A REQUEST prompt only warns: Yes lets arrival go on without a
							// conveyance ID, and No aborts.
							if (MatrixMobile.UpdConveyanceId() && MatrixMobile.PromptConveyance(true) == "REQUEST" && MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull && MessageBox.Show("Conveyance ID is missing. Click Yes to continue if Conveyance ID is not available.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No)
							{
								return;
							}
							// The power unit gets the same REQUIRE/-1 block and REQUEST warning,
							// checked only after the conveyance has passed.
							if ((MatrixMobile.UpdPowerUnit() && MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull && (MatrixMobile.PromptPowerUnit(true) == "REQUIRE" || MatrixMobile.PromptPowerUnit(true) == "-1")) || (MatrixMobile.PromptPowerUnit(false) == "REQUIRE" && Stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE))
							{
								MessageBox.Show("You are required to enter Power Unit.", "Power Unit is Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								if (MatrixMobile.UpdPowerUnit() && MatrixMobile.PromptPowerUnit(true) == "REQUEST" && MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull && MessageBox.Show("Power Unit is missing. Click Yes to continue if Power Unit is not available.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.No)
								{
									return;
								}
							}
						}
					}
					// Unless the setting is ALLOW, each delivery shipment is matched by its
					// ship-from alias against trip stops of ENTITY_TYPE "O" that are neither
					// departed nor at depart status ARRIVE.
					if (MatrixMobile.AllowDeliveryWOPickup() != "ALLOW")
					{
						foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
						{
							foreach (Stop stop in MatrixMobile.Trip.STOPS)
							{
								if (shipment.SHIPFROM_ALIAS != stop.LOCATION_ALIAS || !stop.ACTUAL_DEPART_DATETIMEIsNull || stop.ENTITY_TYPE != "O" || stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE)
								{
									continue;
								}
								// WARN asks once for each matching shipment, and Yes breaks to the
								// next shipment. RESTRICT blocks. Any other value reaches break
								// and arrival goes on. Example: two delivery shipments from the
								// same undeparted origin under WARN give two questions.
								if (MatrixMobile.AllowDeliveryWOPickup() == "WARN" && MessageBox.Show("The origin for these shipments have not been departed.  Are you sure you want to continue?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
								{
									return;
								}
								if (MatrixMobile.AllowDeliveryWOPickup() == "RESTRICT")
								{
									MessageBox.Show("The origin for these shipments have to be departed before you can arrive this stop.", "Out of Order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
									return;
								}
								break;
							}
						}
					}
					// The odometer is asked for only while the trip has no start reading, and
					// cancelling that dialog aborts the arrival.
					if (ConfigurationManager.CollectOdometer && MatrixMobile.Trip.START_ODOMETER_READINGIsNull)
					{
						using (Odometer odometer = new Odometer(false))
						{
							odometer.ShowDialog();
							if (odometer.DialogResult == DialogResult.Cancel)
							{
								return;
							}
						}
					}
					// Without either skip setting, or for a stop that is not early, the StopUpdate
					// dialog must return OK. If it does not, nothing is arrived and the code still
					// reaches the trip save.
					// The dialog, when shown, is disposed once the arrival is done.
					StopUpdate stopUpdate = null;
					// The dialog is skipped when arrival without prompt is allowed, or when the
					// stop is scheduled after now and early updates without prompt are allowed.
					// Example: scheduled 10:00, now 09:30, early skip on, so no dialog.
					if (!ConfigurationManager.AllowArrivalWithoutPrompt && ((!(Stop.SCHED_ARRV_DATETIME > DateTime.Now) || !ConfigurationManager.AllowEarlyStopUpdateWithoutPrompt) && (stopUpdate = new StopUpdate(Stop, m_MessageQueue, true)).ShowDialog() != DialogResult.OK))
					{
					}
					else
					{
						// Stamping and queueing happen here only on the prompt-less paths and only
						// while the arrival time is still unset.
						if (Stop.ACTUAL_ARRV_DATETIMEIsNull && (ConfigurationManager.AllowArrivalWithoutPrompt || (Stop.SCHED_ARRV_DATETIME > DateTime.Now && ConfigurationManager.AllowEarlyStopUpdateWithoutPrompt)))
						{
							Stop.ACTUAL_ARRV_DATETIME = DateTime.Now;
							// The message is queued without asking when the depart status is
							// ARRIVE; otherwise only when publishing is IMMEDIATE and the user
							// says Yes. If neither holds, the arrival time stays set on the stop
							// but nothing is queued.
							if (Stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE || (ConfigurationManager.ArriveStopMessagePublishing == "IMMEDIATE" && MessageBox.Show("Are you sure you want to arrive the stop? This action cannot be undone.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes))
							{
								StopUpdateDoc stopUpdateDoc = new StopUpdateDoc();
								stopUpdateDoc.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
								// This time comes from a separate DateTime.Now call, so it can
								// differ slightly from the time stored on the stop.
								stopUpdateDoc.ACTUAL_ARRIVAL_DATETIME = DateTime.Now;
								stopUpdateDoc.AUTHOR = MatrixMobile.GetTripDriverId();
								// The identifier is joined with "|" from fixed text, the device id
								// and the application version.
								stopUpdateDoc.HANDHELD_EQUIPMENT_ID = "WIN65|" + Utilities.GetDeviceId() + "|5.2.23090|" + MatrixMobile.GetVersion();
								if (m_ConveyanceTX != null && m_ConveyanceTX.Count > 0)
								{
									stopUpdateDoc.ConveyanceTransaction = m_ConveyanceTX.ToArray();
								}
								// Both validation checks run after the arrival time was set, so
								// declining resets it to null before returning.
								if (ConfigurationManager.ValidateConveyance && !Controller.CheckCommunication() && MessageBox.Show("Unable to validate Conveyance Transaction. Continue with Arrive Stop?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
								{
									Stop.ACTUAL_ARRV_DATETIMEIsNull = true; // not arrived after all
									return;
								}
								if (ConfigurationManager.ValidateConveyance && !Controller.ValidateConveyanceTransactionForArrive(stopUpdateDoc) && MessageBox.Show("Error in the validation. Continue with Arrive Stop?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
								{
									Stop.ACTUAL_ARRV_DATETIMEIsNull = true; // not arrived after all
									return;
								}
								// Power unit and conveyance ID are copied only when the trip has
								// them.
								if (!MatrixMobile.Trip.POWER_UNIT_NUMBERIsNull)
								{
									stopUpdateDoc.POWER_UNIT_NUMBER = MatrixMobile.Trip.POWER_UNIT_NUMBER;
								}
								if (!MatrixMobile.Trip.CONVEYANCE_ID_NUMBERIsNull)
								{
									stopUpdateDoc.CONVEYANCE_ID_NUMBER = MatrixMobile.Trip.CONVEYANCE_ID_NUMBER;
								}
								// The button is disabled after queueing, so this form cannot queue
								// the same arrival twice.
								m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_ARRIVE_STOP, SerializationUtility.Serialize(stopUpdateDoc));
								btnArrive.Enabled = false;
							}
						}
						// This sets a time for the label when none was set above.
						if (Stop.ACTUAL_ARRV_DATETIMEIsNull)
						{
							Stop.ACTUAL_ARRV_DATETIME = DateTime.Now;
						}
						lblActualArrive.Text = Utilities.FormatDateTime(Stop.ACTUAL_ARRV_DATETIME);
						// The new text marks that the next click takes the cancel branch.
						btnArrive.Text = "Cancel Arrive";
					}
					if (stopUpdate != null)
					{
						stopUpdate.Dispose();
					}
				}
				else if (MessageBox.Show("Are you sure you want to cancel the arrival of the stop? This action will clear all scans for this stop and cannot be undone.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// Cancelling clears the arrival and every scan time and manual entry of the
					// delivery shipments and their packages; no message is queued.
					Stop.ACTUAL_ARRV_DATETIMEIsNull = true;
					lblActualArrive.Text = "";
					btnArrive.Text = "Arrive";
					if (Stop.DELIVERY_SHIPMENTS != null)
					{
						foreach (Shipment shipment in Stop.DELIVERY_SHIPMENTS)
						{
							shipment.SHIPMENT_SCANNED_DATETIMEIsNull = true;
							shipment.MANUAL_ENTRY = "";
							foreach (ShipmentPackage package in shipment.Packages)
							{
								package.PACKAGE_SCANNED_DATETIMEIsNull = true;
								package.MANUAL_ENTRY = "";
							}
						}
					}
					// autoScan is reset before LoadValues reloads the form's values.
					autoScan = false;
					LoadValues();
				}
			}
			else
			{
				MessageBox.Show("You cannot arrive this stop because the arrival is bypassed.", "Bypassed Arrival", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			// This is reached after an arrival, after a cancel, and after the StopUpdate dialog
			// path without OK.
			if (ConfigurationManager.ShipmentImageCapture)
			{
				miCapturePartImage.Enabled = true;
				miCapturePackageImage.Enabled = true;
				miCapturePickupPackageImage.Enabled = true;
				miCaptureImage.Enabled = true;
				miPUImage.Enabled = true;
				miCaptureImage.Enabled = true;
			}
			EnableMiscItems();
			// The trip file is saved last, so every change made above is written.
			MatrixMobile.SaveTripFile();
		}
	}
}
