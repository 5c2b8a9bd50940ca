/*
 * Builds the two pickup trees on the stop details form. tvPDShipPickup holds pickups that are not
 * yet scanned, and tvPDShipPickup_Loaded holds those already scanned. Both trees are cleared
 * first, and nothing more is added unless the configured shipment type is Shipment.
 * Stop.PICKUP_SHIPMENTS is walked first, then Stop.PICKUP_SHIPMENTS_SCHED. For each shipment, two
 * parent nodes with the same column text are built, and package or shipment scan times decide
 * which tree receives one or both of them. Per-tree counters collect across both lists, and their
 * totals are written to the count labels once the loops end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using HScrollBar = System.Windows.Forms.HScrollBar;
using Keys = System.Windows.Forms.Keys;
using Label = System.Windows.Forms.Label;
using MessageBox = System.Windows.Forms.MessageBox;
using Panel = System.Windows.Forms.Panel;
using Resco.Controls.AdvancedTree;
using TabControl = System.Windows.Forms.TabControl;
using TabPage = System.Windows.Forms.TabPage;
using TabSelectEventArgs = System.Windows.Forms.TabControlEventArgs;

namespace Elsazo.CF.MatrixMobile.Dialogs
{
	public partial class StopDetails : Form
	{
		#region Pickup

		/// <summary>
		/// To populate the PICKUP (Both PACKAGE and SHIPMENT)
		/// </summary>
		private void PopulatePDShipmentPickupPackages()
		{
			// Column names here must match the string keys used with the node indexers below; the
			// parent mapping serves shipment rows and the second mapping serves package rows.
			Mapping dataMapping = new Mapping(new[] { "Shipment", "Begin", "Pieces", "Weight", "Cube" });
			Mapping dataMappingShipDtls = new Mapping(new[] { "Package", "PkgPcs", "PkgWgt", "PkgCube" });
			// Each tree is emptied before filling, so calling this again rebuilds the lists
			// instead of appending to them. BeginUpdate here is paired with EndUpdate at the end
			// of the method.
			tvPDShipPickup_Loaded.BeginUpdate();
			tvPDShipPickup_Loaded.Nodes.Clear();

			tvPDShipPickup.BeginUpdate();
			tvPDShipPickup.Nodes.Clear();

				#region PickUp

			// For any other shipment type the trees stay empty after the clears above, and the
			// count labels are not touched.
			if (ConfigurationManager.ShipmentType == ConfigurationManager.ShipmentTypeCode.Shipment)
			{

				// The counters are local and start at zero on every call. PUCount tallies entries
				// for the unscanned tree and PULddCount for the loaded tree. In package mode they
				// count packages, and otherwise they count shipments.
				int PUCount = 0, PULddCount = 0;
				Node parentPUNode, parentPULdNode;
				ShipmentEx currentSEx;
				if (Stop.PICKUP_SHIPMENTS != null)
				{
					foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS)
					{
						// Two separate parent nodes are built because one shipment can appear in
						// both trees at once when some of its packages are scanned and others are
						// not.
						parentPUNode = new Node(0, 1, dataMapping);
						parentPULdNode = new Node(0, 1, dataMapping);

						parentPUNode["Shipment"] = MatrixMobile.GetShipmentIdentifier(shipment).ToString();
						parentPULdNode["Shipment"] = MatrixMobile.GetShipmentIdentifier(shipment).ToString();
						// Returns null when Trip.SHIPMENT_EX has no entry with this
						// EM_SHIPMENT_ID, and the else branch then falls back to the stop's
						// scheduled arrival and departure.
						currentSEx = MatrixMobile.Trip.SHIPMENT_EX.FirstOrDefault(p => p.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID);

						//pickup time window in ship as well as shipment
						if (currentSEx != null && !currentSEx.FPDIsNull && !currentSEx.TPDIsNull && MatrixMobile.ConfigDoc.ConfigResponse.TIME_WINDOWS_SHP)
						{
							// The "hh" format gives a 12-hour hour with no AM/PM marker, so a time
							// of 14:30 shows as 02:30.
							parentPUNode["Begin"] = "Begin: " + currentSEx.FPD.ToString("MM/dd/yy hh:mm") + ", End: " + currentSEx.TPD.ToString("MM/dd/yy hh:mm");
							parentPULdNode["Begin"] = "Begin: " + currentSEx.FPD.ToString("MM/dd/yy hh:mm") + ", End: " + currentSEx.TPD.ToString("MM/dd/yy hh:mm");
						}
						else
						{
							parentPUNode["Begin"] = "Begin: " + Stop.SCHED_ARRV_DATETIME.ToString("MM/dd/yy hh:mm") + ", End: " + Stop.SCHED_DEPART_DATETIME.ToString("MM/dd/yy hh:mm");
							parentPULdNode["Begin"] = "Begin: " + Stop.SCHED_ARRV_DATETIME.ToString("MM/dd/yy hh:mm") + ", End: " + Stop.SCHED_DEPART_DATETIME.ToString("MM/dd/yy hh:mm");
						}

						//Sched Pieces
						string pieces = string.Empty;
						// The trailing space after the scheduled value lets the actual part be
						// appended directly. With both SP and AP shown, PIECES 5 and ACTUAL_PIECES
						// null, the column reads "Pieces: Sched: 5 Actual: ". With only AP shown
						// and 3 actual pieces, it reads "Pieces: Actual: 3".
						if (MatrixMobile.ShowShipDtls(true, "SP")) pieces = string.Format("Sched: {0} ", shipment.PIECESIsNull ? "NA" : (shipment.PIECES).ToString());
						//Actual Pieces
						if (MatrixMobile.ShowShipDtls(true, "AP")) pieces += string.Format("Actual: {0}", shipment.ACTUAL_PIECESIsNull ? "" : shipment.ACTUAL_PIECES.ToString());
						// The Pieces column is set only if at least one of the two flags is shown,
						// so a row with neither leaves that column unset rather than showing a
						// bare "Pieces: ".
						if (MatrixMobile.ShowShipDtls(true, "AP") || MatrixMobile.ShowShipDtls(true, "SP"))
						{
							parentPUNode["Pieces"] = "Pieces: " + pieces;
							parentPULdNode["Pieces"] = "Pieces: " + pieces;
						}

						//Shipment weight
						string weight = string.Empty;
						// A null scheduled weight shows "NA", and a null actual weight shows
						// nothing after "Actual: ". Non-null values pass through
						// MatrixMobile.ConvertWeight before display.
						if (MatrixMobile.ShowShipDtls(true, "SW")) weight = string.Format("Sched: {0} ", shipment.WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(shipment.WEIGHT, false));
						if (MatrixMobile.ShowShipDtls(true, "AW")) weight += string.Format("Actual: {0}", shipment.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(shipment.ACTUAL_WEIGHT, false));
						if (MatrixMobile.ShowShipDtls(true, "AW") || MatrixMobile.ShowShipDtls(true, "SW"))
						{
							parentPUNode["Weight"] = "Weight: " + weight;
							parentPULdNode["Weight"] = "Weight: " + weight;
						}

						//Shipment Cube
						if (MatrixMobile.ShowShipDtls(true, "SC"))
						{
							// Only a scheduled cube is shown at shipment level, and it reads "NA"
							// when CUBE is null.
							parentPUNode["Cube"] = string.Format("Cube: {0}", shipment.CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(shipment.CUBE, false));
							parentPULdNode["Cube"] = string.Format("Cube: {0}", shipment.CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(shipment.CUBE, false));
						}

						// Package mode needs the package-level setting and at least one package.
						// If either is missing, the shipment is placed by its own scan time in the
						// else branch below.
						if (MatrixMobile.IsPackageLevelRequired(true) && shipment.Packages != null && shipment.Packages.Length > 0)
						{
							foreach (ShipmentPackage package in shipment.Packages)
							{
								// Each package is routed on its own scan time. For example, with 3
								// packages and 1 scanned, the pickup tree gets the parent with 2
								// children and PUCount grows by 2, while the loaded tree gets the
								// parent with 1 child and PULddCount grows by 1.
								if (package.PACKAGE_SCANNED_DATETIMEIsNull)
								{
									parentPUNode.Tag = shipment;
									// The Contains check keeps the shipment's parent from being
									// added once per unscanned package, since this branch runs for
									// every such package.
									if (!tvPDShipPickup.Nodes.Contains(parentPUNode))
										tvPDShipPickup.Nodes.Add(parentPUNode);

									lblPUShipCount.Visible = true;
									// The text is blanked here and replaced with the final count
									// after both loops.
									lblPUShipCount.Text = string.Empty;

									lblPUShipScanCount.Visible = true;
									// The scan-count label text is only cleared while PUScanCnt is
									// zero, so a nonzero scan count keeps whatever text the label
									// already holds.
									if (PUScanCnt == 0) lblPUShipScanCount.Text = string.Empty;
									PUCount++;

									Node packageNode = new Node(2, 3, dataMappingShipDtls);
									// When PACKAGE_LABEL is null, the package row falls back to
									// showing its EM_SHIPMENT_PACKAGE_ID.
									packageNode["Package"] = package.PACKAGE_LABEL ?? package.EM_SHIPMENT_PACKAGE_ID.ToString();

									//Sched Pieces
									string pkgPcs = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SP")) pkgPcs = string.Format("Sched: {0} ", package.PIECES_QUANTITYIsNull ? "NA" : package.PIECES_QUANTITY.ToString());
									//Actual Pieces
									if (MatrixMobile.ShowPkgDtls(true, "AP")) pkgPcs += string.Format("Actual: {0}", package.ACTUAL_PIECESIsNull ? "" : package.ACTUAL_PIECES.ToString());
									if (MatrixMobile.ShowPkgDtls(true, "SP") || MatrixMobile.ShowPkgDtls(true, "AP")) packageNode["PkgPcs"] = "Pieces: " + pkgPcs ;

									//Pack weight
									string pkgweight = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SW")) pkgweight = string.Format("Sched: {0} ", package.PACKAGE_WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(package.PACKAGE_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "AW")) pkgweight += string.Format("Actual: {0}", package.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(package.ACTUAL_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "SW") || MatrixMobile.ShowPkgDtls(true, "AW")) packageNode["PkgWgt"] = "Weight: " + pkgweight;

									if (MatrixMobile.ShowPkgDtls(true, "SC")) packageNode["PkgCube"] = string.Format("Cube: {0}", package.PACKAGE_CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(package.PACKAGE_CUBE, false));

									packageNode.Tag = package;

									// Package rows are leaves, so their expand glyph is hidden.
									// The loaded-tree branch below does not set this on its
									// package nodes.
									packageNode.HidePlusMinus = true;
									if (!parentPUNode.Nodes.Contains(packageNode))
										parentPUNode.Nodes.Add(packageNode);
								}
								else
								{
									// This mirrors the unscanned branch, but it fills the loaded
									// tree, its labels and PULddCount.
									parentPULdNode.Tag = shipment;
									if (!tvPDShipPickup_Loaded.Nodes.Contains(parentPULdNode))
										tvPDShipPickup_Loaded.Nodes.Add(parentPULdNode);

									lblPULddShipCount.Visible = true;
									lblPULddShipCount.Text = string.Empty;

									lblPULddShipScanCount.Visible = true;
									// As above, the loaded scan-count text is kept when
									// PULddScanCnt is nonzero.
									if (PULddScanCnt == 0) lblPULddShipScanCount.Text = string.Empty;
									PULddCount++;

									Node packageNode = new Node(2, 3, dataMappingShipDtls);
									packageNode["Package"] = package.PACKAGE_LABEL ?? package.EM_SHIPMENT_PACKAGE_ID.ToString();

									//Sched Pieces
									string pkgPcs = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SP")) pkgPcs = string.Format("Sched: {0} ", package.PIECES_QUANTITYIsNull ? "NA" : package.PIECES_QUANTITY.ToString());
									//Actual Pieces
									if (MatrixMobile.ShowPkgDtls(true, "AP")) pkgPcs += string.Format("Actual: {0}", package.ACTUAL_PIECESIsNull ? "" : package.ACTUAL_PIECES.ToString());
									if (MatrixMobile.ShowPkgDtls(true, "SP") || MatrixMobile.ShowPkgDtls(true, "AP")) packageNode["PkgPcs"] = "Pieces: " + pkgPcs;

									//Pack weight
									string pkgweight = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SW")) pkgweight = string.Format("Sched: {0} ", package.PACKAGE_WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(package.PACKAGE_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "AW")) pkgweight += string.Format("Actual: {0}", package.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(package.ACTUAL_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "SW") || MatrixMobile.ShowPkgDtls(true, "AW")) packageNode["PkgWgt"] = "Weight: " + pkgweight;

									if (MatrixMobile.ShowPkgDtls(true, "SC")) packageNode["PkgCube"] = string.Format("Cube: {0}", package.PACKAGE_CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(package.PACKAGE_CUBE, false));

									packageNode.Tag = package;

									if (!parentPULdNode.Nodes.Contains(packageNode))
										parentPULdNode.Nodes.Add(packageNode);
								}
							}
						}
						else
						{
							// Shipment-level placement. An unscanned shipment goes to the pickup
							// tree and a scanned one to the loaded tree, so each shipment lands in
							// exactly one tree and adds one to one counter.
							if (shipment.SHIPMENT_SCANNED_DATETIMEIsNull)
							{
								parentPUNode.Tag = shipment;
								if (!tvPDShipPickup.Nodes.Contains(parentPUNode))
									tvPDShipPickup.Nodes.Add(parentPUNode);

								lblPUShipCount.Visible = true;
								lblPUShipCount.Text = string.Empty;

								lblPUShipScanCount.Visible = true;
								if (PUScanCnt == 0) lblPUShipScanCount.Text = string.Empty;
								PUCount++;
							}
							else
							{
								parentPULdNode.Tag = shipment;
								if (!tvPDShipPickup_Loaded.Nodes.Contains(parentPULdNode))
									tvPDShipPickup_Loaded.Nodes.Add(parentPULdNode);

								lblPULddShipCount.Visible = true;
								lblPULddShipCount.Text = string.Empty;

								lblPULddShipScanCount.Visible = true;
								if (PULddScanCnt == 0) lblPULddShipScanCount.Text = string.Empty;
								PULddCount++;
							}
							// In this mode the parents have no package children, so both have
							// their expand glyph hidden, including the one that was not added to
							// any tree.
							parentPUNode.HidePlusMinus = true;
							parentPULdNode.HidePlusMinus = true;
						}
					}
				}

				// Shipments from the second list go into the same trees and add to the same
				// counters, so the final counts cover both lists together.
				if (Stop.PICKUP_SHIPMENTS_SCHED != null)
				{
					foreach (Shipment shipment in Stop.PICKUP_SHIPMENTS_SCHED)
					{
						parentPUNode = new Node(0, 1, dataMapping);
						parentPULdNode = new Node(0, 1, dataMapping);

						parentPUNode["Shipment"] = MatrixMobile.GetShipmentIdentifier(shipment).ToString();
						parentPULdNode["Shipment"] = MatrixMobile.GetShipmentIdentifier(shipment).ToString();
						currentSEx = MatrixMobile.Trip.SHIPMENT_EX.FirstOrDefault(p => p.EM_SHIPMENT_ID == shipment.EM_SHIPMENT_ID);
						// This time-window test does not check TIME_WINDOWS_SHP. A shipment here
						// uses its own FPD/TPD window whenever a SHIPMENT_EX entry exists with
						// both dates set.
						if (currentSEx != null && !currentSEx.FPDIsNull && !currentSEx.TPDIsNull)
						{
							parentPUNode["Begin"] = "Begin: " + currentSEx.FPD.ToString("MM/dd/yy hh:mm") + ", End: " + currentSEx.TPD.ToString("MM/dd/yy hh:mm");
							parentPULdNode["Begin"] = "Begin: " + currentSEx.FPD.ToString("MM/dd/yy hh:mm") + ", End: " + currentSEx.TPD.ToString("MM/dd/yy hh:mm");
						}
						else
						{
							parentPUNode["Begin"] = "Begin: " + Stop.SCHED_ARRV_DATETIME.ToString("MM/dd/yy hh:mm") + ", End: " + Stop.SCHED_DEPART_DATETIME.ToString("MM/dd/yy hh:mm");
							parentPULdNode["Begin"] = "Begin: " + Stop.SCHED_ARRV_DATETIME.ToString("MM/dd/yy hh:mm") + ", End: " + Stop.SCHED_DEPART_DATETIME.ToString("MM/dd/yy hh:mm");
						}

						//Sched Pieces
						string pieces = string.Empty;
						if (MatrixMobile.ShowShipDtls(true, "SP")) pieces = string.Format("Sched: {0} ", shipment.PIECESIsNull ? "NA" : (shipment.PIECES).ToString());
						//Actual Pieces
						if (MatrixMobile.ShowShipDtls(true, "AP")) pieces += string.Format("Actual: {0}", shipment.ACTUAL_PIECESIsNull ? "" : shipment.ACTUAL_PIECES.ToString());
						if (MatrixMobile.ShowShipDtls(true, "AP") || MatrixMobile.ShowShipDtls(true, "SP"))
						{
							parentPUNode["Pieces"] = "Pieces: " + pieces;
							parentPULdNode["Pieces"] = "Pieces: " + pieces;
						}

						//Shipment weight
						string weight = string.Empty;
						if (MatrixMobile.ShowShipDtls(true, "SW")) weight = string.Format("Sched: {0} ", shipment.WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(shipment.WEIGHT, false));
						if (MatrixMobile.ShowShipDtls(true, "AW")) weight += string.Format("Actual: {0}", shipment.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(shipment.ACTUAL_WEIGHT, false));
						if (MatrixMobile.ShowShipDtls(true, "AW") || MatrixMobile.ShowShipDtls(true, "SW"))
						{
							parentPUNode["Weight"] = "Weight: " + weight;
							parentPULdNode["Weight"] = "Weight: " + weight;
						}

						//Shipment Cube
						if (MatrixMobile.ShowShipDtls(true, "SC"))
						{
							parentPUNode["Cube"] = string.Format("Cube: {0}", shipment.CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(shipment.CUBE, false));
							parentPULdNode["Cube"] = string.Format("Cube: {0}", shipment.CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(shipment.CUBE, false));
						}

						// Package routing follows the same rules as in the first loop, but the
						// label handling below differs.
						if (MatrixMobile.IsPackageLevelRequired(true) && shipment.Packages != null && shipment.Packages.Length > 0)
						{
							foreach (ShipmentPackage package in shipment.Packages)
							{
								if (package.PACKAGE_SCANNED_DATETIMEIsNull)
								{
									parentPUNode.Tag = shipment;
									if (!tvPDShipPickup.Nodes.Contains(parentPUNode))
										tvPDShipPickup.Nodes.Add(parentPUNode);
									// In this loop a label's text is cleared only when the label
									// is first made visible. Text left by the first loop stays,
									// and lblPUShipCount is overwritten by the final count anyway.
									if (!lblPUShipCount.Visible) lblPUShipCount.Visible = true;
									if (!lblPUShipScanCount.Visible)
									{
										lblPUShipScanCount.Visible = true;
										lblPUShipScanCount.Text = string.Empty;
									}
									PUCount++;

									Node packageNode = new Node(2, 3, dataMappingShipDtls);
									packageNode["Package"] = package.PACKAGE_LABEL ?? package.EM_SHIPMENT_PACKAGE_ID.ToString();

									//Sched Pieces
									string pkgPcs = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SP")) pkgPcs = string.Format("Sched: {0} ", package.PIECES_QUANTITYIsNull ? "NA" : package.PIECES_QUANTITY.ToString());
									//Actual Pieces
									if (MatrixMobile.ShowPkgDtls(true, "AP")) pkgPcs += string.Format("Actual: {0}", package.ACTUAL_PIECESIsNull ? "" : package.ACTUAL_PIECES.ToString());
									if (MatrixMobile.ShowPkgDtls(true, "SP") || MatrixMobile.ShowPkgDtls(true, "AP")) packageNode["PkgPcs"] = "Pieces: " + pkgPcs;

									//Pack weight
									string pkgweight = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SW")) pkgweight = string.Format("Sched: {0} ", package.PACKAGE_WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(package.PACKAGE_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "AW")) pkgweight += string.Format("Actual: {0}", package.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(package.ACTUAL_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "SW") || MatrixMobile.ShowPkgDtls(true, "AW")) packageNode["PkgWgt"] = "Weight: " + pkgweight;

									if (MatrixMobile.ShowPkgDtls(true, "SC")) packageNode["PkgCube"] = string.Format("Cube: {0}", package.PACKAGE_CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(package.PACKAGE_CUBE, false));

									packageNode.Tag = package;
									// As in the first loop, only unscanned package rows hide their
									// expand glyph.
									packageNode.HidePlusMinus = true;

									if (!parentPUNode.Nodes.Contains(packageNode))
										parentPUNode.Nodes.Add(packageNode);
								}
								else
								{
									parentPULdNode.Tag = shipment;
									if (!tvPDShipPickup_Loaded.Nodes.Contains(parentPULdNode))
										tvPDShipPickup_Loaded.Nodes.Add(parentPULdNode);
									// Loaded-tree counterpart of the label handling above, with
									// PULddCount counting scanned packages.
									if (!lblPULddShipCount.Visible) lblPULddShipCount.Visible = true;
									if (!lblPULddShipScanCount.Visible)
									{
										lblPULddShipScanCount.Visible = true;
										lblPULddShipScanCount.Text = string.Empty;
									}
									PULddCount++;

									Node packageNode = new Node(2, 3, dataMappingShipDtls);
									packageNode["Package"] = package.PACKAGE_LABEL ?? package.EM_SHIPMENT_PACKAGE_ID.ToString();

									//Sched Pieces
									string pkgPcs = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SP")) pkgPcs = string.Format("Sched: {0} ", package.PIECES_QUANTITYIsNull ? "NA" : package.PIECES_QUANTITY.ToString());
									//Actual Pieces
									if (MatrixMobile.ShowPkgDtls(true, "AP")) pkgPcs += string.Format("Actual: {0}", package.ACTUAL_PIECESIsNull ? "" : package.ACTUAL_PIECES.ToString());
									if (MatrixMobile.ShowPkgDtls(true, "SP") || MatrixMobile.ShowPkgDtls(true, "AP")) packageNode["PkgPcs"] = "Pieces: " + pkgPcs;

									//Pack weight
									string pkgweight = string.Empty;
									if (MatrixMobile.ShowPkgDtls(true, "SW")) pkgweight = string.Format("Sched: {0} ", package.PACKAGE_WEIGHTIsNull ? "NA" : MatrixMobile.ConvertWeight(package.PACKAGE_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "AW")) pkgweight += string.Format("Actual: {0}", package.ACTUAL_WEIGHTIsNull ? "" : MatrixMobile.ConvertWeight(package.ACTUAL_WEIGHT, false));
									if (MatrixMobile.ShowPkgDtls(true, "SW") || MatrixMobile.ShowPkgDtls(true, "AW")) packageNode["PkgWgt"] = "Weight: " + pkgweight;

									if (MatrixMobile.ShowPkgDtls(true, "SC")) packageNode["PkgCube"] = string.Format("Cube: {0}", package.PACKAGE_CUBEIsNull ? "NA" : MatrixMobile.ConvertCube(package.PACKAGE_CUBE, false));

									packageNode.Tag = package;

									if (!parentPULdNode.Nodes.Contains(packageNode))
										parentPULdNode.Nodes.Add(packageNode);

								}
							}
						}
						else
						{
							// Shipment-level placement works as in the first loop, including the
							// checks on PUScanCnt and PULddScanCnt before clearing the scan-count
							// labels.
							if (shipment.SHIPMENT_SCANNED_DATETIMEIsNull)
							{
								parentPUNode.Tag = shipment;
								if (!tvPDShipPickup.Nodes.Contains(parentPUNode))
									tvPDShipPickup.Nodes.Add(parentPUNode);
								lblPUShipCount.Visible = true;
								lblPUShipCount.Text = string.Empty;
								lblPUShipScanCount.Visible = true;
								if (PUScanCnt == 0) lblPUShipScanCount.Text = string.Empty;
								PUCount++;
							}
							else
							{
								parentPULdNode.Tag = shipment;
								if (!tvPDShipPickup_Loaded.Nodes.Contains(parentPULdNode))
									tvPDShipPickup_Loaded.Nodes.Add(parentPULdNode);
								lblPULddShipCount.Visible = true;
								lblPULddShipCount.Text = string.Empty;
								lblPULddShipScanCount.Visible = true;
								if (PULddScanCnt == 0) lblPULddShipScanCount.Text = string.Empty;
								PULddCount++;
							}
							// Both parents are leaves here, so neither shows an expand glyph.
							parentPUNode.HidePlusMinus = true;
							parentPULdNode.HidePlusMinus = true;
						}
					}
				}

				// Counts are written only after both lists are processed. A tree with no entries
				// shows "Count: 0" even if its label was never made visible in this call.
				lblPULddShipCount.Text = "Count: " + PULddCount.ToString();
				lblPUShipCount.Text = "Count: " + PUCount.ToString();
			}

				#endregion

			// Expanding every node makes package rows visible under their shipments without user
			// action. It runs before EndUpdate so the trees redraw only once.
			tvPDShipPickup.ExpandAll();
			tvPDShipPickup_Loaded.ExpandAll();

			tvPDShipPickup.EndUpdate();
			tvPDShipPickup_Loaded.EndUpdate();
		}

		#endregion
	}
}
