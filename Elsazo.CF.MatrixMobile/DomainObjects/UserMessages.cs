/*
 * Plain property bags for user messages. Each MBLUserMessage can link to any number of entities
 * through MBLUserMessageTMSEntityAssn pairs. UserMessageRequestDoc bundles the device's identity
 * with two lists of message ids and a slot for the returned messages. Every array field starts
 * empty rather than null, so code that loops over a freshly built object meets null only if a
 * setter stores one.
 */
using System;

// User messages (userMsgs.dat, XmlSerializer) and the request that both asks the server for them and carries its answer.
namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    public class MBLUserMessage
    {
        private int m_USER_MESSAGE_ID;
        public int USER_MESSAGE_ID { get { return m_USER_MESSAGE_ID; } set { m_USER_MESSAGE_ID = value; } }
        private int m_USER_MESSAGE_TYPE_ID;
        public int USER_MESSAGE_TYPE_ID { get { return m_USER_MESSAGE_TYPE_ID; } set { m_USER_MESSAGE_TYPE_ID = value; } }
        private string m_MESSAGE_TEXT;
        public string MESSAGE_TEXT { get { return m_MESSAGE_TEXT; } set { m_MESSAGE_TEXT = value; } }
        private DateTime m_PROCESSED_DATETIME;
        /// <summary>
        /// Assigning any date, even DateTime.MinValue, clears PROCESSED_DATETIMEIsNull. Setting the
        /// flag back to true later leaves the stored date untouched.
        /// </summary>
        public DateTime PROCESSED_DATETIME { get { return m_PROCESSED_DATETIME; } set { m_PROCESSED_DATETIME = value; m_PROCESSED_DATETIMEIsNull = false; } }
        /// <summary>
        /// Starts true, so a new message counts as unprocessed until a date is assigned. The date
        /// alone can't show this, because its default value is DateTime.MinValue.
        /// </summary>
        private bool m_PROCESSED_DATETIMEIsNull = true;
        public bool PROCESSED_DATETIMEIsNull { get { return m_PROCESSED_DATETIMEIsNull; } set { m_PROCESSED_DATETIMEIsNull = value; } }
        private MBLUserMessageTMSEntityAssn[] m_TMSEntityAssns = new MBLUserMessageTMSEntityAssn[0];
        public MBLUserMessageTMSEntityAssn[] TMSEntityAssns { get { return m_TMSEntityAssns; } set { m_TMSEntityAssns = value; } }
    }

    /// <summary>
    /// One link from a message to an entity, identified by the pair of entity type id and entity
    /// id; neither value is checked here.
    /// </summary>
    public class MBLUserMessageTMSEntityAssn
    {
        private int m_TMS_ENTITY_TYPE_ID;
        public int TMS_ENTITY_TYPE_ID { get { return m_TMS_ENTITY_TYPE_ID; } set { m_TMS_ENTITY_TYPE_ID = value; } }
        private int m_TMS_ENTITY_ID;
        public int TMS_ENTITY_ID { get { return m_TMS_ENTITY_ID; } set { m_TMS_ENTITY_ID = value; } }
    }

    public class UserMessageRequestDoc
    {
        private string m_AUTHOR;
        public string AUTHOR { get { return m_AUTHOR; } set { m_AUTHOR = value; } }
        private string m_HANDHELD_EQUIPMENT_ID;
        public string HANDHELD_EQUIPMENT_ID { get { return m_HANDHELD_EQUIPMENT_ID; } set { m_HANDHELD_EQUIPMENT_ID = value; } }
        private int m_PROFILE_ID;
        public int PROFILE_ID { get { return m_PROFILE_ID; } set { m_PROFILE_ID = value; } }
        private int m_LCID;
        public int LCID { get { return m_LCID; } set { m_LCID = value; } }
        /// <summary>
        /// Both id arrays are plain int arrays with no check for duplicates, order or ids that no
        /// message has.
        /// </summary>
        private int[] m_EXCLUDE_USER_MESSAGE_ID_ARRAY = new int[0];
        public int[] EXCLUDE_USER_MESSAGE_ID_ARRAY { get { return m_EXCLUDE_USER_MESSAGE_ID_ARRAY; } set { m_EXCLUDE_USER_MESSAGE_ID_ARRAY = value; } }
        private int[] m_ACKNOWLEDGED_USER_MESSAGES = new int[0];
        public int[] ACKNOWLEDGED_USER_MESSAGES { get { return m_ACKNOWLEDGED_USER_MESSAGES; } set { m_ACKNOWLEDGED_USER_MESSAGES = value; } }
        private MBLUserMessage[] m_UserMessages = new MBLUserMessage[0];
        public MBLUserMessage[] UserMessages { get { return m_UserMessages; } set { m_UserMessages = value; } }
    }
}
