/*
 * Low-pass filters the accelerometer's Z axis and exposes the result as Acceleration. Start
 * creates and subscribes a sensor under a lock. Each fresh reading then moves the filtered value a
 * tenth of the way toward the new Z. Stop unsubscribes, stops, disposes and clears the sensor
 * field, which Stopped and Status read. A failed start sets NoAccelerometer instead of throwing.
 */
using System;
using Microsoft.Devices.Sensors;

namespace Utils.Accelerometers
{
    public class LowPassAccelerometer
    {
        private Accelerometer accelerometer;

        private double acceleration;

        public bool NoAccelerometer { get; private set; }

        public bool Stopped { get { return accelerometer == null; } }

        /// <summary>
        /// Readings stamped a second or more behind the current time are dropped, so a stale value
        /// never enters the filter.
        /// </summary>
        private void accelerometer_CurrentValueChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
            // Ignore wrong data.
            if ((DateTime.Now - e.SensorReading.Timestamp) < TimeSpan.FromSeconds(1))
            {
                // Exponential smoothing with factor 0.1: starting at 0 with Z held at -1, the
                // values run -0.1, -0.19, -0.271.
                Acceleration = acceleration + 0.1 * (e.SensorReading.Acceleration.Z - acceleration);
            }
        }

        public void Start()
        {
            lock (this)
            {
                try
                {
					// A second call while the sensor is running does nothing, and the filter state
					// is kept; after a failed start a later call tries again.
					if (accelerometer == null || NoAccelerometer)
	                {
	                    // Each new sensor's filter starts from 0, not from the last value of an
	                    // earlier run.
	                    acceleration = 0;

	                    accelerometer = new Accelerometer();
	                    accelerometer.CurrentValueChanged += new EventHandler<SensorReadingEventArgs<AccelerometerReading>>(accelerometer_CurrentValueChanged);
	                    accelerometer.Start();

	                    NoAccelerometer = false;
	                }
                }
                catch (Exception)
                {
                    NoAccelerometer = true;
                }
            }
        }

        public void Stop()
        {
            lock (this)
            {
                if (accelerometer != null)
                {
                    try
                    {
                        // Unsubscribing before Stop keeps late readings from changing
                        // Acceleration; an exception in any step is swallowed.
                        accelerometer.CurrentValueChanged -= accelerometer_CurrentValueChanged;
                        accelerometer.Stop();
                        accelerometer.Dispose();
                        accelerometer = null;
                    }
                    catch (Exception) { }
                }
            }
        }

        public SensorState Status
        {
            // Disabled stands in for a missing sensor object.
            get { return (accelerometer == null) ? SensorState.Disabled : accelerometer.State; }
        }

        public double Acceleration
        {
            get
            {
                return acceleration;
            }
            set
            {
                acceleration = value;
            }
        }
    }
}
