/*
 * Runs the main window against a real HTTP server hosted in-process. Trip loads, message fetches
 * and queued sends therefore cross the wire and leave lines in a log that the tests read. Each
 * test gets its own temp folder seeded from the build's data folder, a server on a free loopback
 * port that is given that folder, and a new form whose queue lives in the same folder. The trip,
 * configuration, message list and user are statics on the main class, so the constructor resets
 * them and Dispose finishes the trip before tearing anything down. MainWindowRuleTests checks the
 * static stop and shipment rules on hand-built objects, with no form or server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobile;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;
using Xunit;
using Main = Elsazo.CF.MatrixMobile.MatrixMobile;

namespace MatrixMobile.Tests
{
    // The main window driven below its dialogs, against the trip server stand-in run in-process on a free port.
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps tests from seeing each other's files; the "N" format gives
        /// 32 hex digits with no dashes.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "mw-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects the server's log lines; tests assert on its text to show that a request or
        /// acknowledgement reached the server.
        /// </summary>
        private readonly StringWriter m_ServerLog = new StringWriter();
        private readonly MatrixServer.Server m_Server;
        private readonly Main m_Form;

        public MainWindowTests()
        {
            Directory.CreateDirectory(m_Folder);
            // The seed files are copied rather than shared, so whatever a test or the server
            // writes goes into the temp folder and is deleted with it.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
                File.Copy(file, Path.Combine(m_Folder, Path.GetFileName(file)));
            // Port 0 asks the OS for any free port; the listener is stopped at once so the server
            // can bind the port it is handed.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Server = new MatrixServer.Server(m_Folder, port);
            m_Server.Log = m_ServerLog;
            m_Server.Start();
            ConfigurationManager.ServerUrl = "http://127.0.0.1:" + port + "/";
            // These statics outlive any form, so without this reset a trip, configuration or
            // message list left by an earlier test would show up here; "driver1" is the name the
            // server log lines below expect.
            Main.Trip = null;
            Main.ConfigDoc = null;
            Main.currentMessageList.Clear();
            Main.CurrentUserName = "driver1";
            m_Form = new Main();
            // The queue lives in the temp folder, so pending and archived messages start empty and
            // go away with the folder.
            m_Form.m_MessageQueue = new MessageQueue(Path.Combine(m_Folder, "queue"));
        }

        public void Dispose()
        {
            // Clears the static trip and its saved file (see FinishTripClearsTheTripAndItsFile),
            // so the next test does not inherit them.
            m_Form.FinishTrip();
            // The designer's timers belong to no container, so they outlive the form unless stopped.
            foreach (FieldInfo timer in typeof(Main).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Timer)))
                ((Timer)timer.GetValue(m_Form)).Enabled = false;
            m_Form.Dispose();
            m_Server.Stop();
            Directory.Delete(m_Folder, true);
        }

        private Control Find(string name)
        {
            // Searches nested controls too; an unknown name leaves the array empty, and indexing
            // it fails the test.
            return m_Form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void GetTripShowsAKnownTripAndRefusesAnUnknownOne()
        {
            // The unknown trip is tried while Trip is still null, so the assert shows that a
            // failed load sets no trip.
            Assert.False(m_Form.LoadTrip("9999"));
            Assert.Null(Main.Trip);

            Assert.True(m_Form.LoadTrip("1001"));
            Assert.Equal(1001, Main.Trip.TRIP_INSTANCE_ID);
            Assert.NotNull(Main.ConfigDoc.ConfigResponse);
            Assert.Equal("1001", Find("lblTripId").Text);
            Assert.Equal("TRL-100", Find("lblTrailerNumber").Text);
            Assert.Equal("Dan Driver", Find("lblDriverName").Text);
            Assert.False(Find("btnGetTrip").Enabled);
            Assert.True(Find("btnTripDetails").Enabled && Find("btnCompleteTrip").Enabled);
        }

        [Fact]
        public void AScannedTripBarcodeLosesItsWholePreamble()
        {
            Symbol.Barcode.ReaderData scan = new Symbol.Barcode.ReaderData(Symbol.Barcode.ReaderDataTypes.Text, Symbol.Barcode.ReaderDataLengths.DefaultText);
            typeof(Symbol.Barcode.ReaderData).GetProperty("Text").SetValue(scan, "TR1001");
            // TripPreamble is static configuration, so it is saved here and put back in finally
            // for the other tests.
            string preamble = ConfigurationManager.TripPreamble;
            ConfigurationManager.TripPreamble = "TR";
            // With an empty user the handler does not fetch the trip (as noted in the next test),
            // so only the text box is checked.
            Main.CurrentUserName = "";
            try
            {
                typeof(Main).GetMethod("HandleData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Form, new object[] { scan });
            }
            finally
            {
                ConfigurationManager.TripPreamble = preamble;
            }
            // "TR1001" less the two-letter preamble "TR" leaves "1001"; dropping only one
            // character would leave "R1001".
            Assert.Equal("1001", Find("txtTripId").Text);
        }

        [Fact]
        public void EachScannedTripBarcodeRaisesTheScanHandlerOnce()
        {
            Main.CurrentUserName = ""; // no fetch: the reader stays armed for the next scan
            Click("InitReader", false);
            try
            {
                Click("StartRead", false);
                Symbol.Barcode.Reader reader = (Symbol.Barcode.Reader)typeof(Main).GetField("m_Reader", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_Form);
                // DeviceScan queues each read and raises ReadNotify itself, the way the device
                // would.
                StopDetailsTests.DeviceScan(reader, "T1");
                StopDetailsTests.DeviceScan(reader, "T2");
                // The box holds what the second scan leaves, so each scan replaced the one before
                // rather than adding to it.
                Assert.Equal("2", Find("txtTripId").Text);
                // One handler after two scans shows that re-arming the reader does not subscribe
                // again; a second subscription would run the scan handler twice per read.
                Assert.Single(((Delegate)typeof(Symbol.Barcode.Reader).GetField("ReadNotify", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader)).GetInvocationList());
            }
            finally
            {
                Click("TermReader", false);
            }
        }

        [Fact]
        public void TheTripFileBringsTheWorkedTripBackAfterARestart()
        {
            m_Form.LoadTrip("1001");
            DateTime arrived = new DateTime(2026, 12, 15, 8, 5, 0);
            // Only the first stop gets an arrival, so the restore can be checked for both a set
            // time and an unset one.
            Main.Trip.STOPS[0].ACTUAL_ARRV_DATETIME = arrived;
            Main.SaveTripFile();
            // Clearing both statics leaves memory as a restart would.
            Main.Trip = null;
            Main.ConfigDoc = null;

            Main.RestoreFiles();
            Assert.Equal(1001, Main.Trip.TRIP_INSTANCE_ID);
            Assert.Equal(arrived, Main.Trip.STOPS[0].ACTUAL_ARRV_DATETIME);
            // The second stop never arrived, and it must come back with its null flag still set.
            Assert.True(Main.Trip.STOPS[1].ACTUAL_ARRV_DATETIMEIsNull);
            Assert.NotNull(Main.ConfigDoc.ConfigResponse);
        }

        [Fact]
        public void AGpsTickQueuesTheFixAndTheQueueTakesItToTheServer()
        {
            string gps = Path.Combine(m_Folder, "gps.txt");
            // One line per position; the first two numbers show up in the server log below as the
            // latitude and longitude.
            File.WriteAllText(gps, "41.5 -87.25 10 100 90 6\n");
            // Cleared again in finally so later tests do not read this file.
            Environment.SetEnvironmentVariable("MATRIX_GPS_FILE", gps);
            m_Form.LoadTrip("1001");
            // No message loop runs here: without the window's context the GPS polls on its own thread.
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Main.GPSManager.Open();
            try
            {
                typeof(Main).GetMethod("timerGPSUpdates_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Form, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                Main.GPSManager.Close();
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                Environment.SetEnvironmentVariable("MATRIX_GPS_FILE", null);
            }
            // The tick only queues the position; nothing reaches the server until a dispatcher for
            // the GPS queue is registered.
            Assert.Equal(1, m_Form.m_MessageQueue.GetPendingMessageCount());
            m_Form.m_MessageQueue.RegisterDispatcher(Main.QUEUENAME_GPS_UPDATE, new Elsazo.CF.MatrixMobile.Dispatchers.GPSUpdate());
            Assert.Equal(1, m_Form.m_MessageQueue.SendPending());
            Assert.Contains("UpdateGPS: trip 1001 at 41.5, -87.25", m_ServerLog.ToString());
        }

        [Fact]
        public void TheDisclaimerAnswerIsQueuedAndTheQueueTakesItToTheServer()
        {
            m_Form.LoadTrip("1001");
            // Answered runs the tick and clicks Yes or OK on the disclaimer it shows, so the
            // queued answer is an agreement.
            StopDetailsTests.Answered(() => typeof(Main).GetMethod("timerDriverDisclaimer_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Form, new object[] { null, EventArgs.Empty }));
            Assert.Equal(1, m_Form.m_MessageQueue.GetPendingMessageCount());
            m_Form.m_MessageQueue.RegisterDispatcher(Main.QUEUENAME_DRIVER_DISCLAIMER_RESPONSE, new Elsazo.CF.MatrixMobile.Dispatchers.DriverDisclaimerResp());
            Assert.Equal(1, m_Form.m_MessageQueue.SendPending());
            Assert.Contains("SendDriverDisclaimerResp: driver1 agreed to the disclaimer on trip 1001", m_ServerLog.ToString());
        }

        private static MBLUserMessage Message(int type, int entityType, int entityId)
        {
            // With entityType 0 no association is added, so the message is tied to no entity.
            MBLUserMessage message = new MBLUserMessage { USER_MESSAGE_TYPE_ID = type };
            if (entityType > 0)
                message.TMSEntityAssns = new[] { new MBLUserMessageTMSEntityAssn { TMS_ENTITY_TYPE_ID = entityType, TMS_ENTITY_ID = entityId } };
            return message;
        }

        [Fact]
        public void UserMessagesAreFetchedAcknowledgedAndProcessedByType()
        {
            // The first refresh brings the server's messages 1 and 2 into the static list.
            m_Form.RefreshUserMessages();
            Assert.Equal(new[] { 1, 2 }, Main.currentMessageList.Select(m => m.USER_MESSAGE_ID));
            // As the Messages dialog acknowledges: off the list, onto the acknowledgements.
            m_Form.m_AckMsgList.Add(1);
            Main.currentMessageList.RemoveAt(0);
            // This refresh sends acknowledgement 1 and empties m_AckMsgList, so it is not sent a
            // second time.
            m_Form.RefreshUserMessages();
            Assert.Contains("acknowledged 1", m_ServerLog.ToString());
            Assert.Equal(new[] { 2 }, Main.currentMessageList.Select(m => m.USER_MESSAGE_ID));
            Assert.Empty(m_Form.m_AckMsgList);

            m_Form.LoadTrip("1001");
            // These are one message of type 100000 with no entity, two of type 100004 tied by
            // entity type 100001 to ids 1002 and 1001, and one of type 7.
            MBLUserMessage info = Message(100000, 0, 0), otherTrip = Message(100004, 100001, 1002), thisTrip = Message(100004, 100001, 1001), unknown = Message(7, 0, 0);
            Main.ProcessMessages(new[] { info, otherTrip, thisTrip, unknown });
            Assert.False(info.PROCESSED_DATETIMEIsNull);
            Assert.False(otherTrip.PROCESSED_DATETIMEIsNull);
            Assert.False(thisTrip.PROCESSED_DATETIMEIsNull);
            // Type 7 is left unprocessed, while the other three are stamped, including the one for
            // trip 1002.
            Assert.True(unknown.PROCESSED_DATETIMEIsNull);
            // Counting log lines fixes how many times trip 1001 was fetched by the load above and
            // by the processing together.
            Assert.Equal(2, m_ServerLog.ToString().Split('\n').Count(line => line.Contains("GetTrip 1001")));
        }

        private void Click(string handler, bool withArgs = true)
        {
            // Handlers take (sender, EventArgs); a null argument array fits the parameterless
            // ones.
            typeof(Main).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Form, withArgs ? new object[] { null, EventArgs.Empty } : null);
        }

        [Fact]
        public void TripDetailsListsTheStopsHidesWorkedOnesWhenAskedAndOpensTheChosenStop()
        {
            m_Form.LoadTrip("1001");
            Main.Trip.STOPS[0].ACTUAL_DEPART_DATETIME = DateTime.Now;
            List<object[]> lists = new List<object[]>();
            // Runs on every modal dialog but handles only the trip details form, which has a
            // single ListBox; it records the rows each time and opens the second row only while
            // HideStops is on.
            Action<Form> openSecond = f =>
            {
                ListBox stops = f.Controls.OfType<ListBox>().SingleOrDefault();
                if (stops == null) return;
                lists.Add(stops.Items.Cast<object>().ToArray());
                if (!Main.HideStops) return;
                stops.SelectedIndex = 1;
                f.Controls.OfType<Button>().Single(b => b.Text == "Open Stop").PerformClick();
            };
            StopDetailsTests.Answered(() => Click("btnTripDetails_Click"), openSecond);
            // HideStops is static and flips on each call, so the second call below turns it back
            // off for other tests.
            Click("miHideStops_Click");
            List<string> shown = StopDetailsTests.Answered(() => Click("btnTripDetails_Click"), openSecond);
            Click("miHideStops_Click");
            Assert.Equal(new object[] { "ACME-DC Acme Foods DC (Departed)", "STORE-12 Store 12 (12/15 10:30)", "BOLT-HW Bolt Hardware (12/15 13:00)" }, lists[0]);
            // With the departed first stop hidden, the list is the same minus its first row.
            Assert.Equal(lists[0].Skip(1), lists[1]);
            Assert.Contains("Stop Details", shown);
            // In the shortened list, index 1 is BOLT-HW, the trip's third stop, so the stop the
            // dialog opened has id 2003.
            Assert.Equal(2003, Elsazo.CF.MatrixMobile.Dialogs.StopDetails.Stop.STOP_DETAIL_INSTANCE_ID);
        }

        [Fact]
        public void ValidateLoadCountsWhatIsLeftPerStopAndClearArchiveEmptiesTheSentMessages()
        {
            m_Form.LoadTrip("1001");
            foreach (ShipmentPackage package in Main.Trip.STOPS[1].DELIVERY_SHIPMENTS[0].Packages)
                package.PACKAGE_SCANNED_DATETIME = DateTime.Now;
            string text = null;
            // Reads the message box's private text before Answered clicks OK.
            StopDetailsTests.Answered(() => Click("miValidateLoad_Click"), f => text = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
            // STORE-12 drops out of the text once its delivery packages are scanned, while ACME-DC
            // stays listed for its 5 loads even with 0 to unload.
            Assert.Equal("ACME-DC: 0 to unload, 5 to load\nBOLT-HW: 3 to unload, 1 to load", text);

            m_Form.m_MessageQueue.RegisterDispatcher(Main.QUEUENAME_GPS_UPDATE, new Elsazo.CF.MatrixMobile.Dispatchers.GPSUpdate());
            m_Form.m_MessageQueue.QueueMessage(Main.QUEUENAME_GPS_UPDATE, PELVAVIO.Common.CompactFramework.SerializationUtility.Serialize(new GPSObject(1001, DateTime.Now, 41.5m, -87.25m, "driver1")));
            Assert.Equal(1, m_Form.m_MessageQueue.SendPending());
            Assert.Equal(1, m_Form.m_MessageQueue.GetArchivedMessageCount());
            // The only dialog is the confirmation titled Clear Archive, and Answered says Yes to
            // it.
            Assert.Equal(new[] { "Clear Archive" }, StopDetailsTests.Answered(() => Click("miClearArchive_Click")));
            Assert.Equal(0, m_Form.m_MessageQueue.GetArchivedMessageCount());
        }

        [Fact]
        public void FinishTripClearsTheTripAndItsFile()
        {
            m_Form.LoadTrip("1001");
            Main.StopInstance = 2001;
            m_Form.FinishTrip();
            Assert.Null(Main.Trip);
            // FinishTrip leaves int.MinValue as the current stop.
            Assert.Equal(int.MinValue, Main.StopInstance);
            // Restoring after the finish finds no trip, which shows the trip file was removed as
            // well.
            Main.RestoreFiles();
            Assert.Null(Main.Trip);
            Assert.True(Find("btnGetTrip").Enabled);
            Assert.False(Find("btnTripDetails").Enabled);
            Assert.Equal("", Find("lblTripId").Text);
        }
    }

    /// <summary>
    /// Checks the static rules on hand-built trips; tests that set Main.Trip or ConfigDoc put them
    /// back to null, because every test shares these statics.
    /// </summary>
    public class MainWindowRuleTests
    {
        private static Shipment Ship(int id, params bool[] packagesScanned)
        {
            // The number is 700000 plus the id, so Ship(1) gets "700001".
            Shipment shipment = new Shipment { EM_SHIPMENT_ID = id, SHIPMENT_ID_NUMBER = (700000 + id).ToString() };
            // Each flag makes one package, stamped as scanned when the flag is true.
            shipment.Packages = packagesScanned.Select(scanned => scanned ? new ShipmentPackage { PACKAGE_SCANNED_DATETIME = DateTime.Now } : new ShipmentPackage()).ToArray();
            return shipment;
        }

        [Fact]
        public void AStopIsCompleteWhenNothingIsLeftToUnloadOrLoad()
        {
            // One of two delivery packages scanned leaves 1 to unload; the pickup's single package
            // is scanned, so it leaves 0; the scheduled pickup has no packages and no shipment
            // scan, so it leaves 1 to load.
            Stop stop = new Stop { DELIVERY_SHIPMENTS = new[] { Ship(1, true, false) }, PICKUP_SHIPMENTS = new[] { Ship(2, true) }, PICKUP_SHIPMENTS_SCHED = new[] { Ship(3) } };
            int unloadRemains, loadRemains;
            Assert.False(Main.IsStopComplete(stop, out unloadRemains, out loadRemains));
            Assert.Equal(1, unloadRemains);
            Assert.Equal(1, loadRemains);
            stop.DELIVERY_SHIPMENTS[0].Packages[1].PACKAGE_SCANNED_DATETIME = DateTime.Now;
            // A scheduled pickup without packages counts as loaded once the shipment itself has a
            // scan time.
            stop.PICKUP_SHIPMENTS_SCHED[0].SHIPMENT_SCANNED_DATETIME = DateTime.Now;
            Assert.True(Main.IsStopComplete(stop, out unloadRemains, out loadRemains));
        }

        [Fact]
        public void AStopIsOutOfOrderWhileAnEarlierStopIsNeitherDepartedNorBypassed()
        {
            Stop first = new Stop { STOP_DETAIL_INSTANCE_ID = 1 }, second = new Stop { STOP_DETAIL_INSTANCE_ID = 2 }, third = new Stop { STOP_DETAIL_INSTANCE_ID = 3 };
            Main.Trip = new MBLTripDoc { STOPS = new[] { first, second, third } };
            Assert.False(Main.IsStopOutOfOrder(first));
            Assert.True(Main.IsStopOutOfOrder(second));
            first.ACTUAL_ARRV_DATETIME = DateTime.Now;
            // Arriving at the earlier stop is not enough; it must also depart.
            Assert.True(Main.IsStopOutOfOrder(second));
            first.ACTUAL_DEPART_DATETIME = DateTime.Now;
            Assert.False(Main.IsStopOutOfOrder(second));
            // An IMC_DEPART_STATUS of 7 on the second stop lets the third go ahead, even though
            // the second was never arrived at or departed.
            second.IMC_DEPART_STATUS = 7;
            Assert.False(Main.IsStopOutOfOrder(third));
            Main.Trip = null;
        }

        [Fact]
        public void ReasonCodesAskedForBeforeTheConfigurationAreNone()
        {
            Main.ConfigDoc = null;
            // With no configuration the result is an empty list rather than an exception.
            Assert.Empty(Main.GetReasonCodeIDsForCurrentStop(new List<int>(), true));
        }

        [Fact]
        public void AShipmentIdentifierIsLabelColonShipmentNumber()
        {
            Main.Trip = new MBLTripDoc { STOPS = new[] { new Stop { DELIVERY_SHIPMENTS = new[] { Ship(1) } } } };
            Main.ConfigDoc = null;
            // With no configuration the label is "Shipment ID".
            Assert.Equal("Shipment ID: 700001", Main.GetShipmentIdentifier(1));
            Main.ConfigDoc = new MBLTripConfigDoc { ConfigResponse = new PickupDeliveryResponse { SHIPMENT_IDENTIFICATION = "SID" }, ExtendedText = new[] { "BOL" } };
            // Once a configuration is set, the label comes from ExtendedText ("BOL"), while
            // GetNonConfigShipmentIdentifier below takes SHIPMENT_IDENTIFICATION ("SID").
            string identifier = Main.GetShipmentIdentifier(1);
            Assert.Equal("BOL: 700001", identifier);
            // StopDetails reads the number back after the ':'.
            Assert.Equal("700001", identifier.Split(':')[1].Trim());
            Assert.Equal("SID: 700001", Main.GetNonConfigShipmentIdentifier(1));
            Main.Trip = null;
            Main.ConfigDoc = null;
        }
    }
}
