/*
 * Tests three shipment dialogs through members they expose, without showing them: ShipmentQty's
 * unit conversion and fields the configuration fixes, ReferenceEntry's input checks, and the text
 * ShipmentDetails builds. Each test puts a fresh configuration into the shared static ConfigDoc
 * and fills only the value lists it needs.
 */
using System;
using Elsazo.CF.MatrixMobile;
using Elsazo.CF.MatrixMobile.Dialogs;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;
using Xunit;
using MM = Elsazo.CF.MatrixMobile.MatrixMobile;

namespace MatrixMobile.Tests
{
    public class ShipmentDialogsTests
    {
        // A value of a configuration list ("PU", "DELV", a detail type) with one child attribute.
        private static ConfigurationProcessingAttributeValue Entry(string value, string code, string child)
        {
            ConfigurationProcessingAttributeValue entry = new ConfigurationProcessingAttributeValue { VALUE = value };
            entry.ChildAttributeValues.Add(new ConfigurationProcessingAttributeValue { ATTRIBUTE_CODE = code, VALUE = child });
            return entry;
        }

        private static PickupDeliveryResponse NewConfig()
        {
            // Replacing the static ConfigDoc keeps any earlier test's list entries out.
            MM.ConfigDoc = new MBLTripConfigDoc { ConfigResponse = new PickupDeliveryResponse() };
            return MM.ConfigDoc.ConfigResponse;
        }

        [Fact]
        public void ShipmentQtyShowsKilogramsHandsBackPoundsAndKeepsWhatTheConfigurationLocks()
        {
            PickupDeliveryResponse config = NewConfig();
            config.SHP_UPD_PIECES_VALUE_LIST.Add(Entry("PU", "SHOW_SCHED", "Y"));
            config.SHP_UPD_WEIGHT_VALUE_LIST.Add(Entry("PU", "SHOW_SCHED", "N"));
            // Metric is static, so it is set back in finally.
            ConfigurationManager.Metric = true;
            try
            {
                // 100 lb shows as 45.36 kg; the expected value goes through ToString so it uses
                // the culture's decimal separator.
                Assert.Equal((45.36).ToString(), ShipmentQty.ToShown(100m, false));
                using (ShipmentQty pickup = new ShipmentQty(new ShipPcsWgt { PIECES = 4, WEIGHT = 100m, CUBE = 1m, PUDELV = "PU|S1" }, null))
                {
                    // An empty weight is refused, and so is a negative piece count.
                    Assert.False(pickup.Accept("5", "", "1"));
                    Assert.False(pickup.Accept("-1", "50", "1"));
                    Assert.True(pickup.Accept("5", "50", "1"));
                    Assert.Equal(5, pickup.shipDet.PIECES);
                    // 50 kg handed back is 110.23 lb, and 1 m3 is 35.31 ft3, both to two places.
                    Assert.Equal(110.23m, pickup.shipDet.WEIGHT);
                    Assert.Equal(35.31m, pickup.shipDet.CUBE);
                }
                // No delivery entry: pieces and weight cannot be edited and come back as given; an untouched cube box
                // (20 ft3 shown as 0.57 m3) keeps the value given.
                using (ShipmentQty delivery = new ShipmentQty(new ShipPcsWgt { PIECES = 4, WEIGHT = 100m, CUBE = 20m, PUDELV = "DELV|S1" }))
                {
                    // Shown to two places, 20 ft3 becomes 0.57 m3, which would convert back to
                    // about 20.13 ft3; the untouched box must still give exactly 20.
                    Assert.True(delivery.Accept("", "", ShipmentQty.ToShown(20m, true)));
                    Assert.Equal(4, delivery.shipDet.PIECES);
                    Assert.Equal(100m, delivery.shipDet.WEIGHT);
                    Assert.Equal(20m, delivery.shipDet.CUBE);
                }
            }
            finally
            {
                ConfigurationManager.Metric = false;
            }
        }

        [Fact]
        public void ReferenceEntryRefusesAnEmptyRequiredNumber()
        {
            NewConfig();
            MM.Trip = new MBLTripDoc { REFERENCE_QUALIFIERS = new[] { new ReferenceNumberQualifier { TYPE_ID = 7, DESCRIPTION = "BOL" } } };
            // True marks the reference as required; 7 is the qualifier type set on the trip above.
            using (ReferenceEntry entry = new ReferenceEntry(true, 7))
            {
                // A blank number is refused and leaves RefNumber null.
                Assert.False(entry.Accept("  "));
                Assert.Null(entry.RefNumber);
                // Surrounding spaces are trimmed from the stored number.
                Assert.True(entry.Accept(" 123 "));
                Assert.Equal("123", entry.RefNumber.REFERENCE_NUMBER);
                Assert.Equal(7, entry.RefNumber.REFERENCE_TYPE_ID);
            }
        }

        [Fact]
        public void ShipmentDetailsShowsTheAllowedRowsAndNamesReferencesAndInstructions()
        {
            PickupDeliveryResponse config = NewConfig();
            // These two detail-type entries, SW with PU_TAB and SP with DELV_TAB, are the ones
            // under which the text shows a weight row and no pieces row.
            config.SHP_DTL_VALUE_LIST.Add(Entry("SW", "PU_TAB", "Y"));
            config.SHP_DTL_VALUE_LIST.Add(Entry("SP", "DELV_TAB", "Y"));
            Shipment shipment = new Shipment { EM_SHIPMENT_ID = 1, SHIPMENT_ID_NUMBER = "S1", PIECES = 3, WEIGHT = 100m };
            shipment.References = new[] { new ShipmentReference { REFERENCE_TYPE_ID = 7, REFERENCE_NUMBER = "123" } };
            ShipmentEx ex = new ShipmentEx { EM_SHIPMENT_ID = 1, DestADI = new MBLAddress { ADDRESS = "12 Main St", CITY = "Springfield", STATE = "IL", POSTAL_CODE = "62701" } };
            ex.ShipmentInstructions = new[] { new ShipmentInstruction { EM_SHIPMENT_ID = 1, SHIPPING_INSTRUCTION_TYPE_ID = 3, COMMENTS = "Call ahead" } };
            // The qualifier and instruction type lists passed in are what turn type ids 7 and 3
            // into the names BOL and Dock below.
            using (ShipmentDetails details = new ShipmentDetails(new Stop(), shipment, true, ex,
                new[] { new ReferenceNumberQualifier { TYPE_ID = 7, DESCRIPTION = "BOL" } },
                new[] { new ShippingInstructionType { SHIPPING_INSTRUCTION_TYPE_ID = 3, DESCRIPTION = "Dock" } }))
            {
                string text = details.Describe();
                Assert.Contains("Weight: Sched: 100 lbs", text);
                Assert.DoesNotContain("Pieces:", text);
                // The destination address is split over two lines.
                Assert.Contains("12 Main St\nSpringfield, IL 62701", text);
                Assert.Contains("BOL: 123", text);
                Assert.Contains("Dock: Call ahead", text);
            }
        }
    }
}
