/*
 * Answers the app's configuration questions from the shared static configuration and trip state,
 * and edits that trip state. The configuration comes from MatrixMobile.ConfigDoc (its
 * ConfigResponse and Services) and the trip from MatrixMobile.Trip and StopInstance. Most rule
 * checks find one entry in a value list by its VALUE text, then pass that entry to a typed
 * accessor on the response. When there is no match, each check falls back to a fixed default. The
 * stop-signature methods change Trip.STOPS in place and call SaveTripFile after each change, so
 * the saved trip file keeps up with memory.
 */
using System.Windows.Forms;

using Elsazo.MatrixMobile.CF.DomainObjects;
using CF = Elsazo.CF;
using System;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;

using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Common.CompactFramework;
using System.Net.NetworkInformation;
using Elsazo.MatrixMobile.CF;
using log4net;
using Resco.Controls.CommonControls;
using Elsazo.CF;
using Resco.Controls.OutlookControls;
using Microsoft.Win32;
using Elsazo.CF.MatrixMobile.Properties;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms.Design;

namespace Elsazo.CF.MatrixMobile
{
  public partial class MatrixMobile : System.Windows.Forms.Form
  {
    /// <summary>
    /// Returns false when no configuration is loaded or signature capture is off. Otherwise it
    /// returns the require-signature setting read from the signature manual-entry entry.
    /// </summary>
    public static bool IsSignatureRequired()
    {
      bool isAllowed = false;
      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      if (response != null && response.SIGNATURE_CAPTURE)
        isAllowed = response.SIGNATURE_CAPTURE_REQUIRE_SIGNATURE(response.SIGNATURE_CAPTURE_MANUAL_ENTRY);

      return isAllowed;
    }

    /// <summary>
    /// Follows the same null and feature-flag guard as IsSignatureRequired, but reads the consignor
    /// setting instead.
    /// </summary>
    public static bool IsPUSignature()
    {
      bool isAllowed = false;
      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      if (response != null && response.SIGNATURE_CAPTURE)
        isAllowed = response.SIGNATURE_CAPTURE_CONSIGNOR(response.SIGNATURE_CAPTURE_MANUAL_ENTRY);

      return isAllowed;
    }

    /// <summary>
    /// Returns false unless a configuration is loaded and pickups are enabled; otherwise it returns
    /// the load-all option from the pickups manual-entry entry.
    /// </summary>
    public static bool IsLoadAll()
    {
      bool isAllowed = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
      if (response != null && response.PICKUPS)
        isAllowed = response.PICKUPS_ALLOW_LOAD_ALL(response.PICKUPS_MANUAL_ENTRY);

      return isAllowed;
    }

    /// <summary>
    /// Delivery mirror of IsLoadAll, gated by the DELIVERIES flag.
    /// </summary>
    public static bool IsUnloadAll()
    {
      bool isAllowed = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
      if (response != null && response.DELIVERIES)
        isAllowed = response.DELIVERIES_ALLOW_UNLOAD_ALL(response.DELIVERIES_MANUAL_ENTRY);

      return isAllowed;
    }

    /// <summary>
    /// Unlike its neighbours, reads the auto-spot setting from the conveyance value-list entry
    /// rather than a manual-entry one.
    /// </summary>
    public static bool IsAutoSpot()
    {
      bool isAllowed = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
      if (response != null && response.CONVEYANCE_TRANSACTIONS)
        isAllowed = response.CONVEYANCE_TRANSACTIONS_AUTO_SPOT(response.CONVEYANCE_TRANSACTIONS_VALUE_LIST);

      return isAllowed;
    }

    /// <summary>
    /// Unlike the checks above, this has no null guard, so ConfigResponse must already be loaded.
    /// The reference type is compared as text, so refType 5 matches an entry whose VALUE is "5",
    /// and only the first such entry is used.
    /// </summary>
    public static bool IsReferenceEditable(int refType)
    {
      bool isAllowed = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      ConfigurationProcessingAttributeValue match = null;
      foreach (ConfigurationProcessingAttributeValue refTypeData in MatrixMobile.ConfigDoc.ConfigResponse.REF_TYPES_SHP_DATA_SET)
      {
        if (refTypeData.VALUE == refType.ToString())
        {
          match = refTypeData;
          break;
        }
      }

      if ((match != null))
        isAllowed = response.REF_TYPES_SHP_ALLOW_EDIT(match);

      return isAllowed;
    }

