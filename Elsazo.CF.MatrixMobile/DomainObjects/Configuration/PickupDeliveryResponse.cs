/*
 * Maps the processing configuration onto typed properties and answers questions about it through
 * small getters. Each switch is a bool, mostly paired with a ConfigurationProcessingAttributeValue
 * named _MANUAL_ENTRY or a list named _VALUE_LIST or _DATA_SET. A caller tests the switch, then
 * passes the paired value, or one element of the list, to a getter. Every getter funnels into
 * Children, which filters a value's children by exact ATTRIBUTE_CODE. Values, Text and Flag read
 * VALUE from the matches, and First picks one element of a list. The getters keep no state and
 * never read the switches.
 */
using System;
using System.Collections.Generic;

// The processing configuration. A processing attribute is a switch (e.g. SIGNATURE_CAPTURE) with a chosen value
// (X_MANUAL_ENTRY) or a list of values (X_VALUE_LIST / X_DATA_SET). Each value holds child attributes, found by
// ATTRIBUTE_CODE: X_CHILD(value) answers the child CHILD of that value (X_CHILD_DATA_SET gives the child values themselves).
namespace Elsazo.MatrixMobile.CF.DomainObjects.Configuration
{
    /// <summary>
    /// One node of the attribute tree: ATTRIBUTE_CODE names it, VALUE holds its setting as text,
    /// and ChildAttributeValues holds the nested attributes that the getters search.
    /// </summary>
    public class ConfigurationProcessingAttributeValue
    {
        /// <summary>
        /// Compared exactly, including case, with the code each getter passes.
        /// </summary>
        private string m_ATTRIBUTE_CODE;
        public string ATTRIBUTE_CODE { get { return m_ATTRIBUTE_CODE; } set { m_ATTRIBUTE_CODE = value; } }
        private string m_VALUE;
        public string VALUE { get { return m_VALUE; } set { m_VALUE = value; } }
        private List<ConfigurationProcessingAttributeValue> m_ChildAttributeValues = new List<ConfigurationProcessingAttributeValue>();
        /// <summary>
        /// The setter accepts null; Children checks for it, so a null list reads as having no
        /// children.
        /// </summary>
        public List<ConfigurationProcessingAttributeValue> ChildAttributeValues { get { return m_ChildAttributeValues; } set { m_ChildAttributeValues = value; } }
    }

