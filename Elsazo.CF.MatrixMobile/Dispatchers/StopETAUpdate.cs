using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;

using Elsazo.CF.MessageQueueManager;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
    public class StopETAUpdate : IDispatch
    {
        public StopETAUpdate() {}

        /// <summary>
        /// Deserializes first, so the ETA update only ever sees a populated StopUpdateDoc.
        /// </summary>
        public void HandleMessage(byte[] data)
        {
            StopUpdateDoc doc = new StopUpdateDoc();
            // Fills the freshly created doc in place from the raw message bytes.
            SerializationUtility.Deserialize(data, doc);
            Controller.UpdateETA(doc);
        }
    }
}