    /// <summary>
    /// Uses the same reference-type lookup as IsReferenceEditable, but returns the matched entry's
    /// shipment-level code values. It returns an empty list when no entry matches.
    /// </summary>
    public static List<String> ShipRefList(int refType)
    {
      List<String> shipRefLvls = new List<string>();

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      ConfigurationProcessingAttributeValue match = null;
      foreach (ConfigurationProcessingAttributeValue refTypeData in MatrixMobile.ConfigDoc.ConfigResponse.REF_TYPES_SHP_DATA_SET)
      {
        if (refTypeData.VALUE == refType.ToString())
        {
          match = refTypeData;
          break;
        }
      }

      if ((match != null))
        shipRefLvls = response.REF_TYPES_SHP_REFERENCE_SHIPMENT_LEVEL_CODE_VALUE(match);

      return shipRefLvls;
    }

    /// <summary>
    /// A first element of -1 means "none configured", so an empty list comes back. Otherwise the
    /// configuration's own list is returned by reference, not copied, and callers that change it
    /// change the configuration. For example, [-1, 3] gives [] and [3, 7] gives the stored list.
    /// </summary>
    public static List<int> SCMStop()
    {
      List<int> fts = new List<int>();

      if (MatrixMobile.ConfigDoc.ConfigResponse.FT_STOP != null &&
        MatrixMobile.ConfigDoc.ConfigResponse.FT_STOP.Count > 0 &&
      MatrixMobile.ConfigDoc.ConfigResponse.FT_STOP[0] != -1)
      {
        fts = MatrixMobile.ConfigDoc.ConfigResponse.FT_STOP;
      }
      return fts;
    }

    /// <summary>
    /// Same -1 sentinel rule and by-reference return as SCMStop, applied to FT_SHIP.
    /// </summary>
    public static List<int> SCMShip()
    {
      List<int> fts = new List<int>();

      if (MatrixMobile.ConfigDoc.ConfigResponse.FT_SHIP != null &&
        MatrixMobile.ConfigDoc.ConfigResponse.FT_SHIP.Count > 0 &&
      MatrixMobile.ConfigDoc.ConfigResponse.FT_SHIP[0] != -1)
      {
        fts = MatrixMobile.ConfigDoc.ConfigResponse.FT_SHIP;
      }
      return fts;
    }

    /// <summary>
    /// Same -1 sentinel rule and by-reference return as SCMStop, applied to FT_PKG.
    /// </summary>
    public static List<int> SCMPkg()
    {
      List<int> fts = new List<int>();

      if (MatrixMobile.ConfigDoc.ConfigResponse.FT_PKG != null &&
        MatrixMobile.ConfigDoc.ConfigResponse.FT_PKG.Count > 0 &&
      MatrixMobile.ConfigDoc.ConfigResponse.FT_PKG[0] != -1)
      {
        fts = MatrixMobile.ConfigDoc.ConfigResponse.FT_PKG;
      }
      return fts;
    }

    /// <summary>
    /// Picks the "PU" entry for pickups or the "DELV" entry for deliveries from the pieces list,
    /// then returns that entry's show-scheduled flag. It returns false when the wanted entry is
    /// missing.
    /// </summary>
    public static bool ShowSchedPcs(bool isPickup)
    {
      bool showSchedPieces = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      ConfigurationProcessingAttributeValue match = null;
      foreach (ConfigurationProcessingAttributeValue pieceData in MatrixMobile.ConfigDoc.ConfigResponse.SHP_UPD_PIECES_VALUE_LIST)
      {
        // Only the entry for the requested side can match; an entry for the other side is skipped,
        // not taken as a match.
        if (!isPickup && pieceData.VALUE == "DELV")
        {
          match = pieceData;
          break;
        }
        else if (isPickup && pieceData.VALUE == "PU")
        {
          match = pieceData;
          break;
        }
      }

      if ((match != null))
        showSchedPieces = response.SHP_UPD_PIECES_SHOW_SCHED(match);

      return showSchedPieces;
    }

