/*
 * Turns every server operation into one HTTP POST through the generic Call, which serializes the
 * request, applies a timeout and deserializes the reply. Send is Call with the reply discarded,
 * and every upload uses it. The question methods wrap their arguments in an MBLServerRequest and
 * turn an empty reply into a fallback value. ServerStatus caches its last answer in m_LastStatus,
 * so it can be asked again without a network round trip.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using log4net;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile
{
    /// <summary>
    /// The app's way to the trip server. A server call POSTs the XmlSerializer XML of its argument to
    /// ServerUrl + the operation name and reads the XML reply (an empty reply is null). A failed call
    /// throws, so a queued message stays in its queue. Units and e-mail checks are worked out here.
    /// </summary>
    public static class Controller
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Controller));
        /// <summary>
        /// Milliseconds, applied both to the wait for a response and to each read or write of the
        /// body, for every call except the ServerStatus probe.
        /// </summary>
        public static int Timeout = 30000;
        /// <summary>
        /// Milliseconds, used only by ServerStatus, so a server that does not answer is reported
        /// after about 3 s instead of 30.
        /// </summary>
        public static int StatusTimeout = 3000;
        /// <summary>
        /// Answer of the most recent real server check; false until a check succeeds.
        /// </summary>
        private static bool m_LastStatus;

        private static TReply Call<TRequest, TReply>(string operation, TRequest request, int timeout)
        {
            // The address is ServerUrl followed directly by the operation name, so ServerUrl must
            // end with '/' for the operation to become its own path segment.
            HttpWebRequest web = (HttpWebRequest)WebRequest.Create(ConfigurationManager.ServerUrl + operation);
            web.Method = "POST";
            web.ContentType = "text/xml; charset=utf-8";
            web.Timeout = timeout;
            web.ReadWriteTimeout = timeout;
            web.Proxy = null;
            // The body is fully written and closed before GetResponse sends it, so serialization
            // errors are thrown here, outside the try.
            using (Stream body = web.GetRequestStream())
                new XmlSerializer(typeof(TRequest)).Serialize(body, request);
            try
            {
                using (WebResponse response = web.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    // The reply is buffered so an empty body can be detected before deserializing.
                    // An empty body gives default(TReply), which is null for documents and arrays
                    // and false for bool.
                    MemoryStream reply = new MemoryStream();
                    stream.CopyTo(reply);
                    if (reply.Length == 0) return default(TReply);
                    reply.Position = 0;
                    return (TReply)new XmlSerializer(typeof(TReply)).Deserialize(reply);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    throw new InvalidOperationException(operation + ": " + reader.ReadToEnd(), ex);
            }
        }

        /// <summary>
        /// The reply must be empty or a serialized string, and it is discarded. Every exception
        /// reaches the caller, which is how an upload is known to have failed.
        /// </summary>
        private static void Send<T>(string operation, T doc)
        {
            Call<T, string>(operation, doc, Timeout);
        }

        #region Uploads (dispatcher targets)
        /// <summary>
        /// Each upload posts its document, with Timeout, to the operation of the same name.
        /// </summary>
        public static void ArriveStop(StopUpdateDoc doc) { Send("ArriveStop", doc); }
        public static void DepartStop(StopUpdateDoc doc) { Send("DepartStop", doc); }
        public static void UpdateETA(StopUpdateDoc doc) { Send("UpdateETA", doc); }
        public static void UpdateETD(StopUpdateDoc doc) { Send("UpdateETD", doc); }
        public static void ReturnOrders(MBLReturnOrderDoc doc) { Send("ReturnOrders", doc); }
        public static void SendSCMDocument(MBLSCMFile doc) { Send("SendSCMDocument", doc); }
        public static void ProcessShipmentPickups(ShipmentPickupDoc doc) { Send("ProcessShipmentPickups", doc); }
        public static void ProcessShipmentDeliveries(ShipmentDeliveryDoc doc) { Send("ProcessShipmentDeliveries", doc); }
        public static void PickupContainer(MBLAssetPickupDoc doc) { Send("PickupContainer", doc); }
        public static void SendShipmentPicture(ShipmentImageCapture ic) { Send("SendShipmentPicture", ic); }
        public static void UpdateGPS(GPSObject gps) { Send("UpdateGPS", gps); }
        public static void SendDriverDisclaimerResp(DriverDisclaimerRespDoc doc) { Send("SendDriverDisclaimerResp", doc); }

        public static void InsertLabelAlert(string label, bool isMaster, int entityId, MBLLabelAlertTypeEnum labelAlertType, string appFunction)
        {
            MBLServerRequest request = new MBLServerRequest();
            request.LABEL = label;
            request.IS_MASTER = isMaster;
            request.ENTITY_ID = entityId;
            request.LABEL_ALERT_TYPE = (int)labelAlertType;
            request.APP_FUNCTION = appFunction;
            Send("InsertLabelAlert", request);
        }
        #endregion

        #region Server questions
        /// <summary>
        /// Whether the server answers (within StatusTimeout). Without checkServer the last answer is
        /// given again; logFailure logs why the server did not answer.
        /// </summary>
        public static bool ServerStatus(bool checkServer, bool logFailure)
        {
            if (!checkServer) return m_LastStatus;
            try
            {
                // An empty reply deserializes to false, so a server that answers with nothing
                // counts as down.
                m_LastStatus = Call<string, bool>("ServerStatus", "", StatusTimeout);
            }
            catch (Exception ex)
            {
                // A timeout or error also records false, so a later ServerStatus(false, …) keeps
                // reporting the server as down until a real check succeeds.
                m_LastStatus = false;
                if (logFailure) log.Error("The server does not answer: " + ex.Message);
            }
            return m_LastStatus;
        }

        public static bool CheckCommunication()
        {
            return ServerStatus(true, true);
        }

        /// <summary>
        /// An empty reply gives false; an HTTP error or a timeout throws instead of returning
        /// false.
        /// </summary>
        public static bool ValidateConveyanceTransactionForArrive(StopUpdateDoc doc)
        {
            return Call<StopUpdateDoc, bool>("ValidateConveyanceTransactionForArrive", doc, Timeout);
        }

        public static bool ValidateConveyanceTransactionForDepart(StopUpdateDoc doc)
        {
            return Call<StopUpdateDoc, bool>("ValidateConveyanceTransactionForDepart", doc, Timeout);
        }

        public static UserMessageRequestDoc GetActiveUserMessages(UserMessageRequestDoc request)
        {
            // Never null: an empty reply becomes a new, empty UserMessageRequestDoc.
            return Call<UserMessageRequestDoc, UserMessageRequestDoc>("GetActiveUserMessages", request, Timeout) ?? new UserMessageRequestDoc();
        }

        public static MBLProfileTenderListItem[] GetPendingTenders(int profileId, int entityTypeId, int entityId, bool profileLevel)
        {
            MBLServerRequest request = new MBLServerRequest();
            request.PROFILE_ID = profileId;
            request.ENTITY_TYPE_ID = entityTypeId;
            request.ENTITY_ID = entityId;
            request.PROFILE_LEVEL = profileLevel;
            // An empty reply becomes an empty array, so callers can loop over the result without a
            // null check.
            return Call<MBLServerRequest, MBLProfileTenderListItem[]>("GetPendingTenders", request, Timeout) ?? new MBLProfileTenderListItem[0];
        }

        /// <summary>The trip, or null when the server knows no such trip.</summary>
        public static MBLTripDoc GetTrip(string tripInstanceId, int populationLevel)
        {
            MBLServerRequest request = new MBLServerRequest();
            request.TRIP_INSTANCE_ID = tripInstanceId;
            request.POPULATION_LEVEL = populationLevel;
            return Call<MBLServerRequest, MBLTripDoc>("GetTrip", request, Timeout);
        }

        public static MBLTripConfigDoc GetTripConfiguration(string tripInstanceId)
        {
            MBLServerRequest request = new MBLServerRequest();
            request.TRIP_INSTANCE_ID = tripInstanceId;
            return Call<MBLServerRequest, MBLTripConfigDoc>("GetTripConfiguration", request, Timeout);
        }

        /// <summary>True when the server accepts the user; then it gives the user's profile and customers.</summary>
        public static bool SignIn(string userName, string password, out int profileId, out CustomerName[] customers)
        {
            MBLServerRequest request = new MBLServerRequest();
            request.USER_NAME = userName;
            request.PASSWORD = password;
            MBLServerRequest reply = Call<MBLServerRequest, MBLServerRequest>("SignIn", request, Timeout);
            // An empty reply means the user was refused: profileId becomes Int32.MinValue and
            // customers an empty array. A reply without CUSTOMERS still signs the user in, with no
            // customers. Server errors throw rather than returning false.
            profileId = reply != null ? reply.PROFILE_ID : Int32.MinValue;
            customers = reply != null && reply.CUSTOMERS != null ? reply.CUSTOMERS : new CustomerName[0];
            return reply != null;
        }

        /// <summary>The shipments the server has for a package label (or master label), null when none.</summary>
        public static MBLShipmentDoc GetShipmentsByLabel(string label, bool isMaster)
        {
            MBLServerRequest request = new MBLServerRequest();
            request.LABEL = label;
            request.IS_MASTER = isMaster;
            return Call<MBLServerRequest, MBLShipmentDoc>("GetShipmentsByLabel", request, Timeout);
        }
        #endregion

        #region Local
        public static bool EmailValidator(string email)
        {
            return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
        }

        public static bool IsMetric()
        {
            return ConfigurationManager.Metric;
        }

        /// <summary>
        /// Each pair multiplies and divides by the same factor, so the two conversions undo each
        /// other. ConvertKGtoLB(10) is 22.0462262, and ConvertLBtoKG of that gives 10 again.
        /// </summary>
        public static double ConvertKGtoLB(double kg) { return kg * 2.20462262; }
        public static double ConvertLBtoKG(double lb) { return lb / 2.20462262; }
        public static double ConvertCMtoCFT(double cubicMeters) { return cubicMeters * 35.3146667; }
        public static double ConvertCFTtoCM(double cubicFeet) { return cubicFeet / 35.3146667; }
        #endregion
    }
}
