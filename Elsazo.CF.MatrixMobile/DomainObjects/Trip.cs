/*
 * Plain data classes describe one trip. MBLTripDoc holds the trip's header values, a Stop array
 * with the shipments, services and signatures at each stop, ShipmentEx records with dates,
 * instructions and two addresses, and reference tables such as instruction types, reference
 * qualifiers, survey templates and discrepancy types and codes. Related records are tied only by
 * matching integer ids (stop detail instance ids, shipment ids, type ids), and no class here
 * resolves or checks those links, so callers must do the joining. Every member is a public get/set
 * property over a private field, with no logic beyond the null-flag pairing. Every array property
 * starts as an empty array, so a freshly built object can be walked without null checks.
 */
using System;

// The trip document (tripDoc.dat, written with XmlSerializer) and the reference data it carries.
// An X/XIsNull pair: the flag starts true and setting X clears it; X comes first so XmlSerializer restores the flag last.
namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    /// <summary>
    /// Root of the trip graph. Header fields with no IsNull partner (TRIP_INSTANCE_ID,
    /// CONVEYANCE_SCAC, ROUTE_NUMBER and the driver fields) have no absent state other than 0 or
    /// null.
    /// </summary>
    public class MBLTripDoc
    {
        /// <summary>
        /// Starts as an empty array, not null, so a new document gives STOPS.Length == 0. The
        /// setter stores whatever it is given, null included. The getter returns that same array,
        /// so changing an element through it changes the document.
        /// </summary>
        private Stop[] m_STOPS = new Stop[0];
        public Stop[] STOPS { get { return m_STOPS; } set { m_STOPS = value; } }
        private ShipmentEx[] m_SHIPMENT_EX = new ShipmentEx[0];
        public ShipmentEx[] SHIPMENT_EX { get { return m_SHIPMENT_EX; } set { m_SHIPMENT_EX = value; } }
        private TripInstanceAttribute[] m_ATTRIBUTES = new TripInstanceAttribute[0];
        public TripInstanceAttribute[] ATTRIBUTES { get { return m_ATTRIBUTES; } set { m_ATTRIBUTES = value; } }
        /// <summary>
        /// Not nullable, so an unset id reads 0. Each Stop also carries its own TRIP_INSTANCE_ID,
        /// and nothing here keeps the two equal.
        /// </summary>
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private int m_POWER_UNIT_TYPE_ID;
        /// <summary>
        /// Assigning 0 still sets the flag to false, so an explicit zero can be told apart from
        /// "never set" only by POWER_UNIT_TYPE_IDIsNull.
        /// </summary>
        public int POWER_UNIT_TYPE_ID { get { return m_POWER_UNIT_TYPE_ID; } set { m_POWER_UNIT_TYPE_ID = value; m_POWER_UNIT_TYPE_IDIsNull = false; } }
        private bool m_POWER_UNIT_TYPE_IDIsNull = true;
        /// <summary>
        /// Setting the flag back to true leaves the old value in the field. Setting it to false
        /// assigns no value, so the field stays 0. Readers must test the flag before trusting the
        /// value.
        /// </summary>
        public bool POWER_UNIT_TYPE_IDIsNull { get { return m_POWER_UNIT_TYPE_IDIsNull; } set { m_POWER_UNIT_TYPE_IDIsNull = value; } }
        private string m_CONVEYANCE_ID_NUMBER;
        /// <summary>
        /// Assigning null through this setter still clears CONVEYANCE_ID_NUMBERIsNull, so a false
        /// flag does not guarantee a non-null string.
        /// </summary>
        public string CONVEYANCE_ID_NUMBER { get { return m_CONVEYANCE_ID_NUMBER; } set { m_CONVEYANCE_ID_NUMBER = value; m_CONVEYANCE_ID_NUMBERIsNull = false; } }
        private bool m_CONVEYANCE_ID_NUMBERIsNull = true;
        public bool CONVEYANCE_ID_NUMBERIsNull { get { return m_CONVEYANCE_ID_NUMBERIsNull; } set { m_CONVEYANCE_ID_NUMBERIsNull = value; } }
        private string m_CONVEYANCE_SCAC;
        /// <summary>
        /// No IsNull partner; absence shows only as a null reference.
        /// </summary>
        public string CONVEYANCE_SCAC { get { return m_CONVEYANCE_SCAC; } set { m_CONVEYANCE_SCAC = value; } }
        private string m_POWER_UNIT_NUMBER;
        public string POWER_UNIT_NUMBER { get { return m_POWER_UNIT_NUMBER; } set { m_POWER_UNIT_NUMBER = value; m_POWER_UNIT_NUMBERIsNull = false; } }
        private bool m_POWER_UNIT_NUMBERIsNull = true;
        public bool POWER_UNIT_NUMBERIsNull { get { return m_POWER_UNIT_NUMBERIsNull; } set { m_POWER_UNIT_NUMBERIsNull = value; } }
        /// <summary>
        /// Entries may share a DATETIME_TYPE_ID, and nothing here removes duplicates or orders
        /// them.
        /// </summary>
        private MBLTripDatetime[] m_DATETIMES = new MBLTripDatetime[0];
        public MBLTripDatetime[] DATETIMES { get { return m_DATETIMES; } set { m_DATETIMES = value; } }
        /// <summary>
        /// Trip-level instruction list, kept apart from each ShipmentEx.ShipmentInstructions array;
        /// no code here links the two or removes overlap between them.
        /// </summary>
        private ShipmentInstruction[] m_SHIPMENT_INSTRUCTIONS = new ShipmentInstruction[0];
        public ShipmentInstruction[] SHIPMENT_INSTRUCTIONS { get { return m_SHIPMENT_INSTRUCTIONS; } set { m_SHIPMENT_INSTRUCTIONS = value; } }
        private int m_START_ODOMETER_READING;
        /// <summary>
        /// Unset reads 0 with the flag true; an explicitly stored reading of 0 reads 0 with the
        /// flag false.
        /// </summary>
        public int START_ODOMETER_READING { get { return m_START_ODOMETER_READING; } set { m_START_ODOMETER_READING = value; m_START_ODOMETER_READINGIsNull = false; } }
        private bool m_START_ODOMETER_READINGIsNull = true;
        public bool START_ODOMETER_READINGIsNull { get { return m_START_ODOMETER_READINGIsNull; } set { m_START_ODOMETER_READINGIsNull = value; } }
        /// <summary>
        /// Each entry names a stop through STOP_DETAIL_INSTANCE_ID, the same field Stop carries.
        /// Nothing checks that a matching stop, or a matching SURVEY_TEMPLATES entry, exists.
        /// </summary>
        private MBLStopSurveyDoc[] m_STOP_SURVEY_ASSNS = new MBLStopSurveyDoc[0];
        public MBLStopSurveyDoc[] STOP_SURVEY_ASSNS { get { return m_STOP_SURVEY_ASSNS; } set { m_STOP_SURVEY_ASSNS = value; } }
        private MBLSurveyTemplate[] m_SURVEY_TEMPLATES = new MBLSurveyTemplate[0];
        public MBLSurveyTemplate[] SURVEY_TEMPLATES { get { return m_SURVEY_TEMPLATES; } set { m_SURVEY_TEMPLATES = value; } }
        /// <summary>
        /// Reference rows are keyed by their own id fields. Lookups against them are linear scans
        /// by the caller, and duplicate ids are not prevented.
        /// </summary>
        private ShippingInstructionType[] m_SHIPPING_INSTRUCTION_TYPES = new ShippingInstructionType[0];
        public ShippingInstructionType[] SHIPPING_INSTRUCTION_TYPES { get { return m_SHIPPING_INSTRUCTION_TYPES; } set { m_SHIPPING_INSTRUCTION_TYPES = value; } }
        private ReferenceNumberQualifier[] m_REFERENCE_QUALIFIERS = new ReferenceNumberQualifier[0];
        public ReferenceNumberQualifier[] REFERENCE_QUALIFIERS { get { return m_REFERENCE_QUALIFIERS; } set { m_REFERENCE_QUALIFIERS = value; } }
        private MBLServiceReferenceType[] m_SERVICE_REFERENCE_TYPES = new MBLServiceReferenceType[0];
        public MBLServiceReferenceType[] SERVICE_REFERENCE_TYPES { get { return m_SERVICE_REFERENCE_TYPES; } set { m_SERVICE_REFERENCE_TYPES = value; } }
        private MBLDiscrepancyType[] m_DISCREPANCY_TYPES = new MBLDiscrepancyType[0];
        public MBLDiscrepancyType[] DISCREPANCY_TYPES { get { return m_DISCREPANCY_TYPES; } set { m_DISCREPANCY_TYPES = value; } }
        private MBLDiscrepancyStatusCode[] m_DISCREPANCY_CODES = new MBLDiscrepancyStatusCode[0];
        public MBLDiscrepancyStatusCode[] DISCREPANCY_CODES { get { return m_DISCREPANCY_CODES; } set { m_DISCREPANCY_CODES = value; } }
        /// <summary>
        /// Each row pairs one discrepancy type id with one status code id, so a type can list many
        /// codes and a code can serve many types.
        /// </summary>
        private MBLDiscrepancyTypeStatusCodeAssn[] m_DISCREPANCY_TYPE_STATUS_CODE_ASSN = new MBLDiscrepancyTypeStatusCodeAssn[0];
        public MBLDiscrepancyTypeStatusCodeAssn[] DISCREPANCY_TYPE_STATUS_CODE_ASSN { get { return m_DISCREPANCY_TYPE_STATUS_CODE_ASSN; } set { m_DISCREPANCY_TYPE_STATUS_CODE_ASSN = value; } }
        // Shown on the main window with the trip id; the trailer is the conveyance (CONVEYANCE_ID_NUMBER).
        private string m_ROUTE_NUMBER;
        public string ROUTE_NUMBER { get { return m_ROUTE_NUMBER; } set { m_ROUTE_NUMBER = value; } }
        private string m_DRIVER_USER_ID;
        /// <summary>
        /// Plain strings with no flag, null until assigned.
        /// </summary>
        public string DRIVER_USER_ID { get { return m_DRIVER_USER_ID; } set { m_DRIVER_USER_ID = value; } }
        private string m_DRIVER_NAME;
        public string DRIVER_NAME { get { return m_DRIVER_NAME; } set { m_DRIVER_NAME = value; } }
    }

    /// <summary>
    /// One stop on the trip. Scheduled times have no flag and read default(DateTime), which is
    /// DateTime.MinValue, when unset. Actual times carry IsNull flags.
    /// </summary>
    public class Stop
    {
        private int m_STOP_DETAIL_INSTANCE_ID;
        /// <summary>
        /// Same field name as MBLStopSurveyDoc.STOP_DETAIL_INSTANCE_ID, which is the only tie
        /// between a stop and its survey entry.
        /// </summary>
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private Shipment[] m_DELIVERY_SHIPMENTS = new Shipment[0];
        /// <summary>
        /// Three independent arrays of the same Shipment type. Nothing stops one shipment from
        /// appearing in more than one of them, or in more than one stop.
        /// </summary>
        public Shipment[] DELIVERY_SHIPMENTS { get { return m_DELIVERY_SHIPMENTS; } set { m_DELIVERY_SHIPMENTS = value; } }
        private Shipment[] m_PICKUP_SHIPMENTS = new Shipment[0];
        public Shipment[] PICKUP_SHIPMENTS { get { return m_PICKUP_SHIPMENTS; } set { m_PICKUP_SHIPMENTS = value; } }
        private Shipment[] m_PICKUP_SHIPMENTS_SCHED = new Shipment[0];
        public Shipment[] PICKUP_SHIPMENTS_SCHED { get { return m_PICKUP_SHIPMENTS_SCHED; } set { m_PICKUP_SHIPMENTS_SCHED = value; } }
        private string m_ENTITY_TYPE;
        public string ENTITY_TYPE { get { return m_ENTITY_TYPE; } set { m_ENTITY_TYPE = value; } }
        private string m_LOCATION_ALIAS;
        public string LOCATION_ALIAS { get { return m_LOCATION_ALIAS; } set { m_LOCATION_ALIAS = value; } }
        private DateTime m_SCHED_ARRV_DATETIME;
        /// <summary>
        /// With no flag, a missing schedule cannot be told apart from DateTime.MinValue.
        /// </summary>
        public DateTime SCHED_ARRV_DATETIME { get { return m_SCHED_ARRV_DATETIME; } set { m_SCHED_ARRV_DATETIME = value; } }
        private DateTime m_SCHED_DEPART_DATETIME;
        public DateTime SCHED_DEPART_DATETIME { get { return m_SCHED_DEPART_DATETIME; } set { m_SCHED_DEPART_DATETIME = value; } }
        private DateTime m_ACTUAL_ARRV_DATETIME;
        /// <summary>
        /// The setter clears the flag, so reading ACTUAL_ARRV_DATETIMEIsNull == false means an
        /// arrival time was stored, even if that time is DateTime.MinValue.
        /// </summary>
        public DateTime ACTUAL_ARRV_DATETIME { get { return m_ACTUAL_ARRV_DATETIME; } set { m_ACTUAL_ARRV_DATETIME = value; m_ACTUAL_ARRV_DATETIMEIsNull = false; } }
        private bool m_ACTUAL_ARRV_DATETIMEIsNull = true;
        public bool ACTUAL_ARRV_DATETIMEIsNull { get { return m_ACTUAL_ARRV_DATETIMEIsNull; } set { m_ACTUAL_ARRV_DATETIMEIsNull = value; } }
        private DateTime m_ACTUAL_DEPART_DATETIME;
        public DateTime ACTUAL_DEPART_DATETIME { get { return m_ACTUAL_DEPART_DATETIME; } set { m_ACTUAL_DEPART_DATETIME = value; m_ACTUAL_DEPART_DATETIMEIsNull = false; } }
        private bool m_ACTUAL_DEPART_DATETIMEIsNull = true;
        public bool ACTUAL_DEPART_DATETIMEIsNull { get { return m_ACTUAL_DEPART_DATETIMEIsNull; } set { m_ACTUAL_DEPART_DATETIMEIsNull = value; } }
        private int m_IMC_ARRIVE_STATUS;
        /// <summary>
        /// Plain ints that default to 0 with no flag, so "never set" and a stored 0 look the same.
        /// </summary>
        public int IMC_ARRIVE_STATUS { get { return m_IMC_ARRIVE_STATUS; } set { m_IMC_ARRIVE_STATUS = value; } }
        private int m_IMC_DEPART_STATUS;
        public int IMC_DEPART_STATUS { get { return m_IMC_DEPART_STATUS; } set { m_IMC_DEPART_STATUS = value; } }
        private int m_ENTITY_ID;
        /// <summary>
        /// Numeric id and type id stored beside the ENTITY_TYPE and ENTITY_NAME strings; nothing
        /// here keeps the numbers and the text in agreement.
        /// </summary>
        public int ENTITY_ID { get { return m_ENTITY_ID; } set { m_ENTITY_ID = value; } }
        private int m_ENTITY_TYPE_ID;
        public int ENTITY_TYPE_ID { get { return m_ENTITY_TYPE_ID; } set { m_ENTITY_TYPE_ID = value; } }
        private string m_ENTITY_NAME;
        public string ENTITY_NAME { get { return m_ENTITY_NAME; } set { m_ENTITY_NAME = value; } }
        private ServiceInstance[] m_SERVICE_INSTANCES = new ServiceInstance[0];
        public ServiceInstance[] SERVICE_INSTANCES { get { return m_SERVICE_INSTANCES; } set { m_SERVICE_INSTANCES = value; } }
        private StopSignature[] m_Signatures = new StopSignature[0];
        /// <summary>
        /// Starts empty like the other arrays, and can be replaced wholesale through the setter.
        /// </summary>
        public StopSignature[] Signatures { get { return m_Signatures; } set { m_Signatures = value; } }
    }

    /// <summary>
    /// Extra per-shipment data keyed by EM_SHIPMENT_ID, the same field ShipmentInstruction carries.
    /// Unlike the arrays, the two address properties start null.
    /// </summary>
    public class ShipmentEx
    {
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private DateTime m_FDD;
        /// <summary>
        /// FDD, TDD, FPD and TPD are four independent dates, each with its own flag. No ordering
        /// between them is enforced.
        /// </summary>
        public DateTime FDD { get { return m_FDD; } set { m_FDD = value; m_FDDIsNull = false; } }
        private bool m_FDDIsNull = true;
        public bool FDDIsNull { get { return m_FDDIsNull; } set { m_FDDIsNull = value; } }
        private DateTime m_TDD;
        public DateTime TDD { get { return m_TDD; } set { m_TDD = value; m_TDDIsNull = false; } }
        private bool m_TDDIsNull = true;
        public bool TDDIsNull { get { return m_TDDIsNull; } set { m_TDDIsNull = value; } }
        private DateTime m_FPD;
        public DateTime FPD { get { return m_FPD; } set { m_FPD = value; m_FPDIsNull = false; } }
        private bool m_FPDIsNull = true;
        public bool FPDIsNull { get { return m_FPDIsNull; } set { m_FPDIsNull = value; } }
        private DateTime m_TPD;
        public DateTime TPD { get { return m_TPD; } set { m_TPD = value; m_TPDIsNull = false; } }
        private bool m_TPDIsNull = true;
        public bool TPDIsNull { get { return m_TPDIsNull; } set { m_TPDIsNull = value; } }
        private ShipmentInstruction[] m_ShipmentInstructions = new ShipmentInstruction[0];
        /// <summary>
        /// Starts empty; separate from MBLTripDoc.SHIPMENT_INSTRUCTIONS even though both hold the
        /// same type.
        /// </summary>
        public ShipmentInstruction[] ShipmentInstructions { get { return m_ShipmentInstructions; } set { m_ShipmentInstructions = value; } }
        private ServiceInstance[] m_Services = new ServiceInstance[0];
        public ServiceInstance[] Services { get { return m_Services; } set { m_Services = value; } }
        private MBLAddress m_OriginADI;
        /// <summary>
        /// Null until assigned, unlike the array members, so callers must check for null before
        /// reading ADDRESS or CITY through it.
        /// </summary>
        public MBLAddress OriginADI { get { return m_OriginADI; } set { m_OriginADI = value; } }
        private MBLAddress m_DestADI;
        public MBLAddress DestADI { get { return m_DestADI; } set { m_DestADI = value; } }
    }

    /// <summary>
    /// Every part has its own flag. A new address therefore has all five flags true and all strings
    /// null, and assigning any one part leaves the others flagged absent.
    /// </summary>
    public class MBLAddress
    {
        private string m_ADDRESS;
        public string ADDRESS { get { return m_ADDRESS; } set { m_ADDRESS = value; m_ADDRESSIsNull = false; } }
        private bool m_ADDRESSIsNull = true;
        public bool ADDRESSIsNull { get { return m_ADDRESSIsNull; } set { m_ADDRESSIsNull = value; } }
        private string m_ADDRESS2;
        public string ADDRESS2 { get { return m_ADDRESS2; } set { m_ADDRESS2 = value; m_ADDRESS2IsNull = false; } }
        private bool m_ADDRESS2IsNull = true;
        public bool ADDRESS2IsNull { get { return m_ADDRESS2IsNull; } set { m_ADDRESS2IsNull = value; } }
        private string m_CITY;
        public string CITY { get { return m_CITY; } set { m_CITY = value; m_CITYIsNull = false; } }
        private bool m_CITYIsNull = true;
        public bool CITYIsNull { get { return m_CITYIsNull; } set { m_CITYIsNull = value; } }
        private string m_STATE;
        public string STATE { get { return m_STATE; } set { m_STATE = value; m_STATEIsNull = false; } }
        private bool m_STATEIsNull = true;
        public bool STATEIsNull { get { return m_STATEIsNull; } set { m_STATEIsNull = value; } }
        private string m_POSTAL_CODE;
        public string POSTAL_CODE { get { return m_POSTAL_CODE; } set { m_POSTAL_CODE = value; m_POSTAL_CODEIsNull = false; } }
        private bool m_POSTAL_CODEIsNull = true;
        public bool POSTAL_CODEIsNull { get { return m_POSTAL_CODEIsNull; } set { m_POSTAL_CODEIsNull = value; } }
    }

    /// <summary>
    /// Ties a free-text comment to a shipment id and an instruction type id. COMMENTS has no flag
    /// and is null when unset.
    /// </summary>
    public class ShipmentInstruction
    {
        private int m_EM_SHIPMENT_ID;
        public int EM_SHIPMENT_ID { get { return m_EM_SHIPMENT_ID; } set { m_EM_SHIPMENT_ID = value; } }
        private int m_SHIPPING_INSTRUCTION_TYPE_ID;
        public int SHIPPING_INSTRUCTION_TYPE_ID { get { return m_SHIPPING_INSTRUCTION_TYPE_ID; } set { m_SHIPPING_INSTRUCTION_TYPE_ID = value; } }
        private string m_COMMENTS;
        public string COMMENTS { get { return m_COMMENTS; } set { m_COMMENTS = value; } }
    }

    public class ShippingInstructionType
    {
        /// <summary>
        /// Same field name as ShipmentInstruction.SHIPPING_INSTRUCTION_TYPE_ID; that shared id is
        /// the only link between an instruction and this description.
        /// </summary>
        private int m_SHIPPING_INSTRUCTION_TYPE_ID;
        public int SHIPPING_INSTRUCTION_TYPE_ID { get { return m_SHIPPING_INSTRUCTION_TYPE_ID; } set { m_SHIPPING_INSTRUCTION_TYPE_ID = value; } }
        private string m_DESCRIPTION;
        public string DESCRIPTION { get { return m_DESCRIPTION; } set { m_DESCRIPTION = value; } }
    }

    /// <summary>
    /// Holds only a value id; any name or meaning for it has to come from outside this document.
    /// </summary>
    public class TripInstanceAttribute
    {
        private int m_TRIP_ATTRIBUTE_VALUE_ID;
        public int TRIP_ATTRIBUTE_VALUE_ID { get { return m_TRIP_ATTRIBUTE_VALUE_ID; } set { m_TRIP_ATTRIBUTE_VALUE_ID = value; } }
    }

    /// <summary>
    /// DATETIME_VALUE has no flag, so an entry always carries a date, DateTime.MinValue if never
    /// assigned.
    /// </summary>
    public class MBLTripDatetime
    {
        private int m_DATETIME_TYPE_ID;
        public int DATETIME_TYPE_ID { get { return m_DATETIME_TYPE_ID; } set { m_DATETIME_TYPE_ID = value; } }
        private DateTime m_DATETIME_VALUE;
        public DateTime DATETIME_VALUE { get { return m_DATETIME_VALUE; } set { m_DATETIME_VALUE = value; } }
    }

    /// <summary>
    /// REQUIRED defaults to false with no flag, so "not required" and "never set" look the same.
    /// Several rows may share a SERVICE_ID, one per reference type.
    /// </summary>
    public class MBLServiceReferenceType
    {
        private int m_REFERENCE_TYPE_ID;
        public int REFERENCE_TYPE_ID { get { return m_REFERENCE_TYPE_ID; } set { m_REFERENCE_TYPE_ID = value; } }
        private int m_SERVICE_ID;
        public int SERVICE_ID { get { return m_SERVICE_ID; } set { m_SERVICE_ID = value; } }
        private bool m_REQUIRED;
        public bool REQUIRED { get { return m_REQUIRED; } set { m_REQUIRED = value; } }
    }

    /// <summary>
    /// Numeric TYPE_ID alongside a TYPE_CODE string and a DESCRIPTION; both strings are null until
    /// assigned.
    /// </summary>
    public class ReferenceNumberQualifier
    {
        private int m_TYPE_ID;
        public int TYPE_ID { get { return m_TYPE_ID; } set { m_TYPE_ID = value; } }
        private string m_DESCRIPTION;
        public string DESCRIPTION { get { return m_DESCRIPTION; } set { m_DESCRIPTION = value; } }
        private string m_TYPE_CODE;
        public string TYPE_CODE { get { return m_TYPE_CODE; } set { m_TYPE_CODE = value; } }
    }

    public class MBLSurveyTemplate
    {
        /// <summary>
        /// Same field name as the template ids in MBLStopSurveyDoc, which the shown code does not
        /// resolve against this table.
        /// </summary>
        private int m_SCM_SURVEY_TEMPLATE_ID;
        public int SCM_SURVEY_TEMPLATE_ID { get { return m_SCM_SURVEY_TEMPLATE_ID; } set { m_SCM_SURVEY_TEMPLATE_ID = value; } }
        private string m_SURVEY_NAME;
        public string SURVEY_NAME { get { return m_SURVEY_NAME; } set { m_SURVEY_NAME = value; } }
    }

    /// <summary>
    /// Six optional template ids for one stop, each with its own flag.
    /// </summary>
    public class MBLStopSurveyDoc
    {
        private int m_STOP_DETAIL_INSTANCE_ID;
        public int STOP_DETAIL_INSTANCE_ID { get { return m_STOP_DETAIL_INSTANCE_ID; } set { m_STOP_DETAIL_INSTANCE_ID = value; } }
        private int m_DELV_POST_INSPECTION_SURVEY_TEMPLATE_ID;
        /// <summary>
        /// For example, a stop with only a consignee survey has CONSIGNEE_SURVEY_TEMPLATE_IDIsNull
        /// false, and the other five flags stay true with their ids reading 0.
        /// </summary>
        public int DELV_POST_INSPECTION_SURVEY_TEMPLATE_ID { get { return m_DELV_POST_INSPECTION_SURVEY_TEMPLATE_ID; } set { m_DELV_POST_INSPECTION_SURVEY_TEMPLATE_ID = value; m_DELV_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull = false; } }
        private bool m_DELV_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull = true;
        public bool DELV_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull { get { return m_DELV_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull; } set { m_DELV_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull = value; } }
        private int m_DELV_PRE_INSPECTION_SURVEY_TEMPLATE_ID;
        public int DELV_PRE_INSPECTION_SURVEY_TEMPLATE_ID { get { return m_DELV_PRE_INSPECTION_SURVEY_TEMPLATE_ID; } set { m_DELV_PRE_INSPECTION_SURVEY_TEMPLATE_ID = value; m_DELV_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull = false; } }
        private bool m_DELV_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull = true;
        public bool DELV_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull { get { return m_DELV_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull; } set { m_DELV_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull = value; } }
        private int m_CONSIGNEE_SURVEY_TEMPLATE_ID;
        public int CONSIGNEE_SURVEY_TEMPLATE_ID { get { return m_CONSIGNEE_SURVEY_TEMPLATE_ID; } set { m_CONSIGNEE_SURVEY_TEMPLATE_ID = value; m_CONSIGNEE_SURVEY_TEMPLATE_IDIsNull = false; } }
        private bool m_CONSIGNEE_SURVEY_TEMPLATE_IDIsNull = true;
        public bool CONSIGNEE_SURVEY_TEMPLATE_IDIsNull { get { return m_CONSIGNEE_SURVEY_TEMPLATE_IDIsNull; } set { m_CONSIGNEE_SURVEY_TEMPLATE_IDIsNull = value; } }
        private int m_PU_POST_INSPECTION_SURVEY_TEMPLATE_ID;
        public int PU_POST_INSPECTION_SURVEY_TEMPLATE_ID { get { return m_PU_POST_INSPECTION_SURVEY_TEMPLATE_ID; } set { m_PU_POST_INSPECTION_SURVEY_TEMPLATE_ID = value; m_PU_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull = false; } }
        private bool m_PU_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull = true;
        public bool PU_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull { get { return m_PU_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull; } set { m_PU_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull = value; } }
        private int m_PU_PRE_INSPECTION_SURVEY_TEMPLATE_ID;
        public int PU_PRE_INSPECTION_SURVEY_TEMPLATE_ID { get { return m_PU_PRE_INSPECTION_SURVEY_TEMPLATE_ID; } set { m_PU_PRE_INSPECTION_SURVEY_TEMPLATE_ID = value; m_PU_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull = false; } }
        private bool m_PU_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull = true;
        public bool PU_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull { get { return m_PU_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull; } set { m_PU_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull = value; } }
        private int m_CONSIGNOR_SURVEY_TEMPLATE_ID;
        public int CONSIGNOR_SURVEY_TEMPLATE_ID { get { return m_CONSIGNOR_SURVEY_TEMPLATE_ID; } set { m_CONSIGNOR_SURVEY_TEMPLATE_ID = value; m_CONSIGNOR_SURVEY_TEMPLATE_IDIsNull = false; } }
        private bool m_CONSIGNOR_SURVEY_TEMPLATE_IDIsNull = true;
        public bool CONSIGNOR_SURVEY_TEMPLATE_IDIsNull { get { return m_CONSIGNOR_SURVEY_TEMPLATE_IDIsNull; } set { m_CONSIGNOR_SURVEY_TEMPLATE_IDIsNull = value; } }
    }

    /// <summary>
    /// Id and description pair; the id is what MBLDiscrepancyTypeStatusCodeAssn refers to.
    /// </summary>
    public class MBLDiscrepancyType
    {
        private int m_DISCREPANCY_TYPE_ID;
        public int DISCREPANCY_TYPE_ID { get { return m_DISCREPANCY_TYPE_ID; } set { m_DISCREPANCY_TYPE_ID = value; } }
        private string m_DESCRIPTION;
        public string DESCRIPTION { get { return m_DESCRIPTION; } set { m_DESCRIPTION = value; } }
    }

    public class MBLDiscrepancyStatusCode
    {
        /// <summary>
        /// Matched by id from MBLDiscrepancyTypeStatusCodeAssn.DISCREPANCY_STATUS_CODE_ID; nothing
        /// here checks that a matching code exists.
        /// </summary>
        private int m_DISCREPANCY_STATUS_CODE_ID;
        public int DISCREPANCY_STATUS_CODE_ID { get { return m_DISCREPANCY_STATUS_CODE_ID; } set { m_DISCREPANCY_STATUS_CODE_ID = value; } }
        private string m_DESCRIPTION;
        public string DESCRIPTION { get { return m_DESCRIPTION; } set { m_DESCRIPTION = value; } }
    }

    public class MBLDiscrepancyTypeStatusCodeAssn
    {
        private int m_DISCREPANCY_TYPE_ID;
        public int DISCREPANCY_TYPE_ID { get { return m_DISCREPANCY_TYPE_ID; } set { m_DISCREPANCY_TYPE_ID = value; } }
        private int m_DISCREPANCY_STATUS_CODE_ID;
        public int DISCREPANCY_STATUS_CODE_ID { get { return m_DISCREPANCY_STATUS_CODE_ID; } set { m_DISCREPANCY_STATUS_CODE_ID = value; } }
    }

    /// <summary>
    /// Pairs a threshold type id with an integer value. Neither MBLTripDoc nor Stop holds a
    /// property of this type.
    /// </summary>
    public class StopThreshold
    {
        private int m_THRESHOLD_TYPE_ID;
        public int THRESHOLD_TYPE_ID { get { return m_THRESHOLD_TYPE_ID; } set { m_THRESHOLD_TYPE_ID = value; } }
        private int m_THRESHOLD_VALUE;
        public int THRESHOLD_VALUE { get { return m_THRESHOLD_VALUE; } set { m_THRESHOLD_VALUE = value; } }
    }

    /// <summary>
    /// Id fields and a comment string with no flags, so every unset id reads 0 and COMMENTS reads
    /// null.
    /// </summary>
    public class MBLAudit
    {
        private int m_ACTION_ID;
        public int ACTION_ID { get { return m_ACTION_ID; } set { m_ACTION_ID = value; } }
        private int m_TMS_ENTITY_ID;
        public int TMS_ENTITY_ID { get { return m_TMS_ENTITY_ID; } set { m_TMS_ENTITY_ID = value; } }
        private int m_TMS_ENTITY_TYPE_ID;
        public int TMS_ENTITY_TYPE_ID { get { return m_TMS_ENTITY_TYPE_ID; } set { m_TMS_ENTITY_TYPE_ID = value; } }
        private string m_COMMENTS;
        public string COMMENTS { get { return m_COMMENTS; } set { m_COMMENTS = value; } }
    }

    /// <summary>
    /// Wraps a Shipment array that starts empty; it is separate from the shipment arrays held by
    /// each Stop.
    /// </summary>
    public class MBLShipmentDoc
    {
        private Shipment[] m_SHIPMENTS = new Shipment[0];
        public Shipment[] SHIPMENTS { get { return m_SHIPMENTS; } set { m_SHIPMENTS = value; } }
    }

    public class CustomerName
    {
        /// <summary>
        /// Id and name pair with no flags; NAME is null until assigned.
        /// </summary>
        private int m_CUSTOMER_ID;
        public int CUSTOMER_ID { get { return m_CUSTOMER_ID; } set { m_CUSTOMER_ID = value; } }
        private string m_NAME;
        public string NAME { get { return m_NAME; } set { m_NAME = value; } }
    }

    /// <summary>
    /// TRIP_INSTANCE_ID shares its name with MBLTripDoc.TRIP_INSTANCE_ID, but no code here connects
    /// a list item to a loaded trip document.
    /// </summary>
    public class MBLProfileTenderListItem
    {
        private int m_TENDER_ID;
        public int TENDER_ID { get { return m_TENDER_ID; } set { m_TENDER_ID = value; } }
        private int m_TRIP_INSTANCE_ID;
        public int TRIP_INSTANCE_ID { get { return m_TRIP_INSTANCE_ID; } set { m_TRIP_INSTANCE_ID = value; } }
        private string m_DESCRIPTION;
        public string DESCRIPTION { get { return m_DESCRIPTION; } set { m_DESCRIPTION = value; } }
    }
}