    /// <summary>
    /// Same PU/DELV lookup as ShowSchedPcs. It returns "N" when the list has no entry for the
    /// requested side.
    /// </summary>
    public static string ScanMode(bool isPickup)
    {
      string scanMode = "N";

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      ConfigurationProcessingAttributeValue match = null;
      foreach (ConfigurationProcessingAttributeValue pieceData in MatrixMobile.ConfigDoc.ConfigResponse.SHP_UPD_PIECES_VALUE_LIST)
      {
        if (!isPickup && pieceData.VALUE == "DELV")
        {
          match = pieceData;
          break;
        }
        else if (isPickup && pieceData.VALUE == "PU")
        {
          match = pieceData;
          break;
        }
      }

      if ((match != null))
        scanMode = response.SHP_UPD_PIECES_SCAN_MODE(match);

      return scanMode;
    }

    /// <summary>
    /// Weight counterpart of ShowSchedPcs, using the weight value list.
    /// </summary>
    public static bool ShowSchedWgt(bool isPickup)
    {
      bool showSchedWgt = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      ConfigurationProcessingAttributeValue match = null;
      foreach (ConfigurationProcessingAttributeValue weightData in MatrixMobile.ConfigDoc.ConfigResponse.SHP_UPD_WEIGHT_VALUE_LIST)
      {
        if (!isPickup && weightData.VALUE == "DELV")
        {
          match = weightData;
          break;
        }
        else if (isPickup && weightData.VALUE == "PU")
        {
          match = weightData;
          break;
        }
      }

      if ((match != null))
        showSchedWgt = response.SHP_UPD_WEIGHT_SHOW_SCHED(match);

      return showSchedWgt;
    }

    /// <summary>
    /// Finds the first shipment-detail entry whose VALUE equals shpDtlType. It then returns that
    /// entry's pickup-tab or delivery-tab flag, depending on isPickup, and false when nothing
    /// matches.
    /// </summary>
    public static bool ShowShipDtls(bool isPickup, string shpDtlType)
    {
      bool showShipDtls = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
      ConfigurationProcessingAttributeValue match = null;

      foreach (ConfigurationProcessingAttributeValue shpDtl in MatrixMobile.ConfigDoc.ConfigResponse.SHP_DTL_VALUE_LIST)
      {
        if (shpDtl.VALUE == shpDtlType)
        {
          match = shpDtl;
          break;
        }
      }

      if ((match != null))
      {
        if (isPickup)
          showShipDtls = response.SHP_DTL_PU_TAB(match);
        else
          showShipDtls = response.SHP_DTL_DELV_TAB(match);
      }


      return showShipDtls;
    }

    /// <summary>
    /// Here simply being in the list means "show"; no flag is read from the entry. isStop picks
    /// between the stop-details list and the trip-details list.
    /// </summary>
    public static bool ShowStopShipDtls(bool isStop, string pkgDtlType)
    {
      bool showPkgDtls = false;

      if (isStop)
      {
        foreach (ConfigurationProcessingAttributeValue item in MatrixMobile.ConfigDoc.ConfigResponse.STOP_DETAILS_VALUE_LIST)
        {
          if (item.VALUE == pkgDtlType)
          {
            showPkgDtls = true;
            break;
          }
        }

      }
      else
      {
        foreach (ConfigurationProcessingAttributeValue item in MatrixMobile.ConfigDoc.ConfigResponse.TRIP_DETAILS_VALUE_LIST)
        {
          if (item.VALUE == pkgDtlType)
          {
            showPkgDtls = true;
            break;
          }
        }
      }

      return showPkgDtls;
    }

    /// <summary>
    /// Package-detail counterpart of ShowShipDtls: the first entry matching pkgDtlType, then its
    /// pickup-tab or delivery-tab flag.
    /// </summary>
    public static bool ShowPkgDtls(bool isPickup, string pkgDtlType)
    {
      bool showPkgDtls = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;
      ConfigurationProcessingAttributeValue match = null;

      foreach (ConfigurationProcessingAttributeValue pkgDtl in MatrixMobile.ConfigDoc.ConfigResponse.PKG_DTL_VALUE_LIST)
      {
        if (pkgDtl.VALUE == pkgDtlType)
        {
          match = pkgDtl;
          break;
        }
      }

      if ((match != null))
      {
        if (isPickup)
          showPkgDtls = response.PKG_DTL_PU_TAB(match);
        else
          showPkgDtls = response.PKG_DTL_DELV_TAB(match);
      }


      return showPkgDtls;
    }

