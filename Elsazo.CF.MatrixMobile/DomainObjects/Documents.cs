/*
 * Each class keeps its data in private fields behind plain properties and implements
 * IBinarySerializable explicitly, so Serialize and Deserialize can only be called through the
 * interface, as BinaryFields does through its generic constraint. Serialize writes the fields with
 * no names or tags, and Deserialize reads them back in exactly that sequence. The two methods must
 * therefore change together, and any reordering, insertion or type change makes previously written
 * streams unreadable. Strings, byte arrays and nested arrays go through BinaryFields, which adds
 * null flags and counts and recurses into each element's Serialize, so a document and all its
 * children form one continuous stream. DateTime values travel as Ticks only, so each one reads
 * back with Kind Unspecified.
 */
using System;
using System.IO;
using PELVAVIO.Common.CompactFramework;

// The documents queued for the server and the types nested in them; each writes and reads its fields in a fixed order.
namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    /// <summary>
    /// The largest document: an id, four timestamps, five strings, two ints, then five nested
    /// arrays written in that order after the scalar fields. The arrays start empty rather than
    /// null, so a fresh instance writes each one as a false null flag followed by a count of zero.
    /// </summary>
    public class StopUpdateDoc : IBinarySerializable
    {
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private DateTime m_ACTUAL_ARRIVAL_DATETIME;
        public DateTime ACTUAL_ARRIVAL_DATETIME { get { return m_ACTUAL_ARRIVAL_DATETIME; } set { m_ACTUAL_ARRIVAL_DATETIME = value; } }
        private DateTime m_ACTUAL_DEPARTURE_DATETIME;
        public DateTime ACTUAL_DEPARTURE_DATETIME { get { return m_ACTUAL_DEPARTURE_DATETIME; } set { m_ACTUAL_DEPARTURE_DATETIME = value; } }
        private DateTime m_ETA_DATETIME;
        public DateTime ETA_DATETIME { get { return m_ETA_DATETIME; } set { m_ETA_DATETIME = value; } }
        private DateTime m_ETD_DATETIME;
        public DateTime ETD_DATETIME { get { return m_ETD_DATETIME; } set { m_ETD_DATETIME = value; } }
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_EQUIPMENT_ID;
        public string HANDHELD_EQUIPMENT_ID { get { return m_HANDHELD_EQUIPMENT_ID; } set { m_HANDHELD_EQUIPMENT_ID = value; } }
        private string m_POWER_UNIT_NUMBER;
        public string POWER_UNIT_NUMBER { get { return m_POWER_UNIT_NUMBER; } set { m_POWER_UNIT_NUMBER = value; } }
        private string m_CONVEYANCE_ID_NUMBER;
        public string CONVEYANCE_ID_NUMBER { get { return m_CONVEYANCE_ID_NUMBER; } set { m_CONVEYANCE_ID_NUMBER = value; } }
        private string m_COMMENTS;
        public string COMMENTS { get { return m_COMMENTS; } set { m_COMMENTS = value; } }
        private int m_REASON_CODE;
        public int REASON_CODE { get { return m_REASON_CODE; } set { m_REASON_CODE = value; } }
        private int m_BUSINESS_UNIT_ID;
        public int BUSINESS_UNIT_ID { get { return m_BUSINESS_UNIT_ID; } set { m_BUSINESS_UNIT_ID = value; } }
        /// <summary>
        /// Assigning null through the setter is allowed: it is written as a true null flag and
        /// reads back as null, not as an empty array.
        /// </summary>
        private MBLConveyanceTransaction[] m_ConveyanceTransaction = new MBLConveyanceTransaction[0];
        public MBLConveyanceTransaction[] ConveyanceTransaction { get { return m_ConveyanceTransaction; } set { m_ConveyanceTransaction = value; } }
        private MBLSurveyInstance[] m_SURVEYS = new MBLSurveyInstance[0];
        public MBLSurveyInstance[] SURVEYS { get { return m_SURVEYS; } set { m_SURVEYS = value; } }
        private StopSignature[] m_SIGNATURES = new StopSignature[0];
        public StopSignature[] SIGNATURES { get { return m_SIGNATURES; } set { m_SIGNATURES = value; } }
        private ServiceInstance[] m_SERVICES = new ServiceInstance[0];
        public ServiceInstance[] SERVICES { get { return m_SERVICES; } set { m_SERVICES = value; } }
        private MBLStopAudit[] m_STOP_AUDITS = new MBLStopAudit[0];
        public MBLStopAudit[] STOP_AUDITS { get { return m_STOP_AUDITS; } set { m_STOP_AUDITS = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads the same sequence Serialize writes. A stream with a different layout is not
        /// detected. It throws EndOfStreamException only if it runs out of bytes; otherwise the
        /// fields simply take whatever bytes fall at their positions.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            // Ticks are turned back into a DateTime of Kind Unspecified. For example, a value set
            // as UTC returns with the same clock time but no longer marked UTC.
            m_ACTUAL_ARRIVAL_DATETIME = new DateTime(br.ReadInt64());
            m_ACTUAL_DEPARTURE_DATETIME = new DateTime(br.ReadInt64());
            m_ETA_DATETIME = new DateTime(br.ReadInt64());
            m_ETD_DATETIME = new DateTime(br.ReadInt64());
            m_AUTHOR = BinaryFields.ReadString(br);
            m_HANDHELD_EQUIPMENT_ID = BinaryFields.ReadString(br);
            m_POWER_UNIT_NUMBER = BinaryFields.ReadString(br);
            m_CONVEYANCE_ID_NUMBER = BinaryFields.ReadString(br);
            m_COMMENTS = BinaryFields.ReadString(br);
            m_REASON_CODE = br.ReadInt32();
            m_BUSINESS_UNIT_ID = br.ReadInt32();
            // Each array replaces the field outright. A null flag in the stream leaves the
            // property null rather than empty, so code using a deserialized document must allow
            // for null arrays.
            m_ConveyanceTransaction = BinaryFields.ReadArray<MBLConveyanceTransaction>(br);
            m_SURVEYS = BinaryFields.ReadArray<MBLSurveyInstance>(br);
            m_SIGNATURES = BinaryFields.ReadArray<StopSignature>(br);
            m_SERVICES = BinaryFields.ReadArray<ServiceInstance>(br);
            m_STOP_AUDITS = BinaryFields.ReadArray<MBLStopAudit>(br);
        }

        /// <summary>
        /// The order here is the wire layout. A new field has to be added at the same position in
        /// both this method and Deserialize.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            // Only the tick count is written. An unassigned DateTime writes 0 and reads back as
            // DateTime.MinValue.
            bw.Write(m_ACTUAL_ARRIVAL_DATETIME.Ticks);
            bw.Write(m_ACTUAL_DEPARTURE_DATETIME.Ticks);
            bw.Write(m_ETA_DATETIME.Ticks);
            bw.Write(m_ETD_DATETIME.Ticks);
            // A null string is written as a single true flag with no body, so null and empty
            // strings stay distinct on the wire.
            BinaryFields.WriteString(bw, m_AUTHOR);
            BinaryFields.WriteString(bw, m_HANDHELD_EQUIPMENT_ID);
            BinaryFields.WriteString(bw, m_POWER_UNIT_NUMBER);
            BinaryFields.WriteString(bw, m_CONVEYANCE_ID_NUMBER);
            BinaryFields.WriteString(bw, m_COMMENTS);
            bw.Write(m_REASON_CODE);
            bw.Write(m_BUSINESS_UNIT_ID);
            // Each element writes its own fields inline right after the count, so every nested
            // document's layout is part of this one.
            BinaryFields.WriteArray(bw, m_ConveyanceTransaction);
            BinaryFields.WriteArray(bw, m_SURVEYS);
            BinaryFields.WriteArray(bw, m_SIGNATURES);
            BinaryFields.WriteArray(bw, m_SERVICES);
            BinaryFields.WriteArray(bw, m_STOP_AUDITS);
        }
        #endregion
    }

    /// <summary>
    /// Ties an array of shipments to a stop and a trip at one delivery time. The scalar header
    /// comes first and the shipment array comes last.
    /// </summary>
    public class ShipmentDeliveryDoc : IBinarySerializable
    {
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_EQUIPMENT_ID;
        public string HANDHELD_EQUIPMENT_ID { get { return m_HANDHELD_EQUIPMENT_ID; } set { m_HANDHELD_EQUIPMENT_ID = value; } }
        private int m_BUSINESS_UNIT_ID;
        public int BUSINESS_UNIT_ID { get { return m_BUSINESS_UNIT_ID; } set { m_BUSINESS_UNIT_ID = value; } }
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private DateTime m_DELIVERY_DATETIME;
        public DateTime DELIVERY_DATETIME { get { return m_DELIVERY_DATETIME; } set { m_DELIVERY_DATETIME = value; } }
        private Shipment[] m_SHIPMENTS = new Shipment[0];
        public Shipment[] SHIPMENTS { get { return m_SHIPMENTS; } set { m_SHIPMENTS = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads two strings, three ints, ticks, then the array, mirroring Serialize.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_AUTHOR = BinaryFields.ReadString(br);
            m_HANDHELD_EQUIPMENT_ID = BinaryFields.ReadString(br);
            m_BUSINESS_UNIT_ID = br.ReadInt32();
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_TRIP_INSTANCE_ID = br.ReadInt32();
            m_DELIVERY_DATETIME = new DateTime(br.ReadInt64());
            // ReadArray requires Shipment to implement IBinarySerializable and to have a
            // parameterless constructor, which each element is built with before it reads itself.
            m_SHIPMENTS = BinaryFields.ReadArray<Shipment>(br);
        }

        /// <summary>
        /// The byte shape matches ShipmentPickupDoc: two strings, three ints, ticks, then a
        /// Shipment array. A stream written by one therefore reads without error as the other, and
        /// only the class the reader chose decides what the fields mean.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            BinaryFields.WriteString(bw, m_AUTHOR);
            BinaryFields.WriteString(bw, m_HANDHELD_EQUIPMENT_ID);
            bw.Write(m_BUSINESS_UNIT_ID);
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            bw.Write(m_TRIP_INSTANCE_ID);
            bw.Write(m_DELIVERY_DATETIME.Ticks);
            BinaryFields.WriteArray(bw, m_SHIPMENTS);
        }
        #endregion
    }

    /// <summary>
    /// Same wire shape as ShipmentDeliveryDoc, but the stop id is the origin stop and the timestamp
    /// is the pickup time.
    /// </summary>
    public class ShipmentPickupDoc : IBinarySerializable
    {
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_EQUIPMENT_ID;
        public string HANDHELD_EQUIPMENT_ID { get { return m_HANDHELD_EQUIPMENT_ID; } set { m_HANDHELD_EQUIPMENT_ID = value; } }
        private int m_BUSINESS_UNIT_ID;
        public int BUSINESS_UNIT_ID { get { return m_BUSINESS_UNIT_ID; } set { m_BUSINESS_UNIT_ID = value; } }
        private int m_ORIGIN_STOP_DETAIL_INSTANCE_ID;
        public int ORIGIN_STOP_DETAIL_INSTANCE_ID { get { return m_ORIGIN_STOP_DETAIL_INSTANCE_ID; } set { m_ORIGIN_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private DateTime m_PICKUP_DATETIME;
        public DateTime PICKUP_DATETIME { get { return m_PICKUP_DATETIME; } set { m_PICKUP_DATETIME = value; } }
        private Shipment[] m_SHIPMENTS = new Shipment[0];
        public Shipment[] SHIPMENTS { get { return m_SHIPMENTS; } set { m_SHIPMENTS = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads in the same order Serialize writes. ORIGIN_STOP_DETAIL_INSTANCE_ID sits where the
        /// delivery document keeps its stop id.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_AUTHOR = BinaryFields.ReadString(br);
            m_HANDHELD_EQUIPMENT_ID = BinaryFields.ReadString(br);
            m_BUSINESS_UNIT_ID = br.ReadInt32();
            m_ORIGIN_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_TRIP_INSTANCE_ID = br.ReadInt32();
            m_PICKUP_DATETIME = new DateTime(br.ReadInt64());
            m_SHIPMENTS = BinaryFields.ReadArray<Shipment>(br);
        }

        /// <summary>
        /// Keeps the field order of Deserialize. The shipments array must stay last, because its
        /// element count is only known once it is read.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            BinaryFields.WriteString(bw, m_AUTHOR);
            BinaryFields.WriteString(bw, m_HANDHELD_EQUIPMENT_ID);
            bw.Write(m_BUSINESS_UNIT_ID);
            bw.Write(m_ORIGIN_STOP_DETAIL_INSTANCE_ID);
            bw.Write(m_TRIP_INSTANCE_ID);
            bw.Write(m_PICKUP_DATETIME.Ticks);
            BinaryFields.WriteArray(bw, m_SHIPMENTS);
        }
        #endregion
    }

    /// <summary>
    /// Three null-flagged strings, two ints, then the container array. It has no business unit or
    /// timestamp, unlike the shipment documents.
    /// </summary>
    public class MBLAssetPickupDoc : IBinarySerializable
    {
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_DEVICE_ID;
        public string HANDHELD_DEVICE_ID { get { return m_HANDHELD_DEVICE_ID; } set { m_HANDHELD_DEVICE_ID = value; } }
        private string m_LOCATION_ALIAS;
        public string LOCATION_ALIAS { get { return m_LOCATION_ALIAS; } set { m_LOCATION_ALIAS = value; } }
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        /// <summary>
        /// Each Container carries its own stop id, which is written separately from the document's
        /// STOP_DETAIL_INSTANCE_ID. Nothing here makes the two match.
        /// </summary>
        private Container[] m_Container = new Container[0];
        public Container[] Container { get { return m_Container; } set { m_Container = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Strings first, then ints, then containers, matching Serialize.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_AUTHOR = BinaryFields.ReadString(br);
            m_HANDHELD_DEVICE_ID = BinaryFields.ReadString(br);
            m_LOCATION_ALIAS = BinaryFields.ReadString(br);
            m_TRIP_INSTANCE_ID = br.ReadInt32();
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_Container = BinaryFields.ReadArray<Container>(br);
        }

        /// <summary>
        /// Writes the mirror order of Deserialize. An empty Container array costs five bytes: a
        /// false flag and a zero Int32 count.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            BinaryFields.WriteString(bw, m_AUTHOR);
            BinaryFields.WriteString(bw, m_HANDHELD_DEVICE_ID);
            BinaryFields.WriteString(bw, m_LOCATION_ALIAS);
            bw.Write(m_TRIP_INSTANCE_ID);
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            BinaryFields.WriteArray(bw, m_Container);
        }
        #endregion
    }

    /// <summary>
    /// Opens with three ints before its strings, the reverse of the pickup and delivery documents,
    /// so its layout cannot be swapped with theirs.
    /// </summary>
    public class MBLReturnOrderDoc : IBinarySerializable
    {
        private int m_BUSINESS_UNIT_ID;
        public int BUSINESS_UNIT_ID { get { return m_BUSINESS_UNIT_ID; } set { m_BUSINESS_UNIT_ID = value; } }
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_DEVICE_ID;
        public string HANDHELD_DEVICE_ID { get { return m_HANDHELD_DEVICE_ID; } set { m_HANDHELD_DEVICE_ID = value; } }
        private string m_SHIP_FROM_ALIAS;
        public string SHIP_FROM_ALIAS { get { return m_SHIP_FROM_ALIAS; } set { m_SHIP_FROM_ALIAS = value; } }
        /// <summary>
        /// Each return shipment holds its own nested package array, so this field is an array of
        /// arrays on the wire.
        /// </summary>
        private MBLReturnShipment[] m_MBLReturnShipments = new MBLReturnShipment[0];
        public MBLReturnShipment[] MBLReturnShipments { get { return m_MBLReturnShipments; } set { m_MBLReturnShipments = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Three ints, three strings, then the return shipments, in the same order Serialize writes
        /// them.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_BUSINESS_UNIT_ID = br.ReadInt32();
            m_TRIP_INSTANCE_ID = br.ReadInt32();
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_AUTHOR = BinaryFields.ReadString(br);
            m_HANDHELD_DEVICE_ID = BinaryFields.ReadString(br);
            m_SHIP_FROM_ALIAS = BinaryFields.ReadString(br);
            m_MBLReturnShipments = BinaryFields.ReadArray<MBLReturnShipment>(br);
        }

        /// <summary>
        /// The return-shipment array is written last. Each element writes its packages in the
        /// middle of its own fields, not at the end.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_BUSINESS_UNIT_ID);
            bw.Write(m_TRIP_INSTANCE_ID);
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            BinaryFields.WriteString(bw, m_AUTHOR);
            BinaryFields.WriteString(bw, m_HANDHELD_DEVICE_ID);
            BinaryFields.WriteString(bw, m_SHIP_FROM_ALIAS);
            BinaryFields.WriteArray(bw, m_MBLReturnShipments);
        }
        #endregion
    }

    /// <summary>
    /// Carries a raw byte payload with four int identifiers, a capture time and two strings. The
    /// byte array goes in before the timestamp, so its length prefix must be read to reach the
    /// fields after it.
    /// </summary>
    public class MBLSCMFile : IBinarySerializable
    {
        private int m_ENTITY_ID;
        public int ENTITY_ID { get { return m_ENTITY_ID; } set { m_ENTITY_ID = value; } }
        private int m_ENTITY_TYPE_ID;
        public int ENTITY_TYPE_ID { get { return m_ENTITY_TYPE_ID; } set { m_ENTITY_TYPE_ID = value; } }
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_FILE_TYPE_ID;
        public int FILE_TYPE_ID { get { return m_FILE_TYPE_ID; } set { m_FILE_TYPE_ID = value; } }
        /// <summary>
        /// Starts empty, so an unset image is written as a false flag plus a zero length: 1 + 4 = 5
        /// bytes.
        /// </summary>
        private byte[] m_IMAGE = new byte[0];
        public byte[] IMAGE { get { return m_IMAGE; } set { m_IMAGE = value; } }
        private DateTime m_CAPTURED_DATETIME;
        public DateTime CAPTURED_DATETIME { get { return m_CAPTURED_DATETIME; } set { m_CAPTURED_DATETIME = value; } }
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_DEVICE_ID;
        public string HANDHELD_DEVICE_ID { get { return m_HANDHELD_DEVICE_ID; } set { m_HANDHELD_DEVICE_ID = value; } }

        #region IBinarySerializable Members

        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_ENTITY_ID = br.ReadInt32();
            m_ENTITY_TYPE_ID = br.ReadInt32();
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_FILE_TYPE_ID = br.ReadInt32();
            // If the stream ends early, BinaryReader.ReadBytes returns fewer bytes than the
            // recorded length, and the next ReadInt64 then throws EndOfStreamException.
            m_IMAGE = BinaryFields.ReadBytes(br);
            m_CAPTURED_DATETIME = new DateTime(br.ReadInt64());
            m_AUTHOR = BinaryFields.ReadString(br);
            m_HANDHELD_DEVICE_ID = BinaryFields.ReadString(br);
        }

        /// <summary>
        /// Four ints, the length-prefixed bytes, ticks, then two strings, in the same order
        /// Deserialize reads them.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_ENTITY_ID);
            bw.Write(m_ENTITY_TYPE_ID);
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            bw.Write(m_FILE_TYPE_ID);
            BinaryFields.WriteBytes(bw, m_IMAGE);
            bw.Write(m_CAPTURED_DATETIME.Ticks);
            BinaryFields.WriteString(bw, m_AUTHOR);
            BinaryFields.WriteString(bw, m_HANDHELD_DEVICE_ID);
        }
        #endregion
    }

    /// <summary>
    /// Like MBLSCMFile, but identified by shipment ids. Two of those ids can be marked null through
    /// paired IsNull flags instead of nullable ints.
    /// </summary>
    public class ShipmentImageCapture : IBinarySerializable
    {
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private int m_EM_SHIPMENT_DETAIL_ID;
        /// <summary>
        /// Setting the id also clears its IsNull flag. Setting IsNull back to true afterwards keeps
        /// the old id value, and that value is still written.
        /// </summary>
        public int EM_SHIPMENT_DETAIL_ID { get { return m_EM_SHIPMENT_DETAIL_ID; } set { m_EM_SHIPMENT_DETAIL_ID = value; m_EM_SHIPMENT_DETAIL_IDIsNull = false; } }
        /// <summary>
        /// Starts true, so an id never assigned is sent as value 0 with the flag true.
        /// </summary>
        private bool m_EM_SHIPMENT_DETAIL_IDIsNull = true;
        public bool EM_SHIPMENT_DETAIL_IDIsNull { get { return m_EM_SHIPMENT_DETAIL_IDIsNull; } set { m_EM_SHIPMENT_DETAIL_IDIsNull = value; } }
        private int m_EM_SHIPMENT_PACKAGE_ID;
        public int EM_SHIPMENT_PACKAGE_ID { get { return m_EM_SHIPMENT_PACKAGE_ID; } set { m_EM_SHIPMENT_PACKAGE_ID = value; m_EM_SHIPMENT_PACKAGE_IDIsNull = false; } }
        private bool m_EM_SHIPMENT_PACKAGE_IDIsNull = true;
        public bool EM_SHIPMENT_PACKAGE_IDIsNull { get { return m_EM_SHIPMENT_PACKAGE_IDIsNull; } set { m_EM_SHIPMENT_PACKAGE_IDIsNull = value; } }
        private byte[] m_IMAGE = new byte[0];
        public byte[] IMAGE { get { return m_IMAGE; } set { m_IMAGE = value; } }
        private DateTime m_CAPTURED_DATETIME;
        public DateTime CAPTURED_DATETIME { get { return m_CAPTURED_DATETIME; } set { m_CAPTURED_DATETIME = value; } }
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_DEVICE_ID;
        public string HANDHELD_DEVICE_ID { get { return m_HANDHELD_DEVICE_ID; } set { m_HANDHELD_DEVICE_ID = value; } }

        #region IBinarySerializable Members

        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_EM_SHIPMENT_ID = br.ReadInt32();
            // Each nullable id is read as its int followed by its flag. The int is always
            // consumed, even when the flag says null, because Serialize always writes it.
            m_EM_SHIPMENT_DETAIL_ID = br.ReadInt32();
            m_EM_SHIPMENT_DETAIL_IDIsNull = br.ReadBoolean();
            m_EM_SHIPMENT_PACKAGE_ID = br.ReadInt32();
            // Assigns the backing field directly rather than through the property setter, so the
            // flag read from the stream is kept instead of being cleared.
            m_EM_SHIPMENT_PACKAGE_IDIsNull = br.ReadBoolean();
            m_IMAGE = BinaryFields.ReadBytes(br);
            m_CAPTURED_DATETIME = new DateTime(br.ReadInt64());
            m_AUTHOR = BinaryFields.ReadString(br);
            m_HANDHELD_DEVICE_ID = BinaryFields.ReadString(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            // The id and its flag are written as separate fields, id first. For example, with the
            // package id never set, the stream holds 0 (four bytes) and then true (one byte).
            bw.Write(m_EM_SHIPMENT_ID);
            bw.Write(m_EM_SHIPMENT_DETAIL_ID);
            bw.Write(m_EM_SHIPMENT_DETAIL_IDIsNull);
            bw.Write(m_EM_SHIPMENT_PACKAGE_ID);
            bw.Write(m_EM_SHIPMENT_PACKAGE_IDIsNull);
            BinaryFields.WriteBytes(bw, m_IMAGE);
            bw.Write(m_CAPTURED_DATETIME.Ticks);
            BinaryFields.WriteString(bw, m_AUTHOR);
            BinaryFields.WriteString(bw, m_HANDHELD_DEVICE_ID);
        }
        #endregion
    }

    /// <summary>
    /// A signature image in bytes with its type ids, printed name, email and capture time. It is
    /// written as an element of StopUpdateDoc.SIGNATURES.
    /// </summary>
    public class StopSignature : IBinarySerializable
    {
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_IMAGE_TYPE_ID;
        public int IMAGE_TYPE_ID { get { return m_IMAGE_TYPE_ID; } set { m_IMAGE_TYPE_ID = value; } }
        private int m_SIGNATURE_TYPE_ID;
        public int SIGNATURE_TYPE_ID { get { return m_SIGNATURE_TYPE_ID; } set { m_SIGNATURE_TYPE_ID = value; } }
        /// <summary>
        /// Starts empty, so a signature with no image still writes a false flag and a zero length
        /// rather than a null flag.
        /// </summary>
        private byte[] m_SIGNATURE_IMAGE = new byte[0];
        public byte[] SIGNATURE_IMAGE { get { return m_SIGNATURE_IMAGE; } set { m_SIGNATURE_IMAGE = value; } }
        private string m_PRINTED_NAME;
        public string PRINTED_NAME { get { return m_PRINTED_NAME; } set { m_PRINTED_NAME = value; } }
        private string m_EMAIL_ADDRESS;
        public string EMAIL_ADDRESS { get { return m_EMAIL_ADDRESS; } set { m_EMAIL_ADDRESS = value; } }
        private DateTime m_CAPTURED_DATETIME;
        public DateTime CAPTURED_DATETIME { get { return m_CAPTURED_DATETIME; } set { m_CAPTURED_DATETIME = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Three ints, the length-prefixed image, two strings, then ticks, in the same order
        /// Serialize writes them.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_IMAGE_TYPE_ID = br.ReadInt32();
            m_SIGNATURE_TYPE_ID = br.ReadInt32();
            m_SIGNATURE_IMAGE = BinaryFields.ReadBytes(br);
            m_PRINTED_NAME = BinaryFields.ReadString(br);
            m_EMAIL_ADDRESS = BinaryFields.ReadString(br);
            m_CAPTURED_DATETIME = new DateTime(br.ReadInt64());
        }

        /// <summary>
        /// The image sits between the ints and the strings. Its length prefix is what lets the
        /// reader find PRINTED_NAME.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            bw.Write(m_IMAGE_TYPE_ID);
            bw.Write(m_SIGNATURE_TYPE_ID);
            BinaryFields.WriteBytes(bw, m_SIGNATURE_IMAGE);
            BinaryFields.WriteString(bw, m_PRINTED_NAME);
            BinaryFields.WriteString(bw, m_EMAIL_ADDRESS);
            bw.Write(m_CAPTURED_DATETIME.Ticks);
        }
        #endregion
    }

    /// <summary>
    /// MANUAL_ENTRY has two separate null markers that are not kept in step: the string's own null
    /// flag from WriteString, and MANUAL_ENTRYIsNull. Assigning null through the setter stores a
    /// null string with MANUAL_ENTRYIsNull false.
    /// </summary>
    public class ServiceInstance : IBinarySerializable
    {
        private int m_SERVICE_ID;
        public int SERVICE_ID { get { return m_SERVICE_ID; } set { m_SERVICE_ID = value; } }
        private string m_MANUAL_ENTRY;
        public string MANUAL_ENTRY { get { return m_MANUAL_ENTRY; } set { m_MANUAL_ENTRY = value; m_MANUAL_ENTRYIsNull = false; } }
        private bool m_MANUAL_ENTRYIsNull = true;
        public bool MANUAL_ENTRYIsNull { get { return m_MANUAL_ENTRYIsNull; } set { m_MANUAL_ENTRYIsNull = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// The flag is read after the string, as Serialize writes it. Assigning the backing field
        /// directly keeps the stored flag rather than letting the setter clear it.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_SERVICE_ID = br.ReadInt32();
            m_MANUAL_ENTRY = BinaryFields.ReadString(br);
            m_MANUAL_ENTRYIsNull = br.ReadBoolean();
        }

        /// <summary>
        /// Writes the id, the null-flagged string, then the separate IsNull flag, so even a null
        /// entry costs 4 + 1 + 1 = 6 bytes.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_SERVICE_ID);
            BinaryFields.WriteString(bw, m_MANUAL_ENTRY);
            bw.Write(m_MANUAL_ENTRYIsNull);
        }
        #endregion
    }

    /// <summary>
    /// Fixed size on the wire: two Int32 values and one bool, or 9 bytes per survey.
    /// </summary>
    public class MBLSurveyInstance : IBinarySerializable
    {
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_SCM_SURVEY_TEMPLATE_ID;
        public int SCM_SURVEY_TEMPLATE_ID { get { return m_SCM_SURVEY_TEMPLATE_ID; } set { m_SCM_SURVEY_TEMPLATE_ID = value; } }
        private bool m_SURVEY_COMPLETE;
        public bool SURVEY_COMPLETE { get { return m_SURVEY_COMPLETE; } set { m_SURVEY_COMPLETE = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads the two ints and then the bool, the same order Serialize writes them.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_SCM_SURVEY_TEMPLATE_ID = br.ReadInt32();
            m_SURVEY_COMPLETE = br.ReadBoolean();
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            bw.Write(m_SCM_SURVEY_TEMPLATE_ID);
            bw.Write(m_SURVEY_COMPLETE);
        }
        #endregion
    }

    /// <summary>
    /// Three ints followed by one null-flagged string. It is written as an element of
    /// StopUpdateDoc.STOP_AUDITS.
    /// </summary>
    public class MBLStopAudit : IBinarySerializable
    {
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_ACTION_ID;
        public int ACTION_ID { get { return m_ACTION_ID; } set { m_ACTION_ID = value; } }
        private int m_CATEGORY_ID;
        public int CATEGORY_ID { get { return m_CATEGORY_ID; } set { m_CATEGORY_ID = value; } }
        private string m_SOURCE;
        public string SOURCE { get { return m_SOURCE; } set { m_SOURCE = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads the ints before SOURCE, matching Serialize.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_ACTION_ID = br.ReadInt32();
            m_CATEGORY_ID = br.ReadInt32();
            m_SOURCE = BinaryFields.ReadString(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            bw.Write(m_ACTION_ID);
            bw.Write(m_CATEGORY_ID);
            BinaryFields.WriteString(bw, m_SOURCE);
        }
        #endregion
    }

    /// <summary>
    /// Only two null-flagged strings. An element with both unset costs two bytes, one true flag
    /// each.
    /// </summary>
    public class MBLConveyanceTransaction : IBinarySerializable
    {
        private string m_ID_NUMBER;
        public string ID_NUMBER { get { return m_ID_NUMBER; } set { m_ID_NUMBER = value; } }
        private string m_SCAC;
        public string SCAC { get { return m_SCAC; } set { m_SCAC = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads ID_NUMBER then SCAC, the order Serialize writes them.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_ID_NUMBER = BinaryFields.ReadString(br);
            m_SCAC = BinaryFields.ReadString(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            BinaryFields.WriteString(bw, m_ID_NUMBER);
            BinaryFields.WriteString(bw, m_SCAC);
        }
        #endregion
    }

    /// <summary>
    /// One int and one null-flagged string per container. It is written as an element of
    /// MBLAssetPickupDoc's Container array.
    /// </summary>
    public class Container : IBinarySerializable
    {
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private string m_ID_NUMBER;
        public string ID_NUMBER { get { return m_ID_NUMBER; } set { m_ID_NUMBER = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads the stop id before the string, matching Serialize.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_ID_NUMBER = BinaryFields.ReadString(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_STOP_DETAIL_INSTANCE_ID);
            BinaryFields.WriteString(bw, m_ID_NUMBER);
        }
        #endregion
    }

    /// <summary>
    /// Its package array sits between the origin stop id and the strings. A reader therefore has to
    /// consume every nested package before it reaches RETURN_ORDER_NUMBER.
    /// </summary>
    public class MBLReturnShipment : IBinarySerializable
    {
        private int m_ORIGIN_STOP_DETAIL_INSTANCE_ID;
        public int ORIGIN_STOP_DETAIL_INSTANCE_ID { get { return m_ORIGIN_STOP_DETAIL_INSTANCE_ID; } set { m_ORIGIN_STOP_DETAIL_INSTANCE_ID = value; } }
        private MBLReturnPackage[] m_MBLReturnPackages = new MBLReturnPackage[0];
        public MBLReturnPackage[] MBLReturnPackages { get { return m_MBLReturnPackages; } set { m_MBLReturnPackages = value; } }
        private string m_RETURN_ORDER_NUMBER;
        public string RETURN_ORDER_NUMBER { get { return m_RETURN_ORDER_NUMBER; } set { m_RETURN_ORDER_NUMBER = value; } }
        private string m_SHIP_TO_ALIAS;
        public string SHIP_TO_ALIAS { get { return m_SHIP_TO_ALIAS; } set { m_SHIP_TO_ALIAS = value; } }
        private int m_CUSTOMER_ID;
        public int CUSTOMER_ID { get { return m_CUSTOMER_ID; } set { m_CUSTOMER_ID = value; } }
        private DateTime m_PICKUP_DATETIME;
        public DateTime PICKUP_DATETIME { get { return m_PICKUP_DATETIME; } set { m_PICKUP_DATETIME = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads the int, the package array, two strings, an int, then ticks, the same order
        /// Serialize writes them.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_ORIGIN_STOP_DETAIL_INSTANCE_ID = br.ReadInt32();
            m_MBLReturnPackages = BinaryFields.ReadArray<MBLReturnPackage>(br);
            m_RETURN_ORDER_NUMBER = BinaryFields.ReadString(br);
            m_SHIP_TO_ALIAS = BinaryFields.ReadString(br);
            m_CUSTOMER_ID = br.ReadInt32();
            m_PICKUP_DATETIME = new DateTime(br.ReadInt64());
        }

        /// <summary>
        /// The nested array is written in the middle, so moving it changes where every later field
        /// falls in the stream.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_ORIGIN_STOP_DETAIL_INSTANCE_ID);
            BinaryFields.WriteArray(bw, m_MBLReturnPackages);
            BinaryFields.WriteString(bw, m_RETURN_ORDER_NUMBER);
            BinaryFields.WriteString(bw, m_SHIP_TO_ALIAS);
            bw.Write(m_CUSTOMER_ID);
            bw.Write(m_PICKUP_DATETIME.Ticks);
        }
        #endregion
    }

    /// <summary>
    /// Four bytes per element. For example, three packages written as an array take 1 flag byte + 4
    /// count bytes + 3 × 4 = 17 bytes.
    /// </summary>
    public class MBLReturnPackage : IBinarySerializable
    {
        private int m_CONTAINMENT_TYPE_ID;
        public int CONTAINMENT_TYPE_ID { get { return m_CONTAINMENT_TYPE_ID; } set { m_CONTAINMENT_TYPE_ID = value; } }

        #region IBinarySerializable Members

        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_CONTAINMENT_TYPE_ID = br.ReadInt32();
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_CONTAINMENT_TYPE_ID);
        }
        #endregion
    }

    /// <summary>
    /// A trip-level response: author, trip id, an agreement flag and the response time. It carries
    /// no stop id and no device id.
    /// </summary>
    public class DriverDisclaimerRespDoc : IBinarySerializable
    {
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private bool m_AGREED;
        public bool AGREED { get { return m_AGREED; } set { m_AGREED = value; } }
        private DateTime m_RESPONSE_DATETIME;
        public DateTime RESPONSE_DATETIME { get { return m_RESPONSE_DATETIME; } set { m_RESPONSE_DATETIME = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads the string, int, bool and ticks, the same order Serialize writes them.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_AUTHOR = BinaryFields.ReadString(br);
            m_TRIP_INSTANCE_ID = br.ReadInt32();
            m_AGREED = br.ReadBoolean();
            m_RESPONSE_DATETIME = new DateTime(br.ReadInt64());
        }

        /// <summary>
        /// The mirror of Deserialize. AGREED is a single byte, and an unset RESPONSE_DATETIME is
        /// written as 0 ticks.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            BinaryFields.WriteString(bw, m_AUTHOR);
            bw.Write(m_TRIP_INSTANCE_ID);
            bw.Write(m_AGREED);
            bw.Write(m_RESPONSE_DATETIME.Ticks);
        }
        #endregion
    }

    /// <summary>
    /// Wire forms shared by the documents: a string or byte array is a null flag then the value;
    /// an array is a null flag, a count, then each element through its own Serialize.
    /// </summary>
    internal static class BinaryFields
    {
        /// <summary>
        /// BinaryWriter.Write(string) prefixes the UTF-8 byte length as a 7-bit encoded integer.
        /// For example, "AB" becomes flag byte 0, length byte 2, then two character bytes, four
        /// bytes in all; null is the single byte 1.
        /// </summary>
        public static void WriteString(BinaryWriter bw, string s)
        {
            bw.Write(s == null);
            if (s != null) bw.Write(s);
        }

        /// <summary>
        /// The flag is read first, and the body only when the flag is false. This keeps the reader
        /// aligned with WriteString, which writes no body for null.
        /// </summary>
        public static string ReadString(BinaryReader br)
        {
            return br.ReadBoolean() ? null : br.ReadString();
        }

        /// <summary>
        /// Writes the flag, an Int32 length, then the raw bytes. For example, a 3-byte array takes
        /// 1 + 4 + 3 = 8 bytes, and null takes 1.
        /// </summary>
        public static void WriteBytes(BinaryWriter bw, byte[] b)
        {
            bw.Write(b == null);
            if (b == null) return;
            bw.Write(b.Length);
            bw.Write(b);
        }

        public static byte[] ReadBytes(BinaryReader br)
        {
            // The length is read only after a false flag. A negative stored length makes
            // BinaryReader.ReadBytes throw ArgumentOutOfRangeException.
            return br.ReadBoolean() ? null : br.ReadBytes(br.ReadInt32());
        }

        /// <summary>
        /// Elements are written one after another with no length of their own, so the next field
        /// can be found only by fully reading each element. A null entry inside a non-null array of
        /// a class type throws when its Serialize is called.
        /// </summary>
        public static void WriteArray<T>(BinaryWriter bw, T[] items) where T : IBinarySerializable
        {
            bw.Write(items == null);
            if (items == null) return;
            bw.Write(items.Length);
            foreach (T item in items) item.Serialize(bw);
        }

        /// <summary>
        /// Allocates the array from the stored count before reading any element. A negative count
        /// throws OverflowException when the array is created.
        /// </summary>
        public static T[] ReadArray<T>(BinaryReader br) where T : IBinarySerializable, new()
        {
            if (br.ReadBoolean()) return null;
            T[] items = new T[br.ReadInt32()];
            for (int i = 0; i < items.Length; i++)
            {
                // The parameterless constructor runs the element's field initializers first, so
                // nested arrays start empty until Deserialize overwrites them with what the stream
                // holds.
                items[i] = new T();
                items[i].Deserialize(br);
            }
            return items;
        }
    }
}
