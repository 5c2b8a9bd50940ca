/*
 * Adds lookup helpers, lateness checks, barcode-reader handling, GPS reporting and user-message
 * polling to the main form, mostly as static methods over shared static state such as ConfigDoc,
 * Trip, StopDetails, currentMessageList and ConfigurationManager. Scanning follows a fixed order:
 * InitReader creates the reader, StartRead posts a read, Reader_ScanNotify receives it and passes
 * the text to HandleData, which may start a trip fetch, and TermReader releases everything.
 * Messaging runs from a timer through RefreshUserMessages, which fetches new messages, merges them
 * into currentMessageList and hands them to ProcessMessages. ProcessMessages uses IsOnCurrentTrip
 * and its helpers to decide which messages trigger a trip refresh. The GPS timer serializes the
 * current fix onto the message queue rather than sending it directly.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using log4net;
using System.Data;
using System.Net.Sockets;
using System.Globalization;
using Symbol.Barcode;


using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.CF.MatrixMobile.Dialogs;
using Elsazo.CF.Location;
using Elsazo.CF.MessageQueueManager;
using PELVAVIO.Common.CompactFramework;
using Resco.Controls.CommonControls;
using Elsazo.CF.MatrixMobile.Properties;



namespace Elsazo.CF.MatrixMobile
{
    public partial class MatrixMobile : Form
    {
        #region Reason Code Methods

        /// <summary>
        /// Returns distinct reason code IDs in the order of ConfigDoc.ReasonCodes, keeping those
        /// whose category is in CATEGORY_ID, or every category when CATEGORY_IDIsNull is true. When
        /// that flag is false, CATEGORY_ID must be non-null. Customer filtering applies only when
        /// every customer on the stop has at least one entry in CustomerReasonCodes. Example: stop
        /// customers {5,7} with entries (5,10) and (7,11) restricts the result to codes 10 and 11.
        /// If the only entry were (5,10), customer 7 would be unrestricted and no customer filter
        /// would apply.
        /// </summary>
        public static int[] GetReasonCodeIDsForCurrentStop(List<int> CATEGORY_ID, bool CATEGORY_IDIsNull)
        {
            // If no restrictions, return all reason codes based on CATEGORY_ID
            int[] CUSTOMER_IDs = new int[0];
            // Stays empty when ConfigDoc or its ReasonCodes is null, so callers then get a
            // zero-length array rather than null.
            List<int> result = new List<int>();
            // Stop customers are looked up only when the CUST_RC flag is set and customer-specific
            // codes exist. Otherwise CUSTOMER_IDs stays empty and the customer filter below is
            // skipped.
            if (ConfigDoc != null && 
                ConfigDoc.ConfigResponse.CUST_RC && 
                ConfigDoc.CustomerReasonCodes != null && 
                ConfigDoc.CustomerReasonCodes.Length > 0
                )

            {
                CUSTOMER_IDs = GetCustomerIDsForCurrentStop();
            }

            if (ConfigDoc != null && ConfigDoc.ReasonCodes != null)
            {
                // Test whether to filter by desired customers
                bool bRestrictByCustomer = false;
                // An empty customer list leaves bRestrictByCustomer false, so no customer filter
                // applies.
                if (CUSTOMER_IDs.Length > 0)
                {
                    // Starts true and is cleared by the first stop customer that has no entry at
                    // all in CustomerReasonCodes. A single unrestricted customer therefore lifts
                    // the filter for the whole stop.
                    bool bDesiredCustomersAreRestricted = true;
                    foreach (int desiredCUSTOMER_ID in CUSTOMER_IDs)
                    {
                        bool bDesiredCustomerIsRestricted = false;
                        foreach (MBLCustomerReasonCode rc in ConfigDoc.CustomerReasonCodes)
                        {
                            if (rc.CUSTOMER_ID == desiredCUSTOMER_ID)
                            {
                                bDesiredCustomerIsRestricted = true;
                                break;
                            }
                        }
                        if (!bDesiredCustomerIsRestricted)
                        {
                            // found a desired customer that has no restrictions
                            bDesiredCustomersAreRestricted = false;
                            break;
                        }
                    }
                    if (bDesiredCustomersAreRestricted)
                    {
                        bRestrictByCustomer = true;
                    }
                }

                // Iterate over the configured reason codes
                foreach (ReasonCode overallRC in ConfigDoc.ReasonCodes)
                {
                    // Test whether code is in the requested category
                    if (CATEGORY_IDIsNull || CATEGORY_ID.Contains(overallRC.REASON_CODE_CATEGORY_ID))
                    {
                        bool bAddToResult = true;
                        if (bRestrictByCustomer)
                        {
                            // If bRestrictByCustomer, search for a MBLCustomerReasonCode that matches a desired CUSTOMER_ID and overallRC.REASON_CODE_ID
                            bool bFoundCustomerReasonCode = false;
                            // The break below leaves only the inner loop, so the scan continues
                            // through the remaining customer codes. The flag never resets once
                            // set, so the outcome is the same as stopping early.
                            foreach (MBLCustomerReasonCode customerRC in ConfigDoc.CustomerReasonCodes)
                            {
                                foreach (int desiredCUSTOMER_ID in CUSTOMER_IDs)
                                {
                                    if (
                                        customerRC.REASON_CODE_ID == overallRC.REASON_CODE_ID
                                        && customerRC.CUSTOMER_ID == desiredCUSTOMER_ID
                                    )
                                    {
                                        bFoundCustomerReasonCode = true;
                                        break;
                                    }
                                }
                            }
                            if (!bFoundCustomerReasonCode)
                            {
                                bAddToResult = false;
                            }
                        }

                        // The Contains check keeps the result distinct when ReasonCodes lists the
                        // same REASON_CODE_ID more than once.
                        if (bAddToResult && !result.Contains(overallRC.REASON_CODE_ID))
                        {
                            result.Add(overallRC.REASON_CODE_ID);
                        }
                    }
                }
            }

            return result.ToArray();
        }

        #endregion Reason Code Methods


        #region Origin & Destination Methods

        /// <summary>
        /// Collects the LOCATION_ALIAS of every stop whose ENTITY_TYPE is exactly "O". Aliases keep
        /// first-seen stop order without duplicates, using case-sensitive string equality. Returns
        /// an empty array when there is no trip or no stops.
        /// </summary>
        public static string[] GetOriginsForCurrentTrip()
        {
            List<string> Aliases = new List<string>();
            if (Trip != null && Trip.STOPS != null && Trip.STOPS.Length > 0)
            {
                foreach (Stop stop in Trip.STOPS)
                {
                    if (stop.ENTITY_TYPE == "O" && !Aliases.Contains(stop.LOCATION_ALIAS)) Aliases.Add(stop.LOCATION_ALIAS);
                }
            }
            return Aliases.ToArray();
        }

        /// <summary>
        /// Works the same way as GetOriginsForCurrentTrip, but for stops whose ENTITY_TYPE is "D".
        /// </summary>
        public static string[] GetDestinationsForCurrentTrip()
        {
            List<string> Aliases = new List<string>();
            if (Trip != null && Trip.STOPS != null && Trip.STOPS.Length > 0)
            {
                foreach (Stop stop in Trip.STOPS)
                {
                    if (stop.ENTITY_TYPE == "D" && !Aliases.Contains(stop.LOCATION_ALIAS)) Aliases.Add(stop.LOCATION_ALIAS);
                }
            }
            return Aliases.ToArray();
        }

        #endregion Origin & Destination Methods


        #region Customer Methods

        /// <summary>
        /// Linear search of CurrentUserCustomers, which must be non-null. The first matching ID
        /// wins. When nothing matches, the ID itself is returned as text, so 42 yields "42" and
        /// callers always get a displayable string.
        /// </summary>
        public static string GetCustomerNameByID(int customerID)
        {
            foreach (CustomerName cust in CurrentUserCustomers)
            {
                if (cust.CUSTOMER_ID == customerID)
                {
                    return cust.NAME;
                }
            }
            return customerID.ToString();
        }

        /// <summary>
        /// Compares lower-cased, trimmed names, so " Acme " matches "acme". Returns the first
        /// matching customer's ID.
        /// </summary>
        public static int GetCustomerIDByName(string name)
        {
            if (name == null)
            {
                // int.MinValue is the not-found sentinel for both a null name and an unmatched
                // one, so callers must test for it rather than for zero.
                return int.MinValue;
            }
            foreach (CustomerName cust in CurrentUserCustomers)
            {
                if (cust.NAME.ToLower().Trim() == name.ToLower().Trim())
                {
                    return cust.CUSTOMER_ID;
                }
            }
            return int.MinValue;
        }
        #endregion Customer Methods

        #region Shipment Methods

        /// <summary>
        /// Builds a multi-line address from the origin or destination address record of shipmentEx,
        /// which must be non-null. Returns an empty string when the chosen record is null.
        /// </summary>
        public static string GetShipmentAddress(ShipmentEx shipmentEx, bool isOrigin)
        {
            String strOut = "";

            String strAddress = null;
            String strAddress2 = null;
            String strCity = null;
            String strState = null;
            String strZip = null;

            if (isOrigin)
            {
                if (shipmentEx.OriginADI != null)
                {

                    // Missing street, city, state and postal code fields become "NA" so the layout
                    // always has every part. ADDRESS2 instead becomes empty so that its line can
                    // be dropped.
                    strAddress = (shipmentEx.OriginADI.ADDRESSIsNull ? "NA" : shipmentEx.OriginADI.ADDRESS);
                    strAddress2 = (shipmentEx.OriginADI.ADDRESS2IsNull ? "" : shipmentEx.OriginADI.ADDRESS2);
                    strCity = (shipmentEx.OriginADI.CITYIsNull ? "NA" : shipmentEx.OriginADI.CITY);
                    strState = (shipmentEx.OriginADI.STATEIsNull ? "NA" : shipmentEx.OriginADI.STATE);
                    strZip = (shipmentEx.OriginADI.POSTAL_CODEIsNull ? "NA" : shipmentEx.OriginADI.POSTAL_CODE);

                    // Layout is street, optional second line, then "city, state zip". Example:
                    // null ADDRESS, empty ADDRESS2, CITY "X", null STATE and POSTAL_CODE "Z" give
                    // "NA\nX, NA Z".
                    strOut += strAddress + "\n" + (strAddress2.Length > 0 ? strAddress2 + "\n" : "") + strCity + ", " + strState + " " + strZip;
                }
            }
            else
            {
                if (shipmentEx.DestADI != null)
                {
                    strAddress = (shipmentEx.DestADI.ADDRESSIsNull ? "NA" : shipmentEx.DestADI.ADDRESS);
                    strAddress2 = (shipmentEx.DestADI.ADDRESS2IsNull ? "" : shipmentEx.DestADI.ADDRESS2);
                    strCity = (shipmentEx.DestADI.CITYIsNull ? "NA" : shipmentEx.DestADI.CITY);
                    strState = (shipmentEx.DestADI.STATEIsNull ? "NA" : shipmentEx.DestADI.STATE);
                    strZip = (shipmentEx.DestADI.POSTAL_CODEIsNull ? "NA" : shipmentEx.DestADI.POSTAL_CODE);

                    strOut += strAddress + "\n" + (strAddress2.Length > 0 ? strAddress2 + "\n" : "") + strCity + ", " + strState + " " + strZip;
                }
            }

            return strOut;
        }

        #endregion Shipment Methods


        #region Version Control Methods

        /// <summary>
        /// Returns the executing assembly's four-part version string. RefreshUserMessages appends
        /// it to the equipment ID it sends.
        /// </summary>
        public static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #endregion Version Control Methods

        #region Shared Shipment Methods

        /// <summary>
        /// Searches the delivery, pickup and scheduled pickup shipments of StopDetails.Stop in that
        /// order and returns the first shipment whose SHIPMENT_ID_NUMBER equals emShipId, or null.
        /// StopDetails.Stop and all three arrays must be non-null, since foreach over a null array
        /// throws.
        /// </summary>
        public static Shipment GetShipment(string emShipId)
        {
            foreach (Shipment s in StopDetails.Stop.DELIVERY_SHIPMENTS)
            {
                if (emShipId == s.SHIPMENT_ID_NUMBER)
                {
                    return s;
                }
            }

            foreach (Shipment s in StopDetails.Stop.PICKUP_SHIPMENTS)
            {
                if (emShipId == s.SHIPMENT_ID_NUMBER)
                {
                    return s;
                }
            }

            foreach (Shipment s in StopDetails.Stop.PICKUP_SHIPMENTS_SCHED)
            {
                if (emShipId == s.SHIPMENT_ID_NUMBER)
                {
                    return s;
                }
            }

            return null;
        }

        #endregion Shared Shipment Methods


        #region Configuration Methods

        /// <summary>
        /// Produces weight text from Controller.IsMetric() and toImperial. Metric with toImperial
        /// gives ConvertKGtoLB of the value and no unit. Non-metric with toImperial gives the value
        /// unchanged and no unit. Metric without toImperial gives ConvertLBtoKG of the value plus "
        /// kg". Non-metric without toImperial gives the value plus " lbs".
        /// </summary>
        public static string ConvertWeight(decimal weight, bool toImperial)
        {

            if (Controller.IsMetric())
            {
                //Convert KGs to pounds
                if (toImperial)
                {
                    return Controller.ConvertKGtoLB(Convert.ToDouble(weight)).ToString();


                }
            }

            //Return pounds
            if (toImperial)
            {
                // Reached only when IsMetric() is false, because the metric case with toImperial
                // has already returned.
                return weight.ToString();

            }

            //Convert to KG
            if (Controller.IsMetric())
            {

                return (Controller.ConvertLBtoKG(Convert.ToDouble(weight))).ToString() + " kg";


            }

            //Return pounds
            return weight.ToString() + " lbs";
        }

        /// <summary>
        /// Follows the same four-way choice as ConvertWeight, using ConvertCMtoCFT and
        /// ConvertCFTtoCM. Only the two paths without toImperial append a unit, " m3" or " ft3".
        /// </summary>
        public static string ConvertCube(decimal cube, bool toImperial)
        {

            if (Controller.IsMetric())
            {
                //Convert CUBIC METERS to CUBIC FEET
                if (toImperial)
                {
                    return Controller.ConvertCMtoCFT(Convert.ToDouble(cube)).ToString();


                }
            }

            //Return cube.
            if (toImperial)
            {
                return cube.ToString();

            }

            //Convert to CUBIC METERS
            if (Controller.IsMetric())
            {

                return (Controller.ConvertCFTtoCM(Convert.ToDouble(cube))).ToString() + " m3";


            }

            //Return CUBIC FEET
            return cube.ToString() + " ft3";
        }


        #endregion Configuration Methods

        #region Master Shipment Methods

        /// <summary>
        /// Reports whether scanData begins with any preamble in
        /// ConfigurationManager.MasterPreambles, which is split on commas and spaces. scanData must
        /// be non-null.
        /// </summary>
        public static bool IsMaster(string scanData)
        {
            string[] masterPreambles = new string[0];
            char[] delimiterChars = { ',', ' ' };
            masterPreambles = ConfigurationManager.MasterPreambles.Split(delimiterChars);
            bool masterFound = false;
            foreach (string masterPreamble in masterPreambles)
            {
                // Skipping empty entries matters because ", " separators leave empty strings after
                // the split. Example: "M1, MX" splits into "M1", "" and "MX". The scan's prefix is
                // cut to the preamble's own length, so a hit from IndexOf means that prefix
                // matches the preamble. With preamble "MX", scan "MX123" matches and scan "M" is
                // too short to be tested.
                if (masterPreamble.Length > 0 && scanData.Length >= masterPreamble.Length &&
                    masterPreamble.IndexOf(scanData.Substring(0, masterPreamble.Length)) > -1)
                {
                    // The loop does not stop at the first match. Later preambles cannot clear the
                    // flag, so the result is the same.
                    masterFound = true;

                }
            }

            return masterFound;
        }
        #endregion Master Shipment Methods

        #region Load Sequence Methods
        /// <summary>
        /// Decides whether stopDate counts as a late arrival at the stop. ConfigDoc must be
        /// non-null, and Trip must be non-null when per-shipment time windows apply and the stop
        /// has shipments.
        /// </summary>
        public static bool IsArriveLate(Stop stop, DateTime stopDate)
        {
            bool isArriveLate = false;
            // Stays at new DateTime(), the earliest DateTime value, when time windows are on and
            // no matching shipment has a date. A threshold is then added to that value.
            DateTime scheduledArrivalDateTime = new DateTime();
            int stopArrivalLateThresholdMinutes = 0;
            StopThreshold stopThreshold = new StopThreshold();

            //Use schedule arrival date/time from the stop
            if (ConfigDoc.ConfigResponse.TIME_WINDOWS_SHP)
            {
                //Use FDD for delivery, FPD for pickup
                if (stop.DELIVERY_SHIPMENTS != null && stop.DELIVERY_SHIPMENTS.Length > 0)
                {
                    // Each delivery shipment with a matching FDD overwrites the value, and
                    // matching pickup FPDs below overwrite again. The last match found therefore
                    // sets the scheduled time, and pickup dates take precedence over delivery
                    // dates.
                    foreach (Shipment shipment in stop.DELIVERY_SHIPMENTS)
                    {
                        if (Trip.SHIPMENT_EX != null)
                        {
                            foreach (ShipmentEx shipmentEx in Trip.SHIPMENT_EX)
                            {
                                if (shipment.EM_SHIPMENT_ID == shipmentEx.EM_SHIPMENT_ID && !shipmentEx.FDDIsNull)
                                {
                                    scheduledArrivalDateTime = shipmentEx.FDD;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (stop.PICKUP_SHIPMENTS_SCHED != null && stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
                {
                    foreach (Shipment shipment in stop.PICKUP_SHIPMENTS_SCHED)
                    {
                        if (Trip.SHIPMENT_EX != null)
                        {
                            foreach (ShipmentEx shipmentEx in Trip.SHIPMENT_EX)
                            {
                                if (shipment.EM_SHIPMENT_ID == shipmentEx.EM_SHIPMENT_ID && !shipmentEx.FPDIsNull)
                                {
                                    scheduledArrivalDateTime = shipmentEx.FPD;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                scheduledArrivalDateTime = stop.SCHED_ARRV_DATETIME;
            }

            //Use the application Configuration setting if it exists
            if (ConfigurationManager.StopArrivalLateThresholdType > 0 && ConfigurationManager.StopArrivalLateThresholdType == stopThreshold.THRESHOLD_TYPE_ID)
            {
                // Once the threshold is chosen, late means strictly after schedule plus threshold.
                // Example: 10:00 plus 15 minutes gives 10:15, so 10:16 is late and exactly 10:15
                // is not.
                stopArrivalLateThresholdMinutes = stopThreshold.THRESHOLD_VALUE;
                scheduledArrivalDateTime = scheduledArrivalDateTime.AddMinutes(stopArrivalLateThresholdMinutes);
                if (stopDate > scheduledArrivalDateTime)
                    isArriveLate = true;
            }
            else if (ConfigurationManager.StopArrivalLateThresholdType == 100003 && Trip.DATETIMES != null && Trip.DATETIMES.Length > 0)
            {
                // This branch ignores scheduledArrivalDateTime. The arrival is late when stopDate
                // is after the value of any trip datetime of the listed type.
                foreach (MBLTripDatetime tripDateTime in Trip.DATETIMES)
                {
                    if (100137 == tripDateTime.DATETIME_TYPE_ID)
                    {
                        //This is the Earliest Departure From Origin
                        if (stopDate > tripDateTime.DATETIME_VALUE)
                        {
                            isArriveLate = true;
                            break;
                        }
                    }
                }
            }
            else if (ConfigurationManager.StopArrivalLateThresholdMinutes > -1)
            {
                // Zero is a valid threshold here, since the test is > -1, so a zero threshold
                // compares directly against the schedule. A negative setting falls through to not
                // late.
                stopArrivalLateThresholdMinutes = ConfigurationManager.StopArrivalLateThresholdMinutes;
                scheduledArrivalDateTime = scheduledArrivalDateTime.AddMinutes(stopArrivalLateThresholdMinutes);
                if (stopDate > scheduledArrivalDateTime)
                    isArriveLate = true;
            }
            else
            {
                isArriveLate = false;
            }

            return isArriveLate;
        }

        /// <summary>
        /// Decides whether stopDate counts as a late departure. It first picks a threshold in
        /// minutes, then compares against per-shipment TDD and TPD dates when time windows are on,
        /// and against the stop's scheduled departure otherwise.
        /// </summary>
        public static bool IsDepartLate(Stop stop, DateTime stopDate)
        {
            bool isDepartLate = false;
            int stopDepartureLateThresholdMinutes = 0;
            StopThreshold stopThreshold = new StopThreshold();

            //Use the application Configuration setting if it exists
            if (ConfigurationManager.StopDepartureLateThresholdMinutes > 0)
            {
                if (ConfigurationManager.StopDepartureLateThresholdType > 0 && ConfigurationManager.StopDepartureLateThresholdType == stopThreshold.THRESHOLD_TYPE_ID)
                {
                    // When the configured threshold type matches, the smaller of the two values
                    // wins. Example: configuration 30 and StopThreshold value 20 give 20.
                    stopDepartureLateThresholdMinutes = Math.Min(stopThreshold.THRESHOLD_VALUE, ConfigurationManager.StopDepartureLateThresholdMinutes);
                }
                else
                {
                    stopDepartureLateThresholdMinutes = ConfigurationManager.StopDepartureLateThresholdMinutes;
                }
            }

            // A zero configured threshold still lets a matching StopThreshold value apply. A
            // negative configured value leaves the threshold at 0.
            if (ConfigurationManager.StopDepartureLateThresholdMinutes == 0 && ConfigurationManager.StopDepartureLateThresholdType > 0 && ConfigurationManager.StopDepartureLateThresholdType == stopThreshold.THRESHOLD_TYPE_ID)
            {
                stopDepartureLateThresholdMinutes = stopThreshold.THRESHOLD_VALUE;
            }

            if (ConfigDoc.ConfigResponse.TIME_WINDOWS_SHP)
            {
                if (stop.DELIVERY_SHIPMENTS != null && stop.DELIVERY_SHIPMENTS.Length > 0)
                {
                    // The stop is late if any delivery shipment's TDD, or below any scheduled
                    // pickup's TPD, plus the threshold is earlier than stopDate. The break leaves
                    // only the inner loop, and the flag is never cleared, so one late shipment
                    // decides the result.
                    foreach (Shipment shipment in stop.DELIVERY_SHIPMENTS)
                    {
                        if (Trip.SHIPMENT_EX != null)
                        {
                            foreach (ShipmentEx shipmentEx in Trip.SHIPMENT_EX)
                            {
                                if (shipment.EM_SHIPMENT_ID == shipmentEx.EM_SHIPMENT_ID && !shipmentEx.TDDIsNull)
                                {
                                    if (stopDate > shipmentEx.TDD.AddMinutes(stopDepartureLateThresholdMinutes))
                                    {
                                        isDepartLate = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (stop.PICKUP_SHIPMENTS_SCHED != null && stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
                {
                    foreach (Shipment shipment in stop.PICKUP_SHIPMENTS_SCHED)
                    {
                        if (Trip.SHIPMENT_EX != null)
                        {
                            foreach (ShipmentEx shipmentEx in Trip.SHIPMENT_EX)
                            {
                                if (shipment.EM_SHIPMENT_ID == shipmentEx.EM_SHIPMENT_ID && !shipmentEx.TPDIsNull)
                                {
                                    if (stopDate > shipmentEx.TPD.AddMinutes(stopDepartureLateThresholdMinutes))
                                    {
                                        isDepartLate = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Example: scheduled departure 14:00 with threshold 10 means a departure at 14:11
                // is late and one at 14:10 is not.
                if (stopDate > stop.SCHED_DEPART_DATETIME.AddMinutes(stopDepartureLateThresholdMinutes))
                    isDepartLate = true;
            }

            return isDepartLate;
        }


        #endregion Load Sequence Methods

        #region Reader Methods

        /// <summary>
        /// Returns false without doing anything when a reader already exists, so it never replaces
        /// a live reader. Returns true only after the reader is created and enabled.
        /// ScanEventHandler is stored so StartRead and StopRead attach and detach the same delegate
        /// instance.
        /// </summary>
        private bool InitReader()
        {
            // already running
            if (m_Reader != null) return false;
            try
            {
                m_Reader = new Reader(Scanner);
                m_ReaderData = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.DefaultText);
                ScanEventHandler = new EventHandler(Reader_ScanNotify);
                m_Reader.Actions.Enable();
                return true;

            }
            catch (Exception ex)
            {
                // TermReader clears any partly created reader or data. That sets m_Reader back to
                // null, so a later InitReader call can try again.
                log.Error("Error Initializing Reader: " + ex.Message);
                TermReader();
                if (!ConfigurationManager.SupressScannerInitErrors)
                {
                    MessageBox.Show("Error Initializing Scanner!\n\nPlease verify the following:\n\n* The Symbol SDK is install\n\n* No other applications are running that use the scanner", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    
                    // Answering Yes saves the suppression setting, so later failures are only
                    // logged and no prompt appears.
                    if(MessageBox.Show("Do you want to supress all scanner initialzation errors in the future?  \n\nThese errors will continue to be logged.", "Confirm Supress Scanner Init Errors", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        log.Info("User disabled reporting of scanner init errors.");
                        ConfigurationManager.SupressScannerInitErrors = true;
                        ConfigurationManager.SaveConfig();
                    }
                }
                return false;
            }
            
        }

        /// <summary>
        /// Disables the reader before disposing it, then nulls both fields, which lets InitReader
        /// run again. Calling it a second time finds both fields null and does nothing.
        /// </summary>
        private void TermReader()
        {
            if (m_Reader != null)
            {
                m_Reader.Actions.Disable();
                m_Reader.Dispose();
                m_Reader = null;
            }
            if (m_ReaderData != null)
            {
                m_ReaderData.Dispose();
                m_ReaderData = null;
            }
        }

        /// <summary>
        /// The handler is taken off before it is added, so a StartRead from the scan handler
        /// leaves it attached once and a single scan raises the event once.
        /// </summary>
        private void StartRead()
        {
            // Does nothing unless InitReader has succeeded. Each call posts one read into
            // m_ReaderData, and the result arrives later through ReadNotify.
            if (m_Reader != null && m_ReaderData != null)
            {
                m_Reader.ReadNotify -= ScanEventHandler;
                m_Reader.ReadNotify += ScanEventHandler;
                m_Reader.Actions.Read(m_ReaderData);
            }
        }

        /// <summary>
        /// Detaches the scan handler and flushes pending reads. The reader and its data buffer stay
        /// allocated, so StartRead can resume without InitReader.
        /// </summary>
        private void StopRead()
        {
            if (m_Reader != null)
            {
                m_Reader.ReadNotify -= ScanEventHandler;
                m_Reader.Actions.Flush();
            }
        }

        /// <summary>
        /// Fetches the completed read. Anything other than SUCCESS is dropped, and no new read is
        /// posted in that case.
        /// </summary>
        private void Reader_ScanNotify(Object sender, EventArgs e)
        {
            ReaderData TheReaderData = m_Reader.GetNextReaderData();

            if (TheReaderData.Result == Symbol.Results.SUCCESS)
            {
                HandleData(TheReaderData);

                // A new read is posted only while no trip is loaded. Trip is checked after
                // HandleData, so it reflects whatever that scan's trip request left, and after
                // that scanning stays idle until StartRead is called again.
                if(Trip == null)
                    StartRead();
            }
        }

        /// <summary>
        /// Accepts only labels that begin with ConfigurationManager.TripPreamble. The rest of the
        /// label becomes the trip ID, so with preamble "T" a scan of "T123" puts "123" in
        /// txtTripId.
        /// </summary>
        private void HandleData(ReaderData TheReaderData)
        {
            string label = TheReaderData.Text;


            if (label.StartsWith(ConfigurationManager.TripPreamble))
            {
                txtTripId.Text = label.Substring(ConfigurationManager.TripPreamble.Length);
                Utilities.PlaySound(ConfigurationManager.SuccessScanWaveFile);
            }
            else
            {
                Utilities.PlaySound(ConfigurationManager.FailScanWaveFile);
                MessageBox.Show("Invalid Trip!", "Invalid Scan", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // The early return stops a rejected scan from triggering a trip fetch with
                // whatever ID was already in the text box.
                return;
            }

            // Starts the trip fetch as if the button had been pressed, passing null sender and
            // args, but only when a user is signed in and an ID is present.
            if(!String.IsNullOrEmpty(CurrentUserName) && !String.IsNullOrEmpty(txtTripId.Text))
            {
                btnGetTrip_Click(null, null);
            }

        }
        #endregion Reader Methods

        #region Message Queue Methods

        private void timerCurrentStatus_Tick(object sender, EventArgs e)
        {
            // Both labels show the message queue's pending count, which is read separately for
            // each label.
            lblPendingMessageCount.Text = m_MessageQueue.GetPendingMessageCount().ToString();
            lblDashSysMsg.Text = m_MessageQueue.GetPendingMessageCount().ToString();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
        }
        #endregion Message Queue Methods

        #region GPS Methods

        /// <summary>
        /// Queues a GPS update only when the GPS manager is open and the fix has valid latitude and
        /// longitude. An open manager with an invalid fix produces neither a message nor a log
        /// entry.
        /// </summary>
        private void timerGPSUpdates_Tick(object sender, EventArgs e)
        {
            if (GPSManager.Opened && GPSManager.Opened)
            {
                GpsPosition position = GPSManager.GetPosition();

                if (position.LatitudeValid && position.LongitudeValid)
                {
                    // Without a loaded trip the update carries trip ID 0 and the signed-in user
                    // name. With a trip it carries the trip instance ID and GetTripDriverId().
                    int tripId = 0;
                    string driverId = CurrentUserName;
                    if (Trip != null)
                    {
                        tripId = Trip.TRIP_INSTANCE_ID;
                        driverId = GetTripDriverId();
                    }
                    GPSObject gpsObject = new GPSObject(tripId, DateTime.Now, Convert.ToDecimal(position.Latitude), Convert.ToDecimal(position.Longitude), driverId);

                    //Set a number of optional values
                    if (position.SpeedValid)
                    {
                        // Speed and altitude are scaled by fixed factors before storing. The debug
                        // text below applies the same factors so the log matches what was queued.
                        gpsObject.Speed = position.Speed * 1.15077945;
                    }
                    if (position.SeaLevelAltitudeValid)
                    {
                        gpsObject.Altitude = position.SeaLevelAltitude * 3.28;
                    }
                    if (position.HeadingValid)
                    {
                        gpsObject.Direction = position.Heading;
                    }

                    // The update is only serialized into the QUEUENAME_GPS_UPDATE queue here.
                    // Delivery is left to the message queue.
                    m_MessageQueue.QueueMessage(QUEUENAME_GPS_UPDATE, SerializationUtility.Serialize(gpsObject));
                    String debugMessage = "GPS Update Sent to Queue\nCurrent Location: " + position.Latitude.ToString() + " / " + position.Longitude.ToString();
                    if (position.SpeedValid)
                    {
                        debugMessage += "\nCurrent Speed: " + (position.Speed * 1.15077945).ToString();
                    }
                    if (position.SeaLevelAltitudeValid)
                    {
                        debugMessage += "\nCurrent Alititude: " + (position.SeaLevelAltitude * 3.28).ToString();
                    }
                    if (position.HeadingValid)
                    {
                        debugMessage += " \nCurrent Direction: " + position.Heading.ToString();
                    }
                    log.Info(debugMessage);
                }
            }
            else
            {
                log.Warn("No GPS information\navailable!");
            }
        }

        // New GPS event handler
        // Called each time a location is received.

        protected void gps_LocationChanged(object sender, LocationChangedEventArgs args)
        {
            // Only records the latest position and the local time it arrived. Nothing is queued
            // from this handler.
            LastGPSPosition = args.Position;
            LastGPSDeviceUpdateTime = DateTime.Now;
        }

        // Called when GPS id turned On/Off

        private void gps_DeviceStateChanged(object sender, DeviceStateChangedEventArgs args)
        {
            // Keeps both the full device state and its service state as text.
            LastGPSDeviceState = args.DeviceState;
            LastGPSStatus = args.DeviceState.ServiceState.ToString();
        }

        #endregion GPS Methods

        #region User Messaging Methods
        private void timerCloseMessageBox_Tick(object sender, EventArgs e)
        {
            // Closes the message box whose title is "Duty", then disables this timer so it fires
            // once each time it is enabled.
            Utilities.CloseMessageBox("Duty");
            timerCloseMessageBox.Enabled = false;
        }

        private void timerMessaging_Tick(object sender, EventArgs e)
        {
            // Polling runs only when the setting is exactly "ENABLED", a case-sensitive
            // comparison. A refresh is attempted only when Controller.ServerStatus(true, false)
            // reports the server available.
            if(ConfigurationManager.UserMessaging == "ENABLED")
            {
                if (Controller.ServerStatus(true, false))
                    RefreshUserMessages();

                if (currentMessageList == null)
                    currentMessageList = new List<MBLUserMessage>();
            }
        }

        /// <summary>
        /// Requests active messages from the server, appends the returned ones to
        /// currentMessageList, stamps processed times, updates the menu count and saves the list
        /// through SaveUsrMsgsFile. It may show a notification balloon. Call it on the UI thread,
        /// because it touches menu and notification controls.
        /// </summary>
        public void RefreshUserMessages()
        {
            UserMessageRequestDoc request = new UserMessageRequestDoc();
            UserMessageRequestDoc returnDoc = new UserMessageRequestDoc();
            List<int> userMessageIds = new List<int>();

            // set request values
            request.AUTHOR = CurrentUserName;

            // Equipment id: appClass | serial number | OS version | app version
            string deviceID = Utilities.GetDeviceId();
            // HANDHELD_EQUIPMENT_ID stays unset when no device ID is available.
            if (deviceID != null) request.HANDHELD_EQUIPMENT_ID = "WIN65|" + deviceID + "|5.2.23090" + "|" + GetVersion();
            request.PROFILE_ID = CurrentProfileId;
            request.LCID = CultureInfo.CurrentCulture.LCID;

            // add local list of user messages to request
            if (currentMessageList != null && currentMessageList.Count > 0)
            {
                // Every message already held is sent as an exclusion, so the reply should contain
                // only messages the device does not yet have.
                foreach (MBLUserMessage msg in currentMessageList)
                {
                    userMessageIds.Add(msg.USER_MESSAGE_ID);
                }
                request.EXCLUDE_USER_MESSAGE_ID_ARRAY = userMessageIds.ToArray();
            }
            else
            {
                currentMessageList = new List<MBLUserMessage>();
                request.EXCLUDE_USER_MESSAGE_ID_ARRAY = new int[0];
            }


            if (m_AckMsgList != null)
            {
                // Pending acknowledgements go out with this request. They are cleared only after
                // GetActiveUserMessages returns, so if that call throws they stay queued for the
                // next poll.
                request.ACKNOWLEDGED_USER_MESSAGES = m_AckMsgList.ToArray();
            }
            else
            {
                request.ACKNOWLEDGED_USER_MESSAGES = new int[0];
            }
            
            //retrieve user messages
            returnDoc = Controller.GetActiveUserMessages(request);

            //clear m_AckMsgList
            if (m_AckMsgList == null)
            {
                m_AckMsgList = new List<int>();
            }
            // Cleared even when the reply contains no messages, because sending them once is
            // treated as delivering them.
            m_AckMsgList.Clear();

            // add returned messages to local message list
            if (returnDoc.UserMessages != null)
            {
                if (returnDoc.UserMessages.Length > 0)
                {
                    foreach (MBLUserMessage msg in returnDoc.UserMessages)
                    {
                        // Appended without a duplicate check, then the whole list is reordered by
                        // ascending USER_MESSAGE_ID.
                        currentMessageList.Add(msg);
                    }

                    // order messages based on user message id
                    currentMessageList = currentMessageList.OrderBy(o => o.USER_MESSAGE_ID).ToList();
                }
            }

            // set processed status where applicable
            ProcessMessages(currentMessageList.ToArray());

            // update message banner
            miViewMsg.Text = string.Format("Messages ({0})" , currentMessageList.Count.ToString());

            SaveUsrMsgsFile();

            //If messages were returned then check to see if a msg box popup is desired
            // and if the balloon popup is desired instead..

                if (returnDoc.UserMessages != null)
                    if (returnDoc.UserMessages.Length > 0)
                    {
                          // Defaults to "N". Only a configured style of exactly "I" shows the
                          // balloon, so any other value, or a null ConfigDoc, shows nothing.
                          string notifyStyle = "N";
                          if( ConfigDoc != null )
                            {
                                var configuredStyle  =
                                    ConfigDoc.ConfigResponse.USER_MESSAGING_NOTIFY_STYLE( ConfigDoc.ConfigResponse.USER_MESSAGING_VALUE_LIST );
                                if( configuredStyle != null)
                                    notifyStyle = configuredStyle;
                            }

                      if(notifyStyle != null &&
                                  notifyStyle.CompareTo("I") == 0)
                      {
                          msgNotifcation.Text = "You have new messages";
                          msgNotifcation.Critical = false;
                          msgNotifcation.Caption = "New Messages";

                          msgNotifcation.Icon = Resources.NotificationIcon;
                          msgNotifcation.Visible = true;
                          // The balloon uses a fixed caption and text and does not list the new
                          // messages.
                          msgNotifcation.InitialDuration = 3;

                      }
                   }
        }

        /// <summary>
        /// Re-runs processing over the whole held list so that messages left unprocessed earlier
        /// can be retried.
        /// </summary>
        public static void ProcessAllMessages()
        {
            if (currentMessageList != null && currentMessageList.Count > 0)
                ProcessMessages(currentMessageList.ToArray());
        }

        /// <summary>
        /// Handles only messages whose processed time is still null. Information, alert and
        /// tender-refresh types are stamped at once. Each refresh type is stamped at once when the
        /// message is not about the current trip, and otherwise held for a trip refresh. Types not
        /// listed here are left unstamped and come back on every call. MBLUserMessage must be a
        /// reference type for the foreach assignments to compile, so the stamps land on the same
        /// objects held in currentMessageList.
        /// </summary>
        public static void ProcessMessages(MBLUserMessage[] msgs)
        {
            if (msgs == null || msgs.Length == 0)
                return;

            List<MBLUserMessage> messagesToProcess = new List<MBLUserMessage>();
            foreach (MBLUserMessage msg in msgs)
            {
                if (msg.PROCESSED_DATETIMEIsNull)
                {
                    // All messages stamped in one pass share the time taken when each was reached.
                    // The held refresh messages get a fresh DateTime.Now later.
                    DateTime processedDateTime = DateTime.Now;

                    //Message Type 100000 = Information
                    if (msg.USER_MESSAGE_TYPE_ID == 100000)
                        msg.PROCESSED_DATETIME = processedDateTime;

                    //Message Type 100001 = Alert
                    if (msg.USER_MESSAGE_TYPE_ID == 100001)
                        msg.PROCESSED_DATETIME = processedDateTime;

                    //Message Type 100002 = Refresh Last Stop
                    if (msg.USER_MESSAGE_TYPE_ID == 100002)
                    {
                        if (IsOnCurrentTrip(msg))
                        {
                            messagesToProcess.Add(msg);
                        }
                        else
                        {
                            msg.PROCESSED_DATETIME = processedDateTime;
                        }

                    }
                    //Message Type 100003 = Refresh Current Stop
                    if (msg.USER_MESSAGE_TYPE_ID == 100003)
                    {
                        if (IsOnCurrentTrip(msg))
                        {
                            messagesToProcess.Add(msg);

                        }
                        else msg.PROCESSED_DATETIME = processedDateTime;

                    }
                    //Message Type 100004 = Refresh Current Trip
                    if (msg.USER_MESSAGE_TYPE_ID == 100004)
                    {
                        if (IsOnCurrentTrip(msg))
                        {
                            messagesToProcess.Add(msg);

                        }
                        else msg.PROCESSED_DATETIME = processedDateTime;

                    }
                    //Message Type 100005 = Refresh Current Stop Shipments
                    if (msg.USER_MESSAGE_TYPE_ID == 100005)
                    {
                        if (IsOnCurrentTrip(msg))
                        {
                            messagesToProcess.Add(msg);
                        }
                        else
                        {
                            msg.PROCESSED_DATETIME = processedDateTime;
                        }

                    }
                    //Message Type 100006 = Refresh Tenders
                    if (msg.USER_MESSAGE_TYPE_ID == 100006)
                        msg.PROCESSED_DATETIME = processedDateTime;

                    //Message Type 100007 = Refresh Current Stop Reason Codes
                    if (msg.USER_MESSAGE_TYPE_ID == 100007)
                    {
                        if (IsOnCurrentTrip(msg))
                        {
                            messagesToProcess.Add(msg);
                        }
                        else
                        {
                            msg.PROCESSED_DATETIME = processedDateTime;
                        }

                    }
                    //Message Type 100008 = Refresh Current Trip Reason Codes
                    if (msg.USER_MESSAGE_TYPE_ID == 100008)
                    {
                        if (IsOnCurrentTrip(msg))
                        {
                            messagesToProcess.Add(msg);
                        }
                        else
                        {
                            msg.PROCESSED_DATETIME = processedDateTime;
                        }

                    }
                    //Message Type 100009 = Refresh Current Stop Notes
                    if (msg.USER_MESSAGE_TYPE_ID == 100009)
                    {
                        if (IsOnCurrentTrip(msg))
                        {
                            messagesToProcess.Add(msg);
                        }
                        else
                        {
                            msg.PROCESSED_DATETIME = processedDateTime;
                        }

                    }
                } //end if (msg.PROCESSED_DATETIMEIsNull)
            } //end foreach (MBLUserMessage msg in msgs)

            //Used this to Refresh Current Trip
            if (messagesToProcess.Count > 0 && Trip != null && Controller.ServerStatus(true, false))
            {
                // One trip refresh covers every held message, however many there are. When there
                // is no trip or the server is down, they stay unstamped and are retried on the
                // next call.
                RefreshTrip(Trip.TRIP_INSTANCE_ID.ToString());
                //Message Processed Date = System.DateTime.Now
                messagesToProcess.ForEach(o => o.PROCESSED_DATETIME = DateTime.Now);
            }
        }

        /// <summary>
        /// Asks for pending tenders in one of two forms: tied to the loaded trip's instance ID, or
        /// profile-wide with trip ID 0 when no trip is loaded. Never returns null on its own
        /// account, though the Controller result is passed through as is.
        /// </summary>
        private MBLProfileTenderListItem[] RefreshTenders()
        {
            MBLProfileTenderListItem[] tenders = new MBLProfileTenderListItem[0];

            if (Trip != null)
            {
                tenders = Controller.GetPendingTenders(CurrentProfileId, 100001, Trip.TRIP_INSTANCE_ID, false);
            }
            else
            {
                tenders = Controller.GetPendingTenders(CurrentProfileId, 100000, 0, true);
            }
            return tenders;
        }

        /// <summary>
        /// True when any association on the message points at the loaded trip, at one of its stops,
        /// or at one of its shipments. Returns false when there is no trip or the message has no
        /// associations.
        /// </summary>
        public static bool IsOnCurrentTrip(MBLUserMessage msg)
        {
            bool result = false;
            if (msg.TMSEntityAssns == null || msg.TMSEntityAssns.Length == 0 || Trip == null)
            {
                result = false;
                return result;
            }
            // The loop does not stop at the first match, and later associations cannot reset
            // result, so the outcome is unchanged.
            foreach (MBLUserMessageTMSEntityAssn assn in msg.TMSEntityAssns)
            {
                //Trip
                if (100001 == assn.TMS_ENTITY_TYPE_ID && assn.TMS_ENTITY_ID == Trip.TRIP_INSTANCE_ID)
                {
                    result = true;
                }
                //Stop
                if ((int)TradingPartner.EntityTypeIDs.Stop == assn.TMS_ENTITY_TYPE_ID && IsStopOnCurrentTrip(assn.TMS_ENTITY_ID))
                {
                    result = true;
                }
                //Shipment
                if (100003 == assn.TMS_ENTITY_TYPE_ID && IsShipmentOnCurrentTrip(assn.TMS_ENTITY_ID))
                {
                    result = true;
                }
            }
            return result;
        }

        #endregion User Messaging Methods
        #region Helper Methods
        /// <summary>
        /// Matches on STOP_DETAIL_INSTANCE_ID across Trip.STOPS. Returns false when there is no
        /// trip or stop list.
        /// </summary>
        public static bool IsStopOnCurrentTrip(int stopDetailInstanceId)
        {
            bool result = false;
            if (Trip == null || Trip.STOPS == null)
            {
                result = false;
                return result;
            }
            foreach (Stop stop in Trip.STOPS)
            {
                if (stop.STOP_DETAIL_INSTANCE_ID == stopDetailInstanceId)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Matches on EM_SHIPMENT_ID in Trip.SHIPMENT_EX, not in the stops' shipment arrays. It
        /// still returns false when Trip.STOPS is null, even though the stops are not searched.
        /// </summary>
        public static bool IsShipmentOnCurrentTrip(int emShipmentId)
        {
            bool result = false;
            if (Trip == null || Trip.STOPS == null || Trip.SHIPMENT_EX == null)
            {
                result = false;
                return result;
            }
            foreach (ShipmentEx shipmentEx in Trip.SHIPMENT_EX)
            {
                if (shipmentEx.EM_SHIPMENT_ID == emShipmentId)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion
    }
}
