// Stand-in for the trip server that the app's Controller talks to (the real server can't be had here).
// It answers every operation Controller POSTs to http://127.0.0.1:<port>/<Operation> (XmlSerializer XML of the
// app's own types) from the XML files in its data folder, writes back what uploads change, and prints one line
// per request saying what changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Elsazo.CF.MatrixMobile;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace MatrixServer
{
    public class Server
    {
        // Packages carry their master label as a reference of this type (StopDetails' master scan).
        private const int MasterLabelReferenceType = 100463;
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly string m_Data;
        private Thread m_Thread;

        public TextWriter Log = Console.Out;
        public List<MBLTripDoc> Trips;
        public MBLTripConfigDoc Config;
        public List<MBLServerRequest> Users;
        public List<MBLUserMessage> Messages;
        public List<MBLProfileTenderListItem> Tenders;
        public List<MBLConveyanceTransaction> Conveyances;
        public MBLShipmentDoc Unassigned;

        public Server(string dataFolder, int port)
        {
            m_Data = dataFolder;
            Trips = Load<List<MBLTripDoc>>("trips.xml");
            Config = Load<MBLTripConfigDoc>("config.xml");
            Users = Load<List<MBLServerRequest>>("users.xml");
            Messages = Load<List<MBLUserMessage>>("messages.xml");
            Tenders = Load<List<MBLProfileTenderListItem>>("tenders.xml");
            Conveyances = Load<List<MBLConveyanceTransaction>>("conveyances.xml");
            Unassigned = Load<MBLShipmentDoc>("shipments.xml");
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("MATRIX_SERVER_PORT");
            Server server = new Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), string.IsNullOrEmpty(port) ? 8089 : int.Parse(port));
            server.Start();
            Console.WriteLine("Trip server stand-in on http://127.0.0.1:" + (string.IsNullOrEmpty(port) ? "8089" : port) + "/, data in " + server.m_Data);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_Listener.Start();
            m_Thread = new Thread(Serve);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        public string DataFile(string name)
        {
            return Path.Combine(m_Data, name);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = m_Listener.GetContext(); }
                catch (Exception) { return; }
                string operation = context.Request.Url.AbsolutePath.Trim('/');
                string line;
                byte[] reply = new byte[0];
                try
                {
                    object answer = Handle(operation, context.Request.InputStream, out line);
                    if (answer != null)
                    {
                        MemoryStream xml = new MemoryStream();
                        new XmlSerializer(answer.GetType()).Serialize(xml, answer);
                        reply = xml.ToArray();
                    }
                }
                catch (Exception ex)
                {
                    line = operation + ": failed, nothing changed: " + ex.Message;
                    reply = Encoding.UTF8.GetBytes(ex.Message);
                    context.Response.StatusCode = 500;
                }
                Log.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line);
                try
                {
                    context.Response.ContentLength64 = reply.Length;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
                catch (Exception ex) { Log.WriteLine(operation + ": the reply was not delivered: " + ex.Message); }
            }
        }

        private object Handle(string operation, Stream body, out string line)
        {
            const string none = "; nothing changed";
            MBLTripDoc trip;
            switch (operation)
            {
                case "ServerStatus":
                    line = "ServerStatus: up with " + Trips.Count + " trips" + none;
                    return true;
                case "SignIn":
                {
                    MBLServerRequest request = Read<MBLServerRequest>(body);
                    MBLServerRequest user = Users.Find(u => u.USER_NAME == request.USER_NAME && u.PASSWORD == request.PASSWORD);
                    line = "SignIn " + request.USER_NAME + ": " + (user == null ? "refused" : "accepted, profile " + user.PROFILE_ID) + none;
                    if (user == null) return null;
                    MBLServerRequest answer = new MBLServerRequest();
                    answer.USER_NAME = user.USER_NAME;
                    answer.PROFILE_ID = user.PROFILE_ID;
                    answer.CUSTOMERS = user.CUSTOMERS;
                    return answer;
                }
                case "GetTrip":
                case "GetTripConfiguration":
                {
                    MBLServerRequest request = Read<MBLServerRequest>(body);
                    int id;
                    trip = int.TryParse(request.TRIP_INSTANCE_ID, out id) ? Trips.Find(t => t.TRIP_INSTANCE_ID == id) : null;
                    line = operation + " " + request.TRIP_INSTANCE_ID + (operation == "GetTrip" ? " (population level " + request.POPULATION_LEVEL + ")" : "")
                        + ": " + (trip == null ? "no such trip" : "sent") + none;
                    if (trip == null) return null;
                    return operation == "GetTrip" ? (object)trip : Config;
                }
                case "GetShipmentsByLabel":
                {
                    MBLServerRequest request = Read<MBLServerRequest>(body);
                    Shipment[] found = Unassigned.SHIPMENTS.Where(s => s.Packages.Any(p => request.IS_MASTER
                        ? p.References.Any(r => r.REFERENCE_TYPE_ID == MasterLabelReferenceType && r.REFERENCE_NUMBER == request.LABEL)
                        : p.PACKAGE_LABEL == request.LABEL)).ToArray();
                    line = "GetShipmentsByLabel " + request.LABEL + (request.IS_MASTER ? " (master)" : "") + ": "
                        + (found.Length == 0 ? "none" : "shipments " + string.Join(", ", found.Select(s => s.EM_SHIPMENT_ID))) + none;
                    if (found.Length == 0) return null;
                    MBLShipmentDoc doc = new MBLShipmentDoc();
                    doc.SHIPMENTS = found;
                    return doc;
                }
                case "GetPendingTenders":
                {
                    MBLServerRequest request = Read<MBLServerRequest>(body);
                    MBLProfileTenderListItem[] found = Tenders.Where(t => request.PROFILE_LEVEL || t.TRIP_INSTANCE_ID == request.ENTITY_ID).ToArray();
                    line = "GetPendingTenders profile " + request.PROFILE_ID + (request.PROFILE_LEVEL ? "" : ", trip " + request.ENTITY_ID) + ": " + found.Length + " sent" + none;
                    return found;
                }
                case "GetActiveUserMessages":
                {
                    UserMessageRequestDoc request = Read<UserMessageRequestDoc>(body);
                    List<int> acknowledged = new List<int>();
                    foreach (MBLUserMessage message in Messages)
                    {
                        if (message.PROCESSED_DATETIMEIsNull && request.ACKNOWLEDGED_USER_MESSAGES.Contains(message.USER_MESSAGE_ID))
                        {
                            message.PROCESSED_DATETIME = DateTime.Now;
                            acknowledged.Add(message.USER_MESSAGE_ID);
                        }
                    }
                    if (acknowledged.Count > 0) Save("messages.xml", Messages);
                    request.UserMessages = Messages.Where(m => m.PROCESSED_DATETIMEIsNull && !request.EXCLUDE_USER_MESSAGE_ID_ARRAY.Contains(m.USER_MESSAGE_ID)).ToArray();
                    line = "GetActiveUserMessages " + request.AUTHOR + ": " + request.UserMessages.Length + " sent; "
                        + (acknowledged.Count == 0 ? "nothing changed" : "acknowledged " + string.Join(", ", acknowledged));
                    return request;
                }
                case "ValidateConveyanceTransactionForArrive":
                case "ValidateConveyanceTransactionForDepart":
                {
                    StopUpdateDoc doc = Read<StopUpdateDoc>(body);
                    List<string> unknown = (doc.ConveyanceTransaction ?? new MBLConveyanceTransaction[0])
                        .Where(c => !IsKnownConveyance(c.ID_NUMBER, c.SCAC)).Select(c => c.ID_NUMBER).ToList();
                    if (!string.IsNullOrEmpty(doc.CONVEYANCE_ID_NUMBER) && !IsKnownConveyance(doc.CONVEYANCE_ID_NUMBER, null))
                        unknown.Add(doc.CONVEYANCE_ID_NUMBER);
                    bool stopKnown = Trips.Any(t => t.STOPS.Any(s => s.STOP_DETAIL_INSTANCE_ID == doc.STOP_DETAIL_INSTANCE_ID));
                    line = operation + " stop " + doc.STOP_DETAIL_INSTANCE_ID + ": " + (!stopKnown ? "no such stop" : unknown.Count > 0 ? "unknown conveyance " + string.Join(", ", unknown) : "valid") + none;
                    return stopKnown && unknown.Count == 0;
                }
                case "ArriveStop":
                case "DepartStop":
                case "UpdateETA":
                case "UpdateETD":
                {
                    StopUpdateDoc doc = Read<StopUpdateDoc>(body);
                    Stop stop = FindStop(doc.STOP_DETAIL_INSTANCE_ID, out trip);
                    string change;
                    if (operation == "ArriveStop") change = "arrived " + (stop.ACTUAL_ARRV_DATETIME = doc.ACTUAL_ARRIVAL_DATETIME);
                    else if (operation == "DepartStop") change = "departed " + (stop.ACTUAL_DEPART_DATETIME = doc.ACTUAL_DEPARTURE_DATETIME);
                    else if (operation == "UpdateETA") change = "scheduled arrival (ETA) now " + (stop.SCHED_ARRV_DATETIME = doc.ETA_DATETIME);
                    else change = "scheduled departure (ETD) now " + (stop.SCHED_DEPART_DATETIME = doc.ETD_DATETIME);
                    if (!string.IsNullOrEmpty(doc.POWER_UNIT_NUMBER) && doc.POWER_UNIT_NUMBER != trip.POWER_UNIT_NUMBER)
                        change += ", trip power unit " + (trip.POWER_UNIT_NUMBER = doc.POWER_UNIT_NUMBER);
                    if (!string.IsNullOrEmpty(doc.CONVEYANCE_ID_NUMBER) && doc.CONVEYANCE_ID_NUMBER != trip.CONVEYANCE_ID_NUMBER)
                        change += ", trip conveyance " + (trip.CONVEYANCE_ID_NUMBER = doc.CONVEYANCE_ID_NUMBER);
                    if (doc.SIGNATURES != null && doc.SIGNATURES.Length > 0)
                        change += ", " + (stop.Signatures = doc.SIGNATURES).Length + " signature(s)";
                    if (doc.SERVICES != null && doc.SERVICES.Length > 0)
                        change += ", " + doc.SERVICES.Length + " service(s) added to " + (stop.SERVICE_INSTANCES = stop.SERVICE_INSTANCES.Concat(doc.SERVICES).ToArray()).Length;
                    if (doc.SURVEYS != null && doc.SURVEYS.Length > 0)
                        change += ", survey template(s) " + string.Join(", ", doc.SURVEYS.Select(s => s.SCM_SURVEY_TEMPLATE_ID)) + " completed";
                    if (doc.REASON_CODE > 0 || !string.IsNullOrEmpty(doc.COMMENTS))
                        change += " (reason " + doc.REASON_CODE + ", \"" + doc.COMMENTS + "\")";
                    Save("trips.xml", Trips);
                    line = operation + ": stop " + stop.STOP_DETAIL_INSTANCE_ID + " of trip " + trip.TRIP_INSTANCE_ID + " " + change + " by " + doc.AUTHOR;
                    return null;
                }
                case "ProcessShipmentDeliveries":
                {
                    ShipmentDeliveryDoc doc = Read<ShipmentDeliveryDoc>(body);
                    Stop stop = FindStop(doc.STOP_DETAIL_INSTANCE_ID, out trip);
                    foreach (Shipment shipment in doc.SHIPMENTS)
                    {
                        if (shipment.DELIVERY_DATETIME == DateTime.MinValue) shipment.DELIVERY_DATETIME = doc.DELIVERY_DATETIME;
                        stop.DELIVERY_SHIPMENTS = Put(stop.DELIVERY_SHIPMENTS, shipment);
                    }
                    Save("trips.xml", Trips);
                    line = operation + ": stop " + stop.STOP_DETAIL_INSTANCE_ID + " delivered " + Describe(doc.SHIPMENTS) + " by " + doc.AUTHOR;
                    return null;
                }
                case "ProcessShipmentPickups":
                {
                    ShipmentPickupDoc doc = Read<ShipmentPickupDoc>(body);
                    Stop stop = FindStop(doc.ORIGIN_STOP_DETAIL_INSTANCE_ID, out trip);
                    List<int> added = new List<int>();
                    foreach (Shipment shipment in doc.SHIPMENTS)
                    {
                        if (shipment.PICKUP_DATETIME == DateTime.MinValue) shipment.PICKUP_DATETIME = doc.PICKUP_DATETIME;
                        if (stop.PICKUP_SHIPMENTS_SCHED.Any(s => s.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID))
                            stop.PICKUP_SHIPMENTS_SCHED = Put(stop.PICKUP_SHIPMENTS_SCHED, shipment);
                        else
                        {
                            if (!stop.PICKUP_SHIPMENTS.Any(s => s.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID)) added.Add(shipment.EM_SHIPMENT_ID);
                            stop.PICKUP_SHIPMENTS = Put(stop.PICKUP_SHIPMENTS, shipment);
                        }
                    }
                    if (Unassigned.SHIPMENTS.Any(s => added.Contains(s.EM_SHIPMENT_ID)))
                    {
                        Unassigned.SHIPMENTS = Unassigned.SHIPMENTS.Where(s => !added.Contains(s.EM_SHIPMENT_ID)).ToArray();
                        Save("shipments.xml", Unassigned);
                    }
                    Save("trips.xml", Trips);
                    line = operation + ": stop " + stop.STOP_DETAIL_INSTANCE_ID + " picked up " + Describe(doc.SHIPMENTS)
                        + (added.Count > 0 ? ", shipments " + string.Join(", ", added) + " added to the stop" : "") + " by " + doc.AUTHOR;
                    return null;
                }
                case "PickupContainer":
                {
                    MBLAssetPickupDoc doc = Read<MBLAssetPickupDoc>(body);
                    line = operation + ": stop " + doc.STOP_DETAIL_INSTANCE_ID + " containers " + string.Join(", ", doc.Container.Select(c => c.ID_NUMBER))
                        + " kept in assets.xml (" + Keep("assets.xml", doc) + " pickups)";
                    return null;
                }
                case "ReturnOrders":
                {
                    MBLReturnOrderDoc doc = Read<MBLReturnOrderDoc>(body);
                    line = operation + ": stop " + doc.STOP_DETAIL_INSTANCE_ID + " returns " + string.Join(", ", doc.MBLReturnShipments.Select(r => r.RETURN_ORDER_NUMBER))
                        + " kept in returns.xml (" + Keep("returns.xml", doc) + " return orders)";
                    return null;
                }
                case "InsertLabelAlert":
                {
                    MBLServerRequest request = Read<MBLServerRequest>(body);
                    line = operation + ": label " + request.LABEL + (request.IS_MASTER ? " (master)" : "") + " at entity " + request.ENTITY_ID
                        + " kept in labelalerts.xml (" + Keep("labelalerts.xml", request) + " alerts)";
                    return null;
                }
                case "UpdateGPS":
                {
                    GPSObject gps = Read<GPSObject>(body);
                    line = operation + ": trip " + gps.TripInstanceId + " at " + gps.Latitude + ", " + gps.Longitude + " (" + gps.EventDateTime
                        + ") kept in gps.xml (" + Keep("gps.xml", gps) + " fixes)";
                    return null;
                }
                case "SendShipmentPicture":
                {
                    ShipmentImageCapture image = Read<ShipmentImageCapture>(body);
                    line = operation + ": written " + WriteImage("shipment" + image.EM_SHIPMENT_ID
                        + (image.EM_SHIPMENT_PACKAGE_IDIsNull ? "" : "_package" + image.EM_SHIPMENT_PACKAGE_ID), image.IMAGE);
                    return null;
                }
                case "SendSCMDocument":
                {
                    MBLSCMFile file = Read<MBLSCMFile>(body);
                    line = operation + ": written " + WriteImage("scm_stop" + file.STOP_DETAIL_INSTANCE_ID + "_type" + file.ENTITY_TYPE_ID + "_" + file.ENTITY_ID, file.IMAGE);
                    return null;
                }
                case "SendDriverDisclaimerResp":
                {
                    DriverDisclaimerRespDoc doc = Read<DriverDisclaimerRespDoc>(body);
                    line = operation + ": " + doc.AUTHOR + (doc.AGREED ? " agreed to" : " declined") + " the disclaimer on trip " + doc.TRIP_INSTANCE_ID
                        + " (" + doc.RESPONSE_DATETIME + ") kept in disclaimers.xml (" + Keep("disclaimers.xml", doc) + " answers)";
                    return null;
                }
            }
            throw new InvalidOperationException("no operation " + operation);
        }

        private bool IsKnownConveyance(string idNumber, string scac)
        {
            return Conveyances.Any(c => string.Equals(c.ID_NUMBER, idNumber, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(scac) || string.Equals(c.SCAC, scac, StringComparison.OrdinalIgnoreCase)));
        }

        private Stop FindStop(int stopId, out MBLTripDoc trip)
        {
            foreach (MBLTripDoc t in Trips)
            {
                foreach (Stop stop in t.STOPS)
                {
                    if (stop.STOP_DETAIL_INSTANCE_ID == stopId) { trip = t; return stop; }
                }
            }
            throw new InvalidOperationException("no stop " + stopId);
        }

        // The uploaded shipment replaces the one with its id, or is added.
        private static Shipment[] Put(Shipment[] shipments, Shipment shipment)
        {
            int i = Array.FindIndex(shipments, s => s.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID);
            if (i < 0) return shipments.Concat(new Shipment[] { shipment }).ToArray();
            shipments[i] = shipment;
            return shipments;
        }

        private static string Describe(Shipment[] shipments)
        {
            if (shipments.Length == 0) return "no shipments";
            return string.Join(", ", shipments.Select(s => "shipment " + s.EM_SHIPMENT_ID + " ("
                + s.Packages.Count(p => !p.PACKAGE_SCANNED_DATETIMEIsNull) + " of " + s.Packages.Length + " packages scanned)"));
        }

        private string WriteImage(string name, byte[] image)
        {
            string ext = image.Length > 1 && image[0] == 0x89 && image[1] == 'P' ? ".png" : image.Length > 1 && image[0] == 0xFF && image[1] == 0xD8 ? ".jpg" : ".img";
            Directory.CreateDirectory(DataFile("images"));
            string path = DataFile(Path.Combine("images", name + ext));
            for (int n = 2; File.Exists(path); n++) path = DataFile(Path.Combine("images", name + "_" + n + ext));
            File.WriteAllBytes(path, image);
            return Path.Combine("images", Path.GetFileName(path)) + " (" + image.Length + " bytes)";
        }

        private int Keep<T>(string file, T item)
        {
            List<T> kept = Load<List<T>>(file);
            kept.Add(item);
            Save(file, kept);
            return kept.Count;
        }

        private static T Read<T>(Stream body)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(body);
        }

        private T Load<T>(string file) where T : new()
        {
            if (!File.Exists(DataFile(file))) return new T();
            using (FileStream stream = File.OpenRead(DataFile(file))) return Read<T>(stream);
        }

        private void Save<T>(string file, T value)
        {
            using (FileStream stream = File.Create(DataFile(file)))
                new XmlSerializer(typeof(T)).Serialize(stream, value);
        }
    }
}