    /// <summary>
    /// Unlike ShowSchedPcs, the mere presence of a "PU" or "DELV" entry for the requested side
    /// decides the answer.
    /// </summary>
    public static bool ShowActPcs(bool isPickup)
    {
      bool showActPieces = false;

      foreach (ConfigurationProcessingAttributeValue item in MatrixMobile.ConfigDoc.ConfigResponse.SHP_UPD_PIECES_VALUE_LIST)
      {
        // && binds tighter than ||, so this reads (delivery and "DELV") or (pickup and "PU").
        if (!isPickup && item.VALUE == "DELV" || (isPickup && item.VALUE == "PU"))
        {
          showActPieces = true;
          break;
        }
      }

      return showActPieces;
    }

    /// <summary>
    /// Weight counterpart of ShowActPcs.
    /// </summary>
    public static bool ShowActWgt(bool isPickup)
    {
      bool showActWgt = false;

      foreach (ConfigurationProcessingAttributeValue item in MatrixMobile.ConfigDoc.ConfigResponse.SHP_UPD_WEIGHT_VALUE_LIST)
      {
        if (!isPickup && item.VALUE == "DELV" || (isPickup && item.VALUE == "PU"))
        {
          showActWgt = true;
          break;
        }
      }

      return showActWgt;
    }

    /// <summary>
    /// Every branch breaks, so only the first child of the pickups manual-entry entry counts.
    /// "WARN" or "RESTRICT" is returned as is; any other value, or an empty child list, gives
    /// "ALLOW".
    /// </summary>
    public static string AllowDeliveryWOPickup()
    {
      string strReturn = "ALLOW";

      foreach (ConfigurationProcessingAttributeValue item in MatrixMobile.ConfigDoc.ConfigResponse.PICKUPS_MANUAL_ENTRY.ChildAttributeValues)
      {
        if (item.VALUE == "WARN")
        {
          strReturn = "WARN";
          break;
        }
        else if (item.VALUE == "RESTRICT")
        {
          strReturn = "RESTRICT";
          break;
        }
        else
        {
          strReturn = "ALLOW";
          break;
        }
      }
      return strReturn;
    }

    /// <summary>
    /// Every non-null child overwrites the result, so the last one wins. The result is 0 when there
    /// are no children, and Convert.ToInt32 throws on non-numeric text.
    /// </summary>
    public static int GetDriverDisclaimerInterval()
    {
      int interval = 0;

      foreach (ConfigurationProcessingAttributeValue item in MatrixMobile.ConfigDoc.ConfigResponse.DISCLAIMER_MANUAL_ENTRY.ChildAttributeValues)
      {
        if (item != null)
        {
          interval = Convert.ToInt32(item.VALUE);
        }
      }

      return interval;
    }//GetDriverDisclaimerInterval()

    /// <summary>
    /// Returns "PU" when the stop has only scheduled pickups and "DELV" when it has only
    /// deliveries. It returns null when it has both or neither. For example, 2 deliveries and 0
    /// scheduled pickups give "DELV". PICKUP_SHIPMENTS is not considered.
    /// </summary>
    public static string GetPUDELV(Elsazo.MatrixMobile.CF.DomainObjects.Stop stop)
    {
      string PUDELV = null;
      if ((stop.DELIVERY_SHIPMENTS == null || stop.DELIVERY_SHIPMENTS.Length == 0) && (stop.PICKUP_SHIPMENTS_SCHED != null && stop.PICKUP_SHIPMENTS_SCHED.Length > 0))
      {
        PUDELV = "PU";
      }
      if ((stop.DELIVERY_SHIPMENTS != null && stop.DELIVERY_SHIPMENTS.Length > 0) && (stop.PICKUP_SHIPMENTS_SCHED == null || stop.PICKUP_SHIPMENTS_SCHED.Length == 0))
      {
        PUDELV = "DELV";
      }
      return PUDELV;
    }

