/*
 * Decodes raw message bytes into a shipment pickup document and passes it to the controller for
 * pickup processing.
 */
using PELVAVIO.Common.CompactFramework;


using Elsazo.MatrixMobile.CF.DomainObjects;

using Elsazo.CF.MessageQueueManager;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
	public class ShipmentPickup : IDispatch
	{
		public ShipmentPickup() {}
		#region IDispatch Members

		public void HandleMessage(byte[] data)
		{
		
			ShipmentPickupDoc pickupDoc = new ShipmentPickupDoc();
			// The bytes are read into the document instance created just above.
			SerializationUtility.Deserialize(data, pickupDoc);
			Controller.ProcessShipmentPickups(pickupDoc);
		}

		#endregion
	}
}
