/*
 * Tracks a driving session from live sensors. Each speed reading raised by the speedometer is fed
 * into an EconomySessionData, together with the instantaneous consumption the car model gives for
 * the current speed and acceleration. That object integrates distance, moving fuel and idling
 * time. EcoDataRunTime exposes live readings and session totals through IEcoData; Start replaces
 * the session and starts both sensors, and Stop halts them. EconomySessionData is a data contract,
 * so the App can store its totals in the phone's application state on deactivation and put them
 * back on activation.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Devices.Sensors;
using Utils.Accelerometers;
using Utils.Speedometers;

namespace EcoDriving.Model
{

    /// <summary>
    /// All fields are public data members, so the whole running state survives serialization,
    /// including the two timestamps AddData needs to keep integrating after a restore.
    /// </summary>
    [DataContract]
    public class EconomySessionData
    {
        [DataMember]
        public double fuelConsumed = 0.0f;
        [DataMember]
        public double distance = 0.0f;
        [DataMember]
        public TimeSpan stopTime = new TimeSpan();
        [DataMember]
        public long samplesCount = 0;
        /// <summary>
        /// This is null only before the first sample, which therefore contributes no interval.
        /// </summary>
        [DataMember]
        public DateTimeOffset? previousDateTimeOffset = null;
        /// <summary>
        /// Holds the time of the last sample with nonzero speed, or of the very first sample;
        /// start-stop idling is measured from here.
        /// </summary>
        [DataMember]
        public DateTimeOffset? lastMovementDateTimeOffset = null;

        public double Distance
        {
            get
            {
                return distance;
            }
        }

        /// <summary>
        /// Each sample closes the interval since the previous one and charges that whole interval
        /// to the new sample's speed and consumption. The first sample only sets the timestamps.
        /// </summary>
        public void AddData(double speed, double fuelConsumption, DateTimeOffset dateTimeOffset, bool startStopSystem, int startStopSystemLatencyInSeconds)
        {
            samplesCount++;

            if (previousDateTimeOffset != null)
            {
                //calculate movement distance, fuel consumtion, stop time in this speed measurement period
                TimeSpan timeSpent = dateTimeOffset.Subtract(previousDateTimeOffset.Value);
                // A zero-speed interval adds no distance or moving fuel; it only adds to stopTime
                // if the engine is judged to be running.
                if (speed == 0)
                {
                    //vehicle stopped for this period, stop time of vehicle              
                    if(EngineIsRunning(startStopSystem, startStopSystemLatencyInSeconds, dateTimeOffset))
                        stopTime += timeSpent;
                }
                else
                {
                    //vehicle moved for this period           
                    //calculate distance
                    double measuredDistanceKm = speed * timeSpent.TotalMilliseconds / 3.6E+6;
                    // Speed in km/h times milliseconds over 3.6E6 gives km, and km × L/100 km /
                    // 100 gives litres. For example, 60 km/h for 1000 ms is 0.01667 km, which at
                    // 9.2 L/100 km burns about 0.00153 L.
                    double measuredFuelConsumptionLitres = measuredDistanceKm * fuelConsumption / 100;
                    distance += measuredDistanceKm;
                    fuelConsumed += measuredFuelConsumptionLitres;
                }
            }

            previousDateTimeOffset = dateTimeOffset;
            // Setting it on the first sample as well keeps it non-null whenever EngineIsRunning
            // reads its Value, since that only runs once a previous sample exists.
            if(speed>0 || lastMovementDateTimeOffset==null)
                lastMovementDateTimeOffset = dateTimeOffset;
        }

        /// <summary>
        /// With start-stop, idling longer than the latency since the last movement counts as engine
        /// off. For example, with a latency of 3 s, a zero-speed sample 5 s after the last movement
        /// adds nothing to stopTime. Without start-stop this always returns true.
        /// </summary>
        private bool EngineIsRunning(bool startStopSystem, int startStopSystemLatencyInSeconds, DateTimeOffset dateTimeOffset)
        {
            //cases when engine CAN BE stopped by start-stop system
            if (startStopSystem && dateTimeOffset.Subtract(lastMovementDateTimeOffset.Value).TotalSeconds > startStopSystemLatencyInSeconds)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Gives the session average in L/100 km, including idle fuel, and returns 0 until some
        /// distance exists. For example, 0.5 L over 5 km plus 6 minutes idle at 1.1 L/h gives (0.5
        /// + 0.11) / 0.05 = 12.2.
        /// </summary>
        public double CalculateEcoScore(double stoppedFuelConsumptionPerHour)
        {
            if (distance > 0)
                return (fuelConsumed + fuelConsumedWhenStopped(stoppedFuelConsumptionPerHour))/ (distance/100);
            else
                return 0;
            
        }

        /// <summary>
        /// Idle litres are the hourly rate times stop time in hours; 1.1 L/h for 30 minutes gives
        /// 0.55 L.
        /// </summary>
        private double fuelConsumedWhenStopped(double stoppedFuelConsumptionPerHour)
        {
            return stoppedFuelConsumptionPerHour * stopTime.TotalMilliseconds / 3.6E+6;
        }

        /// <summary>
        /// Total litres, moving plus idling; unlike the score, this has a value even at zero
        /// distance.
        /// </summary>
        public double CalculateFuelConsumption(double stoppedFuelConsumptionPerHour)
        {
            return fuelConsumed + fuelConsumedWhenStopped(stoppedFuelConsumptionPerHour);
        }

        public string Status
        {
            get
            {
                string res = "";
                res += string.Format("Samples: {0}\n", samplesCount);
                res += string.Format("Stop time: {0}\n", stopTime);
                res += string.Format("previousDateTimeOffset: {0}\n", previousDateTimeOffset);
                res += string.Format("lastMovementDateTimeOffset: {0}\n", lastMovementDateTimeOffset);

                return res;
            }
        }
    }

    /// <summary>
    /// Wraps the sensors and the current session behind IEcoData; the totals are read from the
    /// current economySessionData instance.
    /// </summary>
    [DataContract]
    public class EcoDataRunTime : IEcoData
    {
        EcoDrivingConfiguration configuration;

        public EcoDataRunTime(EcoDrivingConfiguration configuration)
        {
            this.configuration = configuration;

            // The subscription is made once, and the handler writes into whichever session object
            // is current when it fires, so a session set by Start or restored by App receives the
            // later samples.
            speedometer.SpeedChanged += new EventHandler<SpeedEventArgs>(speedometer_SpeedChanged);
        }

        void speedometer_SpeedChanged(object sender, SpeedEventArgs e)
        {
            // The consumption passed here comes from Economy, which reads the sensors' current
            // speed and filtered acceleration rather than values carried by the event.
            economySessionData.AddData(e.Speed, this.Economy, e.Timestamp, configuration.carData.StartStopSystem, configuration.carData.StartStopSystemLatencyInSeconds);
        }


        Speedometer speedometer = new Speedometer();
        /// <summary>
        /// Public so the App can save it on deactivation and assign a restored one on activation.
        /// </summary>
        public EconomySessionData economySessionData = new EconomySessionData();
        LowPassAccelerometer lowPassAccelerometer = new LowPassAccelerometer();

        public string GPSStatus
        {
            get
            {
                return speedometer.GPSStatus;
            }
        }

        public string AccelerometerStatus
        {
            get
            {
                try
                {
                    // Earlier checks take precedence: Stopped and NoAccelerometer are reported
                    // before the sensor state, and any exception while reading gives "Error".
                    if (lowPassAccelerometer.Stopped)
                        return "Stopped";

                    if (lowPassAccelerometer.NoAccelerometer)
                        return "No accelerometer";

                    if (lowPassAccelerometer.Status == SensorState.Disabled)
                        return "Disabled";
                    else if (lowPassAccelerometer.Status == SensorState.Initializing)
                        return "Initializing";
                    else if (lowPassAccelerometer.Status == SensorState.NoData)
                        return "NoData";
                    else if (lowPassAccelerometer.Status == SensorState.NoPermissions)
                        return "NoPermissions";
                    else if (lowPassAccelerometer.Status == SensorState.NotSupported)
                        return "NotSupported";

                    else if (lowPassAccelerometer.Status == SensorState.Ready)
                        return "Ready";
                    else
                        return "Unknown";
                }
                catch { return "Error"; }
            }
        }
        public double Speed
        {
            get
            {
                return speedometer.Speed;
            }
        }

        public float Acceleration
        {
            get
            {
                return (float)lowPassAccelerometer.Acceleration;
            }
        }
        /// <summary>
        /// Instantaneous L/100 km from the active car model for the current speed and acceleration.
        /// </summary>
        public double Economy
        {
            get
            {
                return configuration.carData.CalculateFuelConsumption(this.Speed, this.Acceleration);
            }
        }

        /// <summary>
        /// Session average in L/100 km, idling included, using the car's stopped consumption rate.
        /// </summary>
        public double EconomyFromStart
        {
            get
            {
                return economySessionData.CalculateEcoScore(configuration.carData.StoppedFuelConsumptionPerHour);
            }
        }

        public double Distance
        {
            get
            {
                return economySessionData.Distance;
            }
        }

        public double FuelConsumed
        {
            get
            {
                return economySessionData.CalculateFuelConsumption(configuration.carData.StoppedFuelConsumptionPerHour);
            }
        }

        public string Status
        {
            get
            {
                return economySessionData.Status;
            }
        }


        /// <summary>
        /// Start discards the previous session totals, so any saved session must be assigned after
        /// it, which is the order used on activation.
        /// </summary>
        public void Start()
        {
            economySessionData = new EconomySessionData();

            speedometer.Start();
            lowPassAccelerometer.Start();
            IsRunning = true;
        }
        /// <summary>
        /// Stop keeps the session totals, so distance and averages stay readable after the sensors
        /// halt.
        /// </summary>
        public void Stop()
        {
            speedometer.Stop();
            lowPassAccelerometer.Stop();
            IsRunning = false;
        }
        /// <summary>
        /// Saved on deactivation; on activation the App uses it to decide whether to call Start
        /// again.
        /// </summary>
        public bool IsRunning { get; private set; }


    }
}