    /// <summary>
    /// Returns null when conveyance updates are off or the arrive/depart prompt is null.
    /// ConfigResponse must be non-null here because it is not checked.
    /// </summary>
    public static string PromptConveyance(bool isArrive)
    {
      string prompt = null;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      if (response.TRIP_UPDATE_CONVEYANCE)
      {
        if (isArrive)
        {
          if (response.TRIP_UPDATE_CONVEYANCE_PROMPT_ARRIVE_STOP(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY) != null)
            prompt = response.TRIP_UPDATE_CONVEYANCE_PROMPT_ARRIVE_STOP(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY);
        }
        else
        {
          if (response.TRIP_UPDATE_CONVEYANCE_PROMPT_DEPART_STOP(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY) != null)
            prompt = response.TRIP_UPDATE_CONVEYANCE_PROMPT_DEPART_STOP(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY);
        }
      }
      return prompt;
    }

    /// <summary>
    /// Power-unit counterpart of PromptConveyance, with the same null rules.
    /// </summary>
    public static string PromptPowerUnit(bool isArrive)
    {
      string prompt = null;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      if (response.TRIP_UPDATE_POWER_UNIT)
      {
        if (isArrive)
        {
          if (response.TRIP_UPDATE_POWER_UNIT_PROMPT_ARRIVE_STOP(response.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY) != null)
            prompt = response.TRIP_UPDATE_POWER_UNIT_PROMPT_ARRIVE_STOP(response.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY);
        }
        else
        {
          if (response.TRIP_UPDATE_POWER_UNIT_PROMPT_DEPART_STOP(response.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY) != null)
            prompt = response.TRIP_UPDATE_POWER_UNIT_PROMPT_DEPART_STOP(response.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY);
        }
      }
      return prompt;
    }

    /// <summary>
    /// Runs two gates in order, and both must pass for true; false is returned at once when
    /// conveyance updates are off. Stage one passes if the power-unit type list is null or empty,
    /// if it holds "-1", or if an entry equals the trip's power-unit type while the trip's
    /// conveyance id is still null.
    /// </summary>
    public static bool UpdConveyanceId()
    {
      bool allDataCaptured = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      if (response.TRIP_UPDATE_CONVEYANCE)
      {
        if (response.TRIP_UPDATE_CONVEYANCE_POWER_UNIT_TYPE(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY) != null &&
            response.TRIP_UPDATE_CONVEYANCE_POWER_UNIT_TYPE(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY).Count > 0)
        {
          foreach (ConfigurationProcessingAttributeValue item in response.TRIP_UPDATE_CONVEYANCE_POWER_UNIT_TYPE_DATA_SET(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY))
          {
            // Convert.ToInt32 parses each entry's VALUE, so non-numeric text throws before the
            // "-1" branch is reached.
            if (Trip.POWER_UNIT_TYPE_IDIsNull == false && Trip.POWER_UNIT_TYPE_ID == Convert.ToInt32(item.VALUE) && Trip.CONVEYANCE_ID_NUMBERIsNull)
            {
              allDataCaptured = true;
              break;
            }
            else if (item.VALUE == "-1")
            {
              allDataCaptured = true;
              break;
            }
          }
        }
        else
          allDataCaptured = true;

        if (allDataCaptured)
        {
          // Stage two starts from false again. It passes if the trip-attribute list is null or
          // empty, if it holds "-1", or if any trip attribute's value id equals an entry.
          allDataCaptured = false;
          if (response.TRIP_UPDATE_CONVEYANCE_TRIP_ATTRIBUTE(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY) != null &&
              response.TRIP_UPDATE_CONVEYANCE_TRIP_ATTRIBUTE(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY).Count > 0)
          {
            foreach (ConfigurationProcessingAttributeValue item in response.TRIP_UPDATE_CONVEYANCE_TRIP_ATTRIBUTE_DATA_SET(response.TRIP_UPDATE_CONVEYANCE_MANUAL_ENTRY))
            {
              if (item.VALUE == "-1")
              {
                allDataCaptured = true;
                break;
              }
              else
              {
                if (Trip.ATTRIBUTES != null && Trip.ATTRIBUTES.Length > 0)
                {
                  foreach (TripInstanceAttribute attributeItem in Trip.ATTRIBUTES)
                  {
                    if (attributeItem.TRIP_ATTRIBUTE_VALUE_ID == Convert.ToInt32(item.VALUE))
                    {
                      allDataCaptured = true;
                      break;
                    }
                  }
                }
              }

              // Stops the outer scan once an inner match is found, since the inner break leaves
              // only the attribute loop.
              if (allDataCaptured)
                break;
            }
          }
          else
            allDataCaptured = true;
        }
      }
      return allDataCaptured;
    }


