/*
 * Round-trips domain objects through SerializationUtility into objects the test creates, and
 * checks how null strings, null flags and decimals survive. It also covers
 * DomainObjectCollection's exact-type rule and the serialization context's two-way id map.
 */
using System;
using Elsazo.CF.MatrixMobile;
using PELVAVIO.Common.CompactFramework;
using Xunit;

namespace MatrixMobile.Tests
{
    public class SerializationTests
    {
        [Fact]
        public void ArrivalRoundTripKeepsNullStringsAndFlags()
        {
            DateTime at = new DateTime(2026, 3, 4, 5, 6, 7);
            // The arguments after the time are author, reason code, its null flag, comments and
            // their null flag; here both author and comments are null.
            ArrivalObject a = new ArrivalObject(12, at, null, 5, false, null, true);
            ArrivalObject b = new ArrivalObject();
            // A null Author in the source leaves the target's value alone, so deserializing into a
            // used object keeps its old string.
            b.Author = "kept";
            SerializationUtility.Deserialize(SerializationUtility.Serialize(a), b);
            Assert.Equal(12, b.StopDetailInstanceId);
            Assert.Equal(at, b.ArrivalDateTime);
            Assert.Equal("kept", b.Author);
            Assert.Equal(5, b.ReasonCodeId);
            Assert.False(b.ReasonCodeIdIsNull);
            Assert.True(b.CommentsIsNull);
            Assert.Null(b.Comments);

            // The reverse case: a reason code flagged as null comes back null even though 0 was
            // given.
            a = new ArrivalObject(1, at, "drv", 0, true, "late", false);
            b = new ArrivalObject();
            SerializationUtility.Deserialize(SerializationUtility.Serialize(a), b);
            Assert.Equal("drv", b.Author);
            Assert.Equal("late", b.Comments);
            Assert.True(b.ReasonCodeIdIsNull);
            Assert.False(b.CommentsIsNull);
        }

        [Fact]
        public void GpsRoundTripKeepsDecimalsAndFlags()
        {
            // Eighteen significant digits come back exactly, so the latitude is not carried as a
            // double.
            GPSObject g = new GPSObject(7, new DateTime(2026, 1, 2), 45.1234567890123456m, -73.5m, "drv");
            g.Speed = 12.5;
            GPSObject r = new GPSObject();
            SerializationUtility.Deserialize(SerializationUtility.Serialize(g), r);
            Assert.Equal(7, r.TripInstanceId);
            Assert.Equal(45.1234567890123456m, r.Latitude);
            Assert.Equal(-73.5m, r.Longitude);
            Assert.Equal(12.5, r.Speed);
            Assert.False(r.SpeedIsNull);
            // Fields that were never set keep their null flags.
            Assert.True(r.AltitudeIsNull);
            Assert.True(r.DirectionIsNull);
            Assert.Equal("drv", r.Author);
            // Unlike ArrivalObject, a GPS object with a null author cannot be serialized.
            Assert.Throws<ArgumentNullException>(() => SerializationUtility.Serialize(new GPSObject(7, DateTime.Now, 1m, 2m, null)));
        }

        class Box : DomainObject
        {
            public override string TypeName { get { return "Box"; } }
            public override string Version { get { return "1"; } }
        }

        class BigBox : Box
        {
        }

        [Fact]
        public void CollectionRefusesOtherTypesAndReturnsTypedArray()
        {
            DomainObjectCollection c = new DomainObjectCollection(typeof(Box));
            c.Add(new Box());
            // BigBox derives from Box and is still refused, because the collection accepts only
            // its exact type.
            Assert.Throws<ArgumentException>(() => c.Add(new BigBox()));
            DomainObject[] all = c.ToArray();
            // The array is typed by the collection's type, Box[], even though it is returned as
            // DomainObject[].
            Assert.IsType<Box[]>(all);
            Assert.Single(all);
        }

        [Fact]
        public void ContextMapsBothWaysAndRefusesDuplicateIds()
        {
            DomainObjectSerializationContext ctx = new DomainObjectSerializationContext();
            object o = new object();
            ctx.AddObject(3, o);
            Assert.Same(o, ctx.GetObjectById(3));
            // Ids are unsigned, and a lookup that misses returns null in either direction.
            Assert.Equal(3u, ctx.GetObjectId(o));
            Assert.Null(ctx.GetObjectById(4));
            Assert.Null(ctx.GetObjectId(new object()));
            Assert.Throws<ArgumentException>(() => ctx.AddObject(3, new object()));
        }
    }
}
