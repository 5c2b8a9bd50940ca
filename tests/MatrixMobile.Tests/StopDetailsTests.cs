/*
 * Works the StopDetails form over one hand-built stop through its private handlers, as a driver's
 * taps and scans would, then checks the stop's stamps, the packages' scan times and the message
 * files it queues. The constructor installs a fresh copy of the settings and a trip whose only
 * stop, 10, has delivery packages D1 and D2, pickup P1 and scheduled pickups S1 and S2. The
 * configuration turns on manual entry and signature capture. Messages are queued as files in a
 * per-test folder and read back by queue name. The static helpers that answer dialogs, click list
 * rows and imitate the scanner are shared with MainWindowTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobile;
using Elsazo.CF.MatrixMobile.Dialogs;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;
using PELVAVIO.Common.CompactFramework;
using Symbol.Barcode;
using Xunit;
using Main = Elsazo.CF.MatrixMobile.MatrixMobile;

namespace MatrixMobile.Tests
{
    /// <summary>
    /// Works a stop through StopDetails' own handlers. A timer answers every dialog and message box
    /// they open (filled in by the test where needed, then Yes or OK) and records its caption.
    /// </summary>
    public class StopDetailsTests : IDisposable
    {
        /// <summary>
        /// Each test's queue lives in its own folder, which Dispose deletes.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "sd-" + Guid.NewGuid().ToString("N"));
        private readonly MessageQueue m_Queue;
        private readonly Stop m_Stop;
        private readonly StopDetails m_Form;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the settings in use
        /// before the fresh copy replaces them.
        /// </summary>
        private readonly ConfigurationManager.Settings m_Settings = ConfigurationManager.Current;

        public StopDetailsTests()
        {
            // The tests change a fresh copy of the settings; Dispose puts the ones in use back.
            ConfigurationManager.Current = ConfigurationManager.LoadConfig();
            m_Queue = new MessageQueue(m_Folder);
            // Shipment mode is the default here; the package-tree tests switch to Package
            // themselves.
            ConfigurationManager.ShipmentType = ConfigurationManager.ShipmentTypeCode.Shipment;
            // Arrival and departure skip their prompt dialog unless a test turns this back off.
            ConfigurationManager.AllowArrivalWithoutPrompt = true;
            ConfigurationManager.AllowDepartureWithoutPrompt = true;
            ConfigurationManager.ArriveStopMessagePublishing = "IMMEDIATE";
            ConfigurationManager.SignatureCapture = true;
            ConfigurationManager.StopETA = true;
            // No server answers at this address, so server-side checks fail, as the label-alert
            // and validation tests expect.
            ConfigurationManager.ServerUrl = "http://127.0.0.1:9/";
            // A scheduled arrival an hour ahead gives the ETA test a time to compare against.
            m_Stop = new Stop { STOP_DETAIL_INSTANCE_ID = 10, TRIP_INSTANCE_ID = 1, ENTITY_NAME = "Dock", SCHED_ARRV_DATETIME = DateTime.Now.AddHours(1) };
            // Ship numbers the packages: 101 and 102 for D1 and D2, 201 for P1, and 301 and 302
            // for S1 and S2.
            m_Stop.DELIVERY_SHIPMENTS = new[] { Ship(100, "D1", "D2") };
            m_Stop.PICKUP_SHIPMENTS = new[] { Ship(200, "P1") };
            m_Stop.PICKUP_SHIPMENTS_SCHED = new[] { Ship(300, "S1", "S2") };
            Main.Trip = new MBLTripDoc { TRIP_INSTANCE_ID = 1, STOPS = new[] { m_Stop } };
            // One discrepancy type, 1, is paired with one status code, 5; the goods condition
            // tests pick this pair at index 1 of their lists.
            Main.Trip.DISCREPANCY_TYPES = new[] { new MBLDiscrepancyType { DISCREPANCY_TYPE_ID = 1, DESCRIPTION = "Damaged" } };
            Main.Trip.DISCREPANCY_CODES = new[] { new MBLDiscrepancyStatusCode { DISCREPANCY_STATUS_CODE_ID = 5, DESCRIPTION = "Crushed" } };
            Main.Trip.DISCREPANCY_TYPE_STATUS_CODE_ASSN = new[] { new MBLDiscrepancyTypeStatusCodeAssn { DISCREPANCY_TYPE_ID = 1, DISCREPANCY_STATUS_CODE_ID = 5 } };
            PickupDeliveryResponse config = new PickupDeliveryResponse { SIGNATURE_CAPTURE = true, PICKUPS = true, DELIVERIES = true };
            // Manual pickups allow Load All and require package level, deliveries require package
            // level, and a signature is required.
            config.PICKUPS_MANUAL_ENTRY = Attr("Y", "ALLOW_LOAD_ALL", "Y", "PACKAGE_LEVEL_REQUIRED", "Y");
            config.DELIVERIES_MANUAL_ENTRY = Attr("Y", "PACKAGE_LEVEL_REQUIRED", "Y");
            config.SIGNATURE_CAPTURE_MANUAL_ENTRY = Attr("Y", "REQUIRE_SIGNATURE", "Y");
            config.SHP_UPD_PIECES_VALUE_LIST.Add(Attr("DELV", "SCAN_MODE", "S"));
            config.SHP_UPD_PIECES_VALUE_LIST.Add(Attr("PU", "SCAN_MODE", "S"));
            Main.ConfigDoc = new MBLTripConfigDoc { ConfigResponse = config };
            // m_stopAudit is static, so it is cleared so the audit asserts see only this test's
            // entries.
            Main.m_stopAudit.Clear();
            m_Form = new StopDetails(m_Stop, m_Queue);
            // Shown so the form's controls are created and it runs as it would in use.
            m_Form.Show();
        }

        public void Dispose()
        {
            m_Form.Dispose();
            // Puts back the settings captured before the constructor replaced them.
            ConfigurationManager.Current = m_Settings;
            Directory.Delete(m_Folder, true);
        }

        private static ConfigurationProcessingAttributeValue Attr(string value, params string[] children)
        {
            ConfigurationProcessingAttributeValue v = new ConfigurationProcessingAttributeValue { VALUE = value };
            // Children come as code, value pairs, so their count must be even.
            for (int i = 0; i < children.Length; i += 2)
                v.ChildAttributeValues.Add(new ConfigurationProcessingAttributeValue { ATTRIBUTE_CODE = children[i], VALUE = children[i + 1] });
            return v;
        }

        private static Shipment Ship(int id, params string[] labels)
        {
            // Package ids count up from the shipment id, starting at id + 1 for the first label.
            return new Shipment { EM_SHIPMENT_ID = id, SHIPMENT_ID_NUMBER = id.ToString(), Packages = labels.Select((l, i) => new ShipmentPackage { EM_SHIPMENT_ID = id, EM_SHIPMENT_PACKAGE_ID = id + i + 1, PACKAGE_LABEL = l }).ToArray() };
        }

        private ShipmentPackage Package(string label)
        {
            // Labels are unique across the stop, so First finds the only match; an unknown label
            // throws.
            return m_Stop.DELIVERY_SHIPMENTS.Concat(m_Stop.PICKUP_SHIPMENTS).Concat(m_Stop.PICKUP_SHIPMENTS_SCHED).SelectMany(s => s.Packages).First(p => p.PACKAGE_LABEL == label);
        }

        private object Call(string name, params object[] args)
        {
            // Looks up a private instance method by name and invokes it on the test's form.
            return typeof(StopDetails).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_Form, args);
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Runs the action, answering each dialog it opens; returns the captions in order.
        /// </summary>
        internal static List<string> Answered(Action action, Action<Form> fill = null)
        {
            List<string> captions = new List<string>();
            // Each dialog is answered once, even though the timer ticks every 30 ms for as long as
            // it stays open.
            HashSet<Form> done = new HashSet<Form>();
            // A Windows Forms timer ticks only while a message loop runs; the loop of each modal
            // dialog the action opens is what lets the timer reach that dialog.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 })
            {
                timer.Tick += delegate
                {
                    // ToList takes a snapshot, because answering closes forms and changes
                    // OpenForms; done.Add lets through only forms not seen before.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && done.Add(f)).ToList())
                    {
                        captions.Add(f.Text);
                        // The fill runs first so it can set fields or answer the dialog itself.
                        if (fill != null) fill(f);
                        if (f.DialogResult != DialogResult.None) continue; // fill answered it
                        Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == "Yes" || x.Text == "OK" || x.Text == "Ok");
                        // Yes, OK or Ok is clicked; a dialog with none of these is closed.
                        if (b != null) b.PerformClick(); else f.Close();
                    }
                };
                timer.Start();
                // The action runs synchronously, so the timer is disposed only after every dialog
                // the action opened has closed.
                action();
            }
            return captions;
        }

        /// <summary>
        /// A fill for Answered that answers No to the message box whose text starts so.
        /// </summary>
        internal static Action<Form> Decline(string text)
        {
            return f =>
            {
                // Forms without msgbox_text, or whose text starts differently, are left to
                // Answered's default Yes or OK.
                FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (message != null && ((string)message.GetValue(f)).StartsWith(text))
                    f.Controls.OfType<Button>().Single(b => b.Text == "No").PerformClick();
            };
        }

        /// <summary>
        /// A left click on the row shown at index of a Resco list or tree, at x, y within the row.
        /// </summary>
        internal static void ClickRow(Control list, int index, int x = 100, int y = 5)
        {
            // ItemClicked is private on the list base class and takes the row index, the point
            // within the row and the button; where the click lands matters, as the goods condition
            // tests click at 200, 10.
            typeof(Resco.Controls.TemplateListControl).GetMethod("ItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { index, new System.Drawing.Point(x, y), MouseButtons.Left });
        }

        /// <summary>
        /// What the scanner does for a scan: the read completes with the label and ReadNotify is raised.
        /// </summary>
        internal static void DeviceScan(Reader reader, string label)
        {
            ReaderData data = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);
            typeof(ReaderData).GetProperty("Text").SetValue(data, label);
            // The read is marked successful, placed on the reader's private m_Done queue and
            // announced through ReadNotify; invoking the event field directly needs a subscribed
            // handler, so the reader must already be armed.
            typeof(ReaderData).GetProperty("Result").SetValue(data, Symbol.Results.SUCCESS);
            ((Queue<ReaderData>)typeof(Reader).GetField("m_Done", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader)).Enqueue(data);
            ((EventHandler)typeof(Reader).GetField("ReadNotify", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader))(reader, EventArgs.Empty);
        }

        private void Scan(string label)
        {
            // Unlike DeviceScan, this calls the form's scan handler directly and bypasses the
            // reader.
            ReaderData data = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);
            typeof(ReaderData).GetProperty("Text").SetValue(data, label);
            typeof(ReaderData).GetProperty("TimeStamp").SetValue(data, DateTime.Now);
            Call("HandleData", data);
        }

        private void Click(string handler)
        {
            // The form itself is passed as the sender.
            Call(handler, m_Form, EventArgs.Empty);
        }

        private List<string> Queued()
        {
            // Message files carry the queue name as the second dot-separated part of the name; the
            // list is in file-name order.
            return Directory.GetFiles(m_Folder, "*.msg").OrderBy(f => f).Select(f => Path.GetFileName(f).Split('.')[1]).ToList();
        }

        private T Message<T>(string queue) where T : IBinarySerializable, new()
        {
            T doc = new T();
            // Single requires exactly one message on that queue.
            SerializationUtility.Deserialize(File.ReadAllBytes(Directory.GetFiles(m_Folder, "*." + queue + ".msg").Single()), doc);
            return doc;
        }

        private void Arrive()
        {
            // Answers whatever prompts the arrival raises.
            Answered(() => Click("btnArrive_Click"));
        }

        private void Select(TabPage page)
        {
            TabControl tabs = Field<TabControl>(m_Form, "tcStopDetailsTabControl");
            tabs.SelectedTab = page;
        }

        [Fact]
        public void ArrivingStampsTheStopAndQueuesTheArrival()
        {
            Arrive();
            Assert.False(m_Stop.ACTUAL_ARRV_DATETIMEIsNull);
            // Only the arrival is queued; it is published at once because publishing is IMMEDIATE.
            Assert.Equal(new[] { Main.QUEUENAME_ARRIVE_STOP }, Queued());
            Assert.Equal(10, Message<StopUpdateDoc>(Main.QUEUENAME_ARRIVE_STOP).STOP_DETAIL_INSTANCE_ID);
            // After arriving, the button offers to undo the arrival.
            Assert.Equal("Cancel Arrive", Field<Button>(m_Form, "btnArrive").Text);
        }

        [Fact]
        public void AScanBeforeArrivalIsRefused()
        {
            List<string> shown = Answered(() => Scan("D1"));
            // The only dialog is the refusal, and the package stays unscanned.
            Assert.Equal(new[] { "Stop Not Arrived" }, shown);
            Assert.True(Package("D1").PACKAGE_SCANNED_DATETIMEIsNull);
        }

        [Fact]
        public void ScannedDeliveryLabelMovesToUnloaded()
        {
            Arrive();
            Scan("D1");
            Assert.False(Package("D1").PACKAGE_SCANNED_DATETIMEIsNull);
            Assert.True(Package("D2").PACKAGE_SCANNED_DATETIMEIsNull);
            Resco.Controls.AdvancedTree.AdvancedTree unloaded = Field<Resco.Controls.AdvancedTree.AdvancedTree>(m_Form, "tvPDShipDelv_Unloaded");
            // The unloaded tree holds one shipment node whose only child has D1's package as its
            // Tag.
            Assert.Same(Package("D1"), Assert.IsType<Resco.Controls.AdvancedTree.Node>(Assert.Single(Assert.IsType<Resco.Controls.AdvancedTree.Node>(Assert.Single(unloaded.Nodes)).Nodes)).Tag);
        }

        [Fact]
        public void ScannedPickupLabelIsLoadedAndAnUnknownOneBecomesALabelAlert()
        {
            Arrive();
            // The scan is taken on the pickup tab.
            Select(Field<TabPage>(m_Form, "tpPickup_PD"));
            Scan("P1");
            Assert.False(Package("P1").PACKAGE_SCANNED_DATETIMEIsNull);
            // The server knows no such label (none answers here), so the driver is offered a label alert.
            List<string> shown = Answered(() => Scan("ZZ9"));
            Assert.Equal(new[] { "Manually Track Package" }, shown);
            // The queued alert carries the scanned label.
            LabelAlertObject alert = Message<LabelAlertObject>(Main.QUEUENAME_LABEL_ALERT);
            Assert.Equal("ZZ9", alert.Label);
        }

        [Fact]
        public void LoadAllLoadsTheScheduledPickupsAndIsOfferedAsUndoAfterwards()
        {
            Arrive();
            Answered(() => Click("miLoadAll_Click"));
            Assert.False(Package("S1").PACKAGE_SCANNED_DATETIMEIsNull);
            Assert.False(Package("S2").PACKAGE_SCANNED_DATETIMEIsNull);
            // Load All leaves an audit with action id 444 for stop 10 in the shared list.
            Assert.Contains(Main.m_stopAudit, a => a.STOP_DETAIL_INSTANCE_ID == 10 && a.ACTION_ID == 444);
            // A second form over the same stop starts in the load-all state, so that state
            // outlives the first form.
            using (StopDetails again = new StopDetails(m_Stop, m_Queue))
            {
                again.Show();
                Assert.True(Field<bool>(again, "m_isLoadAll"));
            }
        }

        [Fact]
        public void UndoingFullTrailerPickupAndDeliveryLeavesTheShipmentsToScanAgain()
        {
            Arrive();
            Answered(() => Click("miLoadAll_Click"));
            Answered(() => Click("miUnloadAll_Click"));
            // The handlers choose between doing and undoing by the text of menu item 4, so
            // renaming it makes the next two clicks undo.
            Field<ContextMenu>(m_Form, "cmPDPickup").MenuItems[4].Text = "Undo Full Trailer Pickup";
            Field<ContextMenu>(m_Form, "cmPDDelivery").MenuItems[4].Text = "Undo Full Trailer Delivery";
            // No Answered here: the undo is expected to open no dialog, and an unanswered one
            // would block the test.
            Click("miLoadAll_Click");
            Click("miUnloadAll_Click");
            Assert.True(m_Stop.PICKUP_SHIPMENTS_SCHED[0].SHIPMENT_SCANNED_DATETIMEIsNull);
            Assert.True(m_Stop.DELIVERY_SHIPMENTS[0].SHIPMENT_SCANNED_DATETIMEIsNull);
            // With the item renamed back, the same click asks Load All again.
            Field<ContextMenu>(m_Form, "cmPDPickup").MenuItems[4].Text = "Full Trailer Pickup";
            Assert.Equal(new[] { "Load All" }, Answered(() => Click("miLoadAll_Click")));
        }

        [Fact]
        public void FullTrailerPickupInThePackageTreeLoadsEveryPackage()
        {
            ConfigurationManager.ShipmentType = ConfigurationManager.ShipmentTypeCode.Package;
            // Arrival is stamped directly instead of going through the arrive handler.
            m_Stop.ACTUAL_ARRV_DATETIME = DateTime.Now;
            using (StopDetails form = new StopDetails(m_Stop, m_Queue))
            {
                form.Show();
                TreeView tree = Field<TreeView>(form, "tvPickupShipments");
                // Selects the first child of the first pickup shipment.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Answered(() => typeof(StopDetails).GetMethod("miFullLoad_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty }));
            }
            // The full load reaches the scheduled pickups as well as P1.
            Assert.All(new[] { "P1", "S1", "S2" }, l => Assert.False(Package(l).PACKAGE_SCANNED_DATETIMEIsNull));
        }

        [Fact]
        public void TreeViewMenusOfferTheFullLoadFirst()
        {
            ConfigurationManager.ShipmentType = ConfigurationManager.ShipmentTypeCode.Package;
            using (StopDetails form = new StopDetails(m_Stop, m_Queue))
            {
                form.Show();
                // Calling the Popup handler builds the menu the way opening it would, even before
                // arrival.
                typeof(StopDetails).GetMethod("cmPickupPackageTreeView_Popup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                Assert.Equal("Full Trailer Pickup", Field<ContextMenu>(form, "cmPickupPackageTreeView").MenuItems[4].Text);
            }
        }

        [Fact]
        public void GoodsConditionIsRecordedOnTheUnloadedPackages()
        {
            Arrive();
            Scan("D1");
            // The fill acts only on the update dialog, where it picks the one type and code.
            List<string> shown = Answered(() => Click("miGC_Click"), f =>
            {
                if (!(f is GoodsConditionUpdate)) return;
                Field<ComboBox>(f, "ddType2").SelectedIndex = 1;
                Field<ComboBox>(f, "ddCode2").SelectedIndex = 1;
            });
            Assert.Single(shown);
            // D1, already scanned, gets no condition, while the unscanned D2 and the scheduled S1
            // each get one.
            Assert.Empty(Package("D1").GoodsConditions);
            MBLPackageGC gc = Package("D2").GoodsConditions.Single();
            Assert.Equal(1, gc.DISCREPANCY_TYPE_ID);
            Assert.Equal(5, gc.DISCREPANCY_STATUS_CODE_ID);
            // Each package gets an entry of its own, with its own ids.
            Assert.Equal(102, gc.EM_SHIPMENT_PACKAGE_ID);
            MBLPackageGC s1 = Package("S1").GoodsConditions.Single();
            // S1 is package 301 of shipment 300, recorded with code 5.
            Assert.Equal(new[] { 300, 301, 5 }, new[] { s1.EM_SHIPMENT_ID, s1.EM_SHIPMENT_PACKAGE_ID, s1.DISCREPANCY_STATUS_CODE_ID });
        }

        [Fact]
        public void AShipmentConditionWithoutQuantityGoesOutWithTheQuantityNull()
        {
            Shipment ship = m_Stop.DELIVERY_SHIPMENTS[0];
            using (GoodsCondition form = new GoodsCondition(null, ship, false, true))
            {
                form.Show();
                Answered(() => typeof(GoodsCondition).GetMethod("btnAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty }), f =>
                {
                    Field<ComboBox>(f, "ddlType").SelectedIndex = 1;
                    Field<ComboBox>(f, "ddlCode").SelectedIndex = 1;
                });
                // OK stores the list on the shipment.
                typeof(GoodsCondition).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                form.Close();
            }
            MBLShipmentGC gc = ship.ShipmentGC.Single();
            Assert.Equal(5, gc.DISCREPANCY_STATUS_CODE_ID);
            // No quantity was entered, so it goes out flagged as null.
            Assert.True(gc.DISCREPANCY_QUANTITYIsNull);
        }

        [Fact]
        public void ReturnsListShowsLpnsAndAssetsInTheirColumns()
        {
            // The same package object is listed twice, and both entries count.
            MBLReturnPackage lpn = new MBLReturnPackage { CONTAINMENT_TYPE_ID = 10001 };
            // m_ReturnShipment is static, so it is emptied right after use so other tests do not
            // see it.
            StopDetails.m_ReturnShipment = new List<MBLReturnShipment> { new MBLReturnShipment { ORIGIN_STOP_DETAIL_INSTANCE_ID = 10, RETURN_ORDER_NUMBER = "RO1", MBLReturnPackages = new[] { lpn, lpn, new MBLReturnPackage { CONTAINMENT_TYPE_ID = 10004 } } } };
            Call("PopulateUnpReturns");
            StopDetails.m_ReturnShipment = new List<MBLReturnShipment>();
            System.Data.DataRow row = Field<System.Data.DataTable>(m_Form, "returnsTable").Rows.Cast<System.Data.DataRow>().Single();
            // The two packages of type 10001 count as LPNs and the one of type 10004 as an asset.
            Assert.Equal(new object[] { "RO1", "2", "1" }, new[] { row["RON"], row["LPNs"], row["Assets"] });
        }

        [Fact]
        public void UpdatedEtaIsQueued()
        {
            // With StopETA on, OK in the ETA dialog queues the stop's scheduled arrival as its
            // ETA.
            Answered(() => Click("miUpdateETA_Click"));
            StopUpdateDoc eta = Message<StopUpdateDoc>(Main.QUEUENAME_STOP_ETA);
            Assert.Equal(10, eta.STOP_DETAIL_INSTANCE_ID);
            // Compared with the "g" pattern, which drops seconds, so only the minute has to match.
            Assert.Equal(m_Stop.SCHED_ARRV_DATETIME.ToString("g"), eta.ETA_DATETIME.ToString("g"));
        }

        [Fact]
        public void DepartureNeedsTheSignatureThenQueuesItsDocuments()
        {
            Arrive();
            Scan("D1");
            // The first attempt is refused for the missing signature, and nothing is stamped or
            // queued.
            Assert.Contains("Signature Required", Answered(() => Click("btnDepart_Click")));
            Assert.True(m_Stop.ACTUAL_DEPART_DATETIMEIsNull);
            Assert.DoesNotContain(Main.QUEUENAME_DEPART_STOP, Queued());

            Elsazo.CF.Controls.Signature pad = Field<Elsazo.CF.Controls.Signature>(m_Form, "m_signature");
            // Loading the pad's own PNG back into it counts as a captured signature.
            pad.LoadPNGBytes(pad.GetPNGBytes());
            Answered(() => Click("btnDepart_Click"));
            // A successful departure closes the form with OK.
            Assert.Equal(DialogResult.OK, m_Form.DialogResult);
            Assert.False(m_Stop.ACTUAL_DEPART_DATETIMEIsNull);
            Assert.Single(Message<StopUpdateDoc>(Main.QUEUENAME_DEPART_STOP).SIGNATURES);
            // Only D1 was scanned, so the delivery document holds shipment 100.
            Assert.Equal(100, Message<ShipmentDeliveryDoc>(Main.QUEUENAME_SHIPMENT_DELIVERY).SHIPMENTS.Single().EM_SHIPMENT_ID);
            Assert.Contains(Main.QUEUENAME_SHIPMENT_PICKUP, Queued());
        }

        [Fact]
        public void DepartureByTheStopUpdateDialogNeedsTheRequiredSignature()
        {
            // Departure now goes through the stop update dialog.
            ConfigurationManager.AllowDepartureWithoutPrompt = false;
            m_Stop.SCHED_DEPART_DATETIME = DateTime.Now.AddHours(2); // on time: the dialog needs no reason
            Arrive();
            Assert.Contains("Signature Required", Answered(() => Click("btnDepart_Click")));
            Assert.True(m_Stop.ACTUAL_DEPART_DATETIMEIsNull);
            Assert.DoesNotContain(Main.QUEUENAME_DEPART_STOP, Queued());
        }

        [Fact]
        public void AnArrivalWhoseValidationIsDeclinedLeavesTheStopNotArrived()
        {
            // Validation cannot reach a server, and Decline answers No to the "Unable to validate"
            // box.
            ConfigurationManager.ValidateConveyance = true; // no server answers here
            Answered(() => Click("btnArrive_Click"), Decline("Unable to validate"));
            Assert.True(m_Stop.ACTUAL_ARRV_DATETIMEIsNull);
            // Nothing is stamped or queued.
            Assert.Empty(Queued());
        }

        [Fact]
        public void PromptsOfMinusOneRefuseTheArrivalOnlyWhileBothNumbersAreMissing()
        {
            PickupDeliveryResponse config = Main.ConfigDoc.ConfigResponse;
            // Conveyance and power unit updates are both on, each prompting on arrival with -1.
            config.TRIP_UPDATE_CONVEYANCE = config.TRIP_UPDATE_POWER_UNIT = true;
            config.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY = Attr("Y", "PROMPT_ARRIVE_STOP", "-1");
            config.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY = Attr("Y", "PROMPT_ARRIVE_STOP", "-1");
            // With neither number on the trip, the arrival is refused.
            Assert.Contains("Conveyance and Power Unit are Missing", Answered(() => Click("btnArrive_Click")));
            Assert.True(m_Stop.ACTUAL_ARRV_DATETIMEIsNull);
            // With both numbers set, the same click arrives.
            Main.Trip.CONVEYANCE_ID_NUMBER = "TRL-1";
            Main.Trip.POWER_UNIT_NUMBER = "PU-1";
            Assert.DoesNotContain("Conveyance and Power Unit are Missing", Answered(() => Click("btnArrive_Click")));
            Assert.False(m_Stop.ACTUAL_ARRV_DATETIMEIsNull);
        }

        [Fact]
        public void ADeliveryMasterScanUnloadsItsPackagesAndAnUnknownMasterIsReported()
        {
            // Scans that start with M are treated as masters.
            ConfigurationManager.MasterPreambles = "M";
            // Both delivery packages carry reference type 100463 with number M9, so a scan of M9
            // finds both.
            foreach (ShipmentPackage package in m_Stop.DELIVERY_SHIPMENTS[0].Packages)
                package.References = new[] { new ShipmentPackageReference { REFERENCE_TYPE_ID = 100463, REFERENCE_NUMBER = "M9" } };
            Arrive();
            Scan("M9");
            Assert.False(Package("D1").PACKAGE_SCANNED_DATETIMEIsNull || Package("D2").PACKAGE_SCANNED_DATETIMEIsNull);
            Resco.Controls.AdvancedTree.AdvancedTree unloaded = Field<Resco.Controls.AdvancedTree.AdvancedTree>(m_Form, "tvPDShipDelv_Unloaded");
            // One shipment node with both packages under it.
            Assert.Equal(2, Assert.Single(unloaded.Nodes.Cast<Resco.Controls.AdvancedTree.Node>()).Nodes.Count);
            // No package carries M0, so that master is reported as invalid.
            Assert.Equal(new[] { "Invalid Master" }, Answered(() => Scan("M0")));
        }

        [Fact]
        public void ManualLoadsInThePackageTreeAuditOnlyThePackagesTheyLoad()
        {
            ConfigurationManager.ShipmentType = ConfigurationManager.ShipmentTypeCode.Package;
            ConfigurationManager.MasterPreambles = "M";
            // With MANUAL_AUDIT on, each manual load leaves an audit.
            Main.ConfigDoc.ConfigResponse.PICKUPS_MANUAL_ENTRY.ChildAttributeValues.Add(new ConfigurationProcessingAttributeValue { ATTRIBUTE_CODE = "MANUAL_AUDIT", VALUE = "Y" });
            // P1, P2 and P3 get package ids 201, 202 and 203.
            m_Stop.PICKUP_SHIPMENTS = new[] { Ship(200, "P1", "P2", "P3") };
            Package("P1").References = new[] { new ShipmentPackageReference { REFERENCE_TYPE_ID = 100463, REFERENCE_NUMBER = "M9" } };
            m_Stop.ACTUAL_ARRV_DATETIME = DateTime.Now;
            using (StopDetails form = new StopDetails(m_Stop, m_Queue))
            {
                form.Show();
                TreeView tree = Field<TreeView>(form, "tvPickupShipments");
                foreach (string label in new[] { "M9", "P3" })
                {
                    // The tree shows a node M9, the master that P1 carries, and a node P3; each is
                    // selected and loaded in turn.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == label);
                    Answered(() => typeof(StopDetails).GetMethod("miLoadPack_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty }));
                }
                // P2 was never selected, so it stays unscanned.
                Assert.True(Package("P2").PACKAGE_SCANNED_DATETIMEIsNull);
                // The audits name only the packages that were loaded: 201 for P1 through M9, and
                // 203 for P3.
                Assert.Equal(new[] { 201, 203 }, Field<List<MBLAudit>>(form, "m_Audits").Select(a => a.TMS_ENTITY_ID));
            }
        }

        [Fact]
        public void ADeclinedManualLoadOrUnloadCountsAndAuditsNothing()
        {
            Main.ConfigDoc.ConfigResponse.PICKUPS_MANUAL_ENTRY.ChildAttributeValues.Add(new ConfigurationProcessingAttributeValue { ATTRIBUTE_CODE = "MANUAL_AUDIT", VALUE = "Y" });
            Arrive();
            // Selects row 1 of the delivery tree.
            ClickRow(Field<Control>(m_Form, "tvPDShipDelv"), 1);
            // The handler acts on the text of item 0, so it is set to Unload.
            Field<ContextMenu>(m_Form, "cmPDDelivery").MenuItems[0].Text = "Unload";
            // Decline answers No to the "Are you sure" box that follows the Manual Unload dialog.
            Assert.Contains("Manual Unload", Answered(() => Click("miUpdate_Click"), Decline("Are you sure")));
            ClickRow(Field<Control>(m_Form, "tvPDShipPickup"), 1);
            Field<ContextMenu>(m_Form, "cmPDPickup").MenuItems[0].Text = "Load";
            Assert.Contains("Manual Load", Answered(() => Click("miPUUpdate_Click"), Decline("Are you sure")));
            // Both actions were declined, so neither counter moves and no audit is kept.
            Assert.Equal(0, Field<int>(m_Form, "DelvScanCnt"));
            Assert.Equal(0, Field<int>(m_Form, "PUScanCnt"));
            Assert.Empty(Field<List<MBLAudit>>(m_Form, "m_Audits"));
        }

        [Fact]
        public void LoadOrUnloadWithOnlyTheOtherTreeSelectedAsksForASelection()
        {
            Arrive();
            Scan("D1");
            ClickRow(Field<Control>(m_Form, "tvPDShipDelv"), 1);
            // Asking to Load with a row selected only in the tree of packages still to unload must
            // bring up the selection prompt.
            Field<ContextMenu>(m_Form, "cmPDDelivery").MenuItems[0].Text = "Load";
            Assert.Equal(new[] { "Select a Shipment" }, Answered(() => Click("miUpdate_Click")));
            // LoadValues rebuilds the trees, which clears the earlier selection.
            Call("LoadValues");
            ClickRow(Field<Control>(m_Form, "tvPDShipDelv_Unloaded"), 1);
            Field<ContextMenu>(m_Form, "cmPDDelivery").MenuItems[0].Text = "Unload";
            Assert.Equal(new[] { "Select a Shipment" }, Answered(() => Click("miUpdate_Click")));
            // Both refusals leave D1 scanned.
            Assert.False(Package("D1").PACKAGE_SCANNED_DATETIMEIsNull);
        }

        [Fact]
        public void AStopWithoutPackageArraysInstructionTypesOrSurveyTemplatesStillOpens()
        {
            // Null package arrays must not stop the form from opening.
            m_Stop.PICKUP_SHIPMENTS[0].Packages = null;
            m_Stop.PICKUP_SHIPMENTS_SCHED[0].Packages = null;
            // Instruction type 77 matches no type the trip names, so the Type cell shows just
            // "Type: ".
            Main.Trip.SHIPMENT_INSTRUCTIONS = new[] { new ShipmentInstruction { EM_SHIPMENT_ID = 100, SHIPPING_INSTRUCTION_TYPE_ID = 77, COMMENTS = "Call ahead" } };
            // Survey template 99 is unknown, so no survey row is shown.
            Main.Trip.STOP_SURVEY_ASSNS = new[] { new MBLStopSurveyDoc { STOP_DETAIL_INSTANCE_ID = 10, CONSIGNEE_SURVEY_TEMPLATE_ID = 99 } };
            using (StopDetails form = new StopDetails(m_Stop, m_Queue))
            {
                form.Show();
                System.Data.DataRow instruction = Field<System.Data.DataTable>(form, "instructionsTable").Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal(new object[] { "Type: ", "Call ahead" }, new[] { instruction["Type"], instruction["Comments"] });
                Assert.Equal(0, Field<System.Data.DataTable>(form, "srvyTable").Rows.Count);
            }
        }

        [Fact]
        public void EditingARequiredReferenceOnAShipmentWithoutReferencesAddsNone()
        {
            Main.Trip.REFERENCE_QUALIFIERS = new[] { new ReferenceNumberQualifier { TYPE_ID = 5, DESCRIPTION = "BOL" } };
            m_Stop.DELIVERY_SHIPMENTS[0].References = null;
            Resco.Controls.AdvancedList.AdvancedList reminders = Field<Resco.Controls.AdvancedList.AdvancedList>(m_Form, "alInstructions");
            // A reminder row for shipment 100, whose number is read back after the ':', with a
            // required BOL reference.
            reminders.DataRows.Add(new Resco.Controls.AdvancedList.Row(0, 1, new[] { "Shipment ID: 100", "BOL - Required" }, new Resco.Controls.AdvancedList.Mapping(new[] { "refType", "refNum" })));
            // Wrapped in Answered in case selecting the row opens a dialog.
            Answered(() => ClickRow(reminders, reminders.DataRows.Count - 1));
            // The ReferenceEntry dialog gets B-1 and then OK; it is the only dialog, and its
            // caption contains Reference.
            Assert.Contains("Reference", Answered(() => Click("remindersEdit_Click"), f => { if (f is ReferenceEntry) Field<ComboBox>(f, "cbRefNum").Text = "B-1"; }).Single());
            // The shipment had no references, and the edit leaves it with an empty list rather
            // than adding one.
            Assert.Empty(m_Stop.DELIVERY_SHIPMENTS[0].References);
        }

        [Fact]
        public void EachScanRaisesTheScanHandlerOnce()
        {
            Arrive();
            // The arrival has armed the form's reader.
            Reader reader = Field<Reader>(m_Form, "m_Reader");
            DeviceScan(reader, "D1");
            DeviceScan(reader, "D2");
            Assert.False(Package("D1").PACKAGE_SCANNED_DATETIMEIsNull || Package("D2").PACKAGE_SCANNED_DATETIMEIsNull);
            // Two scans still leave a single subscriber, as in the main window test.
            Assert.Single(((Delegate)typeof(Reader).GetField("ReadNotify", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader)).GetInvocationList());
        }

        [Fact]
        public void GoodsConditionKeepsItsNotesOnCancelAndDeletesOnlyTheClickedUnsavedNote()
        {
            // A note with a GOODS_CONDITION_ID is a saved one; 7 marks this one.
            MBLShipmentGC saved = new MBLShipmentGC { GOODS_CONDITION_ID = 7, EM_SHIPMENT_ID = 100, DISCREPANCY_TYPE_ID = 1, DISCREPANCY_STATUS_CODE_ID = 5 };
            Shipment ship = m_Stop.DELIVERY_SHIPMENTS[0];
            ship.ShipmentGC = new[] { saved };
            Action<Form> damaged = f =>
            {
                Field<ComboBox>(f, "ddlType").SelectedIndex = 1;
                Field<ComboBox>(f, "ddlCode").SelectedIndex = 1;
            };
            // The dialog is closed with Cancel first and then with OK; either way the saved note
            // must survive.
            foreach (string close in new[] { "btnCancel_Click", "btnOK_Click" })
            {
                using (GoodsCondition form = new GoodsCondition(null, ship, false, true))
                {
                    form.Show();
                    Answered(() => typeof(GoodsCondition).GetMethod("btnAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty }), damaged);
                    Control list = Field<Control>(form, "alGoodsCond");
                    if (close == "btnOK_Click")
                    {
                        // Both rows are clicked at the same point; only the row of the note
                        // without an id is removed, leaving one row.
                        ClickRow(list, 0, 200, 10); // the saved note stays
                        ClickRow(list, 1, 200, 10); // the new one goes
                        Assert.Equal(1, Field<System.Data.DataTable>(form, "myTable").Rows.Count);
                    }
                    typeof(GoodsCondition).GetMethod(close, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                    form.Close();
                }
                // After either way of closing, only the saved note, id 7, remains.
                Assert.Equal(7, ship.ShipmentGC.Single().GOODS_CONDITION_ID);
            }
            // A list emptied of its unsaved notes is stored empty.
            ship.ShipmentGC = new[] { new MBLShipmentGC { EM_SHIPMENT_ID = 100, DISCREPANCY_TYPE_ID = 1, DISCREPANCY_STATUS_CODE_ID = 5 } };
            using (GoodsCondition form = new GoodsCondition(null, ship, false, true))
            {
                form.Show();
                // The only note is unsaved, so this click removes it.
                ClickRow(Field<Control>(form, "alGoodsCond"), 0, 200, 10);
                typeof(GoodsCondition).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                form.Close();
            }
            Assert.Empty(ship.ShipmentGC);
        }
    }
}