    /// <summary>
    /// Returns false when power-unit updates are off and true when the trip-attribute list is null
    /// or empty. Otherwise the loop goes through the whole list with no early exit on a match. A
    /// "-1" entry gives true and stops the loop, and a trip attribute whose value id matches an
    /// entry sets true.
    /// </summary>
    public static bool UpdPowerUnit()
    {
      bool allDataCaptured = false;

      PickupDeliveryResponse response = MatrixMobile.ConfigDoc.ConfigResponse;

      if (response.TRIP_UPDATE_POWER_UNIT)
      {
        if (response.TRIP_UPDATE_POWER_UNIT_TRIP_ATTRIBUTE(response.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY) != null &&
            response.TRIP_UPDATE_POWER_UNIT_TRIP_ATTRIBUTE(response.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY).Count > 0)
        {
          foreach (ConfigurationProcessingAttributeValue item in response.TRIP_UPDATE_POWER_UNIT_TRIP_ATTRIBUTE_DATA_SET(response.TRIP_UPDATE_POWER_UNIT_MANUAL_ENTRY))
          {
            if (item.VALUE == "-1")
            {
              allDataCaptured = true;
              break;
            }
            else
            {
              if (Trip.ATTRIBUTES != null && Trip.ATTRIBUTES.Length > 0)
              {
                foreach (TripInstanceAttribute attributeItem in Trip.ATTRIBUTES)
                {

                  if (attributeItem.TRIP_ATTRIBUTE_VALUE_ID == Convert.ToInt32(item.VALUE))
                  {
                    allDataCaptured = true;
                    break;
                  }
                }
              }
              else
              {
                // With no trip attributes, each non-"-1" entry sets false again, so a true can
                // only come from a "-1" entry.
                allDataCaptured = false;
              }
            }
          }

        }
        else
          allDataCaptured = true;
      }

      return allDataCaptured;
    }

    /// <summary>
    /// Removes duplicate services by SERVICE_CODE, keeping the first of each code in its original
    /// order. For example, codes A, B, A, C give A, B, C. Each check is a linear scan of the result
    /// so far.
    /// </summary>
    public static List<Service> GetListOfServicesToAdd()
    {
      List<Service> serv = new List<Service>();
      foreach (Service service in MatrixMobile.ConfigDoc.Services)
      {
        bool exists = false;
        foreach (var item in serv)
        {
          if (service.SERVICE_CODE == item.SERVICE_CODE)
          {
            exists = true;
            break;
          }
        }
        if (!exists)
        {
          serv.Add(service);
        }
      }
      return serv;
    }

    /// <summary>
    /// Returns the code of the first service with this id, or the text "NA" when none matches.
    /// </summary>
    public static string GetServiceCodeforServiceId(int ServiceId)
    {
      foreach (Service service in MatrixMobile.ConfigDoc.Services)
      {
        if (service.SERVICE_ID == ServiceId)
          return service.SERVICE_CODE;
      }
      return "NA";
    }
    /// <summary>
    /// Unlike the code lookup, this returns null when no service has the id.
    /// </summary>
    public static string GetServiceNameforServiceId(int ServiceId)
    {
      foreach (Service service in MatrixMobile.ConfigDoc.Services)
      {
        if (service.SERVICE_ID == ServiceId)
          return service.DESCRIPTION;
      }
      return null;
    }

    /// <summary>
    /// Returns every service sharing the code, in configuration order, or an empty list.
    /// </summary>
    public static List<Service> GetServicesForServiceCode(string serviceCode)
    {
      List<Service> services = new List<Service>();
      foreach (Service service in MatrixMobile.ConfigDoc.Services)
      {
        if (service.SERVICE_CODE == serviceCode)
          services.Add(service);
      }
      return services;
    }

