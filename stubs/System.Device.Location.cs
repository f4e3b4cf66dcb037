// A stand-in for the Windows Phone platform: the GPS, a device that is not here. Whoever plays the
// phone hands fixes to every started watcher with GeoCoordinateWatcher.Deliver.
using System.Collections.Generic;

namespace System.Device.Location
{
    public enum GeoPositionAccuracy
    {
        Default,
        High
    }

    public enum GeoPositionStatus
    {
        Ready,
        Initializing,
        NoData,
        Disabled
    }

    public class GeoCoordinate
    {
        /// <summary>
        /// In m/s; NaN when the fix has no speed.
        /// </summary>
        public double Speed { get; set; } = double.NaN;
    }

    public class GeoPosition<T>
    {
        public GeoPosition(DateTimeOffset timestamp, T location)
        {
            Timestamp = timestamp;
            Location = location;
        }

        public DateTimeOffset Timestamp { get; private set; }

        public T Location { get; private set; }
    }

    public class GeoPositionChangedEventArgs<T> : EventArgs
    {
        public GeoPositionChangedEventArgs(GeoPosition<T> position)
        {
            Position = position;
        }

        public GeoPosition<T> Position { get; private set; }
    }

    public class GeoPositionStatusChangedEventArgs : EventArgs
    {
        public GeoPositionStatusChangedEventArgs(GeoPositionStatus status)
        {
            Status = status;
        }

        public GeoPositionStatus Status { get; private set; }
    }

    public class GeoCoordinateWatcher
    {
        private static readonly List<GeoCoordinateWatcher> started = new List<GeoCoordinateWatcher>();

        public GeoCoordinateWatcher(GeoPositionAccuracy desiredAccuracy)
        {
        }

        /// <summary>
        /// Initializing from Start until the first fix, Ready while fixes arrive, Disabled after
        /// Stop; each change raises StatusChanged.
        /// </summary>
        public GeoPositionStatus Status { get; private set; } = GeoPositionStatus.Disabled;

        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;

        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;

        public void Start()
        {
            lock (started)
                started.Add(this);
            SetStatus(GeoPositionStatus.Initializing);
        }

        public void Stop()
        {
            lock (started)
                started.Remove(this);
            SetStatus(GeoPositionStatus.Disabled);
        }

        private void SetStatus(GeoPositionStatus status)
        {
            if (Status == status)
                return;
            Status = status;
            if (StatusChanged != null)
                StatusChanged(this, new GeoPositionStatusChangedEventArgs(status));
        }

        /// <summary>
        /// The device's part: one fix to every started watcher.
        /// </summary>
        public static void Deliver(GeoPosition<GeoCoordinate> position)
        {
            GeoCoordinateWatcher[] targets;
            lock (started)
                targets = started.ToArray();
            foreach (GeoCoordinateWatcher watcher in targets)
            {
                watcher.SetStatus(GeoPositionStatus.Ready);
                if (watcher.PositionChanged != null)
                    watcher.PositionChanged(watcher, new GeoPositionChangedEventArgs<GeoCoordinate>(position));
            }
        }
    }
}
