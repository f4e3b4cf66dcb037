/*
 * Supplies fixed sample readings through IEcoData so views show plausible numbers in the designer.
 * Start and Stop do nothing, and IsRunning stays false.
 */
using EcoDriving.Model;

namespace EcoDriving.Model
{
    public class EcoDataDesignTime : IEcoData
    {
        EcoDrivingConfiguration configuration;

        /// <summary>
        /// The configuration is stored but nothing here reads it. Speed, GPSStatus and Acceleration
        /// are set once here and never change.
        /// </summary>
        public EcoDataDesignTime(EcoDrivingConfiguration configuration)
        {
            this.configuration = configuration;
            Speed = 120;
            GPSStatus = "design time";
            Acceleration = 0.2f;

            

        }
        public string GPSStatus { get; private set; }
        public string AccelerometerStatus { get { return "Design time"; } }

        public double Speed { get; private set; }
        public float Acceleration { get; private set; }

        public double Economy { get { return 18; } }

        public double EconomyFromStart { get { return 9; } }

        public double Distance { get { return 13; } }

        public double FuelConsumed { get { return 15; } }

        public string Status { get { return "OK"; } }

        public void Start() { }
        public void Stop() { }
        public bool IsRunning { get { return false; } }
    }
}
