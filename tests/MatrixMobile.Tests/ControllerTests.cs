using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Elsazo.CF.MatrixMobile;
using Elsazo.CF.MatrixMobile.Dispatchers;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;
using Xunit;

namespace MatrixMobile.Tests
{
    public class ControllerTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "srv-" + Guid.NewGuid().ToString("N"));
        private readonly MatrixServer.Server m_Server;

        // The server stand-in runs in-process on a free port, on a copy of its data.
        public ControllerTests()
        {
            Directory.CreateDirectory(Path.Combine(m_Folder, "data"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
                File.Copy(file, Path.Combine(m_Folder, "data", Path.GetFileName(file)));
            int port = FreePort();
            m_Server = new MatrixServer.Server(Path.Combine(m_Folder, "data"), port);
            m_Server.Log = TextWriter.Null;
            m_Server.Start();
            ConfigurationManager.ServerUrl = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            m_Server.Stop();
            Directory.Delete(m_Folder, true);
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Theory]
        [InlineData("driver@example.com", true)]
        [InlineData("driver@example", false)]
        public void EmailValidatorNeedsNameAtDomainWithADot(string email, bool valid)
        {
            Assert.Equal(valid, Controller.EmailValidator(email));
        }

        [Fact]
        public void SignInAcceptsKnownUsersAndRefusesOthers()
        {
            int profileId;
            CustomerName[] customers;
            Assert.True(Controller.SignIn("driver1", "pass1", out profileId, out customers));
            Assert.Equal(501, profileId);
            Assert.Equal(new[] { 1, 2 }, customers.Select(c => c.CUSTOMER_ID));
            Assert.False(Controller.SignIn("driver1", "wrong", out profileId, out customers));
            Assert.Equal(Int32.MinValue, profileId);
            Assert.Empty(customers);
        }

        private static MessageQueue NewQueue(string folder)
        {
            MessageQueue queue = new MessageQueue(folder);
            queue.RegisterDispatcher("ArriveStop", new ArriveStop());
            queue.RegisterDispatcher("DepartStop", new DepartStop());
            queue.RegisterDispatcher("StopETA", new StopETAUpdate());
            queue.RegisterDispatcher("StopETD", new StopETD());
            queue.RegisterDispatcher("ShipmentDelivery", new ShipmentDelivery());
            queue.RegisterDispatcher("ShipmentPickup", new ShipmentPickup());
            queue.RegisterDispatcher("ShipmentPickupSched", new ShipmentPickup());
            queue.RegisterDispatcher("GPSUpdate", new GPSUpdate());
            queue.RegisterDispatcher("LabelAlert", new LabelAlert());
            queue.RegisterDispatcher("AssetPickup", new AssetPickup());
            queue.RegisterDispatcher("Returns", new Returns());
            queue.RegisterDispatcher("ImageCapture", new ImageCapture());
            queue.RegisterDispatcher("SCMDocUpload", new SCMDocUpload());
            return queue;
        }

        [Fact]
        public void EachDispatcherSendsItsQueuedMessageAndTheServerRecordsIt()
        {
            DateTime arrived = new DateTime(2026, 12, 15, 8, 5, 0), departed = arrived.AddHours(1), eta = arrived.AddHours(3), etd = eta.AddMinutes(40);
            MBLTripDoc trip = Controller.GetTrip("1001", 0);
            Stop pickupStop = trip.STOPS[0], deliveryStop = trip.STOPS[1];
            MessageQueue queue = NewQueue(Path.Combine(m_Folder, "queue"));

            queue.QueueMessage("ArriveStop", SerializationUtility.Serialize(new StopUpdateDoc { STOP_DETAIL_INSTANCE_ID = 2001, ACTUAL_ARRIVAL_DATETIME = arrived }));
            queue.QueueMessage("DepartStop", SerializationUtility.Serialize(new StopUpdateDoc { STOP_DETAIL_INSTANCE_ID = 2001, ACTUAL_DEPARTURE_DATETIME = departed }));
            queue.QueueMessage("StopETA", SerializationUtility.Serialize(new StopUpdateDoc { STOP_DETAIL_INSTANCE_ID = 2002, ETA_DATETIME = eta }));
            queue.QueueMessage("StopETD", SerializationUtility.Serialize(new StopUpdateDoc { STOP_DETAIL_INSTANCE_ID = 2002, ETD_DATETIME = etd }));
            deliveryStop.DELIVERY_SHIPMENTS[0].Packages[0].PACKAGE_SCANNED_DATETIME = etd;
            queue.QueueMessage("ShipmentDelivery", SerializationUtility.Serialize(new ShipmentDeliveryDoc { STOP_DETAIL_INSTANCE_ID = 2002, DELIVERY_DATETIME = etd, SHIPMENTS = deliveryStop.DELIVERY_SHIPMENTS }));
            queue.QueueMessage("ShipmentPickup", SerializationUtility.Serialize(new ShipmentPickupDoc { ORIGIN_STOP_DETAIL_INSTANCE_ID = 2001, PICKUP_DATETIME = departed, SHIPMENTS = pickupStop.PICKUP_SHIPMENTS }));
            queue.QueueMessage("ShipmentPickupSched", SerializationUtility.Serialize(new ShipmentPickupDoc { ORIGIN_STOP_DETAIL_INSTANCE_ID = 2001, PICKUP_DATETIME = departed, SHIPMENTS = pickupStop.PICKUP_SHIPMENTS_SCHED }));
            queue.QueueMessage("GPSUpdate", SerializationUtility.Serialize(new GPSObject(1001, arrived, 41.52m, -88.08m, "driver1")));
            queue.QueueMessage("LabelAlert", SerializationUtility.Serialize(new LabelAlertObject("PKG-404", false, 301, TradingPartner.EntityTypeIDs.Stop, MBLLabelAlertTypeEnum.LPNNotFound)));
            queue.QueueMessage("AssetPickup", SerializationUtility.Serialize(new MBLAssetPickupDoc { STOP_DETAIL_INSTANCE_ID = 2001, Container = new[] { new Container { ID_NUMBER = "CHS-300" } } }));
            queue.QueueMessage("Returns", SerializationUtility.Serialize(new MBLReturnOrderDoc { STOP_DETAIL_INSTANCE_ID = 2003, MBLReturnShipments = new[] { new MBLReturnShipment { RETURN_ORDER_NUMBER = "RO-1" } } }));
            queue.QueueMessage("ImageCapture", SerializationUtility.Serialize(new ShipmentImageCapture { EM_SHIPMENT_ID = 5001, IMAGE = new byte[] { 0x89, (byte)'P', 1 } }));
            queue.QueueMessage("SCMDocUpload", SerializationUtility.Serialize(new MBLSCMFile { STOP_DETAIL_INSTANCE_ID = 2002, IMAGE = new byte[] { 0xFF, 0xD8, 2 } }));

            Assert.Equal(13, queue.SendPending());
            trip = Controller.GetTrip("1001", 0);
            Assert.Equal(arrived, trip.STOPS[0].ACTUAL_ARRV_DATETIME);
            Assert.Equal(departed, trip.STOPS[0].ACTUAL_DEPART_DATETIME);
            Assert.Equal(eta, trip.STOPS[1].SCHED_ARRV_DATETIME);
            Assert.Equal(etd, trip.STOPS[1].SCHED_DEPART_DATETIME);
            Assert.Equal(etd, trip.STOPS[1].DELIVERY_SHIPMENTS[0].DELIVERY_DATETIME);
            Assert.False(trip.STOPS[1].DELIVERY_SHIPMENTS[0].Packages[0].PACKAGE_SCANNED_DATETIMEIsNull);
            Assert.Equal(departed, trip.STOPS[0].PICKUP_SHIPMENTS[0].PICKUP_DATETIME);
            Assert.Equal(departed, trip.STOPS[0].PICKUP_SHIPMENTS_SCHED[0].PICKUP_DATETIME);
            foreach (string kept in new[] { "gps.xml", "labelalerts.xml", "assets.xml", "returns.xml", "images/shipment5001.png", "images/scm_stop2002_type0_0.jpg" })
                Assert.True(File.Exists(m_Server.DataFile(kept)), kept);
        }

        [Fact]
        public void WithNoServerStatusIsFalseAndAQueuedMessageStays()
        {
            Assert.True(Controller.ServerStatus(true, false));
            m_Server.Stop();
            ConfigurationManager.ServerUrl = "http://127.0.0.1:" + FreePort() + "/";
            Assert.False(Controller.ServerStatus(true, false));
            Assert.False(Controller.CheckCommunication());
            MessageQueue queue = NewQueue(Path.Combine(m_Folder, "queue"));
            queue.QueueMessage("ArriveStop", SerializationUtility.Serialize(new StopUpdateDoc { STOP_DETAIL_INSTANCE_ID = 2001 }));
            Assert.Equal(0, queue.SendPending());
            Assert.Equal(1, queue.GetPendingMessageCount());
        }
    }
}
