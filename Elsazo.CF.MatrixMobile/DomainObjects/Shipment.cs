/*
 * Holds a shipment as a tree of plain objects and turns it to and from a flat binary stream. A
 * Shipment owns arrays of packages, details, references and shipment goods conditions; each
 * package owns its own references and goods conditions, and each detail owns its references. Every
 * class writes its fields to a BinaryWriter in one fixed order and reads them back in exactly that
 * order, handing nested arrays to BinaryFields. Serializing a Shipment therefore walks the whole
 * tree depth first, and nothing in these classes writes field names or tags. Columns that may be
 * empty are kept as a value plus an IsNull flag.
 */
using System;
using System.IO;
using PELVAVIO.Common.CompactFramework;

// Shipments, packages and what hangs on them: part of the trip (XML) and of the queued shipment documents (binary).
// GOODS_CONDITION_ID and DISCREPANCY_QUANTITY use int.MinValue for "none yet", as the goods condition dialogs expect.
namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    /// <summary>
    /// Implements IBinarySerializable explicitly, so Serialize and Deserialize can only be called
    /// through a reference typed as the interface, not through a Shipment variable.
    /// </summary>
    public class Shipment : IBinarySerializable
    {
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private string m_SHIPMENT_ID_NUMBER;
        /// <summary>
        /// The setter also clears SHIPMENT_ID_NUMBERIsNull, so assigning even null or an empty
        /// string marks the field as present. The same value-then-flag rule holds for every
        /// property in these classes that has an IsNull partner.
        /// </summary>
        public string SHIPMENT_ID_NUMBER { get { return m_SHIPMENT_ID_NUMBER; } set { m_SHIPMENT_ID_NUMBER = value; m_SHIPMENT_ID_NUMBERIsNull = false; } }
        /// <summary>
        /// Starts true, so a new Shipment reports the number as absent until something assigns it.
        /// Setting the flag back to true does not clear m_SHIPMENT_ID_NUMBER, so an earlier value
        /// stays in place and is still written to the stream.
        /// </summary>
        private bool m_SHIPMENT_ID_NUMBERIsNull = true;
        public bool SHIPMENT_ID_NUMBERIsNull { get { return m_SHIPMENT_ID_NUMBERIsNull; } set { m_SHIPMENT_ID_NUMBERIsNull = value; } }
        private int m_CUSTOMER_ID;
        public int CUSTOMER_ID { get { return m_CUSTOMER_ID; } set { m_CUSTOMER_ID = value; m_CUSTOMER_IDIsNull = false; } }
        private bool m_CUSTOMER_IDIsNull = true;
        public bool CUSTOMER_IDIsNull { get { return m_CUSTOMER_IDIsNull; } set { m_CUSTOMER_IDIsNull = value; } }
        private int m_PIECES;
        public int PIECES { get { return m_PIECES; } set { m_PIECES = value; m_PIECESIsNull = false; } }
        private bool m_PIECESIsNull = true;
        public bool PIECESIsNull { get { return m_PIECESIsNull; } set { m_PIECESIsNull = value; } }
        private int m_ACTUAL_PIECES;
        public int ACTUAL_PIECES { get { return m_ACTUAL_PIECES; } set { m_ACTUAL_PIECES = value; m_ACTUAL_PIECESIsNull = false; } }
        private bool m_ACTUAL_PIECESIsNull = true;
        public bool ACTUAL_PIECESIsNull { get { return m_ACTUAL_PIECESIsNull; } set { m_ACTUAL_PIECESIsNull = value; } }
        private decimal m_WEIGHT;
        public decimal WEIGHT { get { return m_WEIGHT; } set { m_WEIGHT = value; m_WEIGHTIsNull = false; } }
        private bool m_WEIGHTIsNull = true;
        public bool WEIGHTIsNull { get { return m_WEIGHTIsNull; } set { m_WEIGHTIsNull = value; } }
        private decimal m_ACTUAL_WEIGHT;
        public decimal ACTUAL_WEIGHT { get { return m_ACTUAL_WEIGHT; } set { m_ACTUAL_WEIGHT = value; m_ACTUAL_WEIGHTIsNull = false; } }
        private bool m_ACTUAL_WEIGHTIsNull = true;
        public bool ACTUAL_WEIGHTIsNull { get { return m_ACTUAL_WEIGHTIsNull; } set { m_ACTUAL_WEIGHTIsNull = value; } }
        private decimal m_CUBE;
        public decimal CUBE { get { return m_CUBE; } set { m_CUBE = value; m_CUBEIsNull = false; } }
        private bool m_CUBEIsNull = true;
        public bool CUBEIsNull { get { return m_CUBEIsNull; } set { m_CUBEIsNull = value; } }
        /// <summary>
        /// Unlike CUBE, ACTUAL_CUBE has no IsNull partner, so an unassigned value reads as zero and
        /// is written as zero.
        /// </summary>
        private decimal m_ACTUAL_CUBE;
        public decimal ACTUAL_CUBE { get { return m_ACTUAL_CUBE; } set { m_ACTUAL_CUBE = value; } }
        /// <summary>
        /// Starts empty rather than null, so a new Shipment can be walked without a null check.
        /// Deserialize replaces it with whatever array the stream holds.
        /// </summary>
        private ShipmentPackage[] m_Packages = new ShipmentPackage[0];
        public ShipmentPackage[] Packages { get { return m_Packages; } set { m_Packages = value; } }
        private DateTime m_SHIPMENT_SCANNED_DATETIME;
        public DateTime SHIPMENT_SCANNED_DATETIME { get { return m_SHIPMENT_SCANNED_DATETIME; } set { m_SHIPMENT_SCANNED_DATETIME = value; m_SHIPMENT_SCANNED_DATETIMEIsNull = false; } }
        private bool m_SHIPMENT_SCANNED_DATETIMEIsNull = true;
        public bool SHIPMENT_SCANNED_DATETIMEIsNull { get { return m_SHIPMENT_SCANNED_DATETIMEIsNull; } set { m_SHIPMENT_SCANNED_DATETIMEIsNull = value; } }
        private string m_MANUAL_ENTRY;
        public string MANUAL_ENTRY { get { return m_MANUAL_ENTRY; } set { m_MANUAL_ENTRY = value; } }
        private string m_SHIPFROM_ALIAS;
        public string SHIPFROM_ALIAS { get { return m_SHIPFROM_ALIAS; } set { m_SHIPFROM_ALIAS = value; } }
        private ShipmentDetail[] m_Details = new ShipmentDetail[0];
        public ShipmentDetail[] Details { get { return m_Details; } set { m_Details = value; } }
        /// <summary>
        /// DELIVERY_DATETIME and PICKUP_DATETIME have no null flag. Unassigned, they stay
        /// DateTime.MinValue, which goes out as 0 ticks and comes back as the same value.
        /// </summary>
        private DateTime m_DELIVERY_DATETIME;
        public DateTime DELIVERY_DATETIME { get { return m_DELIVERY_DATETIME; } set { m_DELIVERY_DATETIME = value; } }
        private DateTime m_PICKUP_DATETIME;
        public DateTime PICKUP_DATETIME { get { return m_PICKUP_DATETIME; } set { m_PICKUP_DATETIME = value; } }
        private ShipmentReference[] m_References = new ShipmentReference[0];
        public ShipmentReference[] References { get { return m_References; } set { m_References = value; } }
        private MBLShipmentGC[] m_ShipmentGC = new MBLShipmentGC[0];
        public MBLShipmentGC[] ShipmentGC { get { return m_ShipmentGC; } set { m_ShipmentGC = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads fields in precisely the order Serialize writes them, and each read relies on the
        /// previous one having consumed exactly the right number of bytes. Every field is
        /// overwritten, including the array initializers. The IsNull flags are assigned straight to
        /// their fields rather than through the property setters, so a value read here does not
        /// clear its flag.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_EM_SHIPMENT_ID = br.ReadInt32();
            m_SHIPMENT_ID_NUMBER = BinaryFields.ReadString(br);
            m_SHIPMENT_ID_NUMBERIsNull = br.ReadBoolean();
            m_CUSTOMER_ID = br.ReadInt32();
            m_CUSTOMER_IDIsNull = br.ReadBoolean();
            m_PIECES = br.ReadInt32();
            m_PIECESIsNull = br.ReadBoolean();
            m_ACTUAL_PIECES = br.ReadInt32();
            m_ACTUAL_PIECESIsNull = br.ReadBoolean();
            // ReadDecimal consumes 16 bytes and ReadInt32 consumes four. Reading WEIGHT as an int
            // would leave the next twelve bytes to be taken as its flag and the following fields,
            // and every later field would be misread.
            m_WEIGHT = br.ReadDecimal();
            m_WEIGHTIsNull = br.ReadBoolean();
            m_ACTUAL_WEIGHT = br.ReadDecimal();
            m_ACTUAL_WEIGHTIsNull = br.ReadBoolean();
            m_CUBE = br.ReadDecimal();
            m_CUBEIsNull = br.ReadBoolean();
            m_ACTUAL_CUBE = br.ReadDecimal();
            m_Packages = BinaryFields.ReadArray<ShipmentPackage>(br);
            // The DateTime is rebuilt from its tick count alone, so its Kind comes back as
            // Unspecified whatever it was when written.
            m_SHIPMENT_SCANNED_DATETIME = new DateTime(br.ReadInt64());
            m_SHIPMENT_SCANNED_DATETIMEIsNull = br.ReadBoolean();
            m_MANUAL_ENTRY = BinaryFields.ReadString(br);
            m_SHIPFROM_ALIAS = BinaryFields.ReadString(br);
            m_Details = BinaryFields.ReadArray<ShipmentDetail>(br);
            m_DELIVERY_DATETIME = new DateTime(br.ReadInt64());
            m_PICKUP_DATETIME = new DateTime(br.ReadInt64());
            m_References = BinaryFields.ReadArray<ShipmentReference>(br);
            m_ShipmentGC = BinaryFields.ReadArray<MBLShipmentGC>(br);
        }

        /// <summary>
        /// Writes every value even when its IsNull flag is true, followed by the flag, so
        /// Deserialize can restore both exactly. Worked count: ints, flags, decimals and tick
        /// counts add up to 112 bytes, plus three strings and four arrays. Adding, removing or
        /// reordering a field here needs the same change at the same position in Deserialize, and a
        /// stream written in the old order no longer reads correctly with the new one.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_EM_SHIPMENT_ID);
            BinaryFields.WriteString(bw, m_SHIPMENT_ID_NUMBER);
            bw.Write(m_SHIPMENT_ID_NUMBERIsNull);
            bw.Write(m_CUSTOMER_ID);
            bw.Write(m_CUSTOMER_IDIsNull);
            bw.Write(m_PIECES);
            bw.Write(m_PIECESIsNull);
            bw.Write(m_ACTUAL_PIECES);
            bw.Write(m_ACTUAL_PIECESIsNull);
            bw.Write(m_WEIGHT);
            bw.Write(m_WEIGHTIsNull);
            bw.Write(m_ACTUAL_WEIGHT);
            bw.Write(m_ACTUAL_WEIGHTIsNull);
            bw.Write(m_CUBE);
            bw.Write(m_CUBEIsNull);
            bw.Write(m_ACTUAL_CUBE);
            // Packages go through BinaryFields.WriteArray before SHIPMENT_SCANNED_DATETIME.
            // Everything that call puts into the stream therefore sits between ACTUAL_CUBE and the
            // scan time, and Deserialize must call ReadArray at the same point.
            BinaryFields.WriteArray(bw, m_Packages);
            bw.Write(m_SHIPMENT_SCANNED_DATETIME.Ticks);
            bw.Write(m_SHIPMENT_SCANNED_DATETIMEIsNull);
            BinaryFields.WriteString(bw, m_MANUAL_ENTRY);
            BinaryFields.WriteString(bw, m_SHIPFROM_ALIAS);
            BinaryFields.WriteArray(bw, m_Details);
            bw.Write(m_DELIVERY_DATETIME.Ticks);
            bw.Write(m_PICKUP_DATETIME.Ticks);
            BinaryFields.WriteArray(bw, m_References);
            BinaryFields.WriteArray(bw, m_ShipmentGC);
        }
        #endregion
    }

    /// <summary>
    /// Follows the same rules as Shipment: an explicit IBinarySerializable implementation,
    /// value-plus-flag pairs whose setters clear the flag, and a read order that must mirror the
    /// write order.
    /// </summary>
    public class ShipmentPackage : IBinarySerializable
    {
        private int m_EM_SHIPMENT_PACKAGE_ID;
        public int EM_SHIPMENT_PACKAGE_ID { get { return m_EM_SHIPMENT_PACKAGE_ID; } set { m_EM_SHIPMENT_PACKAGE_ID = value; } }
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private string m_PACKAGE_LABEL;
        public string PACKAGE_LABEL { get { return m_PACKAGE_LABEL; } set { m_PACKAGE_LABEL = value; m_PACKAGE_LABELIsNull = false; } }
        private bool m_PACKAGE_LABELIsNull = true;
        public bool PACKAGE_LABELIsNull { get { return m_PACKAGE_LABELIsNull; } set { m_PACKAGE_LABELIsNull = value; } }
        private decimal m_PIECES_QUANTITY;
        /// <summary>
        /// PIECES_QUANTITY is a decimal while ACTUAL_PIECES is an int, so on the stream the first
        /// takes 16 bytes and the second 4. The matching positions in Deserialize use ReadDecimal
        /// and ReadInt32 to keep the widths aligned.
        /// </summary>
        public decimal PIECES_QUANTITY { get { return m_PIECES_QUANTITY; } set { m_PIECES_QUANTITY = value; m_PIECES_QUANTITYIsNull = false; } }
        private bool m_PIECES_QUANTITYIsNull = true;
        public bool PIECES_QUANTITYIsNull { get { return m_PIECES_QUANTITYIsNull; } set { m_PIECES_QUANTITYIsNull = value; } }
        private int m_ACTUAL_PIECES;
        public int ACTUAL_PIECES { get { return m_ACTUAL_PIECES; } set { m_ACTUAL_PIECES = value; m_ACTUAL_PIECESIsNull = false; } }
        private bool m_ACTUAL_PIECESIsNull = true;
        public bool ACTUAL_PIECESIsNull { get { return m_ACTUAL_PIECESIsNull; } set { m_ACTUAL_PIECESIsNull = value; } }
        private decimal m_PACKAGE_WEIGHT;
        public decimal PACKAGE_WEIGHT { get { return m_PACKAGE_WEIGHT; } set { m_PACKAGE_WEIGHT = value; m_PACKAGE_WEIGHTIsNull = false; } }
        private bool m_PACKAGE_WEIGHTIsNull = true;
        public bool PACKAGE_WEIGHTIsNull { get { return m_PACKAGE_WEIGHTIsNull; } set { m_PACKAGE_WEIGHTIsNull = value; } }
        private decimal m_ACTUAL_WEIGHT;
        public decimal ACTUAL_WEIGHT { get { return m_ACTUAL_WEIGHT; } set { m_ACTUAL_WEIGHT = value; m_ACTUAL_WEIGHTIsNull = false; } }
        private bool m_ACTUAL_WEIGHTIsNull = true;
        public bool ACTUAL_WEIGHTIsNull { get { return m_ACTUAL_WEIGHTIsNull; } set { m_ACTUAL_WEIGHTIsNull = value; } }
        private decimal m_PACKAGE_CUBE;
        public decimal PACKAGE_CUBE { get { return m_PACKAGE_CUBE; } set { m_PACKAGE_CUBE = value; m_PACKAGE_CUBEIsNull = false; } }
        private bool m_PACKAGE_CUBEIsNull = true;
        public bool PACKAGE_CUBEIsNull { get { return m_PACKAGE_CUBEIsNull; } set { m_PACKAGE_CUBEIsNull = value; } }
        private decimal m_ACTUAL_CUBE;
        public decimal ACTUAL_CUBE { get { return m_ACTUAL_CUBE; } set { m_ACTUAL_CUBE = value; } }
        private DateTime m_PACKAGE_SCANNED_DATETIME;
        public DateTime PACKAGE_SCANNED_DATETIME { get { return m_PACKAGE_SCANNED_DATETIME; } set { m_PACKAGE_SCANNED_DATETIME = value; m_PACKAGE_SCANNED_DATETIMEIsNull = false; } }
        private bool m_PACKAGE_SCANNED_DATETIMEIsNull = true;
        public bool PACKAGE_SCANNED_DATETIMEIsNull { get { return m_PACKAGE_SCANNED_DATETIMEIsNull; } set { m_PACKAGE_SCANNED_DATETIMEIsNull = value; } }
        private string m_MANUAL_ENTRY;
        public string MANUAL_ENTRY { get { return m_MANUAL_ENTRY; } set { m_MANUAL_ENTRY = value; } }
        private ShipmentPackageReference[] m_References = new ShipmentPackageReference[0];
        public ShipmentPackageReference[] References { get { return m_References; } set { m_References = value; } }
        /// <summary>
        /// Starts as an empty array. Each MBLPackageGC carries the package id as well as the
        /// shipment id, which MBLShipmentGC does not.
        /// </summary>
        private MBLPackageGC[] m_GoodsConditions = new MBLPackageGC[0];
        public MBLPackageGC[] GoodsConditions { get { return m_GoodsConditions; } set { m_GoodsConditions = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Before the two arrays, a package's fixed-width fields total 107 bytes: 8 for the ids,
        /// five flagged numbers of 17, 17, 5, 17 and 17, 16 for ACTUAL_CUBE, 9 for the scan time
        /// and its flag, and 1 for the label flag. PACKAGE_LABEL and MANUAL_ENTRY are added on top.
        /// References must be read before GoodsConditions because Serialize writes them in that
        /// order.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_EM_SHIPMENT_PACKAGE_ID = br.ReadInt32();
            m_EM_SHIPMENT_ID = br.ReadInt32();
            m_PACKAGE_LABEL = BinaryFields.ReadString(br);
            m_PACKAGE_LABELIsNull = br.ReadBoolean();
            m_PIECES_QUANTITY = br.ReadDecimal();
            m_PIECES_QUANTITYIsNull = br.ReadBoolean();
            m_ACTUAL_PIECES = br.ReadInt32();
            m_ACTUAL_PIECESIsNull = br.ReadBoolean();
            m_PACKAGE_WEIGHT = br.ReadDecimal();
            m_PACKAGE_WEIGHTIsNull = br.ReadBoolean();
            m_ACTUAL_WEIGHT = br.ReadDecimal();
            m_ACTUAL_WEIGHTIsNull = br.ReadBoolean();
            m_PACKAGE_CUBE = br.ReadDecimal();
            m_PACKAGE_CUBEIsNull = br.ReadBoolean();
            m_ACTUAL_CUBE = br.ReadDecimal();
            // The scan time comes back with Kind Unspecified. When the flag is true and the time
            // was never assigned, the ticks read are 0 and the value is DateTime.MinValue.
            m_PACKAGE_SCANNED_DATETIME = new DateTime(br.ReadInt64());
            m_PACKAGE_SCANNED_DATETIMEIsNull = br.ReadBoolean();
            m_MANUAL_ENTRY = BinaryFields.ReadString(br);
            m_References = BinaryFields.ReadArray<ShipmentPackageReference>(br);
            m_GoodsConditions = BinaryFields.ReadArray<MBLPackageGC>(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_EM_SHIPMENT_PACKAGE_ID);
            bw.Write(m_EM_SHIPMENT_ID);
            BinaryFields.WriteString(bw, m_PACKAGE_LABEL);
            bw.Write(m_PACKAGE_LABELIsNull);
            bw.Write(m_PIECES_QUANTITY);
            bw.Write(m_PIECES_QUANTITYIsNull);
            bw.Write(m_ACTUAL_PIECES);
            bw.Write(m_ACTUAL_PIECESIsNull);
            bw.Write(m_PACKAGE_WEIGHT);
            bw.Write(m_PACKAGE_WEIGHTIsNull);
            bw.Write(m_ACTUAL_WEIGHT);
            bw.Write(m_ACTUAL_WEIGHTIsNull);
            bw.Write(m_PACKAGE_CUBE);
            bw.Write(m_PACKAGE_CUBEIsNull);
            bw.Write(m_ACTUAL_CUBE);
            bw.Write(m_PACKAGE_SCANNED_DATETIME.Ticks);
            bw.Write(m_PACKAGE_SCANNED_DATETIMEIsNull);
            BinaryFields.WriteString(bw, m_MANUAL_ENTRY);
            BinaryFields.WriteArray(bw, m_References);
            BinaryFields.WriteArray(bw, m_GoodsConditions);
        }
        #endregion
    }

    /// <summary>
    /// Has no null flags, so WEIGHT, PIECES and the ids read as zero when never set. Its record is
    /// 33 bytes of fixed-width fields (four ints, one decimal, one bool) plus the REFERENCE_NUMBER
    /// string.
    /// </summary>
    public class ShipmentReference : IBinarySerializable
    {
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private int m_EM_SHIPMENT_REFERENCE_ID;
        public int EM_SHIPMENT_REFERENCE_ID { get { return m_EM_SHIPMENT_REFERENCE_ID; } set { m_EM_SHIPMENT_REFERENCE_ID = value; } }
        private int m_REFERENCE_TYPE_ID;
        public int REFERENCE_TYPE_ID { get { return m_REFERENCE_TYPE_ID; } set { m_REFERENCE_TYPE_ID = value; } }
        private int m_PIECES;
        public int PIECES { get { return m_PIECES; } set { m_PIECES = value; } }
        private string m_REFERENCE_NUMBER;
        public string REFERENCE_NUMBER { get { return m_REFERENCE_NUMBER; } set { m_REFERENCE_NUMBER = value; } }
        private decimal m_WEIGHT;
        public decimal WEIGHT { get { return m_WEIGHT; } set { m_WEIGHT = value; } }
        private bool m_UPDATED;
        public bool UPDATED { get { return m_UPDATED; } set { m_UPDATED = value; } }

        #region IBinarySerializable Members

        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_EM_SHIPMENT_ID = br.ReadInt32();
            m_EM_SHIPMENT_REFERENCE_ID = br.ReadInt32();
            m_REFERENCE_TYPE_ID = br.ReadInt32();
            m_PIECES = br.ReadInt32();
            m_REFERENCE_NUMBER = BinaryFields.ReadString(br);
            m_WEIGHT = br.ReadDecimal();
            m_UPDATED = br.ReadBoolean();
        }

        /// <summary>
        /// WEIGHT goes out after REFERENCE_NUMBER, so the decimal's position depends on the
        /// string's length, and a reader must consume the string before it can reach the weight.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_EM_SHIPMENT_ID);
            bw.Write(m_EM_SHIPMENT_REFERENCE_ID);
            bw.Write(m_REFERENCE_TYPE_ID);
            bw.Write(m_PIECES);
            BinaryFields.WriteString(bw, m_REFERENCE_NUMBER);
            bw.Write(m_WEIGHT);
            bw.Write(m_UPDATED);
        }
        #endregion
    }

    /// <summary>
    /// Holds only a type id and a number, streamed as a four-byte int followed by the
    /// REFERENCE_NUMBER string and read back in that order.
    /// </summary>
    public class ShipmentPackageReference : IBinarySerializable
    {
        private int m_REFERENCE_TYPE_ID;
        public int REFERENCE_TYPE_ID { get { return m_REFERENCE_TYPE_ID; } set { m_REFERENCE_TYPE_ID = value; } }
        private string m_REFERENCE_NUMBER;
        public string REFERENCE_NUMBER { get { return m_REFERENCE_NUMBER; } set { m_REFERENCE_NUMBER = value; } }

        #region IBinarySerializable Members

        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_REFERENCE_TYPE_ID = br.ReadInt32();
            m_REFERENCE_NUMBER = BinaryFields.ReadString(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_REFERENCE_TYPE_ID);
            BinaryFields.WriteString(bw, m_REFERENCE_NUMBER);
        }
        #endregion
    }

    /// <summary>
    /// Fixed-width fields take 33 bytes: 4+4 for the ids, 8 for the ticks, 1 for the scan flag and
    /// 16 for QUANTITY. Three strings sit between the flag and QUANTITY, and the references array
    /// comes last.
    /// </summary>
    public class ShipmentDetail : IBinarySerializable
    {
        private int m_EM_SHIPMENT_DETAIL_ID;
        public int EM_SHIPMENT_DETAIL_ID { get { return m_EM_SHIPMENT_DETAIL_ID; } set { m_EM_SHIPMENT_DETAIL_ID = value; } }
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private DateTime m_SCANNED_DATETIME;
        public DateTime SCANNED_DATETIME { get { return m_SCANNED_DATETIME; } set { m_SCANNED_DATETIME = value; m_SCANNED_DATETIMEIsNull = false; } }
        private bool m_SCANNED_DATETIMEIsNull = true;
        public bool SCANNED_DATETIMEIsNull { get { return m_SCANNED_DATETIMEIsNull; } set { m_SCANNED_DATETIMEIsNull = value; } }
        private string m_MANUAL_ENTRY;
        public string MANUAL_ENTRY { get { return m_MANUAL_ENTRY; } set { m_MANUAL_ENTRY = value; } }
        private string m_PART_NUMBER;
        public string PART_NUMBER { get { return m_PART_NUMBER; } set { m_PART_NUMBER = value; } }
        private string m_PART_DESCRIPTION;
        public string PART_DESCRIPTION { get { return m_PART_DESCRIPTION; } set { m_PART_DESCRIPTION = value; } }
        private decimal m_QUANTITY;
        public decimal QUANTITY { get { return m_QUANTITY; } set { m_QUANTITY = value; } }
        private ShipmentDetailReference[] m_References = new ShipmentDetailReference[0];
        public ShipmentDetailReference[] References { get { return m_References; } set { m_References = value; } }

        #region IBinarySerializable Members

        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_EM_SHIPMENT_DETAIL_ID = br.ReadInt32();
            m_EM_SHIPMENT_ID = br.ReadInt32();
            m_SCANNED_DATETIME = new DateTime(br.ReadInt64());
            m_SCANNED_DATETIMEIsNull = br.ReadBoolean();
            m_MANUAL_ENTRY = BinaryFields.ReadString(br);
            m_PART_NUMBER = BinaryFields.ReadString(br);
            m_PART_DESCRIPTION = BinaryFields.ReadString(br);
            m_QUANTITY = br.ReadDecimal();
            m_References = BinaryFields.ReadArray<ShipmentDetailReference>(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_EM_SHIPMENT_DETAIL_ID);
            bw.Write(m_EM_SHIPMENT_ID);
            bw.Write(m_SCANNED_DATETIME.Ticks);
            bw.Write(m_SCANNED_DATETIMEIsNull);
            BinaryFields.WriteString(bw, m_MANUAL_ENTRY);
            BinaryFields.WriteString(bw, m_PART_NUMBER);
            BinaryFields.WriteString(bw, m_PART_DESCRIPTION);
            bw.Write(m_QUANTITY);
            BinaryFields.WriteArray(bw, m_References);
        }
        #endregion
    }

    /// <summary>
    /// Holds a single string, so its whole stream form is whatever BinaryFields.WriteString writes
    /// for REFERENCE_NUMBER.
    /// </summary>
    public class ShipmentDetailReference : IBinarySerializable
    {
        private string m_REFERENCE_NUMBER;
        public string REFERENCE_NUMBER { get { return m_REFERENCE_NUMBER; } set { m_REFERENCE_NUMBER = value; } }

        #region IBinarySerializable Members

        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_REFERENCE_NUMBER = BinaryFields.ReadString(br);
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            BinaryFields.WriteString(bw, m_REFERENCE_NUMBER);
        }
        #endregion
    }

    /// <summary>
    /// Same layout as MBLShipmentGC except for EM_SHIPMENT_PACKAGE_ID, written second. The two are
    /// not interchangeable in a stream: the fixed-width part here is 34 bytes (six ints, two flags
    /// and one tick count) against 30 there, with COMMENTS in both.
    /// </summary>
    public class MBLPackageGC : IBinarySerializable
    {
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private int m_EM_SHIPMENT_PACKAGE_ID;
        public int EM_SHIPMENT_PACKAGE_ID { get { return m_EM_SHIPMENT_PACKAGE_ID; } set { m_EM_SHIPMENT_PACKAGE_ID = value; } }
        /// <summary>
        /// Has no IsNull partner, so int.MinValue is the only mark that the field is unset. It is
        /// written and read back unchanged as -2147483648.
        /// </summary>
        private int m_GOODS_CONDITION_ID = int.MinValue;
        public int GOODS_CONDITION_ID { get { return m_GOODS_CONDITION_ID; } set { m_GOODS_CONDITION_ID = value; } }
        private int m_DISCREPANCY_TYPE_ID;
        public int DISCREPANCY_TYPE_ID { get { return m_DISCREPANCY_TYPE_ID; } set { m_DISCREPANCY_TYPE_ID = value; } }
        private int m_DISCREPANCY_STATUS_CODE_ID;
        public int DISCREPANCY_STATUS_CODE_ID { get { return m_DISCREPANCY_STATUS_CODE_ID; } set { m_DISCREPANCY_STATUS_CODE_ID = value; } }
        /// <summary>
        /// Both the quantity and its flag start unset. Assigning the quantity through the property
        /// clears the flag, but the flag setter can put it back to true without touching the
        /// number. Either way, the two are written and restored exactly as they stand.
        /// </summary>
        private int m_DISCREPANCY_QUANTITY = int.MinValue;
        public int DISCREPANCY_QUANTITY { get { return m_DISCREPANCY_QUANTITY; } set { m_DISCREPANCY_QUANTITY = value; m_DISCREPANCY_QUANTITYIsNull = false; } }
        private bool m_DISCREPANCY_QUANTITYIsNull = true;
        public bool DISCREPANCY_QUANTITYIsNull { get { return m_DISCREPANCY_QUANTITYIsNull; } set { m_DISCREPANCY_QUANTITYIsNull = value; } }
        private string m_COMMENTS;
        public string COMMENTS { get { return m_COMMENTS; } set { m_COMMENTS = value; m_COMMENTSIsNull = false; } }
        private bool m_COMMENTSIsNull = true;
        public bool COMMENTSIsNull { get { return m_COMMENTSIsNull; } set { m_COMMENTSIsNull = value; } }
        /// <summary>
        /// Has no flag. Unassigned, it stays DateTime.MinValue and is stored as 0 ticks.
        /// </summary>
        private DateTime m_CREATION_DATETIME;
        public DateTime CREATION_DATETIME { get { return m_CREATION_DATETIME; } set { m_CREATION_DATETIME = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// The two discrepancy ids and the quantity are plain four-byte ints read in a row.
        /// Swapping any two of them in Serialize without the same swap here would put each value
        /// into its neighbour's field with no error.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_EM_SHIPMENT_ID = br.ReadInt32();
            m_EM_SHIPMENT_PACKAGE_ID = br.ReadInt32();
            m_GOODS_CONDITION_ID = br.ReadInt32();
            m_DISCREPANCY_TYPE_ID = br.ReadInt32();
            m_DISCREPANCY_STATUS_CODE_ID = br.ReadInt32();
            m_DISCREPANCY_QUANTITY = br.ReadInt32();
            m_DISCREPANCY_QUANTITYIsNull = br.ReadBoolean();
            m_COMMENTS = BinaryFields.ReadString(br);
            m_COMMENTSIsNull = br.ReadBoolean();
            m_CREATION_DATETIME = new DateTime(br.ReadInt64());
        }

        /// <summary>
        /// Writes the ids, the sentinel-carrying ints and both flags even when unset, so a freshly
        /// built object still yields the full 34 fixed-width bytes plus COMMENTS.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_EM_SHIPMENT_ID);
            bw.Write(m_EM_SHIPMENT_PACKAGE_ID);
            bw.Write(m_GOODS_CONDITION_ID);
            bw.Write(m_DISCREPANCY_TYPE_ID);
            bw.Write(m_DISCREPANCY_STATUS_CODE_ID);
            bw.Write(m_DISCREPANCY_QUANTITY);
            bw.Write(m_DISCREPANCY_QUANTITYIsNull);
            BinaryFields.WriteString(bw, m_COMMENTS);
            bw.Write(m_COMMENTSIsNull);
            bw.Write(m_CREATION_DATETIME.Ticks);
        }
        #endregion
    }

    /// <summary>
    /// Element type of Shipment.ShipmentGC. It has the same shape as MBLPackageGC but no package
    /// id.
    /// </summary>
    public class MBLShipmentGC : IBinarySerializable
    {
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private int m_GOODS_CONDITION_ID = int.MinValue;
        public int GOODS_CONDITION_ID { get { return m_GOODS_CONDITION_ID; } set { m_GOODS_CONDITION_ID = value; } }
        private int m_DISCREPANCY_TYPE_ID;
        public int DISCREPANCY_TYPE_ID { get { return m_DISCREPANCY_TYPE_ID; } set { m_DISCREPANCY_TYPE_ID = value; } }
        private int m_DISCREPANCY_STATUS_CODE_ID;
        public int DISCREPANCY_STATUS_CODE_ID { get { return m_DISCREPANCY_STATUS_CODE_ID; } set { m_DISCREPANCY_STATUS_CODE_ID = value; } }
        private int m_DISCREPANCY_QUANTITY = int.MinValue;
        public int DISCREPANCY_QUANTITY { get { return m_DISCREPANCY_QUANTITY; } set { m_DISCREPANCY_QUANTITY = value; m_DISCREPANCY_QUANTITYIsNull = false; } }
        private bool m_DISCREPANCY_QUANTITYIsNull = true;
        public bool DISCREPANCY_QUANTITYIsNull { get { return m_DISCREPANCY_QUANTITYIsNull; } set { m_DISCREPANCY_QUANTITYIsNull = value; } }
        private string m_COMMENTS;
        public string COMMENTS { get { return m_COMMENTS; } set { m_COMMENTS = value; m_COMMENTSIsNull = false; } }
        private bool m_COMMENTSIsNull = true;
        public bool COMMENTSIsNull { get { return m_COMMENTSIsNull; } set { m_COMMENTSIsNull = value; } }
        private DateTime m_CREATION_DATETIME;
        public DateTime CREATION_DATETIME { get { return m_CREATION_DATETIME; } set { m_CREATION_DATETIME = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads GOODS_CONDITION_ID directly after EM_SHIPMENT_ID, one int earlier than
        /// MBLPackageGC does. Reading a stream written by one class with the other shifts every
        /// field after the first by four bytes.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_EM_SHIPMENT_ID = br.ReadInt32();
            m_GOODS_CONDITION_ID = br.ReadInt32();
            m_DISCREPANCY_TYPE_ID = br.ReadInt32();
            m_DISCREPANCY_STATUS_CODE_ID = br.ReadInt32();
            m_DISCREPANCY_QUANTITY = br.ReadInt32();
            m_DISCREPANCY_QUANTITYIsNull = br.ReadBoolean();
            m_COMMENTS = BinaryFields.ReadString(br);
            m_COMMENTSIsNull = br.ReadBoolean();
            m_CREATION_DATETIME = new DateTime(br.ReadInt64());
        }

        /// <summary>
        /// Writes 30 bytes of fixed-width fields, with COMMENTS placed between the quantity flag
        /// and the comments flag. The tick count of CREATION_DATETIME is always last.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_EM_SHIPMENT_ID);
            bw.Write(m_GOODS_CONDITION_ID);
            bw.Write(m_DISCREPANCY_TYPE_ID);
            bw.Write(m_DISCREPANCY_STATUS_CODE_ID);
            bw.Write(m_DISCREPANCY_QUANTITY);
            bw.Write(m_DISCREPANCY_QUANTITYIsNull);
            BinaryFields.WriteString(bw, m_COMMENTS);
            bw.Write(m_COMMENTSIsNull);
            bw.Write(m_CREATION_DATETIME.Ticks);
        }
        #endregion
    }
}
