/*
 * Converts between miles per gallon and a metric consumption figure with one reciprocal formula
 * both ways, returning 0 for a zero input instead of dividing by zero.
 */
namespace Utils
{
    public static class ConvertFuelConsumption
    {
        public static double MPGtoMetric(double fuelConsumptionInMPG)
        {
            if(fuelConsumptionInMPG == 0)
            {
                return 0;
            }
            else
            {
                // 30 MPG gives 235.215 / 30 = 7.8405, and MetricToMPG(7.8405) gives 30 back.
                return 235.215 / fuelConsumptionInMPG;
            }
        }

        public static double MetricToMPG(double fuelConsumptionMetric)
        {
            if (fuelConsumptionMetric == 0)
            {
                return 0;
            }
            else
            {
                return 235.215 / fuelConsumptionMetric;
            }
        }
    }    
}
