/*
 * Holds one Settings object in Current, loaded once when the class is first used, and exposes each
 * of its fields through a static pass-through property. Other code reads and writes
 * ConfigurationManager.X while the values live in Current. Changes stay in memory until SaveConfig
 * writes all of Current over the file with XmlSerializer. LoadConfig runs at class initialization,
 * so nothing can read a setting before the file has been tried. ShipmentTypeCode gives short
 * constant names for shipment type values.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using log4net;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile
{
    /// <summary>
    /// The handheld's settings, read from the settings file beside the program and written back
    /// by SaveConfig. A missing or unreadable file leaves the defaults below.
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// Constant aliases for DomainEnum.ShipmentType values, usable wherever a compile-time
        /// constant is needed, such as case labels. Package stands for PackageTracking, so that
        /// alias and the enum member have different names.
        /// </summary>
        public static class ShipmentTypeCode
        {
            public const DomainEnum.ShipmentType Shipment = DomainEnum.ShipmentType.Shipment;
            public const DomainEnum.ShipmentType Package = DomainEnum.ShipmentType.PackageTracking;
            public const DomainEnum.ShipmentType Stop = DomainEnum.ShipmentType.Stop;
            public const DomainEnum.ShipmentType Part = DomainEnum.ShipmentType.Part;
        }

        /// <summary>
        /// XmlSerializer writes this as the file's root element, with one child element per public
        /// field. On reading, the field initializers run first, so an element missing from the file
        /// keeps the default written here. An older file that lacks a newer field therefore still
        /// loads.
        /// </summary>
        public class Settings
        {
            public string ServerUrl = "http://127.0.0.1:8089/";
            public string DispatcherPhoneNumber = "555-0100";
            public bool NightMode;
            public bool Metric;
            public DomainEnum.ShipmentType ShipmentType = DomainEnum.ShipmentType.Shipment;
            /// <summary>
            /// Nullable, so the value can be cleared to null; a new Settings starts at 1.
            /// </summary>
            public int? BusinessUnitId = 1;
            public string MasterPreambles = "";
            public string LPNPreambles = "";
            public string PickupPreambles = "";
            public string TripPreamble = "T";
            public string AssetPreamble = "";
            public string SuccessScanWaveFile = "scan_ok.wav";
            public string FailScanWaveFile = "scan_fail.wav";
            public bool SupressScannerInitErrors;
            public string UserMessaging = "ENABLED";
            public int StopArrivalLateThresholdMinutes;
            public int StopArrivalLateThresholdType;
            public int StopDepartureLateThresholdMinutes;
            public int StopDepartureLateThresholdType;
            public bool AllowArrivalWithoutPrompt;
            public bool AllowDepartureWithoutPrompt;
            public bool AllowEarlyStopUpdateWithoutPrompt;
            public string ArriveStopMessagePublishing = "IMMEDIATE";
            public bool ValidateConveyance;
            public bool CollectOdometer;
            public bool ShipmentImageCapture;
            public bool SignatureCapture;
            public bool ValueAddedServices;
            public bool AssetPickup;
            public bool UnplannedReturn;
            public bool AllowAddingPackages;
            public bool StopETA;
            public bool StopETD;
            public string StopETADefaultToLastSelected = "";
            public string StopETDDefaultToLastSelected = "";
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(ConfigurationManager));
        /// <summary>
        /// The path is built from the program's base directory rather than the working directory,
        /// so the same file is found however the program is started.
        /// </summary>
        public static readonly string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MatrixMobile.settings.xml");
        /// <summary>
        /// Static initializers run in textual order, so log and SettingsFile are already set when
        /// LoadConfig runs here. Moving this field above them would hand LoadConfig a null path.
        /// Assigning another Settings to Current later redirects every property below to that
        /// object.
        /// </summary>
        public static Settings Current = LoadConfig();

        /// <summary>
        /// Returns the deserialized file, or a fresh Settings with the defaults in two cases:
        /// silently when the file is absent, and with a log entry when it cannot be opened or
        /// parsed. It never writes the file.
        /// </summary>
        public static Settings LoadConfig()
        {
            try
            {
                if (File.Exists(SettingsFile))
                {
                    using (FileStream stream = File.OpenRead(SettingsFile))
                    {
                        // An unexpected root element or malformed XML throws here and falls into
                        // the catch below, which leaves the defaults.
                        return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Cannot read " + SettingsFile + ", using the defaults: " + ex.Message);
            }
            return new Settings();
        }

        /// <summary>
        /// File.Create creates the file or truncates an existing one, and then the whole of Current
        /// is written. Errors are not caught here and reach the caller.
        /// </summary>
        public static void SaveConfig()
        {
            using (FileStream stream = File.Create(SettingsFile))
            {
                new XmlSerializer(typeof(Settings)).Serialize(stream, Current);
            }
        }

        /// <summary>
        /// Each property reads or writes the matching field of Current at call time. A change is
        /// seen at once by every reader but is lost on restart unless SaveConfig runs. After
        /// Current is replaced, the properties follow the new object.
        /// </summary>
        public static string ServerUrl { get { return Current.ServerUrl; } set { Current.ServerUrl = value; } }
        public static string DispatcherPhoneNumber { get { return Current.DispatcherPhoneNumber; } set { Current.DispatcherPhoneNumber = value; } }
        public static bool NightMode { get { return Current.NightMode; } set { Current.NightMode = value; } }
        public static bool Metric { get { return Current.Metric; } set { Current.Metric = value; } }
        public static DomainEnum.ShipmentType ShipmentType { get { return Current.ShipmentType; } set { Current.ShipmentType = value; } }
        public static int? BusinessUnitId { get { return Current.BusinessUnitId; } set { Current.BusinessUnitId = value; } }
        public static string MasterPreambles { get { return Current.MasterPreambles; } set { Current.MasterPreambles = value; } }
        public static string LPNPreambles { get { return Current.LPNPreambles; } set { Current.LPNPreambles = value; } }
        public static string PickupPreambles { get { return Current.PickupPreambles; } set { Current.PickupPreambles = value; } }
        public static string TripPreamble { get { return Current.TripPreamble; } set { Current.TripPreamble = value; } }
        public static string AssetPreamble { get { return Current.AssetPreamble; } set { Current.AssetPreamble = value; } }
        public static string SuccessScanWaveFile { get { return Current.SuccessScanWaveFile; } set { Current.SuccessScanWaveFile = value; } }
        public static string FailScanWaveFile { get { return Current.FailScanWaveFile; } set { Current.FailScanWaveFile = value; } }
        public static bool SupressScannerInitErrors { get { return Current.SupressScannerInitErrors; } set { Current.SupressScannerInitErrors = value; } }
        public static string UserMessaging { get { return Current.UserMessaging; } set { Current.UserMessaging = value; } }
        public static int StopArrivalLateThresholdMinutes { get { return Current.StopArrivalLateThresholdMinutes; } set { Current.StopArrivalLateThresholdMinutes = value; } }
        public static int StopArrivalLateThresholdType { get { return Current.StopArrivalLateThresholdType; } set { Current.StopArrivalLateThresholdType = value; } }
        public static int StopDepartureLateThresholdMinutes { get { return Current.StopDepartureLateThresholdMinutes; } set { Current.StopDepartureLateThresholdMinutes = value; } }
        public static int StopDepartureLateThresholdType { get { return Current.StopDepartureLateThresholdType; } set { Current.StopDepartureLateThresholdType = value; } }
        public static bool AllowArrivalWithoutPrompt { get { return Current.AllowArrivalWithoutPrompt; } set { Current.AllowArrivalWithoutPrompt = value; } }
        public static bool AllowDepartureWithoutPrompt { get { return Current.AllowDepartureWithoutPrompt; } set { Current.AllowDepartureWithoutPrompt = value; } }
        public static bool AllowEarlyStopUpdateWithoutPrompt { get { return Current.AllowEarlyStopUpdateWithoutPrompt; } set { Current.AllowEarlyStopUpdateWithoutPrompt = value; } }
        public static string ArriveStopMessagePublishing { get { return Current.ArriveStopMessagePublishing; } set { Current.ArriveStopMessagePublishing = value; } }
        public static bool ValidateConveyance { get { return Current.ValidateConveyance; } set { Current.ValidateConveyance = value; } }
        public static bool CollectOdometer { get { return Current.CollectOdometer; } set { Current.CollectOdometer = value; } }
        public static bool ShipmentImageCapture { get { return Current.ShipmentImageCapture; } set { Current.ShipmentImageCapture = value; } }
        public static bool SignatureCapture { get { return Current.SignatureCapture; } set { Current.SignatureCapture = value; } }
        public static bool ValueAddedServices { get { return Current.ValueAddedServices; } set { Current.ValueAddedServices = value; } }
        public static bool AssetPickup { get { return Current.AssetPickup; } set { Current.AssetPickup = value; } }
        public static bool UnplannedReturn { get { return Current.UnplannedReturn; } set { Current.UnplannedReturn = value; } }
        public static bool AllowAddingPackages { get { return Current.AllowAddingPackages; } set { Current.AllowAddingPackages = value; } }
        public static bool StopETA { get { return Current.StopETA; } set { Current.StopETA = value; } }
        public static bool StopETD { get { return Current.StopETD; } set { Current.StopETD = value; } }
        public static string StopETADefaultToLastSelected { get { return Current.StopETADefaultToLastSelected; } set { Current.StopETADefaultToLastSelected = value; } }
        public static string StopETDDefaultToLastSelected { get { return Current.StopETDDefaultToLastSelected; } set { Current.StopETDDefaultToLastSelected = value; } }
    }
}
