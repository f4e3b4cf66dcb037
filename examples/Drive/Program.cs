// Plays the phone's part for one recorded drive: the app's start, the Start button, the GPS and
// the accelerometer, then shows what the main page shows.
// Usage: dotnet run --project examples/Drive -- drive.csv
// Each CSV line: seconds since the start, GPS speed in m/s, accelerometer Z in g.
using System;
using System.Device.Location;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Threading;
using EcoDriving.ViewModel;
using Microsoft.Devices.Sensors;

// As App.xaml's Locator resource and App.Application_Launching do.
var locator = new ViewModelLocator();
locator.Settings.Load();
MainViewModel main = locator.Main;
// The Start button, behind its trial check.
main.Start();

DateTimeOffset start = DateTimeOffset.Now;
foreach (string line in File.ReadLines(args[0]))
{
    string[] columns = line.Split(',');
    double seconds;
    if (!double.TryParse(columns[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        continue;
    DateTimeOffset timestamp = start.AddSeconds(seconds);
    float z = float.Parse(columns[2], CultureInfo.InvariantCulture);
    Accelerometer.Deliver(new AccelerometerReading { Timestamp = timestamp, Acceleration = new Vector3(0, 0, z) });
    double speed = double.Parse(columns[1], CultureInfo.InvariantCulture);
    GeoCoordinateWatcher.Deliver(new GeoPosition<GeoCoordinate>(timestamp, new GeoCoordinate { Speed = speed }));
}

// EcoDataStatus is the timer's last update: twice means one whole tick after the drive.
var ticks = new CountdownEvent(2);
main.PropertyChanged += (sender, e) => { if (e.PropertyName == "EcoDataStatus" && !ticks.IsSet) ticks.Signal(); };
ticks.Wait();

Console.WriteLine("Speed: {0:0.0}", main.Speed);
Console.WriteLine("Acceleration: {0:0.00}", main.Acceleration);
Console.WriteLine(main.EconomyText);
Console.WriteLine(main.EconomyFromStartText);
Console.WriteLine(main.DistanceText);
Console.WriteLine(main.FuelConsumedText);
Console.WriteLine(main.GPSStatus);
Console.WriteLine(main.AccelerometerStatus);
Console.Write(main.EcoDataStatus);

// The Stop button.
main.Stop();
