namespace EcoDriving.Model.Cars
{
    public class CarDataPuntoSx
    {
        /// <summary>
        /// Values are given directly in km/h and l/100 km; the 0 km/h entry gives the curve a point
        /// at standstill.
        /// </summary>
        public static CarData GetCarData()
        {
            CarData car = new CarData();
            car.StartStopSystem = false;
            car.StartStopSystemLatencyInSeconds = 3;
            car.StoppedFuelConsumptionPerHour = 0.8;
            car.AddData(0, 8);
            car.AddData(10, 6);
            car.AddData(20, 5);
            car.AddData(60, 4.2);
            car.AddData(70, 4.4);
            car.AddData(80, 4.5);
            car.AddData(90, 4.7);
            car.AddData(100, 5.2);
            car.AddData(110, 5.8);
            car.AddData(120, 6.5);
            car.AddData(130, 7);
            return car;
        }
    }
}
