/*
 * Builds a CarData profile for one car model: a fuel rate while stopped and nine
 * speed-to-consumption points. Each point is given in miles per hour and miles per gallon and
 * converted to metric before it is stored, so the CarData holds only metric values.
 */
using Utils;

namespace EcoDriving.Model.Cars
{
    public class CarDataWartburg353W
    {
        public static CarData GetCarData()
        {
            // Each call builds a new CarData, so edits to one returned copy don't reach any other.
            CarData car = new CarData();

            //while stopped
            car.StoppedFuelConsumptionPerHour = 8;

            //running
            car.AddData(ConvertSpeed.MPHtoKMPH(20), ConvertFuelConsumption.MPGtoMetric(100));
            car.AddData(ConvertSpeed.MPHtoKMPH(25), ConvertFuelConsumption.MPGtoMetric(100));
            car.AddData(ConvertSpeed.MPHtoKMPH(40), ConvertFuelConsumption.MPGtoMetric(80));
            car.AddData(ConvertSpeed.MPHtoKMPH(50), ConvertFuelConsumption.MPGtoMetric(66));
            car.AddData(ConvertSpeed.MPHtoKMPH(60), ConvertFuelConsumption.MPGtoMetric(62));
            car.AddData(ConvertSpeed.MPHtoKMPH(65), ConvertFuelConsumption.MPGtoMetric(55));
            car.AddData(ConvertSpeed.MPHtoKMPH(70), ConvertFuelConsumption.MPGtoMetric(53));
            car.AddData(ConvertSpeed.MPHtoKMPH(75), ConvertFuelConsumption.MPGtoMetric(49));
            car.AddData(ConvertSpeed.MPHtoKMPH(80), ConvertFuelConsumption.MPGtoMetric(40));

            return car;
        }
    }
}
