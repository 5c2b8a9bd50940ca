/*
 * The main form of the mobile trip client. It signs the user in, restores the last configuration,
 * trip and user messages from XML files, and starts a message queue with one dispatcher per queue
 * name, along with GPS events and the barcode reader. The static fields Trip, ConfigDoc and
 * currentMessageList hold the state that the helpers and other dialogs read, and each change to
 * the trip here is followed by SaveTripFile so the file follows memory. The reader is left reading
 * only while no trip is loaded. Stop and shipment helpers count unscanned packages from the trip
 * data, and configuration predicates read the pickup and delivery section of ConfigDoc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Elsazo.CF.MatrixMobile.Dialogs;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Microsoft.WindowsMobile.Telephony;
using PELVAVIO.Common.CompactFramework;
using Symbol.Barcode;

namespace Elsazo.CF.MatrixMobile
{
    public partial class MatrixMobile : Form
    {
        /// <summary>
        /// The loaded trip and its configuration; both null until a trip is fetched or restored.
        /// </summary>
        public static MBLTripDoc Trip = null;
        public static MBLTripConfigDoc ConfigDoc = null;
        /// <summary>
        /// Reset to null by FinishTrip along with the trip.
        /// </summary>
        public static StopUpdateDoc CachedArrival = null;
        public static int LateReasonCode = -1;
        /// <summary>
        /// DateTime.MinValue means no fix has been recorded; miStatus_Click then shows "none"
        /// instead of a time.
        /// </summary>
        public static DateTime LastGPSDeviceUpdateTime = DateTime.MinValue;
        public static Symbol.Generic.Device Scanner = new Symbol.Generic.Device();
        /// <summary>
        /// The active user messages; acknowledged ones leave the list and wait in m_AckMsgList
        /// until the next refresh tells the server.
        /// </summary>
        public static List<MBLUserMessage> currentMessageList = new List<MBLUserMessage>();
        internal List<int> m_AckMsgList = new List<int>();
        /// <summary>
        /// Stays null until sign-in succeeds in Start, so MatrixMobile_Closing checks it, as the
        /// form can close after a cancelled sign-in.
        /// </summary>
        internal MessageQueue m_MessageQueue;
        private Reader m_Reader;
        private ReaderData m_ReaderData;
        private EventHandler ScanEventHandler;

        public MatrixMobile()
        {
            InitializeComponent();
            // Runs after timerMessaging_Tick (wired first), so the counters follow each refresh.
            timerMessaging.Tick += delegate { ShowMessageCount(); };
        }

        #region Start and Close

        /// <summary>
        /// Sends log4net output to LOG_FILE below the program folder; DataFile also creates the
        /// folder. Each entry is date, level padded to five characters, logger name and message on
        /// its own line. miViewLog_Click reads the same file.
        /// </summary>
        internal static void ConfigureLog()
        {
            FileAppender appender = new FileAppender();
            appender.File = DataFile(LOG_FILE);
            appender.Layout = new PatternLayout("%date %-5level %logger - %message%newline");
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);
        }

        private void MatrixMobile_Load(object sender, EventArgs e)
        {
            // Night mode is applied before anything is shown, so the first paint already uses the
            // chosen colours.
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            miNightMode.Checked = ConfigurationManager.NightMode;
            miHideStops.Checked = HideStops;
            miPackageView.Checked = true;

            // RestoreFiles has to come before ShowTrip and ShowMessageCount, which read Trip and
            // currentMessageList.
            RestoreFiles();
            ShowTrip();
            ShowMessageCount();
            // Signing in and the rest of the start follow once the window is shown.
            BeginInvoke(new MethodInvoker(Start));
        }

        /// <summary>
        /// Runs once the window is shown. After sign-in succeeds it brings up the queue, GPS and
        /// reader, then shows the trip and refreshes user messages.
        /// </summary>
        private void Start()
        {
            using (SignIn signIn = new SignIn())
            {
                // A cancelled sign-in sets ForceExit so MatrixMobile_Closing skips its
                // confirmation question.
                if (signIn.ShowDialog() != DialogResult.OK)
                {
                    ForceExit = true;
                    Close();
                    return;
                }
            }

            // The queue keeps its data in a "queue" folder next to the program. Every dispatcher
            // is registered before m_MessageQueue.Start() is called.
            m_MessageQueue = new MessageQueue(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue"));
            m_MessageQueue.RegisterDispatcher(QUEUENAME_ARRIVE_STOP, new Dispatchers.ArriveStop());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_DEPART_STOP, new Dispatchers.DepartStop());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_SHIPMENT_DELIVERY, new Dispatchers.ShipmentDelivery());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_GPS_UPDATE, new Dispatchers.GPSUpdate());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_IMAGE_CAPTURE, new Dispatchers.ImageCapture());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_SHIPMENT_PICKUP, new Dispatchers.ShipmentPickup());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_LABEL_ALERT, new Dispatchers.LabelAlert());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_STOP_ETA, new Dispatchers.StopETAUpdate());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_STOP_ETD, new Dispatchers.StopETD());
            // The scheduled-pickup queue gets its own instance of the same ShipmentPickup
            // dispatcher type used for QUEUENAME_SHIPMENT_PICKUP.
            m_MessageQueue.RegisterDispatcher(QUEUENAME_SHIPMENT_PICKUP_SCHED, new Dispatchers.ShipmentPickup());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_ASSET_PICKUP, new Dispatchers.AssetPickup());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_RETURNS, new Dispatchers.Returns());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_SCM_DOCUMENT_UPLOAD, new Dispatchers.SCMDocUpload());
            m_MessageQueue.RegisterDispatcher(QUEUENAME_DRIVER_DISCLAIMER_RESPONSE, new Dispatchers.DriverDisclaimerResp());
            m_MessageQueue.Start();
            // The status timer is switched on only once m_MessageQueue exists.
            timerCurrentStatus.Enabled = true;

            // The handlers are attached before Open, so events raised while the device opens reach
            // them.
            GPSManager.LocationChanged += gps_LocationChanged;
            GPSManager.DeviceStateChanged += gps_DeviceStateChanged;
            GPSManager.Open();
            miGPSStatus.Enabled = true;
            timerGPSUpdates.Enabled = true;

            // The scanner waits for a trip barcode only while no trip is loaded.
            InitReader();
            if (Trip == null)
                StartRead();

            // Shown again because sign-in has now set CurrentUserName, which ShowTrip needs before
            // it enables the Get Trip controls.
            ShowTrip();
            ProcessAllMessages();
            // The setting must equal "ENABLED" exactly; any other value leaves the message menu
            // and labels disabled or hidden.
            if (ConfigurationManager.UserMessaging == "ENABLED")
            {
                miViewMsg.Enabled = lblMsgDisp.Visible = lblUserMsgCnt.Visible = true;
                // Messages are refreshed only when the server answers; a failure during the
                // refresh is reported by RunServerCall.
                if (Controller.ServerStatus(true, false))
                    RunServerCall("Refreshing user messages", RefreshUserMessages);
            }
            ShowMessageCount();
            // Called after RestoreFiles, so a disclaimer from a restored configuration is armed at
            // start.
            ArmDriverDisclaimer();
        }

        private void MatrixMobile_Closing(object sender, CancelEventArgs e)
        {
            // Without ForceExit the user is asked first, and the default button is No.
            if (!ForceExit && MessageBox.Show("Are you sure you want to exit Matrix Mobile?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }
            // Shutdown order: the reader is stopped and released, GPS is detached and closed, the
            // timers are stopped so none fires during the save, the trip and messages are written,
            // and the queue stops last.
            StopRead();
            TermReader();
            GPSManager.LocationChanged -= gps_LocationChanged;
            GPSManager.DeviceStateChanged -= gps_DeviceStateChanged;
            GPSManager.Close();
            timerCurrentStatus.Enabled = timerGPSUpdates.Enabled = timerMessaging.Enabled = timerDriverDisclaimer.Enabled = false;
            SaveTripFile();
            SaveUsrMsgsFile();
            if (m_MessageQueue != null)
                m_MessageQueue.Stop();
        }

        /// <summary>
        /// The configuration, trip and messages as the last run left them.
        /// </summary>
        internal static void RestoreFiles()
        {
            // A missing or unreadable file gives null. Only the message list falls back to an
            // empty list; Trip and ConfigDoc can stay null.
            ConfigDoc = LoadFile<MBLTripConfigDoc>(TRIP_CONFIG_DATA_FILE);
            Trip = LoadFile<MBLTripDoc>(TRIP_DATA_FILE);
            currentMessageList = LoadFile<List<MBLUserMessage>>(USER_MESSAGES) ?? new List<MBLUserMessage>();
        }

        /// <summary>
        /// Checks the user with the server; on success the user's profile and customers become
        /// the current ones.
        /// </summary>
        internal static bool SignInUser(string userName, string password)
        {
            int profileId;
            CustomerName[] customers;
            // When Controller.SignIn fails, the current user fields keep their earlier values.
            if (!Controller.SignIn(userName, password, out profileId, out customers))
                return false;
            CurrentUserName = userName;
            CurrentPassword = password;
            CurrentProfileId = profileId;
            // A null customer array from the server becomes an empty list, so CurrentUserCustomers
            // is never null after a successful sign-in.
            CurrentUserCustomers = new List<CustomerName>(customers ?? new CustomerName[0]);
            return true;
        }

        #endregion Start and Close

        #region Trip Methods

        /// <summary>
        /// Fetches the trip and its configuration and shows them. False when the server knows no
        /// such trip; a failed server call throws.
        /// </summary>
        internal bool LoadTrip(string tripInstanceId)
        {
            // Uses population level 0, the same level as RefreshTrip.
            MBLTripDoc trip = Controller.GetTrip(tripInstanceId, 0);
            if (trip == null)
                return false;
            // The configuration is fetched before Trip is replaced, so an exception here leaves
            // the loaded trip as it was.
            ConfigDoc = Controller.GetTripConfiguration(tripInstanceId);
            SaveFile(TRIP_CONFIG_DATA_FILE, ConfigDoc);
            Trip = trip;
            SaveTripFile();
            // The reader stops because a trip is now loaded; FinishTrip starts it again.
            StopRead();
            ShowTrip();
            ProcessAllMessages();
            ArmDriverDisclaimer();
            return true;
        }

        /// <summary>
        /// Clears the trip and everything tied to it. SaveTripFile with a null Trip deletes the
        /// trip file, while ConfigDoc and its file stay until the next LoadTrip. The reader then
        /// waits for the next trip barcode.
        /// </summary>
        internal void FinishTrip()
        {
            Trip = null;
            CachedArrival = null;
            StopInstance = Int32.MinValue;
            m_returnOrderStopList.Clear();
            m_stopAudit.Clear();
            SaveTripFile();
            txtTripId.Text = "";
            ShowTrip();
            StartRead();
        }

        /// <summary>
        /// Every label is blank without a trip. The driver label falls back to GetTripDriverId when
        /// the trip has no DRIVER_NAME.
        /// </summary>
        private void ShowTrip()
        {
            bool hasTrip = Trip != null;
            lblTripId.Text = lblDashTrip.Text = hasTrip ? Trip.TRIP_INSTANCE_ID.ToString() : "";
            lblRouteNumber.Text = hasTrip ? Trip.ROUTE_NUMBER : "";
            lblTrailerNumber.Text = hasTrip ? Trip.CONVEYANCE_ID_NUMBER : "";
            DriverUserID = hasTrip ? Trip.DRIVER_USER_ID : null;
            DriverName = hasTrip ? Trip.DRIVER_NAME : null;
            lblDriverName.Text = lblDashDriver.Text = hasTrip ? (DriverName ?? GetTripDriverId()) : "";
            lblDashStops.Text = hasTrip ? Trip.STOPS.Length.ToString() : "";
            // Counts the stops that IsStopWorked accepts. For example, 5 stops with 2 departed
            // shows "2".
            lblDashCompleted.Text = hasTrip ? Trip.STOPS.Count(IsStopWorked).ToString() : "";
            btnTripDetails.Enabled = btnCompleteTrip.Enabled = btnRefresh.Enabled = hasTrip;
            // Get Trip is enabled only when there is no trip and a user has signed in.
            btnGetTrip.Enabled = txtTripId.Enabled = !hasTrip && CurrentUserName.Length > 0;
        }

        public static void RefreshTrip(string tripInstanceId)
        {
            RefreshTripByPopulationLevel(tripInstanceId, 0);
        }

        /// <summary>
        /// Replaces the trip with the server's copy. When the server cannot be reached or no longer
        /// knows the trip, the local trip stays.
        /// </summary>
        public static void RefreshTripByPopulationLevel(string tripInstanceId, int populationLevel)
        {
            // Errors are only logged, not shown, and ConfigDoc is not refreshed here.
            try
            {
                MBLTripDoc trip = Controller.GetTrip(tripInstanceId, populationLevel);
                if (trip == null)
                    return;
                Trip = trip;
                SaveTripFile();
            }
            catch (Exception ex)
            {
                log.Error("Refreshing trip " + tripInstanceId + " failed: " + ex.Message);
            }
        }

        public static string GetTripDriverId()
        {
            // Example: DriverUserID null or "" gives CurrentUserName; otherwise the trip's driver
            // id is returned.
            return String.IsNullOrEmpty(DriverUserID) ? CurrentUserName : DriverUserID;
        }

        public static void SaveTripFile()
        {
            SaveFile(TRIP_DATA_FILE, Trip);
        }

        public static void SaveUsrMsgsFile()
        {
            SaveFile(USER_MESSAGES, currentMessageList);
        }

        /// <summary>
        /// The data files sit below the program's folder. The folder part is made first: with
        /// MONO_IOMAP (start.sh) Mono turns the backslashes into folders.
        /// </summary>
        private static string DataFile(string name)
        {
            // Example: a name of "logs\app.log" under a base folder ending in a backslash makes
            // the path end in "logs\app.log", and the "logs" folder is created before the path is
            // returned.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            Directory.CreateDirectory(path.Substring(0, path.LastIndexOf('\\')).TrimEnd('\\'));
            return path;
        }

        /// <summary>
        /// Writes the value with XmlSerializer; a null value removes the file.
        /// </summary>
        private static void SaveFile<T>(string name, T value) where T : class
        {
            // File.Create truncates an existing file. A new XmlSerializer for T is built on each
            // call.
            string path = DataFile(name);
            if (value == null)
            {
                // File.Delete does not throw when the file is already missing, so deleting twice
                // is harmless.
                File.Delete(path);
                return;
            }
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        /// <summary>
        /// Null when the file is missing or cannot be read.
        /// </summary>
        private static T LoadFile<T>(string name) where T : class
        {
            // Any read or XML error is logged and turned into null; the caller chooses the
            // fallback.
            string path = DataFile(name);
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Cannot read " + path + ": " + ex.Message);
            }
            return null;
        }

        #endregion Trip Methods

        #region Stop and Shipment Methods

        /// <summary>
        /// "label: number", the number being SHIPMENT_ID_NUMBER (callers split on ':'). The label
        /// is the configured extended text when shipments are identified by SID.
        /// </summary>
        public static string GetShipmentIdentifier(Shipment shipment)
        {
            // Example: with the default label and SHIPMENT_ID_NUMBER "12345" the result is
            // "Shipment ID: 12345".
            return GetShipmentIdentifierLabel() + ": " + shipment.SHIPMENT_ID_NUMBER;
        }

        public static string GetShipmentIdentifier(int emShipmentId)
        {
            Shipment shipment = FindShipment(emShipmentId);
            // When the shipment is not in the trip, the EM id itself follows the label, for
            // example "Shipment ID: 42".
            return shipment != null ? GetShipmentIdentifier(shipment) : GetShipmentIdentifierLabel() + ": " + emShipmentId;
        }

        public static string GetNonConfigShipmentIdentifier(int emShipmentId)
        {
            Shipment shipment = FindShipment(emShipmentId);
            // The prefix is always "SID: ", whatever the configuration says; the number is empty
            // when the shipment is not found.
            return "SID: " + (shipment != null ? shipment.SHIPMENT_ID_NUMBER : "");
        }

        private static string GetShipmentIdentifierLabel()
        {
            // The configured text is used only when SHIPMENT_IDENTIFICATION is exactly "SID" and
            // ExtendedText has at least one entry; otherwise the default label is returned.
            if (ConfigDoc != null && ConfigDoc.ConfigResponse != null && ConfigDoc.ConfigResponse.SHIPMENT_IDENTIFICATION == "SID" &&
                ConfigDoc.ExtendedText != null && ConfigDoc.ExtendedText.Length > 0)
                return ConfigDoc.ExtendedText[0];
            return "Shipment ID";
        }

        /// <summary>
        /// Searches each stop in trip order, deliveries before pickups. The first match wins, so a
        /// duplicate EM_SHIPMENT_ID resolves to its earliest occurrence.
        /// </summary>
        private static Shipment FindShipment(int emShipmentId)
        {
            if (Trip != null && Trip.STOPS != null)
            {
                foreach (Stop stop in Trip.STOPS)
                {
                    foreach (Shipment shipment in Shipments(stop, false).Concat(Shipments(stop, true)))
                    {
                        if (shipment.EM_SHIPMENT_ID == emShipmentId)
                            return shipment;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A stop's deliveries, or its pickups (actual and scheduled).
        /// </summary>
        private static IEnumerable<Shipment> Shipments(Stop stop, bool isPickup)
        {
            // Pickups list PICKUP_SHIPMENTS before PICKUP_SHIPMENTS_SCHED. Null arrays are
            // skipped, so a stop with none yields an empty sequence.
            Shipment[][] lists = isPickup ? new Shipment[][] { stop.PICKUP_SHIPMENTS, stop.PICKUP_SHIPMENTS_SCHED } : new Shipment[][] { stop.DELIVERY_SHIPMENTS };
            return lists.Where(list => list != null).SelectMany(list => list);
        }

        /// <summary>
        /// The packages of the shipment without a scan; a shipment without packages counts as one.
        /// </summary>
        private static int UnscannedCount(Shipment shipment)
        {
            // Examples: 3 packages with 2 scanned gives 1. A shipment with no packages gives 1
            // until SHIPMENT_SCANNED_DATETIME is set, then 0.
            if (shipment.Packages == null || shipment.Packages.Length == 0)
                return shipment.SHIPMENT_SCANNED_DATETIMEIsNull ? 1 : 0;
            return shipment.Packages.Count(package => package.PACKAGE_SCANNED_DATETIMEIsNull);
        }

        public static bool IsShipmentToUnLoad(Shipment shipment)
        {
            // A null shipment gives false.
            return shipment != null && UnscannedCount(shipment) > 0;
        }

        public static bool PackageExist(Stop stop, bool isPickup)
        {
            // True when any shipment on that side has at least one package.
            return Shipments(stop, isPickup).Any(shipment => shipment.Packages != null && shipment.Packages.Length > 0);
        }

        /// <summary>
        /// Complete when nothing is left to unload (deliveries) or to load (pickups); the counts
        /// are returned in that order.
        /// </summary>
        public static bool IsStopComplete(Stop stop, out int unloadRemains, out int loadRemains)
        {
            // Example: deliveries with 2 and 0 unscanned and no pickups give unloadRemains 2 and
            // loadRemains 0, so the stop is not complete.
            unloadRemains = Shipments(stop, false).Sum(shipment => UnscannedCount(shipment));
            loadRemains = Shipments(stop, true).Sum(shipment => UnscannedCount(shipment));
            return unloadRemains == 0 && loadRemains == 0;
        }

        /// <summary>
        /// A stop is worked once departed or bypassed (IMC status 7).
        /// </summary>
        internal static bool IsStopWorked(Stop stop)
        {
            return !stop.ACTUAL_DEPART_DATETIMEIsNull || stop.IMC_DEPART_STATUS == (int)CrossXArriveStatus.ARRIVE;
        }

        /// <summary>
        /// True when a stop before this one in the trip is not worked yet.
        /// </summary>
        public static bool IsStopOutOfOrder(Stop stop)
        {
            // Walks the stops in trip order until it reaches this one by STOP_DETAIL_INSTANCE_ID.
            // If the stop is not in the trip, the result is true when any stop is unworked, and
            // false otherwise.
            foreach (Stop earlier in Trip.STOPS)
            {
                if (earlier.STOP_DETAIL_INSTANCE_ID == stop.STOP_DETAIL_INSTANCE_ID)
                    return false;
                if (!IsStopWorked(earlier))
                    return true;
            }
            return false;
        }

        #endregion Stop and Shipment Methods

        #region Configuration Predicates

        /// <summary>
        /// A pickup or delivery option: on when its section is on and the section's manual-entry
        /// attribute sets the flag.
        /// </summary>
        private static bool PickupDeliveryFlag(bool isPickup, Func<PickupDeliveryResponse, ConfigurationProcessingAttributeValue, bool> pickupFlag,
            Func<PickupDeliveryResponse, ConfigurationProcessingAttributeValue, bool> deliveryFlag)
        {
            // A null ConfigResponse gives false. The && stops early, so when the section's switch
            // is off the flag accessor is never called.
            PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
            if (response == null)
                return false;
            if (isPickup)
                return response.PICKUPS && pickupFlag(response, response.PICKUPS_MANUAL_ENTRY);
            return response.DELIVERIES && deliveryFlag(response, response.DELIVERIES_MANUAL_ENTRY);
        }

        public static bool IsPackageLevelRequired(bool isPickup)
        {
            // The six predicates differ only in the pair of accessors they pass to
            // PickupDeliveryFlag.
            return PickupDeliveryFlag(isPickup, (r, v) => r.PICKUPS_PACKAGE_LEVEL_REQUIRED(v), (r, v) => r.DELIVERIES_PACKAGE_LEVEL_REQUIRED(v));
        }

        public static bool IsShipLevelRequired(bool isPickup)
        {
            return PickupDeliveryFlag(isPickup, (r, v) => r.PICKUPS_SHIP_LEVEL_REQUIRED(v), (r, v) => r.DELIVERIES_SHIP_LEVEL_REQUIRED(v));
        }

        public static bool IsPackageLevelWeight(bool isPickup)
        {
            return PickupDeliveryFlag(isPickup, (r, v) => r.PICKUPS_PACKAGE_LEVEL_WEIGHT(v), (r, v) => r.DELIVERIES_PACKAGE_LEVEL_WEIGHT(v));
        }

        public static bool IsUniqueLabel(bool isPickup)
        {
            return PickupDeliveryFlag(isPickup, (r, v) => r.PICKUPS_UNIQUE_LABEL(v), (r, v) => r.DELIVERIES_UNIQUE_LABEL(v));
        }

        public static bool IsManualAudit(bool isPickup)
        {
            return PickupDeliveryFlag(isPickup, (r, v) => r.PICKUPS_MANUAL_AUDIT(v), (r, v) => r.DELIVERIES_MANUAL_AUDIT(v));
        }

        public static bool IsMasterScanAudit(bool isPickup)
        {
            return PickupDeliveryFlag(isPickup, (r, v) => r.PICKUPS_MASTER_SCAN_AUDIT(v), (r, v) => r.DELIVERIES_MASTER_SCAN_AUDIT(v));
        }

        public static bool IsGoodsCondition()
        {
            PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
            // Checks only the goods-condition switch, with no manual-entry attribute.
            return response != null && response.GC;
        }

        public static bool IsShipmentGoodsCondition()
        {
            PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
            // Shipment-level goods condition needs both the GC switch and GC_SHIPMENT_LEVEL of the
            // GC_MANUAL_ENTRY attribute.
            return response != null && response.GC && response.GC_SHIPMENT_LEVEL(response.GC_MANUAL_ENTRY);
        }

        #endregion Configuration Predicates

        #region Menu and Button Handlers

        /// <summary>
        /// Runs a server call; a failure is logged and shown instead of ending the program.
        /// </summary>
        private void RunServerCall(string what, MethodInvoker call)
        {
            // Exceptions from call do not propagate. The message is logged with the "what" prefix
            // and shown, and the wait cursor is reset in finally, even on failure.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                call();
            }
            catch (Exception ex)
            {
                log.Error(what + " failed: " + ex.Message);
                MessageBox.Show(what + " failed:\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnGetTrip_Click(object sender, EventArgs e)
        {
            string tripId = txtTripId.Text.Trim();
            // An empty id, or a trip that is already loaded, does nothing.
            if (tripId.Length == 0 || Trip != null)
                return;
            RunServerCall("Getting trip " + tripId, delegate
            {
                // False from LoadTrip means the server does not know the trip; a thrown error is
                // shown by RunServerCall instead.
                if (!LoadTrip(tripId))
                    MessageBox.Show("Trip " + tripId + " was not found.", "Invalid Trip", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            });
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (Trip == null)
                return;
            // The server is checked first, because RefreshTrip only logs its own failures and
            // would otherwise fail silently.
            if (!Controller.ServerStatus(true, false))
            {
                MessageBox.Show("The server cannot be reached.", "Refresh", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            RefreshTrip(Trip.TRIP_INSTANCE_ID.ToString());
            if (ConfigurationManager.UserMessaging == "ENABLED")
                RunServerCall("Refreshing user messages", RefreshUserMessages);
            // Labels are redrawn after both refreshes, so the counts match the new trip and
            // message list.
            ShowTrip();
            ShowMessageCount();
        }

        private void btnCompleteTrip_Click(object sender, EventArgs e)
        {
            if (Trip == null)
                return;
            // Example: 2 stops not yet departed puts "2 stop(s) of this trip have not been
            // departed." above the question; the default answer is No.
            int open = Trip.STOPS.Count(stop => !IsStopWorked(stop));
            string question = (open > 0 ? open + " stop(s) of this trip have not been departed.\n\n" : "") + "Are you sure you want to finish the trip?";
            if (MessageBox.Show(question, "Finish Trip", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                FinishTrip();
        }

        /// <summary>
        /// The stop list opens its stops; the main window's scanner is released meanwhile, as
        /// only one reader may be open.
        /// </summary>
        private void btnTripDetails_Click(object sender, EventArgs e)
        {
            if (Trip == null)
                return;
            StopRead();
            TermReader();
            using (StopList stopList = new StopList())
            {
                if (stopList.ShowDialog() == DialogResult.OK)
                    using (StopDetails stopDetails = new StopDetails(GetCurrentStop(), m_MessageQueue))
                        stopDetails.ShowDialog();
            }
            // The reader is reopened in any case, but reading starts only if the trip was finished
            // while the dialogs were open.
            InitReader();
            if (Trip == null)
                StartRead();
            ShowTrip();
        }

        private void miGPSStatus_Click(object sender, EventArgs e)
        {
            using (GPSStatus gpsStatus = new GPSStatus())
            {
                gpsStatus.ShowDialog();
            }
        }

        private void miStatus_Click(object sender, EventArgs e)
        {
            // Server status is checked at click time. A null LastGPSStatus shows "no device", and
            // a LastGPSDeviceUpdateTime of MinValue shows "none".
            MessageBox.Show(string.Format("Server: {0}\nPending messages: {1}\nSent messages: {2}\nGPS: {3}\nLast GPS fix: {4}\nVersion: {5}",
                Controller.ServerStatus(true, false) ? "connected" : "not reachable",
                m_MessageQueue.GetPendingMessageCount(), m_MessageQueue.GetArchivedMessageCount(), LastGPSStatus ?? "no device",
                LastGPSDeviceUpdateTime == DateTime.MinValue ? "none" : LastGPSDeviceUpdateTime.ToString(), GetVersion()),
                "Status", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Matrix Mobile\nVersion " + GetVersion(), "About", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void miSetup_Click(object sender, EventArgs e)
        {
            using (Setup setup = new Setup())
            {
                // Night mode is reapplied only when Setup closes with OK.
                if (setup.ShowDialog() == DialogResult.OK)
                {
                    miNightMode.Checked = ConfigurationManager.NightMode;
                    Utilities.SetNightMode(this, ConfigurationManager.NightMode);
                }
            }
        }

        private void miNightMode_Click(object sender, EventArgs e)
        {
            // The toggle is saved to the configuration at once, not at exit.
            ConfigurationManager.NightMode = !ConfigurationManager.NightMode;
            miNightMode.Checked = ConfigurationManager.NightMode;
            Utilities.SetNightMode(this, ConfigurationManager.NightMode);
            ConfigurationManager.SaveConfig();
        }

        private void miHideStops_Click(object sender, EventArgs e)
        {
            // Only the flag and its menu check change here; the list is not redrawn.
            HideStops = !HideStops;
            miHideStops.Checked = HideStops;
        }

        private void miPackageView_Click(object sender, EventArgs e)
        {
            // Package view and master view act as a pair: checking one unchecks the other.
            miPackageView.Checked = true;
            miMasterView.Checked = false;
        }

        private void miMasterView_Click(object sender, EventArgs e)
        {
            miPackageView.Checked = false;
            miMasterView.Checked = true;
        }

        /// <summary>
        /// Shows the end of the log (log4net keeps the file open, so it is read shared).
        /// </summary>
        private void miViewLog_Click(object sender, EventArgs e)
        {
            string path = DataFile(LOG_FILE);
            List<string> lines = new List<string>();
            if (File.Exists(path))
            {
                // The file is read whole, line by line.
                using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        lines.Add(line);
                }
            }
            MessageBox.Show(lines.Count == 0 ? "The log is empty." : String.Join("\n", lines.Skip(Math.Max(0, lines.Count - 15)).ToArray()),
                "Log", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Lists the stops whose packages are not all unloaded and loaded.
        /// </summary>
        private void miValidateLoad_Click(object sender, EventArgs e)
        {
            if (Trip == null)
                return;
            List<string> variances = new List<string>();
            foreach (Stop stop in Trip.STOPS)
            {
                int unloadRemains, loadRemains;
                // Each incomplete stop adds a line such as "Dock A: 2 to unload, 0 to load".
                if (!IsStopComplete(stop, out unloadRemains, out loadRemains))
                    variances.Add(string.Format("{0}: {1} to unload, {2} to load", stop.LOCATION_ALIAS, unloadRemains, loadRemains));
            }
            MessageBox.Show(variances.Count == 0 ? "All packages of the trip are unloaded and loaded." : String.Join("\n", variances.ToArray()),
                "Validate Load", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void miClearArchive_Click(object sender, EventArgs e)
        {
            // The count in the question is read when the box opens.
            if (MessageBox.Show("Clear the " + m_MessageQueue.GetArchivedMessageCount() + " sent messages from the archive?", "Clear Archive",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                m_MessageQueue.ClearArchive();
        }

        private void miViewMsg_Click(object sender, EventArgs e)
        {
            // The dialog works on the live message list and acknowledgement list; afterwards the
            // counts are redrawn and the list is saved.
            using (Messages messages = new Messages(currentMessageList, m_AckMsgList))
            {
                messages.ShowDialog();
            }
            ShowMessageCount();
            SaveUsrMsgsFile();
        }

        private void ShowMessageCount()
        {
            miViewMsg.Text = string.Format("Messages ({0})", currentMessageList.Count);
            // The menu item, the label and the dashboard label all show the same count.
            lblUserMsgCnt.Text = lblDashUserMsg.Text = currentMessageList.Count.ToString();
        }

        private void btnTender_Click(object sender, EventArgs e)
        {
            RunServerCall("Getting my work", delegate
            {
                // A null result from RefreshTenders is treated as no work.
                MBLProfileTenderListItem[] tenders = RefreshTenders() ?? new MBLProfileTenderListItem[0];
                string text = String.Join("\n", tenders.Select(t => string.Format("Tender {0}, trip {1}: {2}", t.TENDER_ID, t.TRIP_INSTANCE_ID, t.DESCRIPTION)).ToArray());
                MessageBox.Show(tenders.Length == 0 ? "No work is waiting." : text, "My Work", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            });
        }

        /// <summary>
        /// Toggles duty; the "Duty" box closes itself (timerCloseMessageBox).
        /// </summary>
        private void btnAvailable_Click(object sender, EventArgs e)
        {
            OnDuty = !OnDuty;
            btnAvailable.Text = OnDuty ? "Not Available" : "Available";
            imgAvailable.Text = OnDuty ? "Available" : "Not Avail";
            // Image 1 is shown on duty and image 0 off duty.
            imgAvailable.ImageDefault = imageListEx1.Images[OnDuty ? 1 : 0];
            imgAvailable.Invalidate();
            log.Info(GetTripDriverId() + (OnDuty ? " is on duty" : " is off duty"));
            // The close timer is armed before MessageBox.Show, because Show blocks until the box
            // closes.
            timerCloseMessageBox.Enabled = true;
            MessageBox.Show(OnDuty ? "You are on duty." : "You are off duty.", "Duty", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void imgCallIn_Click(object sender, EventArgs e)
        {
            string number = ConfigurationManager.DispatcherPhoneNumber;
            // The default answer here is Yes, unlike the other questions in this form.
            if (MessageBox.Show("Call the dispatcher at " + number + "?", "Call In", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                log.Info("Calling the dispatcher at " + number);
                new Phone().Talk(number);
            }
        }

        /// <summary>
        /// The disclaimer is the value of the configuration's disclaimer entry. It shows 5 s after
        /// it is armed, then every GetDriverDisclaimerInterval() minutes.
        /// </summary>
        private void ArmDriverDisclaimer()
        {
            ConfigurationProcessingAttributeValue entry = ConfigDoc != null && ConfigDoc.ConfigResponse != null ? ConfigDoc.ConfigResponse.DISCLAIMER_MANUAL_ENTRY : null;
            DriverDisclaimer = entry != null ? entry.VALUE : null;
            // A null or empty disclaimer value leaves the timer off.
            timerDriverDisclaimer.Enabled = !String.IsNullOrEmpty(DriverDisclaimer);
        }

        private void timerDriverDisclaimer_Tick(object sender, EventArgs e)
        {
            // The timer stops first so it cannot fire again while the modal box waits for an
            // answer.
            timerDriverDisclaimer.Enabled = false;
            DialogResult answer = MessageBox.Show(DriverDisclaimer, "Driver Disclaimer", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            DriverDisclaimerRespDoc response = new DriverDisclaimerRespDoc();
            response.AUTHOR = CurrentUserName;
            // With no trip loaded the response carries trip id 0.
            response.TRIP_INSTANCE_ID = Trip != null ? Trip.TRIP_INSTANCE_ID : 0;
            response.AGREED = answer == DialogResult.Yes;
            response.RESPONSE_DATETIME = DateTime.Now;
            // The answer is queued for the disclaimer-response dispatcher registered in Start, so
            // it is kept while the server is unreachable.
            m_MessageQueue.QueueMessage(QUEUENAME_DRIVER_DISCLAIMER_RESPONSE, SerializationUtility.Serialize(response));
            log.Info("Driver disclaimer " + (response.AGREED ? "accepted" : "declined") + " by " + response.AUTHOR);
            int minutes = GetDriverDisclaimerInterval();
            if (minutes > 0)
            {
                // Example: 15 minutes gives an interval of 900000 ms. Zero or less leaves the
                // timer off until ArmDriverDisclaimer runs again.
                timerDriverDisclaimer.Interval = minutes * 60000;
                timerDriverDisclaimer.Enabled = true;
            }
        }

        /// <summary>
        /// The image buttons call the matching menu or button handlers, so both routes behave the
        /// same.
        /// </summary>
        private void imgMessages_Click(object sender, EventArgs e) { miViewMsg_Click(sender, e); }
        private void imgAvailable_Click(object sender, EventArgs e) { btnAvailable_Click(sender, e); }
        private void imgRefresh_Click(object sender, EventArgs e) { btnRefresh_Click(sender, e); }
        private void imgMyWork_Click(object sender, EventArgs e) { btnTender_Click(sender, e); }
        private void imgDetails_Click(object sender, EventArgs e) { btnTripDetails_Click(sender, e); }
        private void imgSettings_Click(object sender, EventArgs e) { miSetup_Click(sender, e); }
        private void imgStatus_Click(object sender, EventArgs e) { miStatus_Click(sender, e); }
        private void imgFinish_Click(object sender, EventArgs e) { btnCompleteTrip_Click(sender, e); }

        #endregion Menu and Button Handlers
    }
}
