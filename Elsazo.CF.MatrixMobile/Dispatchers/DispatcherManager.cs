using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobile.Dispatchers
{
    /// <summary>
    /// Summary description for the Returns dispatcher
    /// </summary>
    public class Returns : IDispatch
    {
        /// <summary>
        /// Constructor for the dispatcher
        /// </summary>
        public Returns() { }

        #region IDispatch Members
        /// <summary>
        /// This function process a MBLReturnOrderDoc and creates a return order for it
        /// </summary>
        /// <param name="data">The serialized MQ data</param>
        public void HandleMessage(byte[] data)
        {
            // The document is created empty and then filled by Deserialize, so the target type
            // must be constructible without arguments and its fields are set from the queue bytes
            // rather than passed in.
            MBLReturnOrderDoc doc = new MBLReturnOrderDoc();
            SerializationUtility.Deserialize(data, doc);
            Controller.ReturnOrders(doc);
        }
        #endregion
    }

    /// <summary>
    /// Summary description for the ArriveStop dispatcher
    /// </summary>
    public class ArriveStop : IDispatch
    {
        /// <summary>
        /// Constructor for the dispatcher
        /// </summary>
        public ArriveStop() { }
        #region IDispatch Members
    
        /// <summary>
        /// This function process a StopUpdateDoc and sends the stop's arrival to the server
        /// </summary>
        /// <param name="data">The serialized MQ data</param>
        public void HandleMessage(byte[] data)
        {
            // The same pattern holds for each dispatcher: build an empty document, fill it from
            // the message bytes, then hand it to Controller. Deserialization must finish before
            // the Controller call, or the Controller would see an unfilled object.
            StopUpdateDoc doc = new StopUpdateDoc();
            SerializationUtility.Deserialize(data, doc);
            Controller.ArriveStop(doc);
        }
        #endregion
    }

    /// <summary>
    /// Handles a queued label alert by storing it through the Controller.
    /// </summary>
    public class LabelAlert : IDispatch
    {
        /// <summary>
        /// Constructor for the dispatcher
        /// </summary>
        public LabelAlert() { }
        #region IDispatch Members

        /// <summary>
        /// Processes a serialized LabelAlertObject from the message queue.
        /// </summary>
        public void HandleMessage(byte[] data)
        {
            LabelAlertObject labelAlert = new LabelAlertObject();
            SerializationUtility.Deserialize(data, labelAlert);
            // Unlike the other dispatchers, the fields are passed one by one instead of the whole
            // object, so a new field on LabelAlertObject is not stored unless it is added to this
            // call.
            Controller.InsertLabelAlert(labelAlert.Label, labelAlert.IsMaster, labelAlert.EntityId, labelAlert.LabelAlertType, labelAlert.AppFunction);
        }
        #endregion
    }

    /// <summary>
    /// Summary description for the SCMDocUpload dispatcher
    /// </summary>
    public class SCMDocUpload : IDispatch
    {
        /// <summary>
        /// Constructor for the dispatcher
        /// </summary>
        public SCMDocUpload() { }
        #region IDispatch Members

        /// <summary>
        /// This function process a MBLSCMFile and adds it to the SCM file list for delivery to wireless
        /// </summary>
        /// <param name="data">The serialized MQ data</param>
        public void HandleMessage(byte[] data)
        {
            MBLSCMFile doc = new MBLSCMFile();
            SerializationUtility.Deserialize(data, doc);
            Controller.SendSCMDocument(doc);
        }
        #endregion
    }
}
