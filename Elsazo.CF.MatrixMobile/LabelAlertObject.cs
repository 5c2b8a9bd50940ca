/*
 * Holds one label alert and moves it to and from a binary stream through IBinarySerializable. The
 * alert records the scanned label, whether it is a master label, the entity it was scanned
 * against, the alert type and the app function. The stream carries no field names or tags, so
 * Serialize and Deserialize must keep exactly the same field order and widths.
 */
using System;
using System.IO;
using PELVAVIO.Common.CompactFramework;
using Elsazo.MatrixMobile.CF.DomainObjects;

// A scanned label the trip does not know, queued for the server (LabelAlert queue).
namespace Elsazo.CF.MatrixMobile
{
    public class LabelAlertObject : IBinarySerializable
    {
        public LabelAlertObject()
        {
        }

        /// <summary>
        /// AppFunction is not set here; it stays null until assigned.
        /// </summary>
        public LabelAlertObject(string label, bool isMaster, int entityId, TradingPartner.EntityTypeIDs entityTypeId, MBLLabelAlertTypeEnum labelAlertType)
        {
            m_Label = label;
            m_IsMaster = isMaster;
            m_EntityId = entityId;
            m_EntityTypeId = entityTypeId;
            m_LabelAlertType = labelAlertType;
        }

        private string m_Label;
        public string Label { get { return m_Label; } set { m_Label = value; } }
        private bool m_IsMaster;
        public bool IsMaster { get { return m_IsMaster; } set { m_IsMaster = value; } }
        private int m_EntityId;
        public int EntityId { get { return m_EntityId; } set { m_EntityId = value; } }
        private TradingPartner.EntityTypeIDs m_EntityTypeId;
        public TradingPartner.EntityTypeIDs EntityTypeId { get { return m_EntityTypeId; } set { m_EntityTypeId = value; } }
        private MBLLabelAlertTypeEnum m_LabelAlertType;
        public MBLLabelAlertTypeEnum LabelAlertType { get { return m_LabelAlertType; } set { m_LabelAlertType = value; } }
        private string m_AppFunction;
        public string AppFunction { get { return m_AppFunction; } set { m_AppFunction = value; } }

        #region IBinarySerializable Members

        /// <summary>
        /// Reads the fields back in the order Serialize writes them. Both enums arrive as Int32 and
        /// are cast, so a stored number that no enum member names still converts without error.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_Label = BinaryFields.ReadString(br);
            m_IsMaster = br.ReadBoolean();
            m_EntityId = br.ReadInt32();
            m_EntityTypeId = (TradingPartner.EntityTypeIDs)br.ReadInt32();
            m_LabelAlertType = (MBLLabelAlertTypeEnum)br.ReadInt32();
            m_AppFunction = BinaryFields.ReadString(br);
        }

        /// <summary>
        /// A new field has to go into this method and into Deserialize at the same position.
        /// Otherwise every field after it is read from the wrong bytes.
        /// </summary>
        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            BinaryFields.WriteString(bw, m_Label);
            bw.Write(m_IsMaster);
            bw.Write(m_EntityId);
            bw.Write((int)m_EntityTypeId);
            bw.Write((int)m_LabelAlertType);
            BinaryFields.WriteString(bw, m_AppFunction);
        }
        #endregion
    }
}
