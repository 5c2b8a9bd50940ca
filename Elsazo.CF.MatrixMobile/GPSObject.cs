/*
 * Holds one record made of an integer id, a timestamp, decimal latitude and longitude, an author
 * string, and three optional doubles (speed, altitude, direction). Each optional double is paired
 * with an IsNull flag. Both constructors start the optional values as unset, and the property
 * setters clear the matching flag. Serialize writes the fields in a fixed order, and Deserialize
 * reads them back in that same order, so the two methods must change together.
 */
namespace Elsazo.CF.MatrixMobile
{
    using System;
    using System.IO;
    using System.Globalization;

    /// <summary>
    /// The interface is implemented explicitly, so callers must hold the object as
    /// IBinarySerializable to call Serialize or Deserialize.
    /// </summary>
    public class GPSObject : PELVAVIO.Common.CompactFramework.IBinarySerializable
    {
        #region Private Variables
        /* Declare Class Variables */
        private Int32 m_TripInstanceId;
        private DateTime m_EventDateTime;
        private decimal m_Latitude;
        private decimal m_Longitude;
        private double m_Speed;
        /// <summary>
        /// Each IsNull flag tells an unset value apart from a real one, because the double fields
        /// themselves cannot be null.
        /// </summary>
        private bool m_SpeedIsNull;
        private double m_Altitude;
        private bool m_AltitudeIsNull;
        private double m_Direction;
        private bool m_DirectionIsNull;
        private string m_Author;
        #endregion
        #region Constructors
        public GPSObject()
        {
            m_EventDateTime = DateTime.MinValue;
            // Latitude and longitude default to -1 until a value is given.
            m_Latitude = -1;
            m_Longitude = -1;
            m_Speed = Double.MinValue;
            m_SpeedIsNull = true;
            m_Altitude = Double.MinValue;
            m_AltitudeIsNull = true;
            m_Direction = Double.MinValue;
            m_DirectionIsNull = true;
        }

        public GPSObject(int TripInstanceId, DateTime EventDateTime,
                    decimal Latitude, decimal Longitude, string Author)
        {
            // The defaults are set first, and then five fields are overwritten, so speed, altitude
            // and direction stay flagged as null.
            m_EventDateTime = DateTime.MinValue;
            m_Latitude = -1;
            m_Longitude = -1;
            m_Speed = Double.MinValue;
            m_SpeedIsNull = true;
            m_Altitude = Double.MinValue;
            m_AltitudeIsNull = true;
            m_Direction = Double.MinValue;
            m_DirectionIsNull = true;
            m_TripInstanceId = TripInstanceId;
            m_EventDateTime = EventDateTime;
            m_Latitude = Latitude;
            m_Longitude = Longitude;
            m_Author = Author;
        }
        #endregion
        #region Accessors
        /* Define Class Properties */
        ///<summary>Get or set TripInstanceId</summary> 
        public Int32 TripInstanceId
        {
            get { return m_TripInstanceId; }
            set { m_TripInstanceId = value; }
        }

        ///<summary>Get or set EventDateTime</summary> 
        public DateTime EventDateTime
        {
            get { return m_EventDateTime; }
            set { m_EventDateTime = value; }
        }

        ///<summary>Get or set Latitude</summary> 
        public decimal Latitude
        {
            get { return m_Latitude; }
            set { m_Latitude = value; }
        }

        ///<summary>Get or set Longitude</summary> 
        public decimal Longitude
        {
            get { return m_Longitude; }
            set { m_Longitude = value; }
        }

        ///<summary>Get or set Speed</summary> 
        public double Speed
        {
            get { return m_Speed; }
            set
            {
                m_Speed = value;
                // Assigning Speed marks it as present. Setting SpeedIsNull back to true afterwards
                // makes it unset again but leaves the stored number in place.
                m_SpeedIsNull = false;
            }
        }

        ///<summary>Get or set SpeedIsNull</summary> 
        public bool SpeedIsNull
        {
            get { return m_SpeedIsNull; }
            set { m_SpeedIsNull = value; }
        }


        ///<summary>Get or set Altitude</summary> 
        public double Altitude
        {
            get { return m_Altitude; }
            set
            {
                m_Altitude = value;
                // Altitude follows the same rule: any assignment, even Double.MinValue, clears the
                // null flag.
                m_AltitudeIsNull = false;
            }
        }

        ///<summary>Get or set AltitudeIsNull</summary> 
        public bool AltitudeIsNull
        {
            get { return m_AltitudeIsNull; }
            set { m_AltitudeIsNull = value; }
        }

        ///<summary>Get or set Direction</summary> 
        public double Direction
        {
            get { return m_Direction; }
            set
            {
                m_Direction = value;
                m_DirectionIsNull = false;
            }
        }

        ///<summary>Get or set DirectionIsNull</summary> 
        public bool DirectionIsNull
        {
            get { return m_DirectionIsNull; }
            set { m_DirectionIsNull = value; }
        }

        ///<summary>Get or set Author</summary> 
        public string Author
        {
            get { return m_Author; }
            set { m_Author = value; }
        }
        #endregion

        #region IBinarySerializable

        /// <summary>
        /// The fields are read in exactly the order Serialize writes them. Any reorder or added
        /// field on one side breaks the stream for the other.
        /// </summary>
        void PELVAVIO.Common.CompactFramework.IBinarySerializable.Deserialize(BinaryReader br)
        {
            m_TripInstanceId = br.ReadInt32();
            // Only Ticks are stored, so the rebuilt DateTime has DateTimeKind.Unspecified whatever
            // Kind it had when written.
            m_EventDateTime = new DateTime(br.ReadInt64());
            // Parsing uses the invariant culture to match the write side, so a device culture with
            // a comma decimal separator cannot corrupt the value. A malformed string throws
            // FormatException.
            m_Latitude = decimal.Parse(br.ReadString(), NumberFormatInfo.InvariantInfo);
            m_Longitude = decimal.Parse(br.ReadString(), NumberFormatInfo.InvariantInfo);
            m_Speed = br.ReadDouble();
            m_SpeedIsNull = br.ReadBoolean();
            m_Altitude = br.ReadDouble();
            m_AltitudeIsNull = br.ReadBoolean();
            m_Direction = br.ReadDouble();
            m_DirectionIsNull = br.ReadBoolean();
            m_Author = br.ReadString();
        }

        void PELVAVIO.Common.CompactFramework.IBinarySerializable.Serialize(BinaryWriter bw)
        {
            bw.Write(m_TripInstanceId);
            bw.Write(m_EventDateTime.Ticks);
            // The format keeps up to 16 fractional digits and drops trailing zeros. For example,
            // 12.3450 is written as "12.345" and -1 as "-1"; any further digits are rounded.
            bw.Write(m_Latitude.ToString("0.################", NumberFormatInfo.InvariantInfo));
            bw.Write(m_Longitude.ToString("0.################", NumberFormatInfo.InvariantInfo));
            // The raw double is written even when its flag says null, so the Double.MinValue
            // placeholder survives the round trip.
            bw.Write(m_Speed);
            bw.Write(m_SpeedIsNull);
            bw.Write(m_Altitude);
            bw.Write(m_AltitudeIsNull);
            bw.Write(m_Direction);
            bw.Write(m_DirectionIsNull);
            // BinaryWriter.Write(string) throws on null. Author must therefore be set before
            // serializing, because the parameterless constructor leaves it null.
            bw.Write(m_Author);
        }

        #endregion
    }
}
