/*
 * Fills the stop details dialog's lists: surveys, picked-up assets, return shipments, stop
 * instructions, and shipment instructions with reference-number reminders. Each Populate method
 * starts from the current Stop and keeps only trip or form data whose stop detail instance ID or
 * shipment ID matches it. Tabular results are built as a DataTable and bound to a list control
 * through a DataView. PopulateInstructions adds rows straight to its list and also builds
 * instTable, refTable, m_ShipRefs and refRequired, then enables the reminder menu when refTable
 * has rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;
using System.Data;
using System.Linq;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {
        /// <summary>
        /// Builds one row per survey template assigned to this stop, with up to six rows per
        /// matching association, one for each template ID that is not null. The SrvyName column
        /// holds the survey type label, such as "Consignee Survey", and the template's own name
        /// goes into SrvyTemplate.
        /// </summary>
        private void PopulateSurveys()
        {
            //Survey name and type
            srvyTable = new DataTable();
            srvyTable.Columns.Add("SrvyID", typeof(int));
            srvyTable.Columns.Add("SrvyName", typeof(string));
            srvyTable.Columns.Add("SrvyStatus", typeof(string));
            srvyTable.Columns.Add("SrvyTemplate", typeof(string));
            MBLSurveyTemplate surveyTemplate = null;
            string type = null;

            // Associations that belong to other stops of the trip are skipped.
            foreach (MBLStopSurveyDoc srvy in MatrixMobile.Trip.STOP_SURVEY_ASSNS)
            {
                if (srvy.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID)
                {
                    if (!srvy.DELV_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull)
                    {
                        type = "Delivery Post-Inspection Survey";
                        surveyTemplate = MatrixMobile.Trip.SURVEY_TEMPLATES.FirstOrDefault(s => s.SCM_SURVEY_TEMPLATE_ID == srvy.DELV_POST_INSPECTION_SURVEY_TEMPLATE_ID);
                        // A template missing from the trip's list adds no row.
                        if (surveyTemplate != null)
                        {
                            srvyTable.Rows.Add(new object[] { surveyTemplate.SCM_SURVEY_TEMPLATE_ID, type, string.Format("Status: {0}", GetSurveyStatus(surveyTemplate)), surveyTemplate.SURVEY_NAME });
                        }
                    }
                    if (!srvy.DELV_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull)
                    {
                        type = "Delivery Pre-Inspection Survey";
                        surveyTemplate = MatrixMobile.Trip.SURVEY_TEMPLATES.FirstOrDefault(s => s.SCM_SURVEY_TEMPLATE_ID == srvy.DELV_PRE_INSPECTION_SURVEY_TEMPLATE_ID);
                        if (surveyTemplate != null)
                        {
                            srvyTable.Rows.Add(new object[] { surveyTemplate.SCM_SURVEY_TEMPLATE_ID, type, string.Format("Status: {0}", GetSurveyStatus(surveyTemplate)), surveyTemplate.SURVEY_NAME });
                        }
                    }
                    if (!srvy.CONSIGNEE_SURVEY_TEMPLATE_IDIsNull)
                    {
                        type = "Consignee Survey";
                        surveyTemplate = MatrixMobile.Trip.SURVEY_TEMPLATES.FirstOrDefault(s => s.SCM_SURVEY_TEMPLATE_ID == srvy.CONSIGNEE_SURVEY_TEMPLATE_ID);
                        if (surveyTemplate != null)
                        {
                            srvyTable.Rows.Add(new object[] { surveyTemplate.SCM_SURVEY_TEMPLATE_ID, type, string.Format("Status: {0}", GetSurveyStatus(surveyTemplate)), surveyTemplate.SURVEY_NAME });
                        }
                    }
                    if (!srvy.PU_POST_INSPECTION_SURVEY_TEMPLATE_IDIsNull)
                    {
                        type = "Pickup Post-Inspection Survey";
                        surveyTemplate = MatrixMobile.Trip.SURVEY_TEMPLATES.FirstOrDefault(s => s.SCM_SURVEY_TEMPLATE_ID == srvy.PU_POST_INSPECTION_SURVEY_TEMPLATE_ID);
                        if (surveyTemplate != null)
                        {
                            srvyTable.Rows.Add(new object[] { surveyTemplate.SCM_SURVEY_TEMPLATE_ID, type, string.Format("Status: {0}", GetSurveyStatus(surveyTemplate)), surveyTemplate.SURVEY_NAME });
                        }
                    }
                    if (!srvy.PU_PRE_INSPECTION_SURVEY_TEMPLATE_IDIsNull)
                    {
                        type = "Pickup Pre-Inspection Survey";
                        surveyTemplate = MatrixMobile.Trip.SURVEY_TEMPLATES.FirstOrDefault(s => s.SCM_SURVEY_TEMPLATE_ID == srvy.PU_PRE_INSPECTION_SURVEY_TEMPLATE_ID);
                        if (surveyTemplate != null)
                        {
                            srvyTable.Rows.Add(new object[] { surveyTemplate.SCM_SURVEY_TEMPLATE_ID, type, string.Format("Status: {0}", GetSurveyStatus(surveyTemplate)), surveyTemplate.SURVEY_NAME });
                        }
                    }
                    if (!srvy.CONSIGNOR_SURVEY_TEMPLATE_IDIsNull)
                    {
                        type = "Consignor Survey";
                        surveyTemplate = MatrixMobile.Trip.SURVEY_TEMPLATES.FirstOrDefault(s => s.SCM_SURVEY_TEMPLATE_ID == srvy.CONSIGNOR_SURVEY_TEMPLATE_ID);
                        if (surveyTemplate != null)
                        {
                            srvyTable.Rows.Add(new object[] { surveyTemplate.SCM_SURVEY_TEMPLATE_ID, type, string.Format("Status: {0}", GetSurveyStatus(surveyTemplate)), surveyTemplate.SURVEY_NAME });
                        }
                    }
                }
            }

            // The view is rebuilt over the new table on every call, so the list shows only rows
            // from this call.
            srvyView = new DataView(srvyTable);
            alSurveys.DataSource = srvyView;
        }
        /// <summary>
        /// Returns "Complete" if at least one survey instance for this stop and template is marked
        /// complete, and "Not Complete" otherwise. A null or empty srvyInstances also gives "Not
        /// Complete".
        /// </summary>
        private string GetSurveyStatus(MBLSurveyTemplate srvyTemp)
        {
            string status = "Not Complete";
            if (srvyInstances != null && srvyInstances.Count > 0)
            {
                foreach (MBLSurveyInstance si in srvyInstances)
                {
                    if (si.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID && si.SCM_SURVEY_TEMPLATE_ID == srvyTemp.SCM_SURVEY_TEMPLATE_ID && si.SURVEY_COMPLETE)
                        status = "Complete";
                }
            }
            return status;
        }
        /// <summary>
        /// Adds a "Picked Up" tree only when at least one container belongs to this stop, so a stop
        /// with none leaves tvAssetPickup untouched.
        /// </summary>
        private void PopulateAssets()
        {
            if (m_AssetContainers != null && m_AssetContainers.Count > 0)
            {
                if (m_AssetContainers.Exists(o => o.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID))
                {
                    // BeginUpdate and EndUpdate bracket the node changes so the tree redraws once,
                    // after formatting.
                    tvAssetPickup.BeginUpdate();
                    TreeNode tvRoot = new TreeNode("Picked Up");
                    foreach (Container c in m_AssetContainers)
                    {
                        if (c.STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID)
                        {
                            // Tag is overwritten on each match, so the root ends up tagged with
                            // the ID number of the last matching container.
                            tvRoot.Tag = c.ID_NUMBER;
                            // Each matching container becomes one child node labelled with its ID
                            // number.
                            tvRoot.Nodes.Add(c.ID_NUMBER);
                        }
                    }
                    tvAssetPickup.Nodes.Add(tvRoot);
                    // ExpandAll and FormatNodes run after the root is added to the tree, so the
                    // whole tree is expanded and colored in place.
                    tvRoot.ExpandAll();
                    FormatNodes(tvAssetPickup);
                    tvAssetPickup.EndUpdate();
                }
            }            
        }
        /// <summary>
        /// Lists each return shipment that originates at this stop, with counts of its packages
        /// split into LPNs and assets.
        /// </summary>
        private void PopulateUnpReturns()
        {
            returnsTable = new DataTable();
            SetupReturnsTable();

            if (m_ReturnShipment.Count > 0)
            {
                foreach (MBLReturnShipment rs in m_ReturnShipment)
                {
                    if (rs.ORIGIN_STOP_DETAIL_INSTANCE_ID == Stop.STOP_DETAIL_INSTANCE_ID)
                    {
                        // Counters are reset for each return shipment. For example, three packages
                        // with one of CONTAINMENT_TYPE_ID 10004 give LPNs "2" and Assets "1".
                        int lpns = 0;
                        int assets = 0;
                        if (rs.MBLReturnPackages.Length > 0)
                        {
                            foreach (MBLReturnPackage rp in rs.MBLReturnPackages)
                            {
                                if (rp.CONTAINMENT_TYPE_ID == 10004)
                                    assets++;
                                else
                                    lpns++;
                            }
                        }
                        // Null for the auto-increment AutoID column lets the table assign the next
                        // value, so rows are numbered 1, 2, 3 in insertion order. The counts are
                        // stored as strings to match the column types.
                        returnsTable.Rows.Add(new object[] { null, rs.RETURN_ORDER_NUMBER, lpns.ToString(), assets.ToString() });
                        // AcceptChanges marks the new rows as unchanged.
                        returnsTable.AcceptChanges(); 
                    }
                }
            }
            returnsView = new DataView(returnsTable);
            alReturns.DataSource = returnsView;
            alReturns.Refresh();
        }
        /// <summary>
        /// Creates the returns table again and defines its schema: a read-only AutoID that starts
        /// at 1, then RON, LPNs and Assets as strings.
        /// </summary>
        private void SetupReturnsTable()
        {
            returnsTable = new DataTable();
            DataColumn autoIDCol = new DataColumn("AutoID", typeof(Int32));
            returnsTable.Columns.Add(autoIDCol);
            // The auto-increment settings are set after the column is added. Because AutoID is
            // read-only, callers pass null for it instead of a value.
            autoIDCol.AutoIncrement = true;
            autoIDCol.AutoIncrementSeed = 1;
            autoIDCol.ReadOnly = true;

            returnsTable.Columns.Add("RON", typeof(string));
            returnsTable.Columns.Add("LPNs", typeof(string));
            returnsTable.Columns.Add("Assets", typeof(string));
        }
        /// <summary>
        /// Lists the instructions for this stop, one row per instruction in the order returned by
        /// GetStopInstructions.
        /// </summary>
        private void PopulateStopInstructions()
        {
            instructionsTable = new DataTable();
            instructionsTable.Columns.Add("Type", typeof(string));
            instructionsTable.Columns.Add("Comments", typeof(string));
            instructionsTable.Columns.Add("STI", typeof(string));
            instructionsTable.Columns.Add("SID", typeof(string));

            List<ShipmentInstruction> instructions = MatrixMobile.GetStopInstructions(Stop.STOP_DETAIL_INSTANCE_ID);
            foreach (ShipmentInstruction instr in instructions)
            {
                // If no instruction type matches, FirstOrDefault yields null and concatenation
                // with null gives just "Type: ".
                string type = "Type: " + MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES.Where(t => t.SHIPPING_INSTRUCTION_TYPE_ID == instr.SHIPPING_INSTRUCTION_TYPE_ID).Select(t => t.DESCRIPTION).FirstOrDefault();
                string comments = instr.COMMENTS;
                string sti = "STI: " + instr.EM_SHIPMENT_ID;
                string sid = MatrixMobile.GetNonConfigShipmentIdentifier(instr.EM_SHIPMENT_ID);
                instructionsTable.Rows.Add(new object[] { type, comments, sti, sid});
            }
            instructionsView = new DataView(instructionsTable);
            alStopInstructions.DataSource = instructionsView;
        }
        /// <summary>
        /// Shows shipment instructions of the requested type IDs, followed by reference-number
        /// prompts for services on the stop's shipments. Rows go directly into alInstructions.
        /// instTable tracks the instruction rows already shown, and refTable collects reference
        /// rows for the reminder menu.
        /// </summary>
        private void PopulateInstructions(List<int> types)
        {
            // The mapping names the two values in each row array, so element 0 binds to refType
            // and element 1 to refNum.
            Resco.Controls.AdvancedList.Mapping mapping = new Resco.Controls.AdvancedList.Mapping(new string[] { "refType", "refNum" });
            alInstructions.BeginUpdate();
            instTable = new DataTable();
            instTable.Columns.Add("refType", typeof(string));
            instTable.Columns.Add("refNum", typeof(string));
            refTable = new DataTable();
            refTable.Columns.Add("refType", typeof(string));
            refTable.Columns.Add("refNum", typeof(string));
            refTable.Columns.Add("refMO", typeof(string));

            // A ShipmentEx is added once for each match in the delivery, pickup and scheduled
            // pickup lists, so one shipment found in two lists appears twice here.
            List<ShipmentEx> shipments = new List<ShipmentEx>();

            if (MatrixMobile.Trip.SHIPMENT_EX != null && MatrixMobile.Trip.SHIPMENT_EX.Length > 0)
            {
                foreach (ShipmentEx se in MatrixMobile.Trip.SHIPMENT_EX)
                {
                    foreach(Shipment s in Stop.DELIVERY_SHIPMENTS)
                    {
                        if(se.EM_SHIPMENT_ID == s.EM_SHIPMENT_ID)
                            shipments.Add(se);
                    }
                    foreach (Shipment s in Stop.PICKUP_SHIPMENTS)
                    {
                        if (se.EM_SHIPMENT_ID == s.EM_SHIPMENT_ID)
                            shipments.Add(se);
                    }
                    foreach (Shipment s in Stop.PICKUP_SHIPMENTS_SCHED)
                    {
                        if (se.EM_SHIPMENT_ID == s.EM_SHIPMENT_ID)
                            shipments.Add(se);
                    }
                    
                }
            }

            if (shipments.Count > 0)
            {
                foreach (ShipmentEx se in shipments)
                {
                    if (se.ShipmentInstructions != null && se.ShipmentInstructions.Length > 0 && MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES != null)
                    {
                        foreach (ShipmentInstruction shipInstr in se.ShipmentInstructions)
                        {
                            ShippingInstructionType instructionType = MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES.FirstOrDefault(t => t.SHIPPING_INSTRUCTION_TYPE_ID == shipInstr.SHIPPING_INSTRUCTION_TYPE_ID);
                            // Instructions whose type is unknown to the trip, or whose type ID is
                            // not in types, are skipped.
                            if (instructionType != null && types.Contains(instructionType.SHIPPING_INSTRUCTION_TYPE_ID))
                            {
                                // Acts as a duplicate check on description plus comments, so
                                // identical instructions across shipments show once. Values are
                                // quoted in the filter, so apostrophes are escaped first.
                                DataRow[] rows = instTable.Select("refType = '" + EscapeFilterValue(instructionType.DESCRIPTION) + "' and refNum = '" + EscapeFilterValue(shipInstr.COMMENTS) + "'");
                                if (rows.Length == 0)
                                {
                                    string[] rowobj = new string[2];
                                    rowobj[0] = instructionType.DESCRIPTION;
                                    rowobj[1] = shipInstr.COMMENTS;
                                    Resco.Controls.AdvancedList.Row r = new Resco.Controls.AdvancedList.Row(0, 1, rowobj, mapping);
                                    alInstructions.DataRows.Add(r);
                                    // The matching instTable row is what the Select above finds on
                                    // later passes.
                                    instTable.Rows.Add(new object[] { instructionType.DESCRIPTION, shipInstr.COMMENTS });
                                }
                            }
                        }
                    }
                }
            }
            #region ref types
            //The service reference types
            if (MatrixMobile.Trip.SERVICE_REFERENCE_TYPES != null && MatrixMobile.Trip.SERVICE_REFERENCE_TYPES.Length > 0)
            {
                foreach (MBLServiceReferenceType type in MatrixMobile.Trip.SERVICE_REFERENCE_TYPES)
                {
                    // Links each service reference type to its qualifier by type ID. A type with
                    // no qualifier adds nothing.
                    ReferenceNumberQualifier qualifier = MatrixMobile.Trip.REFERENCE_QUALIFIERS.FirstOrDefault<ReferenceNumberQualifier>(t => t.TYPE_ID == type.REFERENCE_TYPE_ID);
                    if (type != null && qualifier != null)
                    {
                        // cid keeps "N/A" only until a matching service is found, then holds that
                        // shipment's identifier as text.
                        string cid = "N/A";
                        foreach (ShipmentEx se in shipments)
                        {
                            foreach (ServiceInstance svc in se.Services)
                            {
                                if (type.SERVICE_ID == svc.SERVICE_ID)
                                {
                                        cid = MatrixMobile.GetShipmentIdentifier(se.EM_SHIPMENT_ID).ToString();
                                        ShipRefs shipR = new ShipRefs();
                                        // Each matching service adds one refTable row
                                        // (description, type code, shipment identifier) and one
                                        // ShipRefs entry, so the same reference type can be added
                                        // once per matching shipment.
                                        refTable.Rows.Add(new object[] { qualifier.DESCRIPTION, qualifier.TYPE_CODE, cid });
                                        shipR.RefTypeID = type.REFERENCE_TYPE_ID;
                                        shipR.RefType = qualifier.DESCRIPTION;
                                        shipR.RefNum = qualifier.TYPE_CODE;
                                        m_ShipRefs.Add(shipR);
                                        string required = "Optional";
                                        if (type.REQUIRED)
                                        {
                                            required = "Required";
                                            // A required type adds its ID to refRequired once for
                                            // each match, so an ID can appear more than once.
                                            refRequired.Add(type.REFERENCE_TYPE_ID);
                                        }
                                        // Looks in instTable for this identifier and label pair.
                                        DataRow[] rows = instTable.Select("refType = '" + EscapeFilterValue(cid) + "' and refNum = '" + EscapeFilterValue(qualifier.DESCRIPTION + " - " + required) + "'");
                                        if (rows.Length == 0)
                                        {
                                            string[] rowobj = new string[2];
                                            rowobj[0] = cid;
                                            // The label combines the qualifier and whether it is
                                            // needed, for example "PO Number - Required".
                                            rowobj[1] = qualifier.DESCRIPTION + " - " + required;
                                            Resco.Controls.AdvancedList.Row r = new Resco.Controls.AdvancedList.Row(0, 1, rowobj, mapping);
                                            alInstructions.DataRows.Add(r);
                                            // Ends the loop over the current shipment's services
                                            // once a row has been added. The remaining shipments
                                            // are still checked.
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            // Both reminder menu items are enabled only when at least one reference row was built.
            // This code requires cmReminders to have at least two items and never disables them.
            if (refTable != null && refTable.Rows.Count > 0)
            {
                cmReminders.MenuItems[0].Enabled = true;
                cmReminders.MenuItems[1].Enabled = true;
            }
            alInstructions.EndUpdate();
        }
        /// <summary>
        /// Doubles each apostrophe so a value can sit inside a single-quoted DataTable filter. For
        /// example, O'Neil becomes O''Neil. Null is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// Colors every node of the tree gray with white text. Root nodes are handled here, and
        /// their children go to visitChildNodes.
        /// </summary>
        private void FormatNodes(TreeView tv)
        {
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                TreeNode tvRoot = tv.Nodes[i];
                tvRoot.BackColor = Color.Gray;
                tvRoot.ForeColor = Color.White;
                for (int j = 0; j < tvRoot.Nodes.Count; j++)
                {
                    visitChildNodes(tvRoot.Nodes[j]);
                }
            }
        }
        /// <summary>
        /// Applies the same colors to a node and, recursively and depth first, to all of its
        /// descendants.
        /// </summary>
        private void visitChildNodes(TreeNode node)
        {
            node.BackColor = Color.Gray;
            node.ForeColor = Color.White;
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                visitChildNodes(node.Nodes[i]);
            }
        }
    }
}
