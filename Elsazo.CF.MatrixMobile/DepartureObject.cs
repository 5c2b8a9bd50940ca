/*
 * Carries a departure record for a stop detail instance and round-trips it through a binary stream
 * via IBinarySerializable. Deserialize must consume fields in the same order and types that
 * Serialize emits them, or every later field is misread.
 */
using System;
using System.IO;

using PELVAVIO.Common.CompactFramework;

namespace Elsazo.CF.MatrixMobile
{
    public class DepartureObject : IBinarySerializable
    {
        public DepartureObject()
        {
        }

        /// <summary>
        /// Assigns each argument to its field as given. The IsNull flags are not derived from
        /// ReasonCode or Comments and can disagree with them.
        /// </summary>
        public DepartureObject(
            int StopDetailInstanceId,
            DateTime DepartureDateTime,
            string Author,
            int ReasonCode,
            bool ReasonCodeIsNull,
            string Comments,
            bool CommentsIsNull)
        {
            m_StopDetailInstanceId = StopDetailInstanceId;
            m_DepartureDateTime = DepartureDateTime;
            m_Author = Author;
            m_ReasonCodeId = ReasonCode;
            m_ReasonCodeIdIsNull = ReasonCodeIsNull;
            m_Comments = Comments;
            m_CommentsIsNull = CommentsIsNull;
        }

        private int m_StopDetailInstanceId;
        /// <summary>
        /// MinValue has zero ticks, so an unset departure time serializes as 0 and reads back as
        /// MinValue.
        /// </summary>
        private DateTime m_DepartureDateTime = DateTime.MinValue;
        private string m_Author;
        private int m_ReasonCodeId;
        private bool m_ReasonCodeIdIsNull = true;
        private string m_Comments;
        private bool m_CommentsIsNull = true;

        public int StopDetailInstanceId
        {
            get { return m_StopDetailInstanceId; }
            set { m_StopDetailInstanceId = value; }
        }

        public DateTime DepartureDateTime
        {
            get { return m_DepartureDateTime; }
            set { m_DepartureDateTime = value; }
        }

        public string Author
        {
            get { return m_Author; }
            set { m_Author = value; }
        }

        public int ReasonCodeId
        {
            get { return m_ReasonCodeId; }
            set { m_ReasonCodeId = value; }
        }

        public bool ReasonCodeIdIsNull
        {
            get { return m_ReasonCodeIdIsNull; }
            set { m_ReasonCodeIdIsNull = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public bool CommentsIsNull
        {
            get { return m_CommentsIsNull; }
            set { m_CommentsIsNull = value; }
        }

        #region IBinarySerializable Members

        /// <summary>
        /// Expects the layout: int id, long ticks, a bool and optional Author, a bool reason flag,
        /// an int reason id, a bool comments flag, then a bool and optional Comments.
        /// </summary>
        void IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_StopDetailInstanceId = br.ReadInt32();
            m_DepartureDateTime = new DateTime(br.ReadInt64());
            // A true marker means Serialize skipped the string because Author was null, and
            // m_Author is then left as it was.
            bool isNull = br.ReadBoolean();
            if (!isNull)
            {
                m_Author = br.ReadString();
            }
            m_ReasonCodeIdIsNull = br.ReadBoolean();
            // The id is read even when the flag says null, since Serialize writes it either way.
            m_ReasonCodeId = br.ReadInt32();
            m_CommentsIsNull = br.ReadBoolean();
            isNull = br.ReadBoolean();
            if (!isNull)
            {
                m_Comments = br.ReadString();
            }
        }

        void IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_StopDetailInstanceId);
            bw.Write(m_DepartureDateTime.Ticks);
            // Writing the null test first lets the reader decide whether a length-prefixed string
            // follows. For Author "abc" this writes false, then the string.
            bw.Write((m_Author == null));
            if (m_Author != null)
            {
                bw.Write(m_Author);
            }
            bw.Write(m_ReasonCodeIdIsNull);
            bw.Write(m_ReasonCodeId);
            bw.Write(m_CommentsIsNull);
            bw.Write((m_Comments == null));
            if (m_Comments != null)
            {
                bw.Write(m_Comments);
            }
        }
        #endregion
    }
}
