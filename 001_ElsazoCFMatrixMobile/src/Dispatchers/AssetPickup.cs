using Elsazo.CF.Logging.Attributes;
using Elsazo.CF.MessageQueueManager;
using Elsazo.CF.MatrixMobile.ViewControllers;
using log4net;
using Symbol.Audio.Pcm;
using PELVAVIO.Common.CompactFramework;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
	/// <summary>
	/// Dispatcher for messages on the AssetPickup queue.
	/// </summary>
	public class AssetPickup : IDispatch
	{
		public AssetPickup()
		{
		}
		public void HandleMessage(byte[] data)
		{
			MBLAssetPickupDoc doc = new MBLAssetPickupDoc();
			// Fills the empty doc from the queued bytes before the pickup is recorded.
			SerializationUtility.Deserialize(data, doc);
			Controller.PickupContainer(doc);
		}
	}
}
