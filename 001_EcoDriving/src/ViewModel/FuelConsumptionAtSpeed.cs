/*
 * Represents one speed and consumption pair, stored in metric units and shown in the units the
 * shared configuration selects. The factories build it from metric or imperial input, converting
 * imperial to metric once. The unit-aware getters convert back on each read. A Units change on the
 * configuration is re-raised as changes of both unit-aware properties, so bound views refresh.
 */
using EcoDriving.Model;
using System.ComponentModel;

namespace EcoDriving.ViewModel
{
    public class FuelConsumptionAtSpeed : INotifyPropertyChanged
    {
        public EcoDrivingConfiguration configuration;

        public FuelConsumptionAtSpeed(EcoDrivingConfiguration configuration)
        {
            this.configuration = configuration;
            this.configuration.PropertyChanged += new PropertyChangedEventHandler(configuration_PropertyChanged);
        }
        private FuelConsumptionAtSpeed()
        {
        }

        /// <summary>
        /// Only Units matters here; both derived properties change together because each depends on
        /// it.
        /// </summary>
        void configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Units")
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SpeedInActualUnits"));
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FuelConsumptionInActualUnits"));
            }
        }

        public double SpeedMetric { get; private set; }
        public double FuelConsumptionMetric { get; private set; }
        
        /// <summary>
        /// Metric returns the stored value; otherwise the km/h value is converted to mph on each
        /// read.
        /// </summary>
        public double SpeedInActualUnits
        {
            get
            {
                if (configuration.Units == UnitType.Metric)
                    return SpeedMetric;
                else
                    return Utils.ConvertSpeed.KMPHtoMPH(SpeedMetric);
            }
        }

        /// <summary>
        /// Same pattern as speed, converting L/100 km to MPG when the units are not metric.
        /// </summary>
        public double FuelConsumptionInActualUnits
        {
            get
            {
                if (configuration.Units == UnitType.Metric)
                    return FuelConsumptionMetric;
                else
                    return Utils.ConvertFuelConsumption.MetricToMPG(FuelConsumptionMetric);

            }
        }

        

        public static FuelConsumptionAtSpeed GetFromMetric(double speedMetric, double fuelConsumptionMetric, EcoDrivingConfiguration configuration)
        {
            var r = new FuelConsumptionAtSpeed(configuration);
            r.SpeedMetric = speedMetric;
            r.FuelConsumptionMetric = fuelConsumptionMetric;
            return r;
        }

        /// <summary>
        /// Imperial input is converted to metric once here, so the stored fields are always metric
        /// whichever factory was used.
        /// </summary>
        public static FuelConsumptionAtSpeed GetFromImperial(double speedImperial, double fuelConsumptionImperial, EcoDrivingConfiguration configuration)
        {
            var r = new FuelConsumptionAtSpeed(configuration);
            r.SpeedMetric = Utils.ConvertSpeed.MPHtoKMPH(speedImperial);
            r.FuelConsumptionMetric = Utils.ConvertFuelConsumption.MPGtoMetric(fuelConsumptionImperial);
            return r;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
