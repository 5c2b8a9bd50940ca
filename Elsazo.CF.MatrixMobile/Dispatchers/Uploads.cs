using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
    /// <summary>
    /// Dispatcher for the DepartStop queue: sends the stop departure.
    /// </summary>
    public class DepartStop : IDispatch
    {
        public DepartStop() { }
        #region IDispatch Members
        public void HandleMessage(byte[] data)
        {
            StopUpdateDoc doc = new StopUpdateDoc();
            SerializationUtility.Deserialize(data, doc);
            Controller.DepartStop(doc);
        }
        #endregion
    }

    /// <summary>
    /// Dispatcher for the StopETD queue: sends the stop's new ETD.
    /// </summary>
    public class StopETD : IDispatch
    {
        public StopETD() { }
        #region IDispatch Members
        public void HandleMessage(byte[] data)
        {
            StopUpdateDoc doc = new StopUpdateDoc();
            SerializationUtility.Deserialize(data, doc);
            Controller.UpdateETD(doc);
        }
        #endregion
    }

    /// <summary>
    /// Dispatcher for the ShipmentDelivery queue: sends the delivered shipments of a stop.
    /// </summary>
    public class ShipmentDelivery : IDispatch
    {
        public ShipmentDelivery() { }
        #region IDispatch Members
        public void HandleMessage(byte[] data)
        {
            ShipmentDeliveryDoc doc = new ShipmentDeliveryDoc();
            SerializationUtility.Deserialize(data, doc);
            Controller.ProcessShipmentDeliveries(doc);
        }
        #endregion
    }

    /// <summary>
    /// Dispatcher for the GPSUpdate queue: sends one GPS fix.
    /// </summary>
    public class GPSUpdate : IDispatch
    {
        public GPSUpdate() { }
        #region IDispatch Members
        public void HandleMessage(byte[] data)
        {
            GPSObject gps = new GPSObject();
            SerializationUtility.Deserialize(data, gps);
            Controller.UpdateGPS(gps);
        }
        #endregion
    }
}
