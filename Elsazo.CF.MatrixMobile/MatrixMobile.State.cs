/*
 * Holds the MatrixMobile form's shared static state: the signed-in user and profile, duty and stop
 * flags, driver details, the GPS manager with its last readings, check-digit switches, private
 * data file paths and the queue name strings. Because every field is static, it is shared by all
 * instances and lasts for the whole process.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Elsazo.CF.MessageQueueManager;
using Elsazo.CF.Location;
using Resco.Controls.AdvancedTree;
using PELVAVIO.Common.CompactFramework;
using log4net;
using Microsoft.WindowsCE.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;
using System.Xml.Serialization;

namespace Elsazo.CF.MatrixMobile
{
	public partial class MatrixMobile : Form
	{
		public static string CurrentUserName = "";
		public static string CurrentPassword = "";
		/// <summary>
		/// Starts at Int32.MinValue rather than zero until a profile is assigned, and StopInstance
		/// below follows the same pattern.
		/// </summary>
		public static int CurrentProfileId = Int32.MinValue;
		public static bool ForceExit = false;
		/// <summary>
		/// These lists start empty rather than null, so code can add to them without first checking
		/// for null.
		/// </summary>
		public static List<CustomerName> CurrentUserCustomers = new List<CustomerName>();
		public static bool HideStops = false;
		public static bool OnDuty = false;
		public static int StopInstance = Int32.MinValue;
		public static UserMessageRequestDoc messageDoc = new UserMessageRequestDoc();
		public static List<string> m_returnOrderStopList = new List<string>();
		public static List<MBLStopAudit> m_stopAudit = new List<MBLStopAudit>();

        public static string DriverUserID = null;
        public static string DriverName = null;
        public static string DriverEmail = null;
        private static readonly ILog log = LogManager.GetLogger(typeof(MatrixMobile));
        /// <summary>
        /// Created once when the type initializes, while the three Last fields after it stay null
        /// until a reading is stored.
        /// </summary>
        public static Gps GPSManager = new Gps();
        public static GpsDeviceState LastGPSDeviceState = null;
        public static GpsPosition LastGPSPosition = null;
        public static string LastGPSStatus = null;
        public static string DriverDisclaimer = null;
        /// <summary>
        /// Each of LPN, master and asset has a check-digit flag and a matching Ignore flag, and all
        /// of them are false by default.
        /// </summary>
        public static bool LPNCheckDigit = false;
        public static bool MasterCheckDigit = false;
        public static bool AssetCheckDigit = false;
        public static bool IgnoreLPNCheckDigit = false; 
        public static bool IgnoreMasterCheckDigit = false; 
        public static bool IgnoreAssetCheckDigit = false;

 
		/// <summary>
		/// These paths are private, so only code in this partial class reads them.
		/// </summary>
		private static string TRIP_DATA_FILE = "Program Files\\\\Matrix Mobile\\\\tripDoc.dat";
		private static string USER_MESSAGES = "Program Files\\\\Matrix Mobile\\\\userMsgs.dat";
		private static string TRIP_CONFIG_DATA_FILE = "Program Files\\\\Matrix Mobile\\\\tripConfigDoc.dat";
		private static string LOG_FILE = "Program Files\\\\Matrix Mobile\\\\log.txt";

		/// <summary>
		/// The queue names are plain public static fields, so the value set here is the one every
		/// reader sees unless some code reassigns it.
		/// </summary>
		public static string QUEUENAME_ARRIVE_STOP = "ArriveStop";
		public static string QUEUENAME_DEPART_STOP = "DepartStop";
		public static string QUEUENAME_SHIPMENT_DELIVERY = "ShipmentDelivery";
		public static string QUEUENAME_GPS_UPDATE = "GPSUpdate";
		public static string QUEUENAME_IMAGE_CAPTURE = "ImageCapture";
		public static string QUEUENAME_SHIPMENT_PICKUP = "ShipmentPickup";
		public static string QUEUENAME_LABEL_ALERT = "LabelAlert";
		public static string QUEUENAME_STOP_ETA = "StopETA";
		public static string QUEUENAME_STOP_ETD = "StopETD";
		public static string QUEUENAME_SHIPMENT_PICKUP_SCHED = "ShipmentPickupSched";
		public static string QUEUENAME_ASSET_PICKUP = "AssetPickup";
		public static string QUEUENAME_RETURNS = "Returns";
        public static string QUEUENAME_DRIVER_DISCLAIMER_RESPONSE = "DriverDisclaimerResp";
        public static string QUEUENAME_SCM_DOCUMENT_UPLOAD = "SCMDocUpload";
	}
}
