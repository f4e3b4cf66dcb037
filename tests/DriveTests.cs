/*
 * Drives the main page through the simulated phone and checks what it shows: the totals of a fixed
 * 3 km drive, the live speed and sensor statuses, totals frozen by Stop, imperial units, the
 * start-stop system's idle fuel and the car's fuel curve itself.
 */
using System;
using EcoDriving.Model;
using EcoDriving.Model.Cars;
using EcoDriving.ViewModel;
using Xunit;

namespace EcoDriving.Tests
{
    public class DriveTests
    {
        // Small car: 36 km/h uses 8.2 + 16/30 = 8.7333 l/100 km, 72 km/h 9.2 + 0.2 * 0.3 = 9.26.
        // 1 km at 8.7333 and 2 km at 9.26: 0.272533 l over 3 km, 9.0844 l/100 km.

        [Fact]
        public void Drive_AddsUpDistanceFuelAndAverageEconomy()
        {
            MainViewModel main = Phone.Drive(Phone.Launch(true));
            main.Stop();

            Assert.Equal("Distance: 3.00 km", main.DistanceText);
            Assert.Equal("Fuel: 0.27 l", main.FuelConsumedText);
            Assert.Equal("Avg. Eco: 9.08", main.EconomyFromStartText);
            Assert.Equal(9.0844, main.EconomyFromStart, 4);
            // Three fixes make three samples; the status text begins with that count and a
            // newline.
            Assert.StartsWith("Samples: 3\n", main.EcoDataStatus);
        }

        [Fact]
        public void LiveDisplay_FollowsLastFixAndStatuses()
        {
            MainViewModel main = Phone.Launch(true).Main;
            main.Start();
            Phone.WaitTick(main);
            Assert.Equal("GPS status: Initializing", main.GPSStatus);
            Assert.Equal("Accelerometer status: Initializing", main.AccelerometerStatus);

            DateTimeOffset now = DateTimeOffset.Now;
            // 20 m/s × 3.6 = 72 km/h, the speed of the class comment's 9.26 point; the reading's
            // 0.5 g comes back as the decimal Acceleration.
            Phone.Reading(now, 0.5f);
            Phone.Fix(now, 0, 20);
            Phone.WaitTick(main);
            Assert.Equal(72, main.Speed, 6);
            Assert.Equal(0.5m, main.Acceleration);
            Assert.Equal("Eco: 9.26", main.EconomyText);
            Assert.Equal("GPS status: Ready", main.GPSStatus);
            Assert.Equal("Accelerometer status: Ready", main.AccelerometerStatus);

            // The status texts are read only after a tick that follows Stop.
            main.Stop();
            Phone.WaitTick(main);
            Assert.Equal("GPS status: Stopped", main.GPSStatus);
            Assert.Equal("Accelerometer status: Stopped", main.AccelerometerStatus);
        }

        [Fact]
        public void Stop_KeepsTotalsAndIgnoresLaterFixes()
        {
            MainViewModel main = Phone.Drive(Phone.Launch(true));
            main.Stop();
            Assert.False(main.IsRunning);
            Assert.True(main.IsNotRunning);

            // A fix at 300 s and 20 m/s would add 100 s × 20 m/s = 2 km if it were counted; the
            // totals must stay at 3 km and three samples.
            Phone.Fix(DateTimeOffset.Now, 300, 20);
            Phone.WaitTick(main);
            Assert.Equal("Distance: 3.00 km", main.DistanceText);
            Assert.Equal("Fuel: 0.27 l", main.FuelConsumedText);
            Assert.StartsWith("Samples: 3\n", main.EcoDataStatus);
        }

        [Fact]
        public void ImperialUnits_OnTheMainPage()
        {
            MainViewModel main = Phone.Drive(Phone.Launch(false));
            main.Stop();

            // Worked numbers: 72 / 1.609344 = 44.7387 mph; 235.215 / 9.26 = 25.40 and 235.215 /
            // 9.0844 = 25.89 mpg; 3 / 1.609344 = 1.86 miles; 0.272533 l / 3.785411784 = 0.07
            // gallons.
            Assert.Equal(44.7387, main.Speed, 4);
            Assert.Equal("Eco: 25.40", main.EconomyText);
            Assert.Equal("Avg. Eco: 25.89", main.EconomyFromStartText);
            Assert.Equal("Distance: 1.86 miles", main.DistanceText);
            Assert.Equal("Fuel: 0.07 gallons", main.FuelConsumedText);
        }

        /// <summary>
        /// 1 km at 36 km/h costs 8.7333 l/100 km × 1 km = 0.0873 l; with the system on, idle fuel
        /// counts only for the 3 s latency, 0.0873 + 0.03 = 0.117, shown as 0.12; with it off, all
        /// 10 s count, 0.0873 + 0.10 = 0.187, shown as 0.19, and the stop time grows from 3 to 10
        /// s.
        /// </summary>
        [Theory]
        [InlineData(true, "Fuel: 0.12 l", "Stop time: 00:00:03\n")]
        [InlineData(false, "Fuel: 0.19 l", "Stop time: 00:00:10\n")]
        public void StartStopSystem_EndsIdleFuelAfterLatency(bool startStop, string fuel, string stopTime)
        {
            ViewModelLocator locator = Phone.Launch(true);
            locator.Settings.StartStopSystemEnabled = startStop;
            locator.Settings.StartStopSystemLatencyInSeconds = 3;
            locator.Settings.StoppedFuelConsumptionPerHour = 36;
            MainViewModel main = locator.Main;
            main.Start();

            // 1 km at 36 km/h, then 10 s standing still: 36 l/h is 0.01 l a second.
            DateTimeOffset start = DateTimeOffset.Now;
            Phone.Fix(start, 0, 10);
            Phone.Fix(start, 100, 10);
            for (int second = 101; second <= 110; second++)
                Phone.Fix(start, second, 0);
            Phone.WaitTick(main);
            main.Stop();

            Assert.Equal(fuel, main.FuelConsumedText);
            Assert.Contains(stopTime, main.EcoDataStatus);
        }

        [Fact]
        public void FuelCurve_InterpolatesAndAddsAcceleration()
        {
            CarData car = CarDataPuntoSx.GetCarData();
            // The curve is linear between its points: the tests' numbers fit 8.2 at 20 km/h and
            // 9.2 at 50, so 30 km/h lies a third of the way, 8.2 + 1/3 = 8.5333.
            Assert.Equal(8.6, car.CalculateFuelConsumption(10, 0));
            Assert.Equal(8.5333, car.CalculateFuelConsumption(30, 0), 4);
            Assert.Equal(12.7, car.CalculateFuelConsumption(200, 0));
            // At standstill acceleration counts for nothing.
            Assert.Equal(15.2, car.CalculateFuelConsumption(0, 0.5));
            // Against the 8.5333 base, 0.25 g adds nothing, 0.5 g adds 2 and −0.2 g adds 10.
            Assert.Equal(8.5333, car.CalculateFuelConsumption(30, 0.25), 4);
            Assert.Equal(10.5333, car.CalculateFuelConsumption(30, 0.5), 4);
            Assert.Equal(18.5333, car.CalculateFuelConsumption(30, -0.2), 4);
            // A CarData with no curve gives 0 rather than throwing, and so does the eco score of
            // an empty session.
            Assert.Equal(0, new CarData().CalculateFuelConsumption(30, 0));
            Assert.Equal(0, new EconomySessionData().CalculateEcoScore(1.1));
        }
    }
}