    public class PickupDeliveryResponse
    {
        /// <summary>
        /// The settings under this switch come from SIGNATURE_CAPTURE_MANUAL_ENTRY, as in
        /// SIGNATURE_CAPTURE_REQUIRE_SIGNATURE(SIGNATURE_CAPTURE_MANUAL_ENTRY).
        /// </summary>
        private bool m_SIGNATURE_CAPTURE;
        public bool SIGNATURE_CAPTURE { get { return m_SIGNATURE_CAPTURE; } set { m_SIGNATURE_CAPTURE = value; } }
        /// <summary>
        /// Null until set; every getter treats a null value as having no children and gives false,
        /// null or an empty list.
        /// </summary>
        private ConfigurationProcessingAttributeValue m_SIGNATURE_CAPTURE_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue SIGNATURE_CAPTURE_MANUAL_ENTRY { get { return m_SIGNATURE_CAPTURE_MANUAL_ENTRY; } set { m_SIGNATURE_CAPTURE_MANUAL_ENTRY = value; } }
        /// <summary>
        /// The consignee and consignor responsible-party settings mirror SIGNATURE_CAPTURE: a
        /// switch, plus a value holding REQUIRE_SIGNATURE, MANUAL_NAME_ENTRY and
        /// SHIPPING_INSTRUCTION_TYPE children.
        /// </summary>
        private bool m_SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY;
        public bool SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY { get { return m_SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY; } set { m_SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY = value; } }
        private ConfigurationProcessingAttributeValue m_SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY { get { return m_SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY; } set { m_SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY = value; } }
        private bool m_SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY;
        public bool SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY { get { return m_SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY; } set { m_SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY = value; } }
        private ConfigurationProcessingAttributeValue m_SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY { get { return m_SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY; } set { m_SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_ENTRY = value; } }
        private bool m_PICKUPS;
        public bool PICKUPS { get { return m_PICKUPS; } set { m_PICKUPS = value; } }
        private ConfigurationProcessingAttributeValue m_PICKUPS_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue PICKUPS_MANUAL_ENTRY { get { return m_PICKUPS_MANUAL_ENTRY; } set { m_PICKUPS_MANUAL_ENTRY = value; } }
        private bool m_DELIVERIES;
        public bool DELIVERIES { get { return m_DELIVERIES; } set { m_DELIVERIES = value; } }
        private ConfigurationProcessingAttributeValue m_DELIVERIES_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue DELIVERIES_MANUAL_ENTRY { get { return m_DELIVERIES_MANUAL_ENTRY; } set { m_DELIVERIES_MANUAL_ENTRY = value; } }
        /// <summary>
        /// A value with no switch of its own and no getter in this class.
        /// </summary>
        private ConfigurationProcessingAttributeValue m_DISCLAIMER_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue DISCLAIMER_MANUAL_ENTRY { get { return m_DISCLAIMER_MANUAL_ENTRY; } set { m_DISCLAIMER_MANUAL_ENTRY = value; } }
        /// <summary>
        /// Its settings live in CONVEYANCE_TRANSACTIONS_VALUE_LIST and are read through
        /// CONVEYANCE_TRANSACTIONS_AUTO_SPOT.
        /// </summary>
        private bool m_CONVEYANCE_TRANSACTIONS;
        public bool CONVEYANCE_TRANSACTIONS { get { return m_CONVEYANCE_TRANSACTIONS; } set { m_CONVEYANCE_TRANSACTIONS = value; } }
        private bool m_CUST_RC;
        public bool CUST_RC { get { return m_CUST_RC; } set { m_CUST_RC = value; } }
        private bool m_TIME_WINDOWS_SHP;
        public bool TIME_WINDOWS_SHP { get { return m_TIME_WINDOWS_SHP; } set { m_TIME_WINDOWS_SHP = value; } }
        private bool m_GC;
        public bool GC { get { return m_GC; } set { m_GC = value; } }
        private ConfigurationProcessingAttributeValue m_GC_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue GC_MANUAL_ENTRY { get { return m_GC_MANUAL_ENTRY; } set { m_GC_MANUAL_ENTRY = value; } }
        /// <summary>
        /// TRIP_UPDATE_CONVEYANCE and TRIP_UPDATE_POWER_UNIT each pair a switch with a manual-entry
        /// value. Their getters read PROMPT_ARRIVE_STOP, PROMPT_DEPART_STOP and TRIP_ATTRIBUTE from
        /// that value.
        /// </summary>
        private bool m_TRIP_UPDATE_CONVEYANCE;
        public bool TRIP_UPDATE_CONVEYANCE { get { return m_TRIP_UPDATE_CONVEYANCE; } set { m_TRIP_UPDATE_CONVEYANCE = value; } }
        private ConfigurationProcessingAttributeValue m_TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY { get { return m_TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY; } set { m_TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY = value; } }
        private bool m_TRIP_UPDATE_POWER_UNIT;
        public bool TRIP_UPDATE_POWER_UNIT { get { return m_TRIP_UPDATE_POWER_UNIT; } set { m_TRIP_UPDATE_POWER_UNIT = value; } }
        private ConfigurationProcessingAttributeValue m_TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY;
        public ConfigurationProcessingAttributeValue TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY { get { return m_TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY; } set { m_TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY = value; } }
        /// <summary>
        /// A plain text setting with no children.
        /// </summary>
        private string m_SHIPMENT_IDENTIFICATION;
        public string SHIPMENT_IDENTIFICATION { get { return m_SHIPMENT_IDENTIFICATION; } set { m_SHIPMENT_IDENTIFICATION = value; } }
        /// <summary>
        /// The value lists start empty rather than null, and the getters for them take a single
        /// element, which the caller picks.
        /// </summary>
        private List<ConfigurationProcessingAttributeValue> m_SHP_UPD_PIECES_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> SHP_UPD_PIECES_VALUE_LIST { get { return m_SHP_UPD_PIECES_VALUE_LIST; } set { m_SHP_UPD_PIECES_VALUE_LIST = value; } }
        private List<ConfigurationProcessingAttributeValue> m_SHP_UPD_WEIGHT_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> SHP_UPD_WEIGHT_VALUE_LIST { get { return m_SHP_UPD_WEIGHT_VALUE_LIST; } set { m_SHP_UPD_WEIGHT_VALUE_LIST = value; } }
        private List<ConfigurationProcessingAttributeValue> m_SHP_DTL_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> SHP_DTL_VALUE_LIST { get { return m_SHP_DTL_VALUE_LIST; } set { m_SHP_DTL_VALUE_LIST = value; } }
        private List<ConfigurationProcessingAttributeValue> m_PKG_DTL_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> PKG_DTL_VALUE_LIST { get { return m_PKG_DTL_VALUE_LIST; } set { m_PKG_DTL_VALUE_LIST = value; } }
        private List<ConfigurationProcessingAttributeValue> m_STOP_DETAILS_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> STOP_DETAILS_VALUE_LIST { get { return m_STOP_DETAILS_VALUE_LIST; } set { m_STOP_DETAILS_VALUE_LIST = value; } }
        private List<ConfigurationProcessingAttributeValue> m_TRIP_DETAILS_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> TRIP_DETAILS_VALUE_LIST { get { return m_TRIP_DETAILS_VALUE_LIST; } set { m_TRIP_DETAILS_VALUE_LIST = value; } }
        private List<ConfigurationProcessingAttributeValue> m_REF_TYPES_SHP_DATA_SET = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> REF_TYPES_SHP_DATA_SET { get { return m_REF_TYPES_SHP_DATA_SET; } set { m_REF_TYPES_SHP_DATA_SET = value; } }
        /// <summary>
        /// Unlike the other lists, this one and USER_MESSAGING_VALUE_LIST are passed whole to their
        /// getters, which use First to pick the element.
        /// </summary>
        private List<ConfigurationProcessingAttributeValue> m_CONVEYANCE_TRANSACTIONS_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> CONVEYANCE_TRANSACTIONS_VALUE_LIST { get { return m_CONVEYANCE_TRANSACTIONS_VALUE_LIST; } set { m_CONVEYANCE_TRANSACTIONS_VALUE_LIST = value; } }
        private List<ConfigurationProcessingAttributeValue> m_USER_MESSAGING_VALUE_LIST = new List<ConfigurationProcessingAttributeValue>();
        public List<ConfigurationProcessingAttributeValue> USER_MESSAGING_VALUE_LIST { get { return m_USER_MESSAGING_VALUE_LIST; } set { m_USER_MESSAGING_VALUE_LIST = value; } }
        /// <summary>
        /// Plain integer lists, empty by default; no getter here reads them.
        /// </summary>
        private List<int> m_FT_STOP = new List<int>();
        public List<int> FT_STOP { get { return m_FT_STOP; } set { m_FT_STOP = value; } }
        private List<int> m_FT_SHIP = new List<int>();
        public List<int> FT_SHIP { get { return m_FT_SHIP; } set { m_FT_SHIP = value; } }
        private List<int> m_FT_PKG = new List<int>();
        public List<int> FT_PKG { get { return m_FT_PKG; } set { m_FT_PKG = value; } }