    /// <summary>
    /// Gathers the shipment ids from the stop's delivery, scheduled-pickup and pickup lists. It
    /// then keeps the trip's shipment instructions that refer to any of them, in trip order. The
    /// stop id must exist in Trip.STOPS, because the result of FirstOrDefault is used without a
    /// null check.
    /// </summary>
    public static List<ShipmentInstruction> GetStopInstructions(int stopID)
    {
      List<ShipmentInstruction> ListOfStopInstructions = new List<ShipmentInstruction>();
      List<int> shpIDs = new List<int>();
      Stop currentStop = Trip.STOPS.FirstOrDefault(s => s.STOP_DETAIL_INSTANCE_ID == stopID);

      //Get all shipments
        if (currentStop.DELIVERY_SHIPMENTS != null && currentStop.DELIVERY_SHIPMENTS.Count() > 0)
        {
          foreach (Shipment shipment in currentStop.DELIVERY_SHIPMENTS)
          {
            shpIDs.Add(shipment.EM_SHIPMENT_ID);
          }
        }

        if (currentStop.PICKUP_SHIPMENTS_SCHED != null && currentStop.PICKUP_SHIPMENTS_SCHED.Count() > 0)
        {
          foreach (Shipment shipment in currentStop.PICKUP_SHIPMENTS_SCHED)
          {
            shpIDs.Add(shipment.EM_SHIPMENT_ID);
          }
        }

        if (currentStop.PICKUP_SHIPMENTS != null && currentStop.PICKUP_SHIPMENTS.Count() > 0)
        {
          foreach (Shipment shipment in currentStop.PICKUP_SHIPMENTS)
          {
            shpIDs.Add(shipment.EM_SHIPMENT_ID);
          }
        }

      // An id that appears in more than one list does no harm, since Contains only tests
      // membership.
      foreach (var item in MatrixMobile.Trip.SHIPMENT_INSTRUCTIONS)
      {
        if (shpIDs.Contains(item.EM_SHIPMENT_ID))
          ListOfStopInstructions.Add(item);
      }
      return ListOfStopInstructions;
    }

    /// <summary>
    /// Appends the signature to every stop with this id. The array is rebuilt because arrays cannot
    /// grow, and the trip is saved after each change.
    /// </summary>
    public static void SetSignatureForStop(int StopDetailInstanceId, StopSignature stopSignature)
    {
      foreach (var item in MatrixMobile.Trip.STOPS)
      {
        if (item.STOP_DETAIL_INSTANCE_ID == StopDetailInstanceId)
        {
          if (item.Signatures != null && item.Signatures.Count() > 0)
          {
            List<StopSignature> lstStopSignature = new List<StopSignature>();
            lstStopSignature.AddRange(item.Signatures);
            lstStopSignature.Add(stopSignature);
            item.Signatures = lstStopSignature.ToArray();
          }
          else
          {
            item.Signatures = new StopSignature[] { stopSignature };
          }
          SaveTripFile();
        }
      }
    }

    /// <summary>
    /// Gives each matching stop an empty array, not null, and then saves the trip file.
    /// </summary>
    public static void ClearSignatureForStop(int StopDetailInstanceId)
    {
      foreach (var item in MatrixMobile.Trip.STOPS)
      {
        if (item.STOP_DETAIL_INSTANCE_ID == StopDetailInstanceId)
        {
          item.Signatures = new StopSignature[0];
          SaveTripFile();
        }
      }
    }


