/*
 * Backs the settings page with an editable table of fuel consumption at given speeds and with the
 * car and unit settings, all kept in the shared EcoDrivingConfiguration. The table is an
 * ObservableCollection sorted by metric speed and mirrored in the configuration's
 * speed-to-consumption map, and each edit writes to both and then saves. Unit-dependent values are
 * converted between metric storage and imperial display at the property boundary. The reload and
 * preset methods rebuild the table from the configuration before refreshing the bound properties.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using EcoDriving.Model;
using System.Collections.ObjectModel;
using Utils;
using System.Windows;

namespace EcoDriving.ViewModel
{
    public class SettingsViewModel:ViewModelBase
    {
        IEcoData ecoData;
        EcoDrivingConfiguration configuration;
        #region Contructor and related methods

        /// <summary>
        /// The collection must exist before FillObservableCollectionFromModel runs, because that
        /// method clears it first.
        /// </summary>
        public SettingsViewModel(IEcoData ecoData, EcoDrivingConfiguration configuration)
        {
            this.ecoData = ecoData;
            this.configuration = configuration;
            configuration.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(configuration_PropertyChanged);
            this.FuelConsumption = new ObservableCollection<FuelConsumptionAtSpeed>();
            FillObservableCollectionFromModel(configuration);
        }

        /// <summary>
        /// Only a change named Units matters here: it flips the visibility pair and re-reads the
        /// stopped consumption, whose shown value depends on the units.
        /// </summary>
        void configuration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Units")
            {
                RaisePropertyChanged("MetricVisible");
                RaisePropertyChanged("ImperialVisible");
                RaisePropertyChanged("StoppedFuelConsumptionPerHour");
            }
        }

        public Visibility MetricVisible
        {
            get
            {
                if (configuration.Units == UnitType.Metric)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility ImperialVisible
        {
            get
            {
                if (configuration.Units == UnitType.Imperial)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Rebuilds the list from the configuration's map and inserts each entry in speed order, so
        /// the table is sorted whatever order the map enumerates in.
        /// </summary>
        void FillObservableCollectionFromModel(EcoDrivingConfiguration configuration)
        {
            this.FuelConsumption.Clear();
            foreach (KeyValuePair<double, double> speedAndMileage in configuration.carData.mileageDataReference)
            {
                WstawWOdpowiednieMiejsce(FuelConsumptionAtSpeed.GetFromMetric(speedAndMileage.Key, speedAndMileage.Value, configuration));
            }
        }

        /// <summary>
        /// Inserts the row before the first row with a higher metric speed, or appends it when none
        /// is higher, so the list stays ascending as long as it already was. Example: with rows at
        /// 30, 50 and 80, a new 60 goes in at index 2, before 80, and a new 90 is appended; an
        /// equal speed goes after the existing row.
        /// </summary>
        void WstawWOdpowiednieMiejsce(FuelConsumptionAtSpeed newFuelConsumptionAtSpeed)
        {
            foreach (FuelConsumptionAtSpeed fuelConsumptionAtSpeed in FuelConsumption)
            {
                if (fuelConsumptionAtSpeed.SpeedMetric > newFuelConsumptionAtSpeed.SpeedMetric)
                {
                    FuelConsumption.Insert(FuelConsumption.IndexOf(fuelConsumptionAtSpeed), newFuelConsumptionAtSpeed);
                    return;
                }
            }

            FuelConsumption.Add(newFuelConsumptionAtSpeed);
        }

        #endregion

        #region Data manipulation methods

        /// <summary>
        /// Removes the row from the view and the matching map entry, found by its metric speed,
        /// then persists the change.
        /// </summary>
        public void DeleteSpeed(FuelConsumptionAtSpeed fuelConsumptionAtSpeed)
        {
            FuelConsumption.Remove(fuelConsumptionAtSpeed);
            configuration.carData.mileageDataReference.Remove(fuelConsumptionAtSpeed.SpeedMetric);
            configuration.Save();
        }

        /// <summary>
        /// Speed and consumption arrive in the units currently selected; an existing row with the
        /// same metric speed is replaced rather than duplicated.
        /// </summary>
        public void AddSpeed(double speed, double fuelConsumption)
        {
            FuelConsumptionAtSpeed newFuelConsumptionAtSpeed;
            if (configuration.Units == UnitType.Metric)
            {
                newFuelConsumptionAtSpeed = FuelConsumptionAtSpeed.GetFromMetric(speed, fuelConsumption, configuration);
            }
            else
            {
                newFuelConsumptionAtSpeed = FuelConsumptionAtSpeed.GetFromImperial(speed, fuelConsumption, configuration);
            }

            // The break is needed because DeleteSpeed removes from FuelConsumption, and going on
            // with the foreach after that would throw on the modified collection. Removing first
            // also leaves one map entry per metric speed before the Add below.
            foreach (FuelConsumptionAtSpeed fcas in FuelConsumption)
            {
                if (fcas.SpeedMetric == newFuelConsumptionAtSpeed.SpeedMetric)
                {
                    DeleteSpeed(fcas);
                    break;
                }
            }

            // The map is keyed and stored in metric, whatever units the values were typed in.
            configuration.carData.mileageDataReference.Add(newFuelConsumptionAtSpeed.SpeedMetric, newFuelConsumptionAtSpeed.FuelConsumptionMetric);
            WstawWOdpowiednieMiejsce(newFuelConsumptionAtSpeed);
            configuration.Save();
        }

        #endregion

        public ObservableCollection<FuelConsumptionAtSpeed> FuelConsumption { get; private set; }

        public Boolean IsUnitsMetric
        {
            get
            {
                return (configuration.Units == UnitType.Metric);
            }
            set
            {
                // Setting false selects Imperial; this property and IsUnitsImperial both write the
                // single Units value and save it at once.
                configuration.Units = (value ? UnitType.Metric : UnitType.Imperial);
                RaisePropertyChanged("IsUnitsMetric");
                configuration.Save();
            }
        }

        public Boolean IsUnitsImperial
        {
            get
            {
                return (configuration.Units == UnitType.Imperial);
            }
            set
            {
                configuration.Units = (value ? UnitType.Imperial : UnitType.Metric);
                RaisePropertyChanged("IsUnitsImperial");
                configuration.Save();
            }
        }

        #region Start/Stop system

        public Boolean? StartStopSystemEnabled
        {
            get
            {
                return configuration.carData.StartStopSystem;
            }
            set
            {
                // Null is stored as false, so the car data holds only true or false; an
                // indeterminate toggle disables the system.
                configuration.carData.StartStopSystem = value ?? false;
                RaisePropertyChanged("StartStopSystemEnabled");
                RaisePropertyChanged("StartStopSystemToggleContent");
                configuration.Save();
            }
        }

        public String StartStopSystemToggleContent
        {
            get
            {
                // Compared with true because the property is nullable, so null reads as Disabled.
                return StartStopSystemEnabled == true ? "Enabled" : "Disabled";
            }
        }

        public int StartStopSystemLatencyInSeconds
        {
            get
            {
                return configuration.carData.StartStopSystemLatencyInSeconds;
            }
            set
            {
                // A negative value throws before anything is stored or saved, so the car data
                // keeps its previous value; zero is accepted.
                if (value < 0)
                    throw new Exception("Invalid value!");
                configuration.carData.StartStopSystemLatencyInSeconds = value;
                RaisePropertyChanged("StartStopSystemLatencyInSeconds");
                configuration.Save();
            }
        }

        public Double StoppedFuelConsumptionPerHour
        {
            get
            {
                // The car data holds litres per hour, and imperial display shows the gallons
                // conversion; the setter converts back with GALLONStoLITERS, so an imperial entry
                // is saved in litres.
                if (IsUnitsMetric)
                    return configuration.carData.StoppedFuelConsumptionPerHour;
                else
                    return ConvertFuelQuantity.LITERStoGALLONS(configuration.carData.StoppedFuelConsumptionPerHour);
            }
            set
            {
                // The check runs before any conversion, so a negative number in either unit throws
                // and nothing is saved.
                if (value < 0)
                    throw new Exception("Invalid value!");
                if (IsUnitsMetric)
                    configuration.carData.StoppedFuelConsumptionPerHour = value;
                else
                    configuration.carData.StoppedFuelConsumptionPerHour = ConvertFuelQuantity.GALLONStoLITERS(value);
                RaisePropertyChanged("StoppedFuelConsumptionPerHour");
                configuration.Save();
            }
        }

        #endregion

        /// <summary>
        /// Reloads the saved configuration, rebuilds the table from it and notifies the car-data
        /// properties; the three preset methods below follow the same three steps.
        /// </summary>
        public void Load()
        {
            configuration.Load();
            FillObservableCollectionFromModel(configuration);
            RaiseAllPropertiesChanged();
        }

        public void LoadDefaultsSmallCar()
        {
            configuration.LoadDefaultsSmallCar();
            FillObservableCollectionFromModel(configuration);
            RaiseAllPropertiesChanged();
        }

        public void LoadDefaultsHybrid()
        {
            configuration.LoadDefaultsHybrid();
            FillObservableCollectionFromModel(configuration);
            RaiseAllPropertiesChanged();
        }

        public void LoadDefaultsSUV()
        {
            configuration.LoadDefaultsSUV();
            FillObservableCollectionFromModel(configuration);
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Covers only properties derived from the car data; the table updates through its own
        /// collection notifications, and the unit properties aren't raised here.
        /// </summary>
        void RaiseAllPropertiesChanged()
        {
            RaisePropertyChanged("StartStopSystemLatencyInSeconds");
            RaisePropertyChanged("StoppedFuelConsumptionPerHour");
            RaisePropertyChanged("StartStopSystemEnabled");
            RaisePropertyChanged("StartStopSystemToggleContent");
        }

    }
}
