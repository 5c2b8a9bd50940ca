/*
 * Deserializes each incoming byte message into a new MBLAssetPickupDoc and passes that document to
 * Controller.PickupContainer.
 */
using Elsazo.CF.MessageQueueManager;
using log4net;
using PELVAVIO.Common.CompactFramework;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
	public class AssetPickup : IDispatch
	{
		public AssetPickup()
		{
		}
		public void HandleMessage(byte[] data)
		{
			MBLAssetPickupDoc doc = new MBLAssetPickupDoc();
			SerializationUtility.Deserialize(data, doc);
			Controller.PickupContainer(doc);
		}
	}
}
