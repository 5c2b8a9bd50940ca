using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
    /// <summary>
    /// Dispatcher for the DriverDisclaimerResp queue: sends the driver's answer to the disclaimer.
    /// </summary>
    public class DriverDisclaimerResp : IDispatch
    {
        public DriverDisclaimerResp() { }
        #region IDispatch Members
        public void HandleMessage(byte[] data)
        {
            DriverDisclaimerRespDoc doc = new DriverDisclaimerRespDoc();
            SerializationUtility.Deserialize(data, doc);
            Controller.SendDriverDisclaimerResp(doc);
        }
        #endregion
    }
}
