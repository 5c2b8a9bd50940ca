namespace Elsazo.MatrixMobile.CF.DomainObjects
{
    public class DomainEnum
    {
        /// <summary>How the trip tracks its freight; ConfigurationManager.ShipmentTypeCode.Package is PackageTracking.</summary>
        public enum ShipmentType { Shipment, Package, Stop, Part, PackageTracking }
    }

    public class TradingPartner
    {
        public enum EntityTypeIDs { Stop = 100002 }
    }

    public enum MBLLabelAlertTypeEnum { LPNNotFound = 1 }

    /// <summary>Cross-dock status codes of a stop (IMC_ARRIVE_STATUS / IMC_DEPART_STATUS).</summary>
    public enum CrossXArriveStatus { ARRIVE = 7 }
}
