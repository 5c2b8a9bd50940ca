/*
 * Groups fixed integer codes into static classes by kind, so callers refer to a named constant
 * instead of a bare number. Nothing here reads or checks them.
 */
namespace Elsazo.MatrixMobile.CF.DomainObjects.Constants
{
    public static class TMS_TYPE
    {
        public const int SHIPMENT_PACKAGE = 100005;
    }

    public static class TMS_ACTION
    {
        public const int UPDATE = 470;
    }

    public static class SHIPMENT_ACTION
    {
        public const int FULL_LOAD_ALL = 444;
        public const int FULL_UNLOAD_ALL = 445;
    }

    public static class STOP_CATEGORIES
    {
        public const int SHIPMENT = 1;
    }
}
