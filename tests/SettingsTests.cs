/*
 * Checks the settings through SettingsViewModel: the trial text on the main page, unit switching
 * of the fuel-curve rows and its saving, adding, replacing and deleting curve points in either
 * unit, the start-stop fields' checks and conversion, the car presets, and reading saved settings
 * back at launch. Each test starts from Phone.Launch, so from the small car's curve in metric, and
 * the tests that switch to imperial switch back at their end.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using EcoDriving.Model;
using EcoDriving.Model.Cars;
using EcoDriving.ViewModel;
using Utils;
using Xunit;

namespace EcoDriving.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Single throws unless exactly one row has that metric speed, so a duplicate row left by
        /// AddSpeed would also fail the lookup.
        /// </summary>
        static FuelConsumptionAtSpeed Row(SettingsViewModel settings, double speedMetric)
        {
            return settings.FuelConsumption.Single(row => row.SpeedMetric == speedMetric);
        }

        /// <summary>
        /// Compares against a preset's CarData: the curve of the car behind the rows, sorted by
        /// speed; the rows' speeds in order; and the three start-stop settings. The car is reached
        /// through the first row, so FuelConsumption must not be empty.
        /// </summary>
        static void AssertCar(SettingsViewModel settings, CarData expected)
        {
            CarData car = settings.FuelConsumption[0].configuration.carData;
            Assert.Equal(expected.mileageDataReference.OrderBy(p => p.Key), car.mileageDataReference.OrderBy(p => p.Key));
            Assert.Equal(expected.mileageDataReference.Keys.OrderBy(k => k), settings.FuelConsumption.Select(row => row.SpeedMetric));
            Assert.Equal(expected.StartStopSystem, settings.StartStopSystemEnabled);
            Assert.Equal(expected.StartStopSystemLatencyInSeconds, settings.StartStopSystemLatencyInSeconds);
            Assert.Equal(expected.StoppedFuelConsumptionPerHour, settings.StoppedFuelConsumptionPerHour);
        }

        [Fact]
        public void Trial_AsksToBuyBeforeStart()
        {
            MainViewModel main = Phone.Launch(true).Main;
            string changed = null;
            // Records the text at each StartBuyText notification, so the asserts also prove that
            // setting IsTrial raises it.
            main.PropertyChanged += (sender, e) => { if (e.PropertyName == "StartBuyText") changed = main.StartBuyText; };

            main.IsTrial = true;
            Assert.Equal("Buy to start", changed);
            main.IsTrial = false;
            Assert.Equal("Start", changed);
        }

        [Fact]
        public void Units_ChangeTheRowsAndAreSaved()
        {
            SettingsViewModel settings = Phone.Launch(true).Settings;
            FuelConsumptionAtSpeed row = Row(settings, 20);
            Assert.Equal(20, row.SpeedInActualUnits);
            string changed = null;
            row.PropertyChanged += (sender, e) => changed = e.PropertyName;

            // 20 km/h / 1.609344 = 12.4274 mph, and the curve's 8.2 l/100 km there becomes 235.215
            // / 8.2 = 28.6848 mpg; the row's last notification is for its fuel value, and the unit
            // reaches the settings store without the test calling Save.
            settings.IsUnitsImperial = true;
            Assert.False(settings.IsUnitsMetric);
            Assert.Equal(12.4274, row.SpeedInActualUnits, 4);
            Assert.Equal(28.6848, row.FuelConsumptionInActualUnits, 4);
            Assert.Equal("FuelConsumptionInActualUnits", changed);
            Assert.Equal(UnitType.Imperial, IsolatedStorageSettings.ApplicationSettings["units"]);
            // Puts metric back, because ApplicationSettings is one shared instance for the whole
            // process, and Save writes it to isolated storage for later runs.
            settings.IsUnitsMetric = true;
        }

        [Fact]
        public void FuelCurve_AddReplaceAndDelete()
        {
            SettingsViewModel settings = Phone.Launch(true).Settings;
            CarData car = settings.FuelConsumption[0].configuration.carData;

            // The second AddSpeed at 35 replaces the value instead of adding a row; the row is
            // sorted between 20 and 50, and the car's curve holds 7.5.
            settings.AddSpeed(35, 8);
            settings.AddSpeed(35, 7.5);
            Assert.Equal(new double[] { 0, 10, 20, 35, 50 }, settings.FuelConsumption.Take(5).Select(row => row.SpeedInActualUnits));
            Assert.Equal(7.5, Row(settings, 35).FuelConsumptionInActualUnits);
            Assert.Equal(7.5, car.mileageDataReference[35]);

            settings.IsUnitsImperial = true;
            // In imperial, AddSpeed takes mph and mpg: 55 mph is stored under MPHtoKMPH(55), just
            // after the 80 km/h row, and 35 mpg as 235.215 / 35 l/100 km; the second call again
            // replaces the first.
            settings.AddSpeed(55, 30);
            settings.AddSpeed(55, 35);
            FuelConsumptionAtSpeed added = Row(settings, ConvertSpeed.MPHtoKMPH(55));
            Assert.Equal(12, settings.FuelConsumption.Count);
            Assert.Equal(settings.FuelConsumption.IndexOf(Row(settings, 80)) + 1, settings.FuelConsumption.IndexOf(added));
            Assert.Equal(55, added.SpeedInActualUnits, 9);
            Assert.Equal(35, added.FuelConsumptionInActualUnits, 9);
            Assert.Equal(235.215 / 35, car.mileageDataReference[added.SpeedMetric], 9);

            // DeleteSpeed removes the point from the car's curve and the row from the list.
            settings.DeleteSpeed(added);
            Assert.False(car.mileageDataReference.ContainsKey(added.SpeedMetric));
            Assert.DoesNotContain(added, settings.FuelConsumption);
            settings.IsUnitsMetric = true;
        }

        [Fact]
        public void StartStopSettings_RefuseNegativesAndStoreLitres()
        {
            SettingsViewModel settings = Phone.Launch(true).Settings;
            // A null switch state shows as Disabled.
            settings.StartStopSystemEnabled = null;
            Assert.Equal("Disabled", settings.StartStopSystemToggleContent);
            settings.StartStopSystemEnabled = true;
            Assert.Equal("Enabled", settings.StartStopSystemToggleContent);

            // A negative value throws a plain Exception and keeps the previous value, here the
            // small car's 3 s and 1.1 l/h.
            Assert.Equal("Invalid value!", Assert.Throws<Exception>(() => settings.StartStopSystemLatencyInSeconds = -1).Message);
            Assert.Equal("Invalid value!", Assert.Throws<Exception>(() => settings.StoppedFuelConsumptionPerHour = -1).Message);
            Assert.Equal(3, settings.StartStopSystemLatencyInSeconds);
            Assert.Equal(1.1, settings.StoppedFuelConsumptionPerHour);

            settings.IsUnitsImperial = true;
            // Entered in imperial, 1 gallon per hour is kept as 3.785411784 litres, which the
            // metric view then shows.
            settings.StoppedFuelConsumptionPerHour = 1;
            settings.IsUnitsMetric = true;
            Assert.Equal(3.785411784, settings.StoppedFuelConsumptionPerHour, 9);
        }

        [Fact]
        public void Presets_ReplaceTheCarData()
        {
            SettingsViewModel settings = Phone.Launch(true).Settings;
            // The custom 35 km/h point must not survive: each preset replaces the whole curve and
            // the start-stop settings with those of its car.
            settings.AddSpeed(35, 8);
            settings.LoadDefaultsHybrid();
            AssertCar(settings, CarDataPrius.GetCarData());
            settings.LoadDefaultsSUV();
            AssertCar(settings, CarDataSUV.GetCarData());
            settings.LoadDefaultsSmallCar();
            AssertCar(settings, CarDataPuntoSx.GetCarData());
        }

        [Fact]
        public void SavedSettings_ComeBackAtLaunch()
        {
            SettingsViewModel saved = Phone.Launch(true).Settings;
            saved.LoadDefaultsSUV();
            saved.AddSpeed(33, 7.7);
            saved.IsUnitsImperial = true;

            // A new locator with Load, as at the app's start; ApplicationSettings is the same Lazy
            // instance within one process, so Load sees what the first locator stored there.
            SettingsViewModel launched = new ViewModelLocator().Settings;
            launched.Load();
            Assert.True(launched.IsUnitsImperial);
            // The custom 33 km/h point and the SUV's 16.0 at standstill come back, in 12 rows.
            Assert.Equal(7.7, Row(launched, 33).FuelConsumptionMetric);
            Assert.Equal(16.0, Row(launched, 0).FuelConsumptionMetric);
            Assert.Equal(12, launched.FuelConsumption.Count);
            launched.IsUnitsMetric = true;
        }
    }
}
