// A stand-in for the Windows Phone platform: the accelerometer, a device that is not here. Whoever
// plays the phone hands readings to every started accelerometer with Accelerometer.Deliver.
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Microsoft.Devices.Sensors
{
    public enum SensorState
    {
        NotSupported,
        Ready,
        Initializing,
        NoData,
        NoPermissions,
        Disabled
    }

    public struct AccelerometerReading
    {
        public DateTimeOffset Timestamp { get; set; }

        /// <summary>
        /// In g, on the phone's axes.
        /// </summary>
        public Vector3 Acceleration { get; set; }
    }

    public class SensorReadingEventArgs<T> : EventArgs
    {
        public T SensorReading { get; set; }
    }

    public class Accelerometer : IDisposable
    {
        private static readonly List<Accelerometer> started = new List<Accelerometer>();

        /// <summary>
        /// Initializing from Start until the first reading, Ready while readings arrive, Disabled
        /// after Stop.
        /// </summary>
        public SensorState State { get; private set; } = SensorState.Disabled;

        public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged;

        public void Start()
        {
            State = SensorState.Initializing;
            lock (started)
                started.Add(this);
        }

        public void Stop()
        {
            lock (started)
                started.Remove(this);
            State = SensorState.Disabled;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// The device's part: one reading to every started accelerometer.
        /// </summary>
        public static void Deliver(AccelerometerReading reading)
        {
            Accelerometer[] targets;
            lock (started)
                targets = started.ToArray();
            foreach (Accelerometer accelerometer in targets)
            {
                accelerometer.State = SensorState.Ready;
                if (accelerometer.CurrentValueChanged != null)
                    accelerometer.CurrentValueChanged(accelerometer, new SensorReadingEventArgs<AccelerometerReading> { SensorReading = reading });
            }
        }
    }
}
