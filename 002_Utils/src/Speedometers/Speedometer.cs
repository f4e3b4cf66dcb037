/*
 * Wraps a high-accuracy GeoCoordinateWatcher and turns its reported speed from metres per second
 * into kilometres per hour. A position is used only when the watcher is Ready, the speed is a
 * number and the fix is under 20 seconds old. Speed then holds the new value and SpeedChanged is
 * raised with the fix's timestamp. Every position and status event is handed to a Logger first.
 * Start and Stop share one lock with the position handler, create and tear down the watcher, and
 * do nothing when it is already in the wanted state.
 */
using System;
using System.Device.Location;
using System.Xml.Serialization;
using Utils.Speedometers;

namespace Utils.Speedometers
{
    public class Speedometer
    {
        private GeoCoordinateWatcher geoWatcher;

        /// <summary>
        /// The logger lives as long as the Speedometer, across any number of Start and Stop cycles.
        /// </summary>
        private Logger logger = new Logger();

        public String GPSStatus
        {
            get
            {
                try
                {
                    // Reading the watcher's Status can throw; the getter then reports "Error"
                    // instead.
                    return (geoWatcher == null) ? "Stopped" :
                        geoWatcher.Status.ToString();
                }
                catch
                {
                    return "Error";
                }                
            }
        }

        public double Speed { get; private set; }

        private void geoWatcher_PositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            lock (this)
            {
                logger.geoWatcher_PositionChanged(e);
                // Logging comes before the checks, so rejected fixes are recorded as well; a
                // rejected fix leaves Speed at its last accepted value.
                if (geoWatcher.Status == GeoPositionStatus.Ready && !Double.IsNaN(e.Position.Location.Speed) && (DateTimeOffset.Now - e.Position.Timestamp) < TimeSpan.FromSeconds(20)) // Gets accurate data.
                {
                    Speed = convertToKilometersPerHour(e.Position.Location.Speed);

                    if (SpeedChanged != null)
                    {
                        SpeedChanged(this, new SpeedEventArgs(Speed, e.Position.Timestamp));
                    }
                }
            }            
        }

        private double convertToKilometersPerHour(double speedInMetersPerSecond)
        {
            // Multiplying by 36/10 is the factor 3.6, so 10 m/s becomes 36 km/h.
            return speedInMetersPerSecond * 36 / 10;
        }

        void geoWatcher_StatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            logger.geoWatcher_StatusChanged(e);
        }

        public void Start()
        {
            lock (this)
            {
                if (geoWatcher == null)
                {
                    // Created only when none exists, so a second Start keeps the running watcher
                    // and its subscriptions.
                    geoWatcher = new GeoCoordinateWatcher(GeoPositionAccuracy.High);
                    geoWatcher.PositionChanged += new EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>>(geoWatcher_PositionChanged);
                    geoWatcher.StatusChanged += new EventHandler<GeoPositionStatusChangedEventArgs>(geoWatcher_StatusChanged);
                    geoWatcher.Start();
                }
            }
        }

        public void Stop()
        {
            lock (this)
            {
                if (geoWatcher != null)
                {
                    // The field is cleared last, which makes GPSStatus report "Stopped" and lets a
                    // later Start build a fresh watcher.
                    geoWatcher.Stop();
                    geoWatcher.PositionChanged -= geoWatcher_PositionChanged;
                    geoWatcher.StatusChanged -= geoWatcher_StatusChanged;
                    geoWatcher = null;
                }
            }
        }

        public event EventHandler<SpeedEventArgs> SpeedChanged;
    }

    /// <summary>
    /// One logged call: when it was made, which handler made it, and for position events the fix's
    /// timestamp.
    /// </summary>
    public class LoggerEvent
    {
        public DateTime Date;

        public string Method;
        /// <summary>
        /// The raw event arguments are kept in memory but excluded from serialization.
        /// </summary>
        [XmlIgnore]
        public GeoPositionStatusChangedEventArgs geoPositionStatusChangedEventArgs;
        [XmlIgnore]
        public GeoPositionChangedEventArgs<GeoCoordinate> geoPositionChangedEventArgs;
        /// <summary>
        /// Copies the fix timestamp as a plain DateTime, dropping its offset, so it can appear in
        /// the XML.
        /// </summary>
        public DateTime geoWatcherTimeStamp;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to read these records back.
        /// </summary>
        public LoggerEvent()
        {
        }

        public LoggerEvent(String Method)
        {
            Date = DateTime.Now;
            this.Method = Method;
        }

        public LoggerEvent(String Method, GeoPositionStatusChangedEventArgs geoPositionStatusChangedEventArgs)
        {
            Date = DateTime.Now;
            this.Method = Method;
            this.geoPositionStatusChangedEventArgs = geoPositionStatusChangedEventArgs;
        }

        public LoggerEvent(String Method, GeoPositionChangedEventArgs<GeoCoordinate> geoPositionChangedEventArgs)
        {
            Date = DateTime.Now;
            this.Method = Method;
            this.geoPositionChangedEventArgs = geoPositionChangedEventArgs;
            geoWatcherTimeStamp = geoPositionChangedEventArgs.Position.Timestamp.DateTime;
        }
    }
}
