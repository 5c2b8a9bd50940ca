using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Constants;
using PELVAVIO.Common.CompactFramework;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// Captures a document (a picture of it) for a shipment (entity type 100003) or package (100005),
    /// of one of the file types the configuration allows for that entity, and queues it on
    /// SCMDocUpload as an MBLSCMFile. The picture is taken as in Imaging.
    /// </summary>
    public class SCMDocCapture : Imaging
    {
        private ComboBox ddlType;

        private int m_entityId;
        private int m_entityTypeId;
        private int m_stopDetailInstanceId;

        public SCMDocCapture(MessageQueue mq, int entityId, int entityTypeId, int stopDetailInstanceId)
            : base(mq)
        {
            m_entityId = entityId;
            m_entityTypeId = entityTypeId;
            m_stopDetailInstanceId = stopDetailInstanceId;
            this.ddlType = new ComboBox();
            this.ddlType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ddlType.Location = new Point(96, 2);
            this.ddlType.Name = "ddlType";
            this.ddlType.Size = new Size(141, 22);
            this.ddlType.TabIndex = 0;
            this.Controls.Add(this.ddlType);
            lblShipment.Size = new Size(90, 20);
            lblShipment.Text = "File Type:";
            this.Name = "SCMDocCapture";
            this.Text = "Capture Document";
        }

        /// <summary>
        /// The file types allowed for a package, a stop or (any other entity) a shipment.
        /// </summary>
        protected override void LoadValues()
        {
            List<int> fileTypes = m_entityTypeId == TMS_TYPE.SHIPMENT_PACKAGE ? MatrixMobile.SCMPkg()
                : m_entityTypeId == (int)TradingPartner.EntityTypeIDs.Stop ? MatrixMobile.SCMStop() : MatrixMobile.SCMShip();
            foreach (int fileType in fileTypes)
                ddlType.Items.Add(fileType);
            if (ddlType.Items.Count > 0)
                ddlType.SelectedIndex = 0;
        }

        protected override string Send(byte[] image)
        {
            if (ddlType.SelectedItem == null)
                return "No document type is allowed here.";
            QueueDocument(image, (int)ddlType.SelectedItem);
            return null;
        }

        public void QueueDocument(byte[] image, int fileTypeId)
        {
            MBLSCMFile doc = new MBLSCMFile();
            doc.ENTITY_ID = m_entityId;
            doc.ENTITY_TYPE_ID = m_entityTypeId;
            doc.STOP_DETAIL_INSTANCE_ID = m_stopDetailInstanceId;
            doc.FILE_TYPE_ID = fileTypeId;
            doc.IMAGE = image;
            doc.CAPTURED_DATETIME = DateTime.Now;
            doc.AUTHOR = MatrixMobile.GetTripDriverId();
            doc.HANDHELD_DEVICE_ID = Utilities.GetDeviceId();
            m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_SCM_DOCUMENT_UPLOAD, SerializationUtility.Serialize(doc));
        }
    }
}
