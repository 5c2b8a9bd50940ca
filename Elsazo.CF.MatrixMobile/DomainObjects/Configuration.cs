/*
 * MBLTripConfigDoc is the root object, holding a PickupDeliveryResponse beside arrays of services,
 * reason codes, customer-to-reason-code pairs and extended-text lines. The three small types below
 * are the array items, each a plain set of properties.
 */
using System;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;

// The configuration document (tripConfigDoc.dat, XmlSerializer): processing settings, services and reason codes.
namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    public class MBLTripConfigDoc
    {
        private PickupDeliveryResponse m_ConfigResponse;
        public PickupDeliveryResponse ConfigResponse { get { return m_ConfigResponse; } set { m_ConfigResponse = value; } }
        /// <summary>
        /// The arrays start empty, so a document that lacks one of these lists leaves an empty
        /// array rather than null; ConfigResponse has no such default.
        /// </summary>
        private Service[] m_Services = new Service[0];
        public Service[] Services { get { return m_Services; } set { m_Services = value; } }
        private ReasonCode[] m_ReasonCodes = new ReasonCode[0];
        public ReasonCode[] ReasonCodes { get { return m_ReasonCodes; } set { m_ReasonCodes = value; } }
        private MBLCustomerReasonCode[] m_CustomerReasonCodes = new MBLCustomerReasonCode[0];
        public MBLCustomerReasonCode[] CustomerReasonCodes { get { return m_CustomerReasonCodes; } set { m_CustomerReasonCodes = value; } }
        private string[] m_ExtendedText = new string[0];
        public string[] ExtendedText { get { return m_ExtendedText; } set { m_ExtendedText = value; } }
    }

    /// <summary>
    /// One selectable service. VAS lists the SERVICE_CODE values as groups and shows DESCRIPTION
    /// for each service, while SERVICE_ID is what a ServiceInstance records.
    /// </summary>
    public class Service
    {
        private int m_SERVICE_ID;
        public int SERVICE_ID { get { return m_SERVICE_ID; } set { m_SERVICE_ID = value; } }
        private string m_SERVICE_CODE;
        public string SERVICE_CODE { get { return m_SERVICE_CODE; } set { m_SERVICE_CODE = value; } }
        private string m_DESCRIPTION;
        public string DESCRIPTION { get { return m_DESCRIPTION; } set { m_DESCRIPTION = value; } }
    }

    /// <summary>
    /// A reason code with its description and the id of the category it belongs to.
    /// </summary>
    public class ReasonCode
    {
        private int m_REASON_CODE_ID;
        public int REASON_CODE_ID { get { return m_REASON_CODE_ID; } set { m_REASON_CODE_ID = value; } }
        private int m_REASON_CODE_CATEGORY_ID;
        public int REASON_CODE_CATEGORY_ID { get { return m_REASON_CODE_CATEGORY_ID; } set { m_REASON_CODE_CATEGORY_ID = value; } }
        private string m_DESCRIPTION;
        public string DESCRIPTION { get { return m_DESCRIPTION; } set { m_DESCRIPTION = value; } }
    }

    /// <summary>
    /// Pairs a customer id with a reason code id; several rows with one CUSTOMER_ID give that
    /// customer several codes.
    /// </summary>
    public class MBLCustomerReasonCode
    {
        private int m_CUSTOMER_ID;
        public int CUSTOMER_ID { get { return m_CUSTOMER_ID; } set { m_CUSTOMER_ID = value; } }
        private int m_REASON_CODE_ID;
        public int REASON_CODE_ID { get { return m_REASON_CODE_ID; } set { m_REASON_CODE_ID = value; } }
    }
}
