/*
 * Round-trip tests for domain objects. Fill builds an instance of each listed type by reflection,
 * giving every value its own number. The instance goes through either the binary queue
 * serialization or XmlSerializer, and AssertSame then compares every public property recursively
 * and names the dotted path of the first mismatch. A third test builds trees of configuration
 * attribute values and checks how the response accessors read their child attributes. xUnit
 * creates a new class instance for each test case, so m_Seed restarts at zero in each case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Elsazo.CF.MatrixMobile;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Configuration;
using PELVAVIO.Common.CompactFramework;
using Xunit;

namespace MatrixMobile.Tests
{
    public class DomainObjectsTests
    {
        /// <summary>
        /// Counter bumped on every Fill call, containers and objects included, so consecutive leaf
        /// values differ.
        /// </summary>
        private int m_Seed;

        [Theory]
        [InlineData(typeof(StopUpdateDoc))]
        [InlineData(typeof(ShipmentDeliveryDoc))]
        [InlineData(typeof(ShipmentPickupDoc))]
        [InlineData(typeof(MBLAssetPickupDoc))]
        [InlineData(typeof(MBLReturnOrderDoc))]
        [InlineData(typeof(LabelAlertObject))]
        [InlineData(typeof(MBLSCMFile))]
        [InlineData(typeof(ShipmentImageCapture))]
        public void QueuedDocumentComesBackFromTheQueueBytes(Type type)
        {
            // A filled document and an empty one (null strings and bytes, flags still set).
            foreach (object doc in new object[] { Fill(type, 0), Activator.CreateInstance(type) })
            {
                // Deserialize fills an existing instance in place, so a blank instance of the same
                // type is created first.
                IBinarySerializable copy = (IBinarySerializable)Activator.CreateInstance(type);
                SerializationUtility.Deserialize(SerializationUtility.Serialize((IBinarySerializable)doc), copy);
                // A property the serializer drops or reorders fails here with its path, for
                // example "StopUpdateDoc.SomeProperty is null on one side only".
                AssertSame(doc, copy, type.Name);
            }
        }

        [Theory]
        [InlineData(typeof(MBLTripDoc))]
        [InlineData(typeof(MBLTripConfigDoc))]
        [InlineData(typeof(List<MBLUserMessage>))]
        public void SavedFileReadsBackThroughXmlSerializer(Type type)
        {
            // For List<MBLUserMessage>, Fill takes the IList branch and returns two filled
            // messages.
            object doc = Fill(type, 0);
            XmlSerializer xs = new XmlSerializer(type);
            StringWriter sw = new StringWriter();
            xs.Serialize(sw, doc);
            AssertSame(doc, xs.Deserialize(new StringReader(sw.ToString())), type.Name);
        }

        [Fact]
        public void ConfigurationAnswersFromTheChildAttributesOfTheGivenValue()
        {
            PickupDeliveryResponse r = new PickupDeliveryResponse();
            ConfigurationProcessingAttributeValue sig = Value("SIGNATURE_CAPTURE", "1",
                Value("REQUIRE_SIGNATURE", "Y"), Value("CONSIGNOR", "N"));
            // REQUIRE_SIGNATURE "Y" reads as true and CONSIGNOR "N" as false; a child that is
            // absent, or a null value, also reads as false.
            Assert.True(r.SIGNATURE_CAPTURE_REQUIRE_SIGNATURE(sig));
            Assert.False(r.SIGNATURE_CAPTURE_CONSIGNOR(sig));
            Assert.False(r.SIGNATURE_CAPTURE_MANUAL_NAME_ENTRY(sig));
            Assert.False(r.SIGNATURE_CAPTURE_REQUIRE_SIGNATURE(null));

            ConfigurationProcessingAttributeValue conv = Value("TRIP_UPDATE_CONVEYANCE", "1",
                Value("PROMPT_ARRIVE_STOP", "REQUIRE"), Value("POWER_UNIT_TYPE", "12"), Value("POWER_UNIT_TYPE", "-1"));
            Assert.Equal("REQUIRE", r.TRIP_UPDATE_CONVEYANCE_PROMPT_ARRIVE_STOP(conv));
            Assert.Null(r.TRIP_UPDATE_CONVEYANCE_PROMPT_DEPART_STOP(conv));
            // Duplicate child codes all come back, in insertion order.
            Assert.Equal(new List<string> { "12", "-1" }, r.TRIP_UPDATE_CONVEYANCE_POWER_UNIT_TYPE(conv));
            Assert.Equal("-1", r.TRIP_UPDATE_CONVEYANCE_POWER_UNIT_TYPE_DATA_SET(conv)[1].VALUE);
            // With no matching child the accessor returns an empty list, not null.
            Assert.Empty(r.TRIP_UPDATE_CONVEYANCE_TRIP_ATTRIBUTE(conv));

            // A value list: the first value holding the child attribute answers.
            List<ConfigurationProcessingAttributeValue> list = new List<ConfigurationProcessingAttributeValue>
                { Value("USER_MESSAGING", "A"), Value("USER_MESSAGING", "B", Value("NOTIFY_STYLE", "I")) };
            // The first value "A" has no children, so the answer comes from the second value's
            // NOTIFY_STYLE.
            Assert.Equal("I", r.USER_MESSAGING_NOTIFY_STYLE(list));
            Assert.False(r.CONVEYANCE_TRANSACTIONS_AUTO_SPOT(list));
        }

        private static ConfigurationProcessingAttributeValue Value(string code, string value, params ConfigurationProcessingAttributeValue[] children)
        {
            ConfigurationProcessingAttributeValue v = new ConfigurationProcessingAttributeValue();
            v.ATTRIBUTE_CODE = code;
            v.VALUE = value;
            v.ChildAttributeValues.AddRange(children);
            return v;
        }

        // Every settable property gets its own value; the XIsNull flags are set last and alternate, so some are true
        // while X holds a value. Collections get two elements, five levels deep.
        private object Fill(Type t, int depth)
        {
            m_Seed++;
            if (t == typeof(int)) return m_Seed;
            if (t == typeof(bool)) return m_Seed % 2 == 0;
            if (t == typeof(string)) return "s" + m_Seed;
            if (t == typeof(decimal)) return m_Seed + 0.25m;
            if (t == typeof(DateTime)) return new DateTime(2024, 1, 1).AddMinutes(m_Seed);
            // Every enum property gets the first member that Enum.GetValues returns.
            if (t.IsEnum) return Enum.GetValues(t).GetValue(0);
            if (t == typeof(byte[])) return new byte[] { 1, (byte)m_Seed, 255 };
            if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                // Generic lists take their element type from the first generic argument.
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                // Collections stop growing at depth 5. A list nested at depth 5 comes back empty,
                // which also ends recursion through self-referencing types.
                for (int i = 0; depth < 5 && i < 2; i++) items.Add(Fill(e, depth + 1));
                if (!t.IsArray) return items;
                Array a = Array.CreateInstance(e, items.Count);
                items.CopyTo(a, 0);
                return a;
            }
            object o = Activator.CreateInstance(t);
            // OrderBy puts false before true, so the IsNull flags are set after their values and
            // are not overwritten. Their bool comes from the seed's parity, so flags alternate.
            foreach (PropertyInfo p in t.GetProperties().OrderBy(p => p.Name.EndsWith("IsNull")))
                if (p.CanWrite) p.SetValue(o, Fill(p.PropertyType, depth), null);
            return o;
        }

        private static void AssertSame(object expected, object actual, string path)
        {
            // Two nulls pass; a null on one side only fails.
            if (expected == null || actual == null)
            {
                Assert.True(expected == actual, path + " is null on one side only");
                return;
            }
            Type t = expected.GetType();
            // Leaf values compare with Equals, so a DateTime must come back with the same ticks.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime))
            {
                Assert.True(expected.Equals(actual), path + ": " + expected + " came back as " + actual);
                return;
            }
            if (expected is IList)
            {
                IList e = (IList)expected, a = (IList)actual;
                Assert.True(e.Count == a.Count, path + ": " + e.Count + " elements came back as " + a.Count);
                for (int i = 0; i < e.Count; i++) AssertSame(e[i], a[i], path + "[" + i + "]");
                return;
            }
            // Other objects compare property by property, including read-only properties that Fill
            // never set.
            foreach (PropertyInfo p in t.GetProperties())
                AssertSame(p.GetValue(expected, null), p.GetValue(actual, null), path + "." + p.Name);
        }
    }
}