        /// <summary>
        /// Getters ignore the switches, so this can answer true while SIGNATURE_CAPTURE is false;
        /// the caller checks the switch first.
        /// </summary>
        public bool SIGNATURE_CAPTURE_REQUIRE_SIGNATURE(ConfigurationProcessingAttributeValue v) { return Flag(v, "REQUIRE_SIGNATURE"); }
        public bool SIGNATURE_CAPTURE_CONSIGNOR(ConfigurationProcessingAttributeValue v) { return Flag(v, "CONSIGNOR"); }
        public bool SIGNATURE_CAPTURE_MANUAL_NAME_ENTRY(ConfigurationProcessingAttributeValue v) { return Flag(v, "MANUAL_NAME_ENTRY"); }
        /// <summary>
        /// Looks for the same REQUIRE_SIGNATURE code as SIGNATURE_CAPTURE_REQUIRE_SIGNATURE. Only
        /// the value passed in, here SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_ENTRY,
        /// makes the answer differ.
        /// </summary>
        public bool SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_REQUIRE_SIGNATURE(ConfigurationProcessingAttributeValue v) { return Flag(v, "REQUIRE_SIGNATURE"); }
        public bool SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_MANUAL_NAME_ENTRY(ConfigurationProcessingAttributeValue v) { return Flag(v, "MANUAL_NAME_ENTRY"); }
        /// <summary>
        /// Example: children SHIPPING_INSTRUCTION_TYPE=A and SHIPPING_INSTRUCTION_TYPE=B give the
        /// list A, B in child order. The child objects from the DATA_SET form can be passed back to
        /// these getters to read their own children.
        /// </summary>
        public List<string> SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE(ConfigurationProcessingAttributeValue v) { return Values(v, "SHIPPING_INSTRUCTION_TYPE"); }
        public List<ConfigurationProcessingAttributeValue> SIGNATURE_CAPTURE_CONSIGNEE_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE_DATA_SET(ConfigurationProcessingAttributeValue v) { return Children(v, "SHIPPING_INSTRUCTION_TYPE"); }
        public bool SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_REQUIRE_SIGNATURE(ConfigurationProcessingAttributeValue v) { return Flag(v, "REQUIRE_SIGNATURE"); }
        public bool SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_MANUAL_NAME_ENTRY(ConfigurationProcessingAttributeValue v) { return Flag(v, "MANUAL_NAME_ENTRY"); }
        public List<string> SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE(ConfigurationProcessingAttributeValue v) { return Values(v, "SHIPPING_INSTRUCTION_TYPE"); }
        public List<ConfigurationProcessingAttributeValue> SIGNATURE_CAPTURE_CONSIGNOR_RESPONSIBLE_PARTY_SHIPPING_INSTRUCTION_TYPE_DATA_SET(ConfigurationProcessingAttributeValue v) { return Children(v, "SHIPPING_INSTRUCTION_TYPE"); }
        /// <summary>
        /// The PICKUPS_ and DELIVERIES_ getters differ only in name. PACKAGE_LEVEL_REQUIRED and the
        /// other shared codes are looked up the same way, so the value passed in decides which
        /// setting is read.
        /// </summary>
        public bool PICKUPS_ALLOW_LOAD_ALL(ConfigurationProcessingAttributeValue v) { return Flag(v, "ALLOW_LOAD_ALL"); }
        public bool DELIVERIES_ALLOW_UNLOAD_ALL(ConfigurationProcessingAttributeValue v) { return Flag(v, "ALLOW_UNLOAD_ALL"); }
        public bool PICKUPS_PACKAGE_LEVEL_REQUIRED(ConfigurationProcessingAttributeValue v) { return Flag(v, "PACKAGE_LEVEL_REQUIRED"); }
        public bool PICKUPS_SHIP_LEVEL_REQUIRED(ConfigurationProcessingAttributeValue v) { return Flag(v, "SHIP_LEVEL_REQUIRED"); }
        public bool PICKUPS_PACKAGE_LEVEL_WEIGHT(ConfigurationProcessingAttributeValue v) { return Flag(v, "PACKAGE_LEVEL_WEIGHT"); }
        public bool PICKUPS_UNIQUE_LABEL(ConfigurationProcessingAttributeValue v) { return Flag(v, "UNIQUE_LABEL"); }
        public bool PICKUPS_MANUAL_AUDIT(ConfigurationProcessingAttributeValue v) { return Flag(v, "MANUAL_AUDIT"); }
        public bool PICKUPS_MASTER_SCAN_AUDIT(ConfigurationProcessingAttributeValue v) { return Flag(v, "MASTER_SCAN_AUDIT"); }
        public bool DELIVERIES_PACKAGE_LEVEL_REQUIRED(ConfigurationProcessingAttributeValue v) { return Flag(v, "PACKAGE_LEVEL_REQUIRED"); }
        public bool DELIVERIES_SHIP_LEVEL_REQUIRED(ConfigurationProcessingAttributeValue v) { return Flag(v, "SHIP_LEVEL_REQUIRED"); }
        public bool DELIVERIES_PACKAGE_LEVEL_WEIGHT(ConfigurationProcessingAttributeValue v) { return Flag(v, "PACKAGE_LEVEL_WEIGHT"); }
        public bool DELIVERIES_UNIQUE_LABEL(ConfigurationProcessingAttributeValue v) { return Flag(v, "UNIQUE_LABEL"); }
        public bool DELIVERIES_MANUAL_AUDIT(ConfigurationProcessingAttributeValue v) { return Flag(v, "MANUAL_AUDIT"); }
        public bool DELIVERIES_MASTER_SCAN_AUDIT(ConfigurationProcessingAttributeValue v) { return Flag(v, "MASTER_SCAN_AUDIT"); }
        public bool GC_SHIPMENT_LEVEL(ConfigurationProcessingAttributeValue v) { return Flag(v, "SHIPMENT_LEVEL"); }
        /// <summary>
        /// Example: entries A without AUTO_SPOT, B with AUTO_SPOT=Y and C with AUTO_SPOT=N give B,
        /// so the answer is true and C is never consulted. When no entry carries AUTO_SPOT, the
        /// answer is false.
        /// </summary>
        public bool CONVEYANCE_TRANSACTIONS_AUTO_SPOT(List<ConfigurationProcessingAttributeValue> v) { return Flag(First(v, "AUTO_SPOT"), "AUTO_SPOT"); }
        /// <summary>
        /// Returns the NOTIFY_STYLE text of the first entry that has one, or null when no entry
        /// does or the list is null.
        /// </summary>
        public string USER_MESSAGING_NOTIFY_STYLE(List<ConfigurationProcessingAttributeValue> v) { return Text(First(v, "NOTIFY_STYLE"), "NOTIFY_STYLE"); }
        /// <summary>
        /// REF_TYPES_SHP_DATA_SET supplies the values these two take one element at a time.
        /// ALLOW_EDIT is read as a flag, and REFERENCE_SHIPMENT_LEVEL_CODE as a list of strings.
        /// </summary>
        public bool REF_TYPES_SHP_ALLOW_EDIT(ConfigurationProcessingAttributeValue v) { return Flag(v, "ALLOW_EDIT"); }
        public List<string> REF_TYPES_SHP_REFERENCE_SHIPMENT_LEVEL_CODE_VALUE(ConfigurationProcessingAttributeValue v) { return Values(v, "REFERENCE_SHIPMENT_LEVEL_CODE"); }
        public bool SHP_UPD_PIECES_SHOW_SCHED(ConfigurationProcessingAttributeValue v) { return Flag(v, "SHOW_SCHED"); }
        /// <summary>
        /// Text gives the raw VALUE of the first SCAN_MODE child with its case unchanged, or null
        /// when there is none.
        /// </summary>
        public string SHP_UPD_PIECES_SCAN_MODE(ConfigurationProcessingAttributeValue v) { return Text(v, "SCAN_MODE"); }
        public bool SHP_UPD_WEIGHT_SHOW_SCHED(ConfigurationProcessingAttributeValue v) { return Flag(v, "SHOW_SCHED"); }
        /// <summary>
        /// PU_TAB and DELV_TAB are read the same way for SHP_DTL and PKG_DTL values; only the
        /// element passed in differs.
        /// </summary>
        public bool SHP_DTL_PU_TAB(ConfigurationProcessingAttributeValue v) { return Flag(v, "PU_TAB"); }
        public bool SHP_DTL_DELV_TAB(ConfigurationProcessingAttributeValue v) { return Flag(v, "DELV_TAB"); }
        public bool PKG_DTL_PU_TAB(ConfigurationProcessingAttributeValue v) { return Flag(v, "PU_TAB"); }
        public bool PKG_DTL_DELV_TAB(ConfigurationProcessingAttributeValue v) { return Flag(v, "DELV_TAB"); }
        /// <summary>
        /// Prompt settings come back as raw text with no Y/TRUE test applied, unlike Flag, so
        /// callers compare the string themselves.
        /// </summary>
        public string TRIP_UPDATE_CONVEYANCE_PROMPT_ARRIVE_STOP(ConfigurationProcessingAttributeValue v) { return Text(v, "PROMPT_ARRIVE_STOP"); }
        public string TRIP_UPDATE_CONVEYANCE_PROMPT_DEPART_STOP(ConfigurationProcessingAttributeValue v) { return Text(v, "PROMPT_DEPART_STOP"); }
        public List<string> TRIP_UPDATE_CONVEYANCE_POWER_UNIT_TYPE(ConfigurationProcessingAttributeValue v) { return Values(v, "POWER_UNIT_TYPE"); }
        public List<ConfigurationProcessingAttributeValue> TRIP_UPDATE_CONVEYANCE_POWER_UNIT_TYPE_DATA_SET(ConfigurationProcessingAttributeValue v) { return Children(v, "POWER_UNIT_TYPE"); }
        public List<string> TRIP_UPDATE_CONVEYANCE_TRIP_ATTRIBUTE(ConfigurationProcessingAttributeValue v) { return Values(v, "TRIP_ATTRIBUTE"); }
        public List<ConfigurationProcessingAttributeValue> TRIP_UPDATE_CONVEYANCE_TRIP_ATTRIBUTE_DATA_SET(ConfigurationProcessingAttributeValue v) { return Children(v, "TRIP_ATTRIBUTE"); }
        /// <summary>
        /// Same codes as the TRIP_UPDATE_CONVEYANCE getters above; passing
        /// TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY instead gives the power-unit settings.
        /// </summary>
        public string TRIP_UPDATE_POWER_UNIT_PROMPT_ARRIVE_STOP(ConfigurationProcessingAttributeValue v) { return Text(v, "PROMPT_ARRIVE_STOP"); }
        public string TRIP_UPDATE_POWER_UNIT_PROMPT_DEPART_STOP(ConfigurationProcessingAttributeValue v) { return Text(v, "PROMPT_DEPART_STOP"); }
        public List<string> TRIP_UPDATE_POWER_UNIT_TRIP_ATTRIBUTE(ConfigurationProcessingAttributeValue v) { return Values(v, "TRIP_ATTRIBUTE"); }
        public List<ConfigurationProcessingAttributeValue> TRIP_UPDATE_POWER_UNIT_TRIP_ATTRIBUTE_DATA_SET(ConfigurationProcessingAttributeValue v) { return Children(v, "TRIP_ATTRIBUTE"); }

