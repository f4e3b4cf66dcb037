using Utils;

namespace EcoDriving.Model.Cars
{
    public class CarDataPrius
    {
        /// <summary>
        /// Same imperial curve as the Wartburg preset; it differs only by having start/stop enabled
        /// and a lower stopped consumption.
        /// </summary>
        public static CarData GetCarData()
        {
            CarData car = new CarData();

            //StartStopSystem
            car.StartStopSystem = true;

            //StartStopSystemLatencyInSeconds
            car.StartStopSystemLatencyInSeconds = 3;

            //StoppedFuelConsumptionPerHour
            car.StoppedFuelConsumptionPerHour = 1.2;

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
