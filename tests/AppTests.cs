/*
 * Checks two app-level paths: an EconomySessionData survives a DataContractSerializer round trip,
 * as tombstoning needs, and the Ninject DesignTimeModule feeds the main page fixed design values
 * in place of the sensors.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using EcoDriving.Model;
using EcoDriving.Ninject;
using EcoDriving.ViewModel;
using Ninject;
using Xunit;

namespace EcoDriving.Tests
{
    public class AppTests
    {
        [Fact]
        public void Tombstoning_KeepsTheSessionWhole()
        {
            var session = new EconomySessionData();
            DateTimeOffset start = DateTimeOffset.Now;
            // The first two samples are 100 s apart at 36, and 36 km/h for 100 s is the 1 km that
            // the restored Distance must match to 9 places; the third, 60 s later at 0, adds no
            // distance.
            session.AddData(36, 8, start, false, 3);
            session.AddData(36, 8, start.AddSeconds(100), false, 3);
            session.AddData(0, 15.2, start.AddSeconds(160), false, 3);

            // Writes to memory and reads back from position 0, so each assertion compares the copy
            // with the original: status, fuel for the 1.1 argument and the last-movement time.
            var serializer = new DataContractSerializer(typeof(EconomySessionData));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, session);
            stream.Position = 0;
            var restored = (EconomySessionData)serializer.ReadObject(stream);

            Assert.Equal(session.Status, restored.Status);
            Assert.Equal(1, restored.Distance, 9);
            Assert.Equal(session.CalculateFuelConsumption(1.1), restored.CalculateFuelConsumption(1.1));
            Assert.Equal(session.lastMovementDateTimeOffset, restored.lastMovementDateTimeOffset);
        }

        [Fact]
        public void DesignTimeModule_GivesDesignValues()
        {
            MainViewModel main = new StandardKernel(new DesignTimeModule()).Get<MainViewModel>();
            Assert.IsType<EcoDataDesignTime>(main.EcoData);
            // The display properties are read only after a whole timer tick, so they show the
            // design data's values: 120 speed, 2 acceleration and the fixed texts.
            Phone.WaitTick(main);
            Assert.Equal(120, main.Speed);
            Assert.Equal(2m, main.Acceleration);
            Assert.Equal("Eco: 18.00", main.EconomyText);
            Assert.Equal("Avg. Eco: 9.00", main.EconomyFromStartText);
            Assert.Equal("Distance: 13.00 km", main.DistanceText);
            Assert.Equal("Fuel: 15.00 l", main.FuelConsumedText);
            Assert.Equal("GPS status: design time", main.GPSStatus);
            Assert.Equal("OK", main.EcoDataStatus);
        }
    }
}
