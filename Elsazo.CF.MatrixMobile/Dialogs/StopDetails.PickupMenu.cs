/*
 * Handles the stop details form's menu and context-menu actions on the delivery and pickup
 * shipment trees. Each handler takes the selected node from the tree on the active tab and reads
 * its Tag as a Shipment or a ShipmentPackage. It then opens a dialog for that item (goods
 * condition, document capture, imaging or details) or loads, unloads or updates it. The pickup
 * context menu's Popup handler sets the text and enabled state of each item, and miPUUpdate_Click
 * later chooses its branch from the text left on item 0, so the popup must have run for the
 * current selection. Loads and unloads change the actual pieces, weight, cube and scan time, bump
 * the scan counters and labels, add or remove entries in m_Audits, then refresh the pickup listing
 * and save the trip file.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using Elsazo.CF;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Constants;
using log4net;

using Resco.Controls.AdvancedTree;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : System.Windows.Forms.Form
    {
        #region Event Handlers: Menu Items

        /// <summary>
        /// Opens the goods-condition dialog for the selected delivery node. The dialog variant with
        /// a fourth argument of true is used at shipment level, or when package level is required
        /// or weighted but the shipment has no packages. Otherwise only a package node opens the
        /// package variant, and a shipment node does nothing.
        /// </summary>
        private void miGoodsCondition_Click(object sender, EventArgs e)
        {
            #region Properties
            // The new Node is only a placeholder. It is replaced at once by the selected node of
            // the tree on the active tab: the Unloaded tree or the main delivery tree.
            Node node = new Node();
            if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
            {
                node = tvPDShipDelv_Unloaded.SelectedNode;
            }
            else
            {
                node = tvPDShipDelv.SelectedNode;
            }
            // Having no selection, or a node with no domain object, ends the handler without a
            // message.
            if (node == null || node.Tag == null)
                return;

            Shipment shipment = null;
            ShipmentPackage package = null;

            shipment = node.Tag as Shipment;

            if (shipment == null)
            {
                package = node.Tag as ShipmentPackage;
                // A package node is mapped back to its parent among the stop's delivery shipments
                // by matching EM_SHIPMENT_ID. FirstOrDefault yields null when no shipment matches.
                shipment = Stop.DELIVERY_SHIPMENTS.FirstOrDefault(s => s.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);
            }
            #endregion //Properties

            // && binds tighter than ||, so this reads: shipment type is Shipment, or (package
            // level required and no packages), or (package level weight and no packages).
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment || MatrixMobile.IsPackageLevelRequired(false) && shipment.Packages.Length == 0 || MatrixMobile.IsPackageLevelWeight(false) && shipment.Packages.Length == 0)
            {
                // package is null here when a shipment node was selected, and the shipment is
                // passed in either case.
                using (GoodsCondition gc = new GoodsCondition(package, shipment, false, true))
                {
                    gc.ShowDialog();
                }
            }
            else
            {
                // In package mode the dialog opens only for a package node, and then with the
                // package's parent shipment.
                if (package != null)
                    using (GoodsCondition gc = new GoodsCondition(package,shipment,false))
                    {
                        gc.ShowDialog();
                    }
            }
        }

        /// <summary>
        /// Opens SCM document capture for the selected delivery node, tied to this stop through
        /// STOP_DETAIL_INSTANCE_ID.
        /// </summary>
        private void miCaptureSCM_Click(object sender, EventArgs e)
        {
            // Capture is blocked only when both arrival signals are missing. Either
            // IsStopArrived() or an IMC_ARRIVE_STATUS equal to ARRIVE lets it through.
            if (!IsStopArrived() && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE)
            {
                MessageBox.Show("You cannot capture images until you have arrived the stop!",
                    "Stop Not Arrived",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);

                return;
            }

            #region Properties
            Node node = new Node();
            if (tcPDShipDel.SelectedTab.Name == "tpUnloaded")
            {
                node = tvPDShipDelv_Unloaded.SelectedNode;
            }
            else
            {
                node = tvPDShipDelv.SelectedNode;
            }
            if (node == null || node.Tag == null)
                return;

            Shipment shipment = null;
            ShipmentPackage package = null;

            shipment = node.Tag as Shipment;

            if (shipment != null)
            {
                #region Use Shipment Id as Entity Id
                // A shipment node passes its shipment id, with the entity type given as a literal
                // number. The package branch uses the TMS_TYPE.SHIPMENT_PACKAGE constant instead.
                using (SCMDocCapture cs = new SCMDocCapture(m_MessageQueue, shipment.EM_SHIPMENT_ID, 100003, Stop.STOP_DETAIL_INSTANCE_ID))
                {
                    cs.ShowDialog();
                }
                #endregion //Use Shipment Id as Entity Id
            }
            else
            {
                #region Use Shipment Package Id
                package = ((ShipmentPackage)node.Tag);
                // Any node whose Tag is not a Shipment is treated as a package. The Tag is cast,
                // and its package id becomes the entity id.
                using (SCMDocCapture cs = new SCMDocCapture(m_MessageQueue, package.EM_SHIPMENT_PACKAGE_ID, TMS_TYPE.SHIPMENT_PACKAGE, Stop.STOP_DETAIL_INSTANCE_ID))
                {
                    cs.ShowDialog();
                }
                #endregion //Use Shipment Package Id
            }

            #endregion //Properties
        }
        #endregion

        #region Event Handlers: Context Menu
        /// <summary>
        /// Sets up the pickup context menu each time it opens. Items are addressed by index: 0 is
        /// Load/Unload/Update, 3 is goods condition and 4 is full trailer pickup or its undo, as
        /// the comments further down mark. Items 0 and 3 are reset first and the tab branches then
        /// set text and state. The two checks at the end override everything before them. Items 1,
        /// 2 and 4 are never reset here, so they keep their state from the last popup unless a
        /// branch sets them.
        /// </summary>
        private void cmPDPickup_Popup(object sender, EventArgs e)
        {
            Node node = new Node();
            // Items 3 and 0 start enabled on every popup so that a disabled state from an earlier
            // popup does not linger.
            this.cmPDPickup.MenuItems[3].Enabled = true;
            this.cmPDPickup.MenuItems[0].Enabled = true;

            if (tcPDPickups.SelectedTab.Name == "tpPickups")
            {
                #region Pickups | Pickups Tab
                node = tvPDShipPickup.SelectedNode;

                #region Check if this shipment is part of unload
                bool isUnload = false;
                // Only a node showing template index 1 is checked. Its Tag is read as a Shipment,
                // and isUnload stays false for every other node.
                if (node != null && node.SelectedTemplateIndex == 1)
                {
                    Shipment ship = node.Tag as Shipment;
                    isUnload = MatrixMobile.IsShipmentToUnLoad(ship);
                }
                #endregion Check if this shipment is part of unload

                //If there is no shipment unloading or ship level is required or the shipment is part of unload and package level is required, load pickup
                if ((tvPDShipDelv_Unloaded.SelectedCount == 0 || (node != null && node.SelectedTemplateIndex == 1)) && MatrixMobile.IsShipLevelRequired(true) || (MatrixMobile.IsPackageLevelRequired(true) && isUnload != false))
                {
                    // The condition is ((no selection in the delivery Unloaded tree, or a
                    // template-1 node) and ship level required), or (package level required and
                    // the shipment is to be unloaded). Example: ship level required with a
                    // template-1 node selected gives Load, enabled, with goods condition set by
                    // IsShipmentGoodsCondition and item 4 off.
                    this.cmPDPickup.MenuItems[0].Text = "Load";
                    this.cmPDPickup.MenuItems[0].Enabled = true;
                    this.cmPDPickup.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                    this.cmPDPickup.MenuItems[4].Enabled = false;
                }
                //Else check if package level is required or node selected is an package. Update
                else if ((tvPDShipPickup.SelectedCount == 0 || (node != null && node.SelectedTemplateIndex == 1)) && MatrixMobile.IsPackageLevelRequired(true))
                {
                    // Update is shown but disabled. This text is what miPUUpdate_Click tests to
                    // pick its Update branch.
                    this.cmPDPickup.MenuItems[0].Text = "Update";
                    this.cmPDPickup.MenuItems[0].Enabled = false;
                    this.cmPDPickup.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                    this.cmPDPickup.MenuItems[4].Enabled = false;
                }
                else
                {
                    // The fallback keeps the Load label, enables item 1 and offers full trailer
                    // pickup on item 4.
                    this.cmPDPickup.MenuItems[0].Text = "Load";
                    this.cmPDPickup.MenuItems[1].Enabled = true;
                    this.cmPDPickup.MenuItems[4].Enabled = true;
                    this.cmPDPickup.MenuItems[4].Text = "Full Trailer Pickup";
                }
                #endregion //Pickups | Pickups Tab
            }
            else
            {
                #region Pickups | Loaded Tab

                // The Loaded tab mirrors the Pickups tab, with Unload in place of Load. The first
                // test still reads the delivery Unloaded tree's count, while the second reads the
                // loaded pickup tree.
                node = tvPDShipPickup_Loaded.SelectedNode;

                #region Check if this shipment is part of unload
                bool isUnload = false;
                if (node != null && node.SelectedTemplateIndex == 1)
                {
                    Shipment ship = node.Tag as Shipment;
                    isUnload = MatrixMobile.IsShipmentToUnLoad(ship);
                }
                #endregion Check if this shipment is part of unload

                //If there is no shipment unloading or ship level is required or the shipment is part of unload and package level is required, unload pickup
                if ((tvPDShipDelv_Unloaded.SelectedCount == 0 || (node != null && node.SelectedTemplateIndex == 1)) && MatrixMobile.IsShipLevelRequired(true) || (MatrixMobile.IsPackageLevelRequired(true) && isUnload != false))
                {
                    this.cmPDPickup.MenuItems[0].Text = "Unload";
                    this.cmPDPickup.MenuItems[0].Enabled = true;
                    this.cmPDPickup.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                    this.cmPDPickup.MenuItems[4].Enabled = false;
                }
                //Else check if package level is required or node selected is an package. Update
                else if ((tvPDShipPickup_Loaded.SelectedCount == 0 || (node != null && node.SelectedTemplateIndex == 1)) && MatrixMobile.IsPackageLevelRequired(true))
                {
                    this.cmPDPickup.MenuItems[0].Text = "Update";
                    this.cmPDPickup.MenuItems[0].Enabled = false;
                    this.cmPDPickup.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                    this.cmPDPickup.MenuItems[4].Enabled = false;
                }
                else
                {
                    this.cmPDPickup.MenuItems[0].Text = "Unload";

                    // Items 0 to 2 are disabled and item 4 enabled only when m_isLoadAll is set.
                    // Otherwise those items keep whatever state they already had.
                    if (m_isLoadAll)
                    {
                        this.cmPDPickup.MenuItems[0].Enabled = false;
                        this.cmPDPickup.MenuItems[1].Enabled = false;
                        this.cmPDPickup.MenuItems[2].Enabled = false;
                        this.cmPDPickup.MenuItems[3].Enabled = MatrixMobile.IsShipmentGoodsCondition();
                        this.cmPDPickup.MenuItems[4].Enabled = true;
                    }

                    // The undo label is set whether or not m_isLoadAll is set.
                    this.cmPDPickup.MenuItems[4].Text = "Undo Full Trailer Pickup";
                }
                #endregion //Pickups | Loaded Tab
            }

            // Disables load/unload, goods condition and item 4 when the stop has both actual
            // arrive and depart times. It does the same when the stop has neither time and neither
            // IMC status equals ARRIVE. A stop with an arrive time but no depart time keeps the
            // settings chosen above.
            if((!Stop.ACTUAL_DEPART_DATETIMEIsNull && !Stop.ACTUAL_ARRV_DATETIMEIsNull) || 
                (Stop.ACTUAL_ARRV_DATETIMEIsNull && Stop.ACTUAL_DEPART_DATETIMEIsNull && Stop.IMC_ARRIVE_STATUS != (int)CrossXArriveStatus.ARRIVE && Stop.IMC_DEPART_STATUS != (int)CrossXArriveStatus.ARRIVE))
            {
                this.cmPDPickup.MenuItems[0].Enabled = false;//Load/unload
                this.cmPDPickup.MenuItems[3].Enabled = false;//goodsCondition
                this.cmPDPickup.MenuItems[4].Enabled = false;//LoadAll/UndoLoadAll
            }
            // Item 4 is also turned off when load-all is not enabled or there are no scheduled
            // pickups (null or empty). The same happens when a template-1 node is selected while
            // package level is required. This check runs last, so it wins over every branch above.
            if (!MatrixMobile.IsLoadAll() ||  Stop.PICKUP_SHIPMENTS_SCHED == null || Stop.PICKUP_SHIPMENTS_SCHED.Length < 1 || (node != null && node.SelectedTemplateIndex == 1 && MatrixMobile.IsPackageLevelRequired(true)))
            {
                this.cmPDPickup.MenuItems[4].Enabled = false;//LoadAll/UndoLoadAll
            }
        }

        /// <summary>
        /// One handler serves item 0 and dispatches on the text the popup set. "Update" edits
        /// actual quantities, "Unload" clears them, and any other text, such as "Load", loads the
        /// selection.
        /// </summary>
        private void miPUUpdate_Click(object sender, EventArgs e)
        {
            //Verify if a load can be done
            if(tvPDShipPickup.SelectedNode == null && tvPDShipPickup_Loaded.SelectedNode == null)
            {
                //select a shipment to Unload
                string desc = String.Format("You must select a {0} to load!",
                    ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "shipment" : "package");
                string txt = String.Format("Select a {0}", ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package");

                // This blocks only when neither pickup tree has a selection. A selection in either
                // tree passes, even though the branch below may read the other tree.
                MessageBox.Show(desc,
                    txt,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);

                return;
            }

            // The Update branch reads the Pickups tree. A package node's Tag gives null through
            // the as-cast and shows the warning.
            if (this.cmPDPickup.MenuItems[0].Text == "Update")
            {
                //Select a shipment to Update
                Shipment shipment = tvPDShipPickup.SelectedNode.Tag as Shipment;

                if (shipment == null)
                {
                    string desc = String.Format("You must select a {0} to Update!",
                        ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "shipment" : "package");
                    string txt = String.Format("Select a {0}", ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package");

                    MessageBox.Show(desc,
                        txt,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
                else
                {
                    #region Submit Pieces and Weight
                    // Button2 makes No the default, so a mistaken confirm needs an explicit Yes.
                    if (MessageBox.Show("Are you sure you want to update this shipment?", "Update Shipment", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // The quantity dialog opens only in shipment mode, so a confirmed update
                        // does nothing in other modes. Null fields are seeded as 0, and PUDELV is
                        // the shipment identifier prefixed with "PU|".
                        if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                        {
                            using (ShipmentQty uf = new ShipmentQty(
                                new ShipPcsWgt()
                                {
                                    PIECES = shipment.PIECESIsNull ? 0 : shipment.PIECES,
                                    WEIGHT = shipment.WEIGHTIsNull ? 0 : shipment.WEIGHT,
                                    CUBE = shipment.CUBEIsNull ? 0 : shipment.CUBE,
                                    PUDELV = "PU|" + MatrixMobile.GetShipmentIdentifier(shipment)
                                }))
                            {
                                // This branch neither refreshes the listing nor saves the trip
                                // file, so updated actuals persist only when a later save runs.
                                if (uf.ShowDialog() == DialogResult.OK)
                                {
                                    // Actual values are written only on OK.
                                    shipment.ACTUAL_PIECES = uf.shipDet.PIECES;
                                    shipment.ACTUAL_WEIGHT = uf.shipDet.WEIGHT;
                                    shipment.ACTUAL_CUBE = uf.shipDet.CUBE;
                                }

                            }
                        }
                    }
                    #endregion //Submit Pieces and Weight
                }
            }
            else if (this.cmPDPickup.MenuItems[0].Text == "Unload")
            {
                //Select a shipment to Unload
                if (MatrixMobile.IsPackageLevelRequired(true) && MatrixMobile.PackageExist(Stop,true))
                {
                    #region Handle Unload if Package Level
                    // Package-level unload applies when package level is required and
                    // PackageExist(Stop, true) holds. The new ShipmentPackage is overwritten at
                    // once by the loaded tree's selected Tag, or by null.
                    ShipmentPackage package = new ShipmentPackage();
                    package = tvPDShipPickup_Loaded.SelectedNode == null ? null : tvPDShipPickup_Loaded.SelectedNode.Tag as ShipmentPackage;

                    if (package == null)
                    {
                        string desc = String.Format("You must select a {0} to unload!",
                        ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "shipment" : "package");
                        string txt = String.Format("Select a {0}", ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package");

                        MessageBox.Show(desc,
                        txt,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        package.ACTUAL_CUBE = 0;
                        package.ACTUAL_PIECES = 0;
                        package.ACTUAL_WEIGHT = 0;
                        package.PACKAGE_SCANNED_DATETIMEIsNull = true;

                        // Zeroing the actual quantities and nulling the scan time mark the package
                        // as not loaded. The unload counter rises on every package unload, and its
                        // label is rewritten, for example "Scanned: 3".
                        PULddScanCnt++;
                        this.lblPULddShipScanCount.Text = "Scanned: " + PULddScanCnt;

                        //Audit Deleted Piecepak
                        if (MatrixMobile.IsManualAudit(true) && m_Audits != null && m_Audits.Count > 0)
                        {
                            // The loop walks backwards so that Remove does not shift entries not
                            // yet visited. It drops every audit with this package id, which
                            // includes those added by manual loads further down.
                            for (int i = m_Audits.Count - 1; i >= 0; i--)
                            {
                                if (m_Audits[i].TMS_ENTITY_ID == package.EM_SHIPMENT_PACKAGE_ID)
                                    m_Audits.Remove(m_Audits[i]);
                            }
                        }
                    }
                    #endregion //Handle Unload if Package Level
                }
                else
                {
                    #region  Handle Unload if Shipment Level
                    // Shipment-level unload reads the loaded tree, and a package Tag there gives
                    // null and the warning.
                    Shipment shipment = tvPDShipPickup_Loaded.SelectedNode == null ? null : tvPDShipPickup_Loaded.SelectedNode.Tag as Shipment;

                    if (shipment == null)
                    {
                        string desc = String.Format("You must select a {0} to unload!",
                        ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "shipment" : "package");
                        string txt = String.Format("Select a {0}", ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package");

                        MessageBox.Show(desc,
                        txt,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                        return;
                    }

                    // The unload counter rises here only when PackageExist(Stop, false) returns
                    // false.
                    if (!MatrixMobile.PackageExist(Stop,false))
                    {
                        PULddScanCnt++;
                        this.lblPULddShipScanCount.Text = "Scanned: " + PULddScanCnt;
                    }

                    //Remove pieces, weight, cube, and date loaded from shipment
                    shipment.ACTUAL_PIECES = 0;
                    shipment.ACTUAL_WEIGHT = 0;
                    shipment.ACTUAL_CUBE = 0;
                    // Setting the IsNull flag is how the shipment's scan timestamp is cleared.
                    shipment.SHIPMENT_SCANNED_DATETIMEIsNull = true;

                    #endregion //Handle Unload if Shipment Level

                }


                // Both unload paths refresh and save. The early returns for a missing selection
                // skip this, so nothing has changed in that case.
                PopulatePDShipmentPickupPackages();//Update package listing
                MatrixMobile.SaveTripFile();
            }
            else
            {
                #region Handle Load

                // Loading checks IsStopArrived() alone, whereas document capture also accepts the
                // IMC arrive status.
                if (!IsStopArrived())
                {
                    MessageBox.Show("You cannot load until you have arrived the stop!",
                    "Stop Not Arrived",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);

                    return;
                }

                ShipmentPackage selectedPackage = null;

                if (MatrixMobile.IsPackageLevelRequired(true) && MatrixMobile.PackageExist(Stop,true))
                {
                    #region Handle Load if Package Level

                    // selectedShipment starts as an empty Shipment, which a shipment node or the
                    // lookups below replace.
                    Shipment selectedShipment = new Shipment();
                    //Select Pickup Package
                    Node node = new Node();
                    node = tvPDShipPickup.SelectedNode;
                    // A package node gives the package directly, and any other Tag gives null.
                    selectedPackage = node == null ? null : node.Tag as ShipmentPackage;

                    if (selectedPackage == null)
                    {
                        //Note that here it is a 1 to many relationship, 1 shipment to many packages, so if this is a shipment select one of it's PU packages
                        selectedShipment = node == null ? null : node.Tag as Shipment;
                    }

                    // A shipment node is loaded through its first package with a matching shipment
                    // id. A shipment without packages leaves selectedPackage null and is refused
                    // below.
                    if (selectedShipment != null && selectedShipment.Packages != null && selectedShipment.Packages.Count() > 0)
                        selectedPackage = selectedShipment.Packages.FirstOrDefault(s => s.EM_SHIPMENT_ID == selectedShipment.EM_SHIPMENT_ID);

                    //Get the Shipment from the selected packge, the package belongs to this shipment
                    if (selectedPackage != null && Stop.PICKUP_SHIPMENTS != null && Stop.PICKUP_SHIPMENTS.Count() > 0)
                        selectedShipment = Stop.PICKUP_SHIPMENTS.FirstOrDefault(s => s.EM_SHIPMENT_ID == selectedPackage.EM_SHIPMENT_ID);
                    // The package's shipment is looked up first in PICKUP_SHIPMENTS, and the
                    // scheduled pickup list is searched only when that found nothing.
                    if (selectedPackage != null && selectedShipment == null && Stop.PICKUP_SHIPMENTS_SCHED != null && Stop.PICKUP_SHIPMENTS_SCHED.Count() > 0)
                        selectedShipment = Stop.PICKUP_SHIPMENTS_SCHED.FirstOrDefault(s => s.EM_SHIPMENT_ID == selectedPackage.EM_SHIPMENT_ID);

                    if (selectedPackage == null)
                    {
                        string desc = String.Format("You must select a {0} to load!",
                        ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "shipment" : "package");
                        string title = String.Format("Select a {0}", ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package");

                        MessageBox.Show(desc,
                            title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        // Confirming calls ProcessLabels with both flags true and the resolved
                        // shipment and package, but only in shipment mode.
                        if (MessageBox.Show("Are you sure you want to load this shipment?", "Manual Load", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            //Submit Pieces and Weight
                            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                                this.ProcessLabels(true, true, selectedShipment, selectedPackage);
                        }
                        else
                        {
                            return; // nothing loaded: no count, no audit
                        }
                    }

                    // Every confirmed package load counts, unlike shipment-level loads, which
                    // count only when no packages exist.
                    PUScanCnt++;
                    this.lblPUShipScanCount.Text = "Scanned: " + PUScanCnt;

                    //Audit Manual Load
                    if (MatrixMobile.IsManualAudit(true))
                    {
                        // Each manual package load records an UPDATE audit keyed by the package id
                        // and type, with comments such as "Label: L1, Stop Id: 7, Author: name".
                        // These are the entries the package unload removes.
                        MBLAudit aud = new MBLAudit();
                        aud.ACTION_ID = TMS_ACTION.UPDATE;
                        aud.TMS_ENTITY_ID = selectedPackage.EM_SHIPMENT_PACKAGE_ID;
                        aud.TMS_ENTITY_TYPE_ID = TMS_TYPE.SHIPMENT_PACKAGE;
                        aud.COMMENTS = string.Format("Label: {0}, Stop Id: {1}, Author: {2}", selectedPackage.PACKAGE_LABEL, Stop.STOP_DETAIL_INSTANCE_ID, MatrixMobile.CurrentUserName);
                        m_Audits.Add(aud);
                    }
                    #endregion //Handle Load if Package Level
                }
                else
                {
                    #region Handle Load if Shipment Level
                    // Shipment-level load reads the Pickups tree, and a package Tag there gives
                    // null and the warning.
                    Shipment selectedShipment = tvPDShipPickup.SelectedNode == null ? null : tvPDShipPickup.SelectedNode.Tag as Shipment;

                    if (selectedShipment == null)
                    {
                        string desc = String.Format("You must select a {0} to load!",
                        ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "shipment" : "package");
                        string txt = String.Format("Select a {0}", ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment ? "Shipment" : "Package");

                        MessageBox.Show(desc,
                        txt,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        // Declining here does not return, unlike the package path. The count
                        // check, refresh and save below still run.
                        if (MessageBox.Show("Are you sure you want to load this shipment?", "Manual Load", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            //Submit Pieces and Weight
                            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
                                this.ProcessLabels(true, false, selectedShipment, null);
                        }
                    }

                    // The load counter rises here only when PackageExist(Stop, false) returns
                    // false.
                    if (!MatrixMobile.PackageExist(Stop,false))
                    { 
                        PUScanCnt++;
                        this.lblPUShipScanCount.Text = "Scanned: " + PUScanCnt;
                    }
                    #endregion //Handle Load if Shipment Level
                }

                // The listing is refreshed and the trip file saved after every load attempt but a
                // declined package load, so the scan count and audits persist with it.
                PopulatePDShipmentPickupPackages();//Update package listing
                MatrixMobile.SaveTripFile();
                #endregion //Handle Load
            }
        }

        /// <summary>
        /// Shows details for the selected pickup node from whichever pickup tab is active.
        /// </summary>
        private void miPUDetails_Click(object sender, EventArgs e)
        {
            #region Properties
            Node node = new Node();
            if (tcPDPickups.SelectedTab.Name == "tpPickups")
            {
                node = tvPDShipPickup.SelectedNode;
            }
            else
            {
                node = tvPDShipPickup_Loaded.SelectedNode;
            }
            if (node == null || node.Tag == null)
                return;

            Shipment shipment = null;
            ShipmentPackage package = null;

            shipment = node.Tag as Shipment;
            if (shipment == null)
            {
                package = node.Tag as ShipmentPackage;
            }
            #endregion //Properties

            if (package != null)
            {
                #region Package Details
                // Builds text such as "Shipment Tracking Id: 12", a newline, "Package Id:34", a
                // blank line, then one reference number per line.
                string pkgInf = "";
                pkgInf = pkgInf + "Shipment Tracking Id: " + package.EM_SHIPMENT_ID + "\n";
                pkgInf = pkgInf + "Package Id:" + package.EM_SHIPMENT_PACKAGE_ID + "\n\n";
                if (package.References != null && package.References.Length > 0)
                {
                    foreach (ShipmentPackageReference pr in package.References)
                    {
                        pkgInf = pkgInf + pr.REFERENCE_NUMBER + "\n";
                    }
                }
                MessageBox.Show(pkgInf, "Package Details:                 ");
                #endregion //Package Details
            }
            if (shipment != null)
            {
                #region Shipment Details
                // shipmentEx is null when the trip has no matching SHIPMENT_EX entry, and it is
                // passed to the dialog as is. The trip's instruction types and reference
                // qualifiers go with it.
                ShipmentEx shipmentEx = MatrixMobile.Trip.SHIPMENT_EX.FirstOrDefault(p => p.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID);
                ShippingInstructionType[] shipDelvInstructions = MatrixMobile.Trip.SHIPPING_INSTRUCTION_TYPES;
                Elsazo.MatrixMobile.CF.DomainObjects.ReferenceNumberQualifier[] referenceQualifiers = MatrixMobile.Trip.REFERENCE_QUALIFIERS;
                using (ShipmentDetails shipment_details = new ShipmentDetails(Stop, shipment, true, shipmentEx, referenceQualifiers, shipDelvInstructions))
                {
                    shipment_details.ShowDialog();
                }
                #endregion //Shipment Details
            }
        }

        /// <summary>
        /// Opens the imaging dialog for the selected pickup node, with arrival checked by
        /// IsStopArrived() alone.
        /// </summary>
        private void miPUImage_Click(object sender, EventArgs e)
        {
            if (!IsStopArrived())
            {
                MessageBox.Show("You cannot capture images until you have arrived the stop!",
                    "Stop Not Arrived",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);

                return;
            }

            #region Properties
            Node node = new Node();
            if (tcPDPickups.SelectedTab.Name == "tpPickups")
            {
                node = tvPDShipPickup.SelectedNode;
            }
            else
            {
                node = tvPDShipPickup_Loaded.SelectedNode;
            }
            if (node == null || node.Tag == null)
                return;

            Shipment shipment = null;
            ShipmentPackage package = null;

            shipment = node.Tag as Shipment;

            if (shipment != null)
            {

                #region Use Shipment Id as Entity Id
                // A shipment node passes only its shipment id.
                using (Imaging doc = new Imaging(m_MessageQueue, shipment.EM_SHIPMENT_ID))
                {
                    doc.ShowDialog();
                }
                #endregion //Use Shipment Id as Entity Id
            }
            else
            {
                #region Use Shipment and Package to pass to extended doc
                package = (ShipmentPackage)node.Tag;

                // Any other node is cast to a package, which passes its shipment id, null and its
                // package id.
                using (Imaging doc = new Imaging(m_MessageQueue, package.EM_SHIPMENT_ID, null, package.EM_SHIPMENT_PACKAGE_ID))
                {
                    doc.ShowDialog();
                }
                #endregion //Use Shipment and Package to pass to extended doc
            }
            #endregion //Properties
        }
        #endregion

       
    }
}
