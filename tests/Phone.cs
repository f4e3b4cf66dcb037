using System;
using System.ComponentModel;
using System.Device.Location;
using System.Numerics;
using System.Threading;
using EcoDriving.ViewModel;
using Microsoft.Devices.Sensors;
using Xunit;

// The locator's kernel is static and its view models are singletons: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EcoDriving.Tests
{
    /// <summary>
    /// Plays the phone: the app's start, GPS fixes, accelerometer readings and the main page's timer.
    /// </summary>
    static class Phone
    {
        /// <summary>
        /// A new locator, as App.xaml's Locator resource makes it, with the units and the small car's
        /// curve that the tests expect.
        /// </summary>
        public static ViewModelLocator Launch(bool metric)
        {
            var locator = new ViewModelLocator();
            locator.Settings.IsUnitsMetric = metric;
            locator.Settings.LoadDefaultsSmallCar();
            return locator;
        }

        public static void Fix(DateTimeOffset start, double seconds, double metersPerSecond)
        {
            GeoCoordinateWatcher.Deliver(new GeoPosition<GeoCoordinate>(start.AddSeconds(seconds), new GeoCoordinate { Speed = metersPerSecond }));
        }

        public static void Reading(DateTimeOffset timestamp, float z)
        {
            Accelerometer.Deliver(new AccelerometerReading { Timestamp = timestamp, Acceleration = new Vector3(0, 0, z) });
        }

        /// <summary>
        /// EcoDataStatus is the timer's last update: seen twice, one whole tick has run since the call.
        /// </summary>
        public static void WaitTick(MainViewModel main)
        {
            var ticks = new CountdownEvent(2);
            PropertyChangedEventHandler handler = (sender, e) => { if (e.PropertyName == "EcoDataStatus" && !ticks.IsSet) ticks.Signal(); };
            main.PropertyChanged += handler;
            Assert.True(ticks.Wait(TimeSpan.FromSeconds(5)));
            main.PropertyChanged -= handler;
        }

        /// <summary>
        /// Start, then 100 s at 36 km/h and 100 s at 72 km/h: 3 km on the small car's curve.
        /// </summary>
        public static MainViewModel Drive(ViewModelLocator locator)
        {
            MainViewModel main = locator.Main;
            main.Start();
            DateTimeOffset start = DateTimeOffset.Now;
            Fix(start, 0, 10);
            Fix(start, 100, 10);
            Fix(start, 200, 20);
            WaitTick(main);
            return main;
        }
    }
}