        // A child attribute: the values under v whose ATTRIBUTE_CODE is code (none when v is null).
        private static List<ConfigurationProcessingAttributeValue> Children(ConfigurationProcessingAttributeValue v, string code)
        {
            // A new list on each call, but its items are the configuration's own objects, so
            // editing one changes the configuration.
            List<ConfigurationProcessingAttributeValue> found = new List<ConfigurationProcessingAttributeValue>();
            // A null v, a null child list and null children are all skipped. The code match is
            // exact and case-sensitive, so a child coded require_signature is not found for
            // REQUIRE_SIGNATURE.
            if (v != null && v.ChildAttributeValues != null)
                foreach (ConfigurationProcessingAttributeValue child in v.ChildAttributeValues)
                    if (child != null && child.ATTRIBUTE_CODE == code) found.Add(child);
            return found;
        }

        /// <summary>
        /// Values and Text build on Children, and Flag builds on Text, so every lookup shares the
        /// same null handling and exact code match.
        /// </summary>
        private static List<string> Values(ConfigurationProcessingAttributeValue v, string code)
        {
            // Holds all matches in child order with duplicates kept; a match whose VALUE is null
            // puts a null in the list.
            return Children(v, code).ConvertAll(child => child.VALUE);
        }

        private static string Text(ConfigurationProcessingAttributeValue v, string code)
        {
            List<ConfigurationProcessingAttributeValue> found = Children(v, code);
            // Only the first match counts: children SCAN_MODE=A then SCAN_MODE=B give A. The
            // result is null both when nothing matches and when the match's VALUE is null.
            return found.Count > 0 ? found[0].VALUE : null;
        }

        // A yes/no child attribute is set when its VALUE is "Y" or "TRUE"; missing means no.
        private static bool Flag(ConfigurationProcessingAttributeValue v, string code)
        {
            // Text already returns null for a missing child or a null VALUE, so both read as
            // false.
            string text = Text(v, code);
            // Case is ignored only here: y, Y, true and TRUE count as set, while N, 1 or YES do
            // not.
            return text != null && (text.Equals("Y", StringComparison.OrdinalIgnoreCase) || text.Equals("TRUE", StringComparison.OrdinalIgnoreCase));
        }

        // In a value list, the first value that has the child attribute decides.
        private static ConfigurationProcessingAttributeValue First(List<ConfigurationProcessingAttributeValue> list, string code)
        {
            // Scans in list order and returns the entry itself, so the caller reads its setting
            // with the same code. A null list or no match gives null, which Flag turns into false
            // and Text into null.
            if (list != null)
                foreach (ConfigurationProcessingAttributeValue v in list)
                    if (Children(v, code).Count > 0) return v;
            return null;
        }
    }
}