    /// <summary>
    /// Returns the first signature with type id 100002 on the first matching stop that has one, or
    /// null. The three methods that follow differ only in the type id they look for.
    /// </summary>
    public static StopSignature GetSignatureForStop(int StopDetailInstanceId)
    {
      foreach (var item in MatrixMobile.Trip.STOPS)
      {
        if (item.STOP_DETAIL_INSTANCE_ID == StopDetailInstanceId && item.Signatures != null && item.Signatures.Length > 0)
        {
          foreach (var stopSig in item.Signatures)
          {
            if (stopSig.SIGNATURE_TYPE_ID == 100002)
              return stopSig;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Same search as GetSignatureForStop, for type id 100001.
    /// </summary>
    public static StopSignature GetPUSignatureForStop(int StopDetailInstanceId)
    {
      foreach (var item in MatrixMobile.Trip.STOPS)
      {
        if (item.STOP_DETAIL_INSTANCE_ID == StopDetailInstanceId && item.Signatures != null && item.Signatures.Length > 0)
        {
          foreach (var stopSig in item.Signatures)
          {
            if (stopSig.SIGNATURE_TYPE_ID == 100001)
              return stopSig;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Same search as GetSignatureForStop, for type id 100003.
    /// </summary>
    public static StopSignature GetDelvRPSignatureForStop(int StopDetailInstanceId)
    {
      foreach (var item in MatrixMobile.Trip.STOPS)
      {
        if (item.STOP_DETAIL_INSTANCE_ID == StopDetailInstanceId && item.Signatures != null && item.Signatures.Length > 0)
        {
          foreach (var stopSig in item.Signatures)
          {
            if (stopSig.SIGNATURE_TYPE_ID == 100003)
              return stopSig;
          }
        }
      }
      return null;
    }
    /// <summary>
    /// Same search as GetSignatureForStop, for type id 100004.
    /// </summary>
    public static StopSignature GetPURPSignatureForStop(int StopDetailInstanceId)
    {
      foreach (var item in MatrixMobile.Trip.STOPS)
      {
        if (item.STOP_DETAIL_INSTANCE_ID == StopDetailInstanceId && item.Signatures != null && item.Signatures.Length > 0)
        {
          foreach (var stopSig in item.Signatures)
          {
            if (stopSig.SIGNATURE_TYPE_ID == 100004)
              return stopSig;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Returns null when there is no trip, no stops, or StopInstance is not positive. Otherwise it
    /// returns the first stop whose id equals StopInstance.
    /// </summary>
    public static Stop GetCurrentStop()
    {
      if (MatrixMobile.Trip != null && MatrixMobile.StopInstance > 0 && MatrixMobile.Trip.STOPS != null && MatrixMobile.Trip.STOPS.Length > 0)
      {
        foreach (var item in MatrixMobile.Trip.STOPS)
        {
          if (item.STOP_DETAIL_INSTANCE_ID == MatrixMobile.StopInstance)
            return item;
        }
      }
      return null;
    }

    /// <summary>
    /// Tries three sources in order. If the user has exactly one customer, that customer alone is
    /// used. Otherwise it takes the distinct customer ids from the current stop's shipments. If
    /// those are empty too, it takes all of the user's customers.
    /// </summary>
    public static int[] GetCustomerIDsForCurrentStop()
    {
      List<int> custIds = new List<int>();

      if (CurrentUserCustomers.Count == 1)
      {
        custIds.Add(CurrentUserCustomers[0].CUSTOMER_ID);
      }

      if (custIds.Count == 0 && MatrixMobile.Trip != null && MatrixMobile.StopInstance > 0 && MatrixMobile.Trip.STOPS != null && MatrixMobile.Trip.STOPS.Length > 0)
      {
        Stop stop = GetCurrentStop();
        if (stop != null)
        {
          if (stop.DELIVERY_SHIPMENTS != null && stop.DELIVERY_SHIPMENTS.Length > 0)
          {
            foreach (var item in stop.DELIVERY_SHIPMENTS)
            {
              // Shipments with a null customer id are skipped, and Contains keeps each id only
              // once across the three lists.
              if (!item.CUSTOMER_IDIsNull && !custIds.Contains(item.CUSTOMER_ID))
                custIds.Add(item.CUSTOMER_ID);
            }
          }

          if (stop.PICKUP_SHIPMENTS != null && stop.PICKUP_SHIPMENTS.Length > 0)
          {
            foreach (var item in stop.PICKUP_SHIPMENTS)
            {
              if (!item.CUSTOMER_IDIsNull && !custIds.Contains(item.CUSTOMER_ID))
                custIds.Add(item.CUSTOMER_ID);
            }
          }

          if (stop.PICKUP_SHIPMENTS_SCHED != null && stop.PICKUP_SHIPMENTS_SCHED.Length > 0)
          {
            foreach (var item in stop.PICKUP_SHIPMENTS_SCHED)
            {
              if (!item.CUSTOMER_IDIsNull && !custIds.Contains(item.CUSTOMER_ID))
                custIds.Add(item.CUSTOMER_ID);
            }
          }
        }
      }//End If

      // Also reached when the stop's shipments carry no customer ids at all; if the user has no
      // customers, the result is an empty array.
      if (custIds.Count == 0)
      {
        foreach (var item in CurrentUserCustomers)
        {
          custIds.Add(item.CUSTOMER_ID);
        }
      }
      return custIds.ToArray();
    }
  }
}
