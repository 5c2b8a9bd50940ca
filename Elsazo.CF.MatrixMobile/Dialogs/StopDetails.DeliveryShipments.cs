/*
 * Fills the two delivery trees on the stop details form, one for shipments not yet scanned
 * (tvPDShipDelv) and one for scanned shipments (tvPDShipDelv_Unloaded). It walks either the
 * filtered shipment list or the stop's delivery shipments and builds a node per shipment with time
 * window, pieces, weight and cube columns, shown only where the shipment detail settings allow.
 * When package level is required and a shipment has packages, each package is sorted into one tree
 * or the other by its own scan time; otherwise the whole shipment is sorted by the shipment scan
 * time. The count labels under each tree are then set from the number of rows placed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Resco.Controls.AdvancedTree;
using PELVAVIO.Common.CompactFramework;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
    public partial class StopDetails : Form
    {
        /// <summary>
        /// Populate packages in respective Shipment level trees
        /// </summary>
        private void PopulatePDShipmentPackages()
        {
            // Column names given here are the keys the node indexer uses below, so each string set
            // on a shipment node must match one of these five names.
            Mapping shipmap = new Mapping(new string[] { "Shipment", "Begin", "Pieces", "Weight", "Cube" });
            // Package rows use their own four columns, so package values never share a column name
            // with shipment values.
            Mapping pckgmap = new Mapping(new string[] { "Package", "PkgPcs", "PkgWgt", "PkgCube" });
            // Both trees are frozen and emptied before rebuilding; the matching EndUpdate calls
            // come last, after ExpandAll, so the user sees one repaint.
            tvPDShipDelv_Unloaded.BeginUpdate();
            tvPDShipDelv_Unloaded.Nodes.Clear();
            tvPDShipDelv.BeginUpdate();
            tvPDShipDelv.Nodes.Clear();
            Shipment[] shipments;

            // The filtered list replaces the stop's delivery shipments only while a filter is
            // active; the order of the chosen array is the order rows appear.
            if (isFiltered)
                shipments = filterShips.ToArray();
            else
                shipments = Stop.DELIVERY_SHIPMENTS;
 
            // When the configured shipment type is not Shipment, or the stop has no delivery
            // shipments, both trees stay empty and the count labels keep their previous text.
            if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment && Stop.DELIVERY_SHIPMENTS != null)
            {
                // Despite the names, loadedCount counts rows placed in the not-yet-scanned tree
                // and unloadedCount counts rows in the scanned tree; in package mode they count
                // packages, otherwise shipments.
                int loadedCount = 0;
                int unloadedCount = 0;

                foreach (Shipment shipment in shipments)
                {
                    // Each shipment gets two nodes with the same columns. ndToUnload is only ever
                    // added to the not-yet-scanned tree and ndUnloaded only to the scanned tree. With
                    // package detail on, a shipment whose packages are partly scanned is placed in
                    // both trees, each with its own node.
                    Node ndToUnload = new Node(0, 1, shipmap);

                    Node ndUnloaded =
                       new Node(0, 1, shipmap);

                    ndUnloaded["Shipment"] = (MatrixMobile.GetShipmentIdentifier(shipment)).ToString();
                    
                    ndToUnload["Shipment"] = (MatrixMobile.GetShipmentIdentifier(shipment)).ToString();

                    //Check for shipment time windows here, if available, we need to set it
                    //else, we need to read it from the stop

                    ShipmentEx expShipment = null;
                    //search shipmentex here, if available, set it
                    if (MatrixMobile.Trip.SHIPMENT_EX != null)
                    {
                        // The extended shipment record is matched on EM_SHIPMENT_ID;
                        // FirstOrDefault returns null when none matches, which sends the code to
                        // the stop's schedule below.
                        expShipment = MatrixMobile.Trip.SHIPMENT_EX.FirstOrDefault(p => p.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID);
                    }
                    // The shipment's own window is used only when both its dates are present and
                    // the TIME_WINDOWS_SHP setting is on; otherwise the stop's scheduled arrival
                    // and departure fill the Begin column.
                    if (expShipment != null && !expShipment.FDDIsNull && !expShipment.TDDIsNull && MatrixMobile.ConfigDoc.ConfigResponse.TIME_WINDOWS_SHP)
                    {
                        ndToUnload["Begin"] = String.Format("Begin: {0}, End: {1}", expShipment.FDD.ToString("MM/dd/yy hh:mm"), expShipment.TDD.ToString("MM/dd/yy hh:mm"));
                        ndUnloaded["Begin"] = String.Format("Begin: {0}, End: {1}", expShipment.FDD.ToString("MM/dd/yy hh:mm"), expShipment.TDD.ToString("MM/dd/yy hh:mm"));
                    }
                    else
                    {
                        ndToUnload["Begin"] = String.Format("Begin: {0}, End: {1}", Stop.SCHED_ARRV_DATETIME.ToString("MM/dd/yy hh:mm"), Stop.SCHED_DEPART_DATETIME.ToString("MM/dd/yy hh:mm"));
                        ndUnloaded["Begin"] = String.Format("Begin: {0}, End: {1}", Stop.SCHED_ARRV_DATETIME.ToString("MM/dd/yy hh:mm"), Stop.SCHED_DEPART_DATETIME.ToString("MM/dd/yy hh:mm"));
                    }
                    // Pieces text is built in two parts. With both SP and AP on, PIECES 10 and
                    // ACTUAL_PIECES 8 give "Pieces: Sched: 10 Actual: 8"; with only AP on and no
                    // actual value it is "Pieces: Actual: ".
                    string tmpPcs = string.Empty;
                    if (MatrixMobile.ShowShipDtls(false, "SP"))
                    {
                        tmpPcs = string.Format("Sched: {0} ", (shipment.PIECESIsNull ? "NA" : shipment.PIECES.ToString()));
                    }
                    if (MatrixMobile.ShowShipDtls(false, "AP"))
                    {
                        tmpPcs += string.Format("Actual: {0}", (shipment.ACTUAL_PIECESIsNull ? "" : shipment.ACTUAL_PIECES.ToString()));
                    }
                    // The Pieces column is written only when at least one of the two settings is
                    // on, so with both off it stays unset rather than showing a bare label.
                    if (MatrixMobile.ShowShipDtls(false, "AP") == true || MatrixMobile.ShowShipDtls(false, "SP") == true)
                    {
                        ndToUnload["Pieces"] = "Pieces: " + tmpPcs;
                        ndUnloaded["Pieces"] = "Pieces: " + tmpPcs;
                    }

                    string tmpWgt = string.Empty;
                    if (MatrixMobile.ShowShipDtls(false, "SW"))
                    {
                        // Weight follows the same pattern as pieces, with values passed through
                        // ConvertWeight; a missing scheduled weight prints "NA" and a missing
                        // actual weight prints nothing.
                        tmpWgt = string.Format("Sched: {0} ", (shipment.WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(shipment.WEIGHT, false)));
                    }
                    if (MatrixMobile.ShowShipDtls(false, "AW"))
                    {
                        tmpWgt += string.Format("Actual: {0}", (shipment.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(shipment.ACTUAL_WEIGHT, false)));
                    }
                    if (MatrixMobile.ShowShipDtls(false, "AW") == true ||
                        MatrixMobile.ShowShipDtls(false, "SW") == true)
                    {
                        ndToUnload["Weight"] = "Weight: " + tmpWgt;
                        ndUnloaded["Weight"] = "Weight: " + tmpWgt;
                    }

                    // Cube has a single scheduled value, so one setting controls it and a missing
                    // value prints "NA".
                    if( MatrixMobile.ShowShipDtls(false, "SC") )
                    {
                        ndToUnload["Cube"] = String.Format("Cube: {0}", (shipment.CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(shipment.CUBE, false)));
                        ndUnloaded["Cube"] = String.Format("Cube: {0}", (shipment.CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(shipment.CUBE, false)));
                    }

                    // Package mode needs both the package level setting and at least one package;
                    // a shipment with a null or empty package array falls through to the
                    // shipment-level scan check in the else branch.
                    if (MatrixMobile.IsPackageLevelRequired(false) && shipment.Packages != null && shipment.Packages.Length > 0)
                    {
                        foreach (ShipmentPackage package in shipment.Packages)
                        {
                            // Each package is placed by its own scan time, so one shipment can end
                            // up with unscanned packages under ndToUnload and scanned ones under
                            // ndUnloaded.
                            if (package.PACKAGE_SCANNED_DATETIMEIsNull)
                            {
                                ndToUnload.Tag = shipment;
                                // The same shipment node is reached once per unscanned package,
                                // and the Contains check keeps it from being added to the tree
                                // more than once.
                                if (!tvPDShipDelv.Nodes.Contains(ndToUnload))
                                {
                                    tvPDShipDelv.Nodes.Add(ndToUnload);
                                    
                                }
                                // The count label is made visible and cleared here and gets its
                                // final text after the loop; the scan count label is cleared only
                                // while DelvScanCnt is zero, otherwise it keeps its current text.
                                lblDelvShipCount.Visible = true;
                                lblDelvShipCount.Text = string.Empty;
                                lblDelvShipScanCount.Visible = true;
                                if (DelvScanCnt == 0)
                                    lblDelvShipScanCount.Text = string.Empty;
                                
                                // This loop wraps a single package, so its body runs exactly once
                                // per package and adds one package row and one to loadedCount.
                                foreach (ShipmentPackage _package in new ShipmentPackage[] { package })
                                {
                                    loadedCount++;
                                    Node ndPackage =
                                        new Node(2, 3, pckgmap);
                                    // The package label is shown when present; a null label falls
                                    // back to the numeric package id.
                                    ndPackage["Package"] = _package.PACKAGE_LABEL ?? _package.EM_SHIPMENT_PACKAGE_ID.ToString();

                                    string tmpPackageTPcs = string.Empty;
                                    if (MatrixMobile.ShowPkgDtls(false, "SP"))
                                    {
                                        tmpPackageTPcs = string.Format("Sched: {0} ", (_package.PIECES_QUANTITYIsNull ? "NA" : _package.PIECES_QUANTITY.ToString()));
                                    }
                                    if (MatrixMobile.ShowPkgDtls(false, "AP"))
                                    {
                                        tmpPackageTPcs += string.Format("Actual: {0}", (_package.ACTUAL_PIECESIsNull ? "" : _package.ACTUAL_PIECES.ToString()));
                                    }
                                    if ( MatrixMobile.ShowPkgDtls(false, "SP") == true||
                                         MatrixMobile.ShowPkgDtls(false, "AP") == true)
                                        ndPackage["PkgPcs"] = "Pieces: " + tmpPackageTPcs;

                                    string tmpPackageTWgt = string.Empty;
                                    if (MatrixMobile.ShowPkgDtls(false, "SW"))
                                    {
                                        // Package weight uses a comma after the scheduled part, so
                                        // SW and AW on with values 12 and 11 (after conversion)
                                        // read "Weight: Sched: 12, Actual: 11".
                                        tmpPackageTWgt = string.Format("Sched: {0}, ", (_package.PACKAGE_WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(_package.PACKAGE_WEIGHT, false)));
                                    }
                                    if (MatrixMobile.ShowPkgDtls(false, "AW"))
                                    {
                                        tmpPackageTWgt += string.Format("Actual: {0}", (_package.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(_package.ACTUAL_WEIGHT, false)));
                                    }
                                    if ( MatrixMobile.ShowPkgDtls(false, "SW") == true ||
                                         MatrixMobile.ShowPkgDtls(false, "AW") == true)
                                        ndPackage["PkgWgt"] = "Weight: " + tmpPackageTWgt;

                                    if( MatrixMobile.ShowPkgDtls(false, "SC") )
                                    {
                                        ndPackage["PkgCube"] = String.Format("Cube: {0}", (_package.PACKAGE_CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(_package.PACKAGE_CUBE, false)));
                                    }

                                    // Each package row carries its ShipmentPackage in Tag and
                                    // hides its expander because package rows never get children.
                                    ndPackage.Tag = _package;
                                    ndPackage.HidePlusMinus = true;
                                    ndToUnload.Nodes.Add(ndPackage);
                                }
                            }
                            else
                            {
                                // Scanned packages go under ndUnloaded, which is added to the
                                // scanned tree once however many scanned packages the shipment
                                // has.
                                ndUnloaded.Tag = shipment;
                                if (!tvPDShipDelv_Unloaded.Nodes.Contains(ndUnloaded))
                                {
                                    tvPDShipDelv_Unloaded.Nodes.Add(ndUnloaded);
                                }
                                lblDelvUnlddShipCount.Visible = true;
                                lblDelvUnlddShipCount.Text = string.Empty;
                                lblDelvUnlddShipScanCount.Visible = true;
                                // As on the other tree, the scan count label is blanked only while
                                // DelvUnlddScanCnt is zero.
                                if (DelvUnlddScanCnt == 0)
                                    lblDelvUnlddShipScanCount.Text = string.Empty;

                                // Same single-package loop as above, adding one package row to the
                                // scanned shipment node and one to unloadedCount.
                                foreach (ShipmentPackage _package in new ShipmentPackage[] { package })
                                {
                                    unloadedCount++;
                                    Node ndPackage =
                                        new Node(2, 3, pckgmap);
                                    ndPackage["Package"] = _package.PACKAGE_LABEL ?? _package.EM_SHIPMENT_PACKAGE_ID.ToString();

                                    string tmpPackageTPcs = string.Empty;
                                    if (MatrixMobile.ShowPkgDtls(false, "SP"))
                                    {
                                        tmpPackageTPcs = string.Format("Sched: {0} ", (_package.PIECES_QUANTITYIsNull ? "NA" : _package.PIECES_QUANTITY.ToString()));
                                    }
                                    if (MatrixMobile.ShowPkgDtls(false, "AP"))
                                    {
                                        tmpPackageTPcs += string.Format("Actual: {0}", (_package.ACTUAL_PIECESIsNull ? "" : _package.ACTUAL_PIECES.ToString()));
                                    }
                                    if (MatrixMobile.ShowPkgDtls(false, "SP") == true ||
                                         MatrixMobile.ShowPkgDtls(false, "AP") == true)
                                        ndPackage["PkgPcs"] = "Pieces: " + tmpPackageTPcs;

                                    string tmpPackageTWgt = string.Empty;
                                    if (MatrixMobile.ShowPkgDtls(false, "SW"))
                                    {
                                        // Unlike the other package weight block, the scheduled
                                        // part here ends in a space, not a comma, so text in this
                                        // tree reads "Weight: Sched: 12 Actual: 11".
                                        tmpPackageTWgt = string.Format("Sched: {0} ", (_package.PACKAGE_WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(_package.PACKAGE_WEIGHT, false)));
                                    }
                                    if (MatrixMobile.ShowPkgDtls(false, "AW"))
                                    {
                                        tmpPackageTWgt += string.Format("Actual: {0}", (_package.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(_package.ACTUAL_WEIGHT, false)));
                                    }
                                    if (MatrixMobile.ShowPkgDtls(false, "SW") == true ||
                                         MatrixMobile.ShowPkgDtls(false, "AW") == true)
                                        ndPackage["PkgWgt"] = "Weight: " + tmpPackageTWgt;

                                    if (MatrixMobile.ShowPkgDtls(false, "SC"))
                                    {
                                        ndPackage["PkgCube"] = String.Format("Cube: {0}", (_package.PACKAGE_CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(_package.PACKAGE_CUBE, false)));
                                    }
                                    ndPackage.HidePlusMinus = true;
                                    ndPackage.Tag = _package;
                                    ndUnloaded.Nodes.Add(ndPackage);

                                }
                            }
                        }
                    }
                    else
                    {
                        // Without package detail the shipment's own scan time decides the tree,
                        // and each shipment adds one to exactly one of the two counters.
                        if (shipment.SHIPMENT_SCANNED_DATETIMEIsNull)
                        {
                            ndToUnload.Tag = shipment;
                            if (!tvPDShipDelv.Nodes.Contains(ndToUnload))
                            {
                                tvPDShipDelv.Nodes.Add(ndToUnload);
                            }
                            lblDelvShipCount.Visible = true;
                            lblDelvShipCount.Text = string.Empty;
                            lblDelvShipScanCount.Visible = true;
                            if (DelvScanCnt == 0)
                                lblDelvShipScanCount.Text = string.Empty;
                            loadedCount++;
                        }
                        else
                        {
                            ndUnloaded.Tag = shipment;
                            if (!tvPDShipDelv_Unloaded.Nodes.Contains(ndUnloaded))
                            {
                                tvPDShipDelv_Unloaded.Nodes.Add(ndUnloaded);
                            }
                            lblDelvUnlddShipCount.Visible = true;
                            lblDelvUnlddShipCount.Text = string.Empty;
                            lblDelvUnlddShipScanCount.Visible = true;
                            if (DelvUnlddScanCnt == 0)
                                lblDelvUnlddShipScanCount.Text = string.Empty;
                            unloadedCount++;
                        }
                        // Both nodes have their expander hidden in this branch since neither gets
                        // package children; only the node that was added to a tree is ever shown.
                        ndToUnload.HidePlusMinus = true;
                        ndUnloaded.HidePlusMinus = true;
                    }

                }
                // Counts are written after all shipments are processed, overwriting the empty text
                // set while rows were added.
                lblDelvShipCount.Text = "Count: " + loadedCount.ToString();
                lblDelvUnlddShipCount.Text = "Count: " + unloadedCount.ToString();
                
            }
            // Expanding all nodes shows each shipment's package rows without a tap; in
            // shipment-only mode the nodes have no children.
            tvPDShipDelv.ExpandAll();
            tvPDShipDelv_Unloaded.ExpandAll();
            // EndUpdate releases the freeze from the top of the method, and both trees repaint
            // here whether or not any shipments were added.
            tvPDShipDelv.EndUpdate();
            tvPDShipDelv_Unloaded.EndUpdate();
        }
    }

}
