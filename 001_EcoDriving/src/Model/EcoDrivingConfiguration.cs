/*
 * Holds the user's settings, the unit system and the active car's consumption model, and persists
 * them in isolated storage application settings. CarData turns speed and acceleration into an
 * instantaneous L/100 km figure: it interpolates linearly over a speed-keyed table and adds an
 * acceleration penalty. The per-car preset classes fill that table. LoadFrom copies a preset or
 * stored value into the existing CarData object, so every holder of that object sees the change. A
 * Units change raises PropertyChanged so dependents can refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using EcoDriving.Model.Cars;

namespace EcoDriving.Model
{
    public class EcoDrivingConfiguration : INotifyPropertyChanged
    {
        UnitType units = UnitType.Metric;


        /// <summary>
        /// Starts as the small-car preset until Load or a LoadDefaults method copies other values
        /// in.
        /// </summary>
        public CarData carData = CarDataPuntoSx.GetCarData();
        
        public EcoDrivingConfiguration()
        {
            carData = CarDataPuntoSx.GetCarData();
        }
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even of the same value;
        /// FuelConsumptionAtSpeed listens for it.
        /// </summary>
        public UnitType Units
        {
            get
            {
                return units;
            }
            set
            {
                units = value;
                if (this.PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Units"));
            }
        }


        /// <summary>
        /// Only keys that are present are applied, so a first run keeps the defaults. Units is
        /// written to the field directly, so no PropertyChanged is raised, and stored car data is
        /// copied into the existing object rather than replacing it.
        /// </summary>
        public void Load()
        {
            var settings = IsolatedStorageSettings.ApplicationSettings;
            if (settings.Contains("units"))
                units = (UnitType)settings["units"];
            if (settings.Contains("carData"))
                carData.LoadFrom((CarData)settings["carData"]);
        }
        /// <summary>
        /// Adds or overwrites both keys, then flushes them to storage with settings.Save.
        /// </summary>
        public void Save()
        {
            var settings = IsolatedStorageSettings.ApplicationSettings;
            if (!settings.Contains("units"))
                settings.Add("units", units);
            else
                settings["units"] = units;

            if (!settings.Contains("carData"))
                settings.Add("carData", carData);
            else
                settings["carData"] = carData;

            settings.Save();
        }

        /// <summary>
        /// Each LoadDefaults method copies a preset into the current car data and saves at once, so
        /// the choice persists across launches.
        /// </summary>
        public void LoadDefaultsSmallCar()
        {
            carData.LoadFrom(Cars.CarDataPuntoSx.GetCarData());
            this.Save();
        }

        public void LoadDefaultsHybrid()
        {
            carData.LoadFrom(Cars.CarDataPrius.GetCarData());
            this.Save();
        }

        public void LoadDefaultsSUV()
        {
            carData.LoadFrom(Cars.CarDataSUV.GetCarData());
            this.Save();
        }
        
        
    }

    public class CarData
    {
        public CarData()
        {

        }

        /// <summary>
        /// Maps speed in km/h to consumption in L/100 km. Keys are unique, so AddData throws on a
        /// duplicate speed.
        /// </summary>
        public Dictionary<double, double> mileageDataReference = new Dictionary<double, double>();

        public bool StartStopSystem { get; set; }
        public int StartStopSystemLatencyInSeconds { get; set; }
        /// <summary>
        /// Litres per hour burned while stopped with the engine running; it only enters idle-time
        /// fuel.
        /// </summary>
        public double StoppedFuelConsumptionPerHour { get; set; }

        /// <summary>
        /// At 1 km/h or below the acceleration term is skipped, so a near-stationary car reads only
        /// the table value near the 0 entry.
        /// </summary>
        public double CalculateFuelConsumption(double speed, double acceleration)
        {
            if (speed > 1)
                return fuelComsumptionFromSpeed(speed) + fuelConsumptionFromAcceleration(acceleration);
            else
                return fuelComsumptionFromSpeed(speed);


        }

        /// <summary>
        /// An empty table gives 0 and an exact key returns its value. Otherwise the loop finds the
        /// nearest keys below and above the speed and interpolates linearly, e.g. 35 km/h between
        /// 20 (8.2) and 50 (9.2) gives 8.2 + 15/30 × 1.0 = 8.7.
        /// </summary>
        private double fuelComsumptionFromSpeed(double speed)
        {
            if (mileageDataReference.Count == 0)
                return 0;

            if (mileageDataReference.ContainsKey(speed))
                return mileageDataReference[speed];

            double? lowBoundSpeed = null;
            double? upperBoundSpeed = null;

            foreach (double refSpeed in mileageDataReference.Keys)
            {
                if (refSpeed < speed)
                {
                    if (lowBoundSpeed == null || lowBoundSpeed < refSpeed)
                        lowBoundSpeed = refSpeed;
                }
                if (refSpeed > speed)
                {
                    if (upperBoundSpeed == null || upperBoundSpeed > refSpeed)
                        upperBoundSpeed = refSpeed;

                }
            }

            // Outside the table the nearest end value is used, e.g. 130 km/h on a table ending at
            // 120 returns the 120 entry.
            if (lowBoundSpeed == null)
                return mileageDataReference[upperBoundSpeed.Value];

            if (upperBoundSpeed == null)
                return mileageDataReference[lowBoundSpeed.Value];

            return mileageDataReference[lowBoundSpeed.Value] + (speed - lowBoundSpeed.Value) / (upperBoundSpeed.Value - lowBoundSpeed.Value) * (mileageDataReference[upperBoundSpeed.Value] - mileageDataReference[lowBoundSpeed.Value]);



        }

        /// <summary>
        /// Readings strictly between -0.1 and 0.3 add nothing. Below that band the penalty is 100
        /// per unit past -0.1, so -0.2 gives 10; above it the penalty is 10 per unit past 0.3, so
        /// 0.5 gives 2. Both edges give 0, so the penalty is continuous.
        /// </summary>
        private double fuelConsumptionFromAcceleration(double acceleration)
        {
            if (acceleration > -0.1 && acceleration < 0.3)
                return 0;

            if (acceleration < 0)
                return -1 * (acceleration + 0.1) * 100;

            return (acceleration - 0.3) * 10;


        }

        public void AddData(double speed, double fuelConsumption)
        {
            mileageDataReference.Add(speed, fuelConsumption);
        }

        /// <summary>
        /// Replaces the table with a copy of the source's entries and copies the three scalar
        /// settings, so the source's dictionary is not shared.
        /// </summary>
        public void LoadFrom(CarData carData)
        {
            mileageDataReference.Clear();
            foreach (KeyValuePair<double, double> item in carData.mileageDataReference)
            {
                mileageDataReference.Add(item.Key, item.Value);
            }
            this.StoppedFuelConsumptionPerHour = carData.StoppedFuelConsumptionPerHour;
            this.StartStopSystem = carData.StartStopSystem;
            this.StartStopSystemLatencyInSeconds = carData.StartStopSystemLatencyInSeconds; 
        }


    }
}
