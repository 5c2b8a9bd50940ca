// Stand-in for the GPS device wrapper Elsazo.CF.Location (no GPS device here): the fix is the last line of the file named by MATRIX_GPS_FILE, "lat lon speedKnots altitudeMeters heading satellites", polled every second; no file means no fix.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Elsazo.CF.Location
{
    public enum GpsServiceState { Off, On }

    public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs args);

    public delegate void DeviceStateChangedEventHandler(object sender, DeviceStateChangedEventArgs args);

    public class LocationChangedEventArgs : EventArgs
    {
        private GpsPosition m_Position;

        internal LocationChangedEventArgs(GpsPosition position) { m_Position = position; }

        public GpsPosition Position { get { return m_Position; } }
    }

    public class DeviceStateChangedEventArgs : EventArgs
    {
        private GpsDeviceState m_DeviceState;

        internal DeviceStateChangedEventArgs(GpsDeviceState deviceState) { m_DeviceState = deviceState; }

        public GpsDeviceState DeviceState { get { return m_DeviceState; } }
    }

    public class GpsDeviceState
    {
        private GpsServiceState m_ServiceState;

        internal GpsDeviceState(GpsServiceState serviceState) { m_ServiceState = serviceState; }

        public GpsServiceState ServiceState { get { return m_ServiceState; } }
    }

    public class DegreesMinutesSeconds
    {
        private double m_Value;

        internal DegreesMinutesSeconds(double value) { m_Value = value; }

        public override string ToString()
        {
            double degrees = Math.Abs(m_Value), minutes = (degrees - Math.Floor(degrees)) * 60;
            double seconds = (minutes - Math.Floor(minutes)) * 60;
            return string.Format("{0}{1}\u00b0 {2}' {3:0.00}\"", m_Value < 0 ? "-" : "", Math.Floor(degrees), Math.Floor(minutes), seconds);
        }
    }

    // A field missing from the line or not a number is not valid.
    public class GpsPosition
    {
        private double[] m_Fields = new double[6];

        internal GpsPosition(string line)
        {
            string[] parts = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < m_Fields.Length; i++)
            {
                double value;
                m_Fields[i] = i < parts.Length && double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN;
            }
        }

        private bool Has(int i) { return !double.IsNaN(m_Fields[i]); }

        public bool LatitudeValid { get { return Has(0); } }
        public bool LongitudeValid { get { return Has(1); } }
        public bool SpeedValid { get { return Has(2); } }
        public bool SeaLevelAltitudeValid { get { return Has(3); } }
        public bool HeadingValid { get { return Has(4); } }
        public bool SatellitesInSolutionValid { get { return Has(5); } }
        public bool SatellitesInViewValid { get { return Has(5); } }
        public bool SatelliteCountValid { get { return Has(5); } }
        public double Latitude { get { return m_Fields[0]; } }
        public double Longitude { get { return m_Fields[1]; } }
        public double Speed { get { return m_Fields[2]; } }
        public double SeaLevelAltitude { get { return m_Fields[3]; } }
        public double Heading { get { return m_Fields[4]; } }
        public int SatelliteCount { get { return Has(5) ? (int)m_Fields[5] : 0; } }
        public int SatellitesInViewCount { get { return SatelliteCount; } }
        public DegreesMinutesSeconds LatitudeInDegreesMinutesSeconds { get { return new DegreesMinutesSeconds(Latitude); } }
        public DegreesMinutesSeconds LongitudeInDegreesMinutesSeconds { get { return new DegreesMinutesSeconds(Longitude); } }
    }

    // While open, polls the file each second: DeviceStateChanged when the file appears or goes, LocationChanged for each
    // reading; both are raised on the thread that called Open when it has a SynchronizationContext (the UI thread).
    public class Gps
    {
        private Timer m_Timer;
        private SynchronizationContext m_Context;
        private GpsServiceState m_State = GpsServiceState.Off;

        public event LocationChangedEventHandler LocationChanged;
        public event DeviceStateChangedEventHandler DeviceStateChanged;

        public bool Opened { get { return m_Timer != null; } }

        public void Open()
        {
            if (m_Timer != null)
                return;
            m_Context = SynchronizationContext.Current;
            m_Timer = new Timer(Tick, null, 0, 1000);
        }

        public void Close()
        {
            if (m_Timer == null)
                return;
            m_Timer.Dispose();
            m_Timer = null;
            SetState(GpsServiceState.Off);
        }

        public GpsPosition GetPosition() { return new GpsPosition(LastLine()); }

        private void Tick(object state)
        {
            if (m_Context != null)
                m_Context.Post(delegate { Poll(); }, null);
            else
                Poll();
        }

        private void Poll()
        {
            if (m_Timer == null)
                return;
            string line = LastLine();
            SetState(line != null ? GpsServiceState.On : GpsServiceState.Off);
            if (line != null && LocationChanged != null)
                LocationChanged(this, new LocationChangedEventArgs(new GpsPosition(line)));
        }

        private void SetState(GpsServiceState state)
        {
            if (state == m_State)
                return;
            m_State = state;
            if (DeviceStateChanged != null)
                DeviceStateChanged(this, new DeviceStateChangedEventArgs(new GpsDeviceState(state)));
        }

        // The last non-blank line of the file, or null when there is no file.
        private static string LastLine()
        {
            string name = Environment.GetEnvironmentVariable("MATRIX_GPS_FILE");
            if (string.IsNullOrEmpty(name) || !File.Exists(name))
                return null;
            try
            {
                string last = null;
                using (StreamReader reader = new StreamReader(new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0)
                            last = line;
                    }
                }
                return last;
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
