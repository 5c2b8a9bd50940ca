/*
 * Queues upload documents for the current stop, handles the service buttons and runs the barcode
 * reader. ProcessAssetPickupUpload and ProcessUnpReturns each pick the pending items whose stop id
 * matches Stop. They serialize them onto a message queue and then rebuild their pending list
 * without those items, so items for other stops stay queued for later. The add and delete service
 * handlers refuse to act until IsStopArrived reports arrival, and refresh the list view
 * afterwards. The reader methods must run in order: InitReader creates the reader, StartRead
 * attaches the handler and submits a read, Reader_ScanNotify re-arms after each good scan,
 * StopRead detaches and flushes, and TermReader disposes.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Symbol.Generic;
using Symbol.Barcode;

using log4net;
using log4net.Config;

using PELVAVIO.Common.CompactFramework;

using Elsazo.CF.MatrixMobile.Dialogs;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.CF.MessageQueueManager;

#endregion

namespace Elsazo.CF.MatrixMobile.Dialogs
{
	#region Class StopDetails

	public partial class StopDetails : Form
	{
		#region Class Methods
	
		/// <summary>
		/// Does nothing when the list is null or empty or holds no container for this stop.
		/// Otherwise it queues one document with only this stop's containers. For example, with
		/// three pending containers, two of them for this stop, the document carries two and the
		/// list keeps one.
		/// </summary>
		private void ProcessAssetPickupUpload()
		{
			if(m_AssetContainers == null || m_AssetContainers.Count == 0)
				return;

			// This check keeps an empty pickup document from being queued.
			if(m_AssetContainers.Exists(delegate(Container o) 
				{ return o.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID; }) == false)
				return;

			MBLAssetPickupDoc assetsDoc = new MBLAssetPickupDoc();

			assetsDoc.AUTHOR = MatrixMobile.GetTripDriverId();
			assetsDoc.TRIP_INSTANCE_ID = Stop.TRIP_INSTANCE_ID;
			assetsDoc.HANDHELD_DEVICE_ID = Utilities.GetDeviceId();
			assetsDoc.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
			assetsDoc.LOCATION_ALIAS = Stop.LOCATION_ALIAS;
			assetsDoc.Container = 
				m_AssetContainers.FindAll(delegate(Container o) 
				{ return o.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID; }).ToArray();

			// The pending list is trimmed only after queuing, so if QueueMessage throws, the
			// containers stay pending.
			m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_ASSET_PICKUP, 
				SerializationUtility.Serialize(assetsDoc));

			List<Container> containersToSave = new List<Container>();
			
			foreach(Container containerAsset in m_AssetContainers)
			{
				if(containerAsset.STOP_DETAIL_INSTANCE_ID != Stop.STOP_DETAIL_INSTANCE_ID)
					containersToSave.Add(containerAsset);
			}
			// The field gets a new list holding the kept containers rather than being edited while
			// it is enumerated.
			m_AssetContainers = new List<Container>();
			m_AssetContainers.AddRange(containersToSave);
		}
	
		/// <summary>
		/// m_ReturnShipment must not be null. Unlike the asset upload there is no guard, so a
		/// returns document is queued even when no shipment belongs to this stop, with an empty
		/// shipment array.
		/// </summary>
		private void ProcessUnpReturns()
		{
			MBLReturnOrderDoc returns = new MBLReturnOrderDoc();
			returns.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
			returns.AUTHOR = MatrixMobile.GetTripDriverId();
			returns.TRIP_INSTANCE_ID = Stop.TRIP_INSTANCE_ID;
			returns.HANDHELD_DEVICE_ID = Utilities.GetDeviceId();
			returns.STOP_DETAIL_INSTANCE_ID = Stop.STOP_DETAIL_INSTANCE_ID;
			returns.SHIP_FROM_ALIAS = Stop.LOCATION_ALIAS;

			foreach(MBLReturnShipment shipment in m_ReturnShipment)
			{
				// This stop's shipments get the stop's actual departure time before they are
				// serialized, but only once a departure has been recorded.
				if(shipment.ORIGIN_STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID
					&& Stop.ACTUAL_DEPART_DATETIMEIsNull == false)
				{
					shipment.PICKUP_DATETIME = Stop.ACTUAL_DEPART_DATETIME;
				}

				// Every pending shipment's destination alias is added to the shared MatrixMobile
				// list, including shipments from other stops, and each alias is added only once.
				if(!MatrixMobile.m_returnOrderStopList.Contains(shipment.SHIP_TO_ALIAS))
				{
					MatrixMobile.m_returnOrderStopList.Add(shipment.SHIP_TO_ALIAS);
				}
			}

			returns.MBLReturnShipments = 
				m_ReturnShipment.FindAll(delegate(MBLReturnShipment o) 
				{ return o.ORIGIN_STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID; }).ToArray();

			m_MessageQueue.QueueMessage(MatrixMobile.QUEUENAME_RETURNS, 
				SerializationUtility.Serialize(returns));
			
			// Get rid of any returns that we just saved, so we don't send them again
			List<MBLReturnShipment> shipmentsToKeep = new List<MBLReturnShipment>();
			
			// The list holds the returns from other stops, which stay pending;
			// this stop's returns are the ones removed.
			foreach(MBLReturnShipment shipment in m_ReturnShipment)
			{
				if(shipment.ORIGIN_STOP_DETAIL_INSTANCE_ID != Stop.STOP_DETAIL_INSTANCE_ID)
					shipmentsToKeep.Add(shipment);
			}
			m_ReturnShipment = new List<MBLReturnShipment>();
			m_ReturnShipment.AddRange(shipmentsToKeep);
		}
		
		#endregion

		#region Event Handlers

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		private void btnAddService_Click(object sender, EventArgs e)
		{
			// Services can only be edited after arrival. The list is refreshed only when the
			// dialog returns OK.
			if (IsStopArrived() == false)
			{
				MessageBox.Show("You cannot work with services until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}

			using (VAS dlg = new VAS(Stop))
			{
				dlg.ShowDialog();

				if(dlg.DialogResult == DialogResult.OK)
				{
					PopulateValueAddedServices();
				}
			}
		}
		
		private void btnDeleteService_Click(object sender, EventArgs e)
		{
			if (IsStopArrived() == false)
			{
				MessageBox.Show("You cannot work with services until you have arrived the stop!", "Stop Not Arrived", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}

			// FocusedItem is used rather than the selection, so the item with focus is the one
			// acted on.
			if(lvStopServices.FocusedItem != null)
			{
				ListViewItem item = lvStopServices.FocusedItem;

				//--If no tag, then user added this in HH, otherwise don't allow it to be deleted.
				if(item.Tag != null)
				{
					MessageBox.Show("You cannot delete a service that was not created on the handheld.",
					"Cannot Delete Service", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					
					return;
				}

				// The item text is compared with the code that each instance's SERVICE_ID maps to.
				// Every instance with that code is removed, so two instances sharing one code both
				// go.
				string serviceId = item.Text;
				List<ServiceInstance> serviceInstanceCollection = new List<ServiceInstance>();

				foreach(ServiceInstance instance in Stop.SERVICE_INSTANCES)
				{
					if(MatrixMobile.GetServiceCodeforServiceId(instance.SERVICE_ID) == serviceId)
					{
					}
					else
					{
						serviceInstanceCollection.Add(instance);
					}
				}

				// Replaces the whole array with the kept instances; PopulateValueAddedServices
				// then redraws the view from it.
				Stop.SERVICE_INSTANCES = serviceInstanceCollection.ToArray();

				PopulateValueAddedServices();
			}
			else
			{
				MessageBox.Show("Please select a service to delete.",
					"Select a Service", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
		}

		#endregion

		#region Symbol Barcode Reader Methods

		/// <summary>
		/// Returns false both on failure and when a reader already exists. The handler is only
		/// created here and is attached later in StartRead. On an exception, TermReader clears
		/// whatever was partly built.
		/// </summary>
		private bool InitReader()
		{
			if (m_Reader != null)
				return false;

			try
			{
				// Create reader class, using the configured scanner.
				m_Reader = new Reader(MatrixMobile.Scanner);

				// Create reader data.
				m_ReaderData = new ReaderData(
					ReaderDataTypes.Text,
					ReaderDataLengths.DefaultText);

				// Attach scanner event to event-handler
				this.ScanEventHandler = new EventHandler(Reader_ScanNotify);

				// Enable reader.
				m_Reader.Actions.Enable();

				// When reader is enabled, returns true.
				return true;
			}
			catch (Exception e)
			{
				log.Error( "Error Initializing Reader: " + e.Message);
				TermReader();
				return false;
			}
		}

		/// <summary>
		/// Each field is checked and set to null, so a second call, or a call after a failed
		/// InitReader, does nothing more.
		/// </summary>
		private void TermReader()
		{
			if (m_Reader != null)
			{
				m_Reader.Actions.Disable();
				m_Reader.Dispose();
				m_Reader = null;
			}

			if (m_ReaderData != null)
			{
				m_ReaderData.Dispose();
				m_ReaderData = null;
			}
		}

		/// <summary>
		/// Does nothing unless InitReader succeeded. Removing the handler before adding it keeps it
		/// attached only once.
		/// </summary>
		private void StartRead()
		{
			if ((m_Reader != null) && (m_ReaderData != null))
			{
				// Submit a read; the handler is attached once however often a read is submitted.
				m_Reader.ReadNotify -= this.ScanEventHandler;
				m_Reader.ReadNotify += this.ScanEventHandler;
				m_Reader.Actions.Read(m_ReaderData);
			}
		}

		/// <summary>
		/// StartRead attaches the handler again for the next read.
		/// </summary>
		private void StopRead()
		{
			if (m_Reader != null)
			{
				// Reset the read, which cancels any pending reads.
				m_Reader.ReadNotify -= this.ScanEventHandler;
				m_Reader.Actions.Flush();
			}
		}

		/// <summary>
		/// A successful scan is passed to HandleData and a new read is submitted. On any other
		/// result no read is submitted, so scanning stops until StartRead is called again.
		/// </summary>
		private void Reader_ScanNotify(System.Object sender, EventArgs e)
		{
			ReaderData readerData = m_Reader.GetNextReaderData();

			if (readerData.Result == Results.SUCCESS)
			{
				// We have completed a successful scan
				this.HandleData(readerData);

				// Listen for the next read
				StartRead();
			}
		}

		#endregion
	}
	#endregion
}
