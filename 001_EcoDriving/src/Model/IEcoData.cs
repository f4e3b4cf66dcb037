/*
 * Declares read-only driving readings (sensor status strings, speed, acceleration, economy,
 * distance, fuel consumed, overall status) alongside Start, Stop and an IsRunning flag for
 * implementers to provide.
 */
namespace EcoDriving.Model
{
    public interface IEcoData
    {
        string GPSStatus { get; }

        string AccelerometerStatus { get; }

        double Speed { get; }

        float Acceleration { get; }

        double Economy { get; }

        double EconomyFromStart { get; }

        double Distance { get; }

        double FuelConsumed { get; }

        string Status { get; }

        void Start();

        void Stop();

        bool IsRunning { get; }
    }
}
