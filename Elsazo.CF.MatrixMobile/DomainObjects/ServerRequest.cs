/*
 * Carries the arguments of one server call, and for sign-in also the answer, as a bag of settable
 * properties with no logic and no serialization of its own. A caller fills only the fields its
 * call uses. Every other field keeps the default of its type: null for strings, zero for ints and
 * false for flags.
 */
using System;

// The arguments of a server call that takes several (sign-in, trip and label lookups, tenders, label alerts),
// and the sign-in answer (profile and customers).
namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    public class MBLServerRequest
    {
        private string m_USER_NAME;
        public string USER_NAME { get { return m_USER_NAME; } set { m_USER_NAME = value; } }
        private string m_PASSWORD;
        public string PASSWORD { get { return m_PASSWORD; } set { m_PASSWORD = value; } }
        private int m_PROFILE_ID;
        public int PROFILE_ID { get { return m_PROFILE_ID; } set { m_PROFILE_ID = value; } }
        /// <summary>
        /// Starts as a zero-length array rather than null, so code that loops over CUSTOMERS on a
        /// request that never had customers assigned sees no entries. Assigning null through the
        /// setter does bring null back.
        /// </summary>
        private CustomerName[] m_CUSTOMERS = new CustomerName[0];
        public CustomerName[] CUSTOMERS { get { return m_CUSTOMERS; } set { m_CUSTOMERS = value; } }
        private string m_TRIP_INSTANCE_ID;
        public string TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private int m_POPULATION_LEVEL;
        public int POPULATION_LEVEL { get { return m_POPULATION_LEVEL; } set { m_POPULATION_LEVEL = value; } }
        private int m_ENTITY_TYPE_ID;
        public int ENTITY_TYPE_ID { get { return m_ENTITY_TYPE_ID; } set { m_ENTITY_TYPE_ID = value; } }
        private int m_ENTITY_ID;
        public int ENTITY_ID { get { return m_ENTITY_ID; } set { m_ENTITY_ID = value; } }
        private bool m_PROFILE_LEVEL;
        public bool PROFILE_LEVEL { get { return m_PROFILE_LEVEL; } set { m_PROFILE_LEVEL = value; } }
        private string m_LABEL;
        public string LABEL { get { return m_LABEL; } set { m_LABEL = value; } }
        private bool m_IS_MASTER;
        public bool IS_MASTER { get { return m_IS_MASTER; } set { m_IS_MASTER = value; } }
        private int m_LABEL_ALERT_TYPE;
        public int LABEL_ALERT_TYPE { get { return m_LABEL_ALERT_TYPE; } set { m_LABEL_ALERT_TYPE = value; } }
        private string m_APP_FUNCTION;
        public string APP_FUNCTION { get { return m_APP_FUNCTION; } set { m_APP_FUNCTION = value; } }
    }
}
