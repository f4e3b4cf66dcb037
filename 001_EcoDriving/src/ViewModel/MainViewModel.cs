/*
 * Drives the main driving screen by polling an IEcoData source every 30 ms on the UI thread and
 * copying its readings into bindable properties. Readings are taken as metric (km/h, km, litres)
 * and converted to imperial units only here, at display time, when the shared configuration asks
 * for it. Start and Stop forward to the data source and then refresh the running flags. The trial
 * flag switches the start button's caption.
 */
using System;
using GalaSoft.MvvmLight;
using EcoDriving.Model;
using Microsoft.Devices.Sensors;
using System.Windows.Threading;
using Microsoft.Phone.Shell;
using Utils;

namespace EcoDriving.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        IEcoData ecoData;
        EcoDrivingConfiguration configuration;
        MainGaugesConfigViewModel mainGaugesConfigViewModel;

        public IEcoData EcoData
        {
            get
            {
                return ecoData;
            }
        }

        /// <summary>
        /// All three dependencies are supplied by the Ninject kernel. The timer starts right away
        /// and keeps polling whether or not ecoData has been started.
        /// </summary>
        public MainViewModel(IEcoData ecoData, EcoDrivingConfiguration configuration, MainGaugesConfigViewModel mainGaugesConfigViewModel)
        {
            this.ecoData = ecoData;
            this.configuration = configuration;
            this.mainGaugesConfigViewModel = mainGaugesConfigViewModel;
            timer = new DispatcherTimer();
            // 30 ms gives about 33 updates per second, and every tick raises PropertyChanged for
            // each display property it sets, even when the value hasn't changed.
            timer.Interval = TimeSpan.FromMilliseconds(30);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        DispatcherTimer timer;

        /// <summary>
        /// DispatcherTimer ticks through the dispatcher on the UI thread, so bound properties can
        /// be set here directly.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            // The reading is scaled by ten for the gauge, so 0.25 becomes 2.5.
            Acceleration = 10 * (decimal)ecoData.Acceleration;
            if (configuration.Units == UnitType.Metric)
            {
                Speed = ecoData.Speed;
            }
            else
            {
                Speed = ConvertSpeed.KMPHtoMPH(ecoData.Speed);
            }
            GPSStatus = "GPS status: " + ecoData.GPSStatus;
            AccelerometerStatus = "Accelerometer status: " + ecoData.AccelerometerStatus;
            if (configuration.Units == UnitType.Metric)
            {
                Economy = ecoData.Economy;
            }
            else
            {
                Economy = ConvertFuelConsumption.MetricToMPG(ecoData.Economy);
            }
            if (configuration.Units == UnitType.Metric)
            {
                // Two decimals in the current culture, so an economy of 5.678 shows as "Eco:
                // 5.68"; the imperial branch formats the converted MPG value the same way.
                EconomyText = String.Format("Eco: {0:0.00}", ecoData.Economy);
            }
            else
            {
                EconomyText = String.Format("Eco: {0:0.00}", ConvertFuelConsumption.MetricToMPG(ecoData.Economy));
            }
            if (configuration.Units == UnitType.Metric)
            {
                EconomyFromStart = ecoData.EconomyFromStart;
            }
            else
            {
                EconomyFromStart = ConvertFuelConsumption.MetricToMPG(ecoData.EconomyFromStart);
            }
            if (configuration.Units == UnitType.Metric)
            {
                EconomyFromStartText = String.Format("Avg. Eco: {0:0.00}", ecoData.EconomyFromStart);
            }
            else
            {
                EconomyFromStartText = String.Format("Avg. Eco: {0:0.00}", ConvertFuelConsumption.MetricToMPG(ecoData.EconomyFromStart));
            }
            if (configuration.Units == UnitType.Metric)
            {
                DistanceText = String.Format("Distance: {0:0.00} km", ecoData.Distance);
            }
            else
            {
                // ecoData.Distance is read in kilometres, and in this class it feeds only this
                // label.
                DistanceText = String.Format("Distance: {0:0.00} miles", ConvertDistance.KMtoMiles(ecoData.Distance));
            }
            if (configuration.Units == UnitType.Metric)
            {
                FuelConsumedText = String.Format("Fuel: {0:0.00} l", ecoData.FuelConsumed);
            }
            else
            {
                FuelConsumedText = String.Format("Fuel: {0:0.00} gallons", ConvertFuelQuantity.LITERStoGALLONS(ecoData.FuelConsumed));
            }
            EcoDataStatus = ecoData.Status;
        }

        #region Binded properties

        /// <summary>
        /// Changing this also raises StartBuyText because that caption is derived from it; true
        /// gives "Buy to start".
        /// </summary>
        bool isTrial = false;
        public Boolean IsTrial
        {
            get
            {
                return isTrial;
            }
            set
            {
                isTrial = value;
                RaisePropertyChanged("IsTrial");
                RaisePropertyChanged("StartBuyText");
            }
        }

        public String StartBuyText
        {
            get
            {
                if (IsTrial)
                {
                    return "Buy to start";
                }
                else
                {
                    return "Start";
                }
            }
        }

        private decimal acceleration;
        public decimal Acceleration
        {
            get
            {
                return acceleration;
            }
            set
            {
                acceleration = value;
                RaisePropertyChanged("Acceleration");
            }
        }

        /// <summary>
        /// Holds the economy already converted to the selected units; in this class the timer is
        /// its only writer.
        /// </summary>
        private double economy;
        public double Economy
        {
            get
            {
                return economy;
            }
            set
            {
                economy = value;
                RaisePropertyChanged("Economy");
            }
        }

        private double economyFromStart;
        public double EconomyFromStart
        {
            get
            {
                return economyFromStart;
            }
            set
            {
                economyFromStart = value;
                RaisePropertyChanged("EconomyFromStart");
            }
        }

        private String economyText;
        public String EconomyText
        {
            get
            {
                return economyText;
            }
            set
            {
                economyText = value;
                RaisePropertyChanged("EconomyText");
            }
        }

        private String economyFromStartText;
        public String EconomyFromStartText
        {
            get
            {
                return economyFromStartText;
            }
            set
            {
                economyFromStartText = value;
                RaisePropertyChanged("EconomyFromStartText");
            }
        }

        private String distanceText;
        public String DistanceText
        {
            get
            {
                return distanceText;
            }
            set
            {
                distanceText = value;
                RaisePropertyChanged("DistanceText");
            }
        }

        private String fuelConsumedText;
        public String FuelConsumedText
        {
            get
            {
                return fuelConsumedText;
            }
            set
            {
                fuelConsumedText = value;
                RaisePropertyChanged("FuelConsumedText");
            }
        }

        /// <summary>
        /// Km/h or mph, according to the units at the last tick, so a units switch shows here
        /// within about 30 ms.
        /// </summary>
        private double speed;
        public double Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
                RaisePropertyChanged("Speed");
            }
        }

        private String gPSStatus;
        public String GPSStatus
        {
            get
            {
                return gPSStatus;
            }
            set
            {
                gPSStatus = value;
                RaisePropertyChanged("GPSStatus");
            }
        }

        private String accelerometerStatus;
        public String AccelerometerStatus
        {
            get
            {
                return accelerometerStatus;
            }
            set
            {
                accelerometerStatus = value;
                RaisePropertyChanged("AccelerometerStatus");
            }
        }

        /// <summary>
        /// The injected gauge configuration, exposed so the main page can bind gauge visibility
        /// through this view model.
        /// </summary>
        public MainGaugesConfigViewModel GaugesConfig
        {
            get
            {
                return mainGaugesConfigViewModel;
            }
        }

        #endregion

        #region Commands implementation

        public void Start()
        {
            ecoData.Start();
            // Turns off the idle lock screen so the phone keeps running and showing readings while
            // it is driven with no touch input.
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            // IsRunning and IsNotRunning read ecoData live, but the timer doesn't raise them, so
            // the view refreshes them only through these notifications after Start and Stop.
            RaisePropertyChanged("IsRunning");
            RaisePropertyChanged("IsNotRunning");
        }

        public void Stop()
        {
            ecoData.Stop();
            RaisePropertyChanged("IsRunning");
            RaisePropertyChanged("IsNotRunning");
        }

        public Boolean IsRunning
        {
            get
            {
                return ecoData.IsRunning;
            }
        }

        /// <summary>
        /// The negation of IsRunning, for bindings that need the opposite flag.
        /// </summary>
        public Boolean IsNotRunning
        {
            get
            {
                return !ecoData.IsRunning;
            }
        }

        /// <summary>
        /// This initial text stays only until the first timer tick, about 30 ms after construction,
        /// replaces it with ecoData.Status.
        /// </summary>
        private string ecoDataStatus = "Eco data design time status";
        public string EcoDataStatus
        {
            get
            {
                return ecoDataStatus;
            }
            set
            {
                ecoDataStatus = value;
                RaisePropertyChanged("EcoDataStatus");
            }
        }

        #endregion
    }
}
