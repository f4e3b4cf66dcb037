/*
 * Checks the Utils helpers against fixed expectations: unit conversions as known value pairs, a
 * one-way formatting converter, and a speedometer and low-pass accelerometer fed readings by hand
 * to show which ones update state and which are dropped. The logger test checks only that stopping
 * leaves an XML file in isolated storage.
 */
using System;
using System.Device.Location;
using System.Globalization;
using System.IO.IsolatedStorage;
using Utils;
using Utils.Accelerometers;
using Utils.IValueConverters;
using Utils.Speedometers;
using Xunit;

namespace EcoDriving.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void Conversions_KnownPairs()
        {
            // Each pair is checked both ways, and the reverse inputs must map back to the round
            // number to nine places.
            Assert.Equal(96.56, ConvertSpeed.MPHtoKMPH(60), 2);
            Assert.Equal(60, ConvertSpeed.KMPHtoMPH(96.56064), 9);
            Assert.Equal(7.84, ConvertFuelConsumption.MPGtoMetric(30), 2);
            Assert.Equal(30, ConvertFuelConsumption.MetricToMPG(7.8405), 9);
            // A zero input yields zero rather than the infinity a reciprocal would give.
            Assert.Equal(0, ConvertFuelConsumption.MPGtoMetric(0));
            Assert.Equal(0, ConvertFuelConsumption.MetricToMPG(0));
            Assert.Equal(62.14, ConvertDistance.KMtoMiles(100), 2);
            Assert.Equal(100, ConvertDistance.MILEStoKM(62.1371192237), 9);
            Assert.Equal(37.85, ConvertFuelQuantity.GALLONStoLITERS(10), 2);
            Assert.Equal(10, ConvertFuelQuantity.LITERStoGALLONS(37.85411784), 9);
        }

        [Fact]
        public void DecimalToStringConverter_FormatsOneWay()
        {
            var converter = new DecimalToStringConverter();
            // The parameter acts as a format string, so 72.46 rounds to one decimal, giving
            // "72.5".
            Assert.Equal("72.5", converter.Convert(72.46, typeof(string), "{0:0.0}", CultureInfo.InvariantCulture));
            // Without a format, the value's own ToString result is expected.
            Assert.Equal(42.ToString(), converter.Convert(42, typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Throws<NotSupportedException>(() => converter.ConvertBack("42", typeof(double), null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void Speedometer_TakesFreshFixesWithSpeed()
        {
            var speedometer = new Speedometer();
            SpeedEventArgs changed = null;
            speedometer.SpeedChanged += (sender, e) => changed = e;
            speedometer.Start();
            Assert.Equal("Initializing", speedometer.GPSStatus);

            DateTimeOffset now = DateTimeOffset.Now;
            GeoCoordinateWatcher.Deliver(new GeoPosition<GeoCoordinate>(now, new GeoCoordinate { Speed = 10 }));
            // 10 m/s times 3.6 gives 36 km/h, and the event carries the fix's timestamp.
            Assert.Equal(36, speedometer.Speed);
            Assert.Equal(now, changed.Timestamp);
            Assert.Equal("Ready", speedometer.GPSStatus);

            changed = null;
            // A fix with no speed set and one 21 seconds old are both dropped, so no event fires
            // and the speed stays at 36.
            GeoCoordinateWatcher.Deliver(new GeoPosition<GeoCoordinate>(now, new GeoCoordinate()));
            GeoCoordinateWatcher.Deliver(new GeoPosition<GeoCoordinate>(now.AddSeconds(-21), new GeoCoordinate { Speed = 20 }));
            Assert.Null(changed);
            Assert.Equal(36, speedometer.Speed);

            speedometer.Stop();
            Assert.Equal("Stopped", speedometer.GPSStatus);
        }

        [Fact]
        public void Logger_StopSavesTheLogAsXml()
        {
            new Logger().Stop();
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                Assert.NotEmpty(store.GetFileNames("*.xml"));
        }

        [Fact]
        public void LowPassAccelerometer_MovesTenPercentOnFreshReadings()
        {
            var accelerometer = new LowPassAccelerometer();
            accelerometer.Start();
            DateTimeOffset now = DateTimeOffset.Now;
            // Each fresh reading moves the value a tenth of the way to the target: 0 to 0.1, then
            // 0.1 + 0.1 × 0.9 = 0.19.
            Phone.Reading(now, 1);
            Phone.Reading(now, 1);
            Assert.Equal(0.19, accelerometer.Acceleration, 9);
            // A reading two seconds old is ignored, leaving 0.19.
            Phone.Reading(now.AddSeconds(-2), 1);
            Assert.Equal(0.19, accelerometer.Acceleration, 9);
            accelerometer.Stop();
            Assert.True(accelerometer.Stopped);
        }
    }
}
