/*
 * Drives the StopUpdate, ConveyanceTransaction, ReasonComment and Odometer dialogs through their
 * named controls and their CheckEntry, Submit and Save methods, checking validation messages and
 * the values they write back. The dialogs read and write static state: the trip, the config
 * document, the cached arrival, the late thresholds and the conveyance list. Each test therefore
 * starts with NewTrip to reset that state. Submitted stop messages land as files in a
 * folder-backed queue, and Queued reads them back in name order as StopUpdateDoc objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobile;
using Elsazo.CF.MatrixMobile.Dialogs;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;
using PELVAVIO.Common.CompactFramework;
using Xunit;

namespace MatrixMobile.Tests
{
    // The dialogs are driven through their controls and rule methods, never shown.
    public class StopUpdateDialogsTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            // Controls.Find with true searches nested containers as well; indexing the empty
            // result throws when no control has that name.
            return (T)form.Controls.Find(name, true)[0];
        }

        // A stop scheduled two hours ago (so late by now), with one reason code on offer.
        private static Stop NewTrip()
        {
            // Both scheduled times lie in the past; with the zero thresholds set below, a time
            // taken now counts as late, so a reason is demanded.
            Stop stop = new Stop { STOP_DETAIL_INSTANCE_ID = 11, ENTITY_NAME = "Dock", SCHED_ARRV_DATETIME = DateTime.Now.AddHours(-2), SCHED_DEPART_DATETIME = DateTime.Now.AddHours(-1) };
            Elsazo.CF.MatrixMobile.MatrixMobile.Trip = new MBLTripDoc { STOPS = new[] { stop } };
            // Tests pick index 1 of ddlReason and expect reason id 7, the only code offered here.
            Elsazo.CF.MatrixMobile.MatrixMobile.ConfigDoc = new MBLTripConfigDoc { ConfigResponse = new PickupDeliveryResponse(), ReasonCodes = new[] { new ReasonCode { REASON_CODE_ID = 7, DESCRIPTION = "Traffic" } } };
            // Cleared so an arrival held by an earlier ON_DEPART run cannot be sent with this
            // trip's departure.
            Elsazo.CF.MatrixMobile.MatrixMobile.CachedArrival = null;
            ConfigurationManager.StopArrivalLateThresholdMinutes = 0;
            ConfigurationManager.StopDepartureLateThresholdMinutes = 0;
            // The conveyance list is static and outlives each dialog, so it is emptied for every
            // test.
            StopDetails.m_ConveyanceTX.Clear();
            return stop;
        }

        private static List<(string, StopUpdateDoc)> Queued(string folder)
        {
            // An ordinal sort keeps the order independent of culture; the tests rely on it putting
            // the arrival file before the departure file.
            return Directory.GetFiles(folder, "*.msg").OrderBy(f => f, StringComparer.Ordinal).Select(f =>
            {
                StopUpdateDoc doc = new StopUpdateDoc();
                SerializationUtility.Deserialize(File.ReadAllBytes(f), doc);
                // The second dot-separated part of the file name is the message type, such as
                // "ArriveStop" or "DepartStop".
                return (Path.GetFileName(f).Split('.')[1], doc);
            }).ToList();
        }

        [Fact]
        public void StopUpdateWantsAReasonWhenLateAndTimesInOrder()
        {
            Stop stop = NewTrip();
            // With no queue this dialog is only validated, never submitted.
            using (StopUpdate arrive = new StopUpdate(stop, null, true))
            {
                Assert.Contains("Reason Code", arrive.CheckEntry());
                Find<ComboBox>(arrive, "ddlReason").SelectedIndex = 1;
                Assert.Null(arrive.CheckEntry());
                Find<DateTimePicker>(arrive, "dtpTime").Value = DateTime.Now.AddHours(1);
                // A time one hour ahead is rejected even though a reason is now selected.
                Assert.Contains("future", arrive.CheckEntry());
            }
            // The departure is checked against this actual arrival: 20 minutes ago is earlier than
            // 10 minutes ago, so it is refused.
            stop.ACTUAL_ARRV_DATETIME = DateTime.Now.AddMinutes(-10);
            using (StopUpdate depart = new StopUpdate(stop, null, false))
            {
                Find<ComboBox>(depart, "ddlReason").SelectedIndex = 1;
                Find<DateTimePicker>(depart, "dtpTime").Value = DateTime.Now.AddMinutes(-20);
                Assert.Contains("before the arrival", depart.CheckEntry());
            }
        }

        [Theory]
        [InlineData("IMMEDIATE")]
        [InlineData("ON_DEPART")]
        public void ArrivalIsQueuedOrHeldForTheDepartureWhichCarriesTheConveyance(string publishing)
        {
            Stop stop = NewTrip();
            // A static setting, put back to IMMEDIATE at the end of the test.
            ConfigurationManager.ArriveStopMessagePublishing = publishing;
            // A fresh folder per run means Queued sees only this run's messages.
            string folder = Path.Combine(Path.GetTempPath(), "su-" + Guid.NewGuid().ToString("N"));
            MessageQueue queue = new MessageQueue(folder);
            // Added before the arrival, so the departure has a conveyance to carry.
            StopDetails.m_ConveyanceTX.Add(new MBLConveyanceTransaction { ID_NUMBER = "TRL9", SCAC = "ABCD" });
            using (StopUpdate arrive = new StopUpdate(stop, queue, true))
            {
                Find<ComboBox>(arrive, "ddlReason").SelectedIndex = 1;
                Find<TextBox>(arrive, "txtComment").Text = "jam";
                arrive.Submit();
            }
            Assert.False(stop.ACTUAL_ARRV_DATETIMEIsNull);
            // IMMEDIATE writes the arrival at once; ON_DEPART writes nothing and keeps the arrival
            // in CachedArrival instead.
            Assert.Equal(publishing == "IMMEDIATE" ? 1 : 0, Queued(folder).Count);
            Assert.Equal(publishing != "IMMEDIATE", Elsazo.CF.MatrixMobile.MatrixMobile.CachedArrival != null);

            using (StopUpdate depart = new StopUpdate(stop, queue, false))
            {
                Find<ComboBox>(depart, "ddlReason").SelectedIndex = 1;
                depart.Submit();
            }
            List<(string, StopUpdateDoc)> sent = Queued(folder);
            // Only the last two files are compared, arrival then departure.
            Assert.Equal(new[] { "ArriveStop", "DepartStop" }, sent.Skip(sent.Count - 2).Select(m => m.Item1));
            StopUpdateDoc arrival = sent[sent.Count - 2].Item2, departure = sent[sent.Count - 1].Item2;
            // A held arrival is sent with its reason; without one, the departure rebuilds it bare.
            Assert.Equal(publishing == "IMMEDIATE" ? 0 : 7, arrival.REASON_CODE);
            Assert.Equal(stop.ACTUAL_ARRV_DATETIME, arrival.ACTUAL_ARRIVAL_DATETIME);
            Assert.Equal(stop.ACTUAL_DEPART_DATETIME, departure.ACTUAL_DEPARTURE_DATETIME);
            Assert.Equal(7, departure.REASON_CODE);
            Assert.Equal("TRL9", departure.CONVEYANCE_ID_NUMBER);
            Assert.Equal("TRL9", departure.ConveyanceTransaction.Single().ID_NUMBER);
            // Sending the departure leaves no held arrival behind.
            Assert.Null(Elsazo.CF.MatrixMobile.MatrixMobile.CachedArrival);
            ConfigurationManager.ArriveStopMessagePublishing = "IMMEDIATE";
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ConveyanceListGrowsAndARequiredIdMustBeGiven()
        {
            NewTrip();
            ConfigurationProcessingAttributeValue prompt = new ConfigurationProcessingAttributeValue();
            // REQUIRE under PROMPT_ARRIVE_STOP, together with TRIP_UPDATE_CONVEYANCE, is the setup
            // under which an empty Conveyance ID is refused.
            prompt.ChildAttributeValues.Add(new ConfigurationProcessingAttributeValue { ATTRIBUTE_CODE = "PROMPT_ARRIVE_STOP", VALUE = "REQUIRE" });
            PickupDeliveryResponse response = Elsazo.CF.MatrixMobile.MatrixMobile.ConfigDoc.ConfigResponse;
            response.TRIP_UPDATE_CONVEYANCE = true;
            response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY = prompt;
            foreach (string id in new[] { "TRL1", "TRL2" })
            {
                using (ConveyanceTransaction ct = new ConveyanceTransaction(false))
                {
                    // The empty-field check is made once, before any text is typed.
                    if (id == "TRL1")
                        Assert.Contains("Conveyance ID", ct.CheckEntry());
                    Find<TextBox>(ct, "txtConveyance").Text = id;
                    Find<TextBox>(ct, "txtSCAC").Text = "ABCD";
                    Assert.Null(ct.CheckEntry());
                    ct.Save();
                }
            }
            // Each Save appends to the shared list in the order the dialogs were saved.
            Assert.Equal(new[] { "TRL1", "TRL2" }, StopDetails.m_ConveyanceTX.Select(tx => tx.ID_NUMBER));
            // The first one became the trip's conveyance, which StopDetails checks after the dialog.
            Assert.Equal("TRL1", Elsazo.CF.MatrixMobile.MatrixMobile.Trip.CONVEYANCE_ID_NUMBER);
        }

        [Fact]
        public void ReasonCommentReturnsTheEntryAndOdometerTheStartReading()
        {
            Stop stop = NewTrip();
            ReasonCommentObject rco = new ReasonCommentObject { RCRESPTYPE = "ETD", RCDATETIME = DateTime.Now.AddHours(1), stop = stop };
            using (ReasonComment rc = new ReasonComment(rco, "DELV"))
            {
                Assert.Contains("Reason Code", rc.CheckEntry());
                Find<ComboBox>(rc, "ddlReason").SelectedIndex = 1;
                // The padding is trimmed on Save, as the "rain" assertion below shows.
                Find<TextBox>(rc, "txtComment").Text = " rain ";
                Assert.Null(rc.CheckEntry());
                rc.Save();
                Assert.Equal(7, rc.rcValue.RCREASONCODE);
                Assert.Equal("rain", rc.rcValue.RCCOMMENT);
                // The saved time is taken from the picker, not from the RCDATETIME passed in.
                Assert.Equal(Find<DateTimePicker>(rc, "dtpTime").Value, rc.rcValue.RCDATETIME);
                // Three hours back is earlier than the stop's arrival times, so the entry is
                // refused again.
                Find<DateTimePicker>(rc, "dtpTime").Value = DateTime.Now.AddHours(-3);
                Assert.Contains("before the arrival", rc.CheckEntry());
            }

            using (Odometer odometer = new Odometer(false))
            {
                // A reading with a letter fails validation.
                Find<TextBox>(odometer, "txtReading").Text = "12a";
                Assert.NotNull(odometer.CheckEntry());
                Find<TextBox>(odometer, "txtReading").Text = "48210";
                Assert.Null(odometer.CheckEntry());
                odometer.Save();
            }
            // Save on this Odometer writes the reading to the trip's start reading.
            Assert.Equal(48210, Elsazo.CF.MatrixMobile.MatrixMobile.Trip.START_ODOMETER_READING);
        }
    }
}
