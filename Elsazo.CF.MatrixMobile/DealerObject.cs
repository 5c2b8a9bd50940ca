/*
 * Groups one dealer alias and its stop detail instance id with an upload flag and the LPN entries
 * collected for that dealer. Every value is a plain read-write property over a private field, with
 * no checks on what is stored.
 */
using System;
using System.Collections.Generic;

namespace Elsazo.CF.MatrixMobile
{
    public class DealerObject
    {
        private String m_DealerAlias;
        private Int32 m_StopDetailInstanceId;
        /// <summary>
        /// Not set by the constructor, so a new dealer starts as false until a caller marks it
        /// uploaded.
        /// </summary>
        private Boolean m_Uploaded;
        /// <summary>
        /// Starts as an empty list so LPNs can be added at once. The setter below can replace it
        /// with any list, including null.
        /// </summary>
        private List<LPNObject> m_LPNs = new List<LPNObject>();

        public DealerObject(String DealerAlias, Int32 StopDetailInstanceId)
        {
            m_DealerAlias = DealerAlias;
            m_StopDetailInstanceId = StopDetailInstanceId;
        }

        public String DealerAlias
        {
            get { return m_DealerAlias; }
            set { m_DealerAlias = value; }
        }

        public Int32 StopDetailInstanceId
        {
            get { return m_StopDetailInstanceId; }
            set { m_StopDetailInstanceId = value; }
        }

        public Boolean Uploaded
        {
            get { return m_Uploaded; }
            set { m_Uploaded = value; }
        }

        public List<LPNObject> LPNs
        {
            get { return m_LPNs; }
            set { m_LPNs = value; }
        }
    }
}
