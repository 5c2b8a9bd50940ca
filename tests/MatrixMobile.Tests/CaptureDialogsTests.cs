using System;
using System.Collections.Generic;
using System.IO;
using Elsazo.CF.MatrixMobile.Dialogs;
using Elsazo.CF.MessageQueueManager;
using Elsazo.MatrixMobile.CF.DomainObjects;
using PELVAVIO.Common.CompactFramework;
using Xunit;
using MM = Elsazo.CF.MatrixMobile.MatrixMobile;

namespace MatrixMobile.Tests
{
    public class CaptureDialogsTests
    {
        private class Keeper : IDispatch
        {
            public List<byte[]> Messages = new List<byte[]>();
            public void HandleMessage(byte[] data) { Messages.Add(data); }
        }

        private static Stop UseStop()
        {
            StopDetails.Stop = new Stop { STOP_DETAIL_INSTANCE_ID = 5, LOCATION_ALIAS = "STORE" };
            return StopDetails.Stop;
        }

        [Fact]
        public void ImageAndDocumentReachTheQueueWithTheIdsGiven()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mq-" + Guid.NewGuid().ToString("N"));
            MessageQueue queue = new MessageQueue(folder);
            Keeper images = new Keeper(), documents = new Keeper();
            queue.RegisterDispatcher("ImageCapture", images);
            queue.RegisterDispatcher("SCMDocUpload", documents);
            byte[] picture = { 1, 2, 3 };
            using (Imaging dlg = new Imaging(queue, 7, null, 9))
                dlg.QueueImage(picture);
            using (SCMDocCapture dlg = new SCMDocCapture(queue, 11, 100005, 5))
                dlg.QueueDocument(picture, 42);
            Assert.Equal(2, queue.SendPending());

            ShipmentImageCapture image = new ShipmentImageCapture();
            SerializationUtility.Deserialize(images.Messages[0], image);
            Assert.Equal(7, image.EM_SHIPMENT_ID);
            Assert.True(image.EM_SHIPMENT_DETAIL_IDIsNull);
            Assert.False(image.EM_SHIPMENT_PACKAGE_IDIsNull);
            Assert.Equal(9, image.EM_SHIPMENT_PACKAGE_ID);
            Assert.Equal(picture, image.IMAGE);
            MBLSCMFile doc = new MBLSCMFile();
            SerializationUtility.Deserialize(documents.Messages[0], doc);
            Assert.Equal(new[] { 11, 100005, 5, 42 }, new[] { doc.ENTITY_ID, doc.ENTITY_TYPE_ID, doc.STOP_DETAIL_INSTANCE_ID, doc.FILE_TYPE_ID });
            Assert.Equal(picture, doc.IMAGE);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ServiceIsAddedToTheStopEachTimeAsAHandheldEntry()
        {
            Stop stop = new Stop { SERVICE_INSTANCES = new[] { new ServiceInstance { SERVICE_ID = 1 } } };
            Service liftgate = new Service { SERVICE_ID = 2, SERVICE_CODE = "LG" };
            using (VAS dlg = new VAS(stop))
            {
                Assert.Null(dlg.AddService(liftgate));
                Assert.Null(dlg.AddService(liftgate));
                Assert.NotNull(dlg.AddService(null));
            }
            Assert.Equal(3, stop.SERVICE_INSTANCES.Length);
            Assert.Equal(2, stop.SERVICE_INSTANCES[1].SERVICE_ID);
            Assert.Equal("Y", stop.SERVICE_INSTANCES[1].MANUAL_ENTRY);
        }

        [Fact]
        public void ReturnIsAddedToTheListOnlyWhenComplete()
        {
            UseStop();
            StopDetails.m_ReturnShipment = new List<MBLReturnShipment>();
            MM.CurrentUserCustomers = new List<CustomerName> { new CustomerName { CUSTOMER_ID = 30, NAME = "Acme" } };
            using (ReturnShipment dlg = new ReturnShipment())
            {
                Assert.Null(dlg.AddReturn(" RO1 ", "Acme", "DC", 2, 1));
                Assert.NotNull(dlg.AddReturn("RO1", "Acme", "DC", 1, 0));
                Assert.NotNull(dlg.AddReturn("RO2", "Nobody", "DC", 1, 0));
                Assert.NotNull(dlg.AddReturn("RO2", "Acme", null, 1, 0));
                Assert.NotNull(dlg.AddReturn("RO2", "Acme", "DC", 0, 0));
            }
            MBLReturnShipment added = Assert.Single(StopDetails.m_ReturnShipment);
            Assert.Equal("RO1", added.RETURN_ORDER_NUMBER);
            Assert.Equal(new[] { 5, 30 }, new[] { added.ORIGIN_STOP_DETAIL_INSTANCE_ID, added.CUSTOMER_ID });
            Assert.Equal("DC", added.SHIP_TO_ALIAS);
            Assert.Equal(3, added.MBLReturnPackages.Length);
            Assert.Single(added.MBLReturnPackages, p => p.CONTAINMENT_TYPE_ID == 10004);
        }

        [Fact]
        public void SurveyAnsweredIsCompleteOnceForTheStop()
        {
            UseStop();
            StopDetails.srvyInstances = new List<MBLSurveyInstance> { new MBLSurveyInstance { STOP_DETAIL_INSTANCE_ID = 6, SCM_SURVEY_TEMPLATE_ID = 3 } };
            using (Surveys dlg = new Surveys(new MBLSurveyTemplate { SCM_SURVEY_TEMPLATE_ID = 3, SURVEY_NAME = "Consignee" }))
            {
                dlg.Complete();
                dlg.Complete();
            }
            Assert.Equal(2, StopDetails.srvyInstances.Count);
            MBLSurveyInstance answered = StopDetails.srvyInstances[1];
            Assert.Equal(new[] { 5, 3 }, new[] { answered.STOP_DETAIL_INSTANCE_ID, answered.SCM_SURVEY_TEMPLATE_ID });
            Assert.True(answered.SURVEY_COMPLETE);
            Assert.False(StopDetails.srvyInstances[0].SURVEY_COMPLETE);
        }
    }
}
