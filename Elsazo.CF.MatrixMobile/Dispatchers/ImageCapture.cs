/*
 * Decodes raw message bytes into a shipment image capture and passes it to the controller to send.
 */
using PELVAVIO.Common.CompactFramework;


using Elsazo.MatrixMobile.CF.DomainObjects;

using Elsazo.CF.MessageQueueManager;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
	public class ImageCapture : IDispatch
	{
		public ImageCapture() {}
		#region IDispatch Members

		public void HandleMessage(byte[] data)
		{
		
			ShipmentImageCapture ic = new ShipmentImageCapture();
			// The bytes are read into the instance created just above.
			SerializationUtility.Deserialize(data, ic);
			Controller.SendShipmentPicture(ic);
		}

		#endregion
	}
}
