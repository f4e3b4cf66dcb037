/*
 * City Scape: Km 12 l/100
 * Road:Km 8.8 l/100
 * Highway: Km 6.9 l/100
 * Combined: Km 9.2 l/100
 * Combined MPG : 25.6
*/
namespace EcoDriving.Model.Cars
{
    /// <summary>
    /// Preset for a small car: the table maps km/h to L/100 km, and speeds between listed points
    /// are interpolated by CarData.
    /// </summary>
    public class CarDataPuntoSx
    {

        public static CarData GetCarData()
        {
            CarData carData = new CarData();

            // Without start-stop, every stopped interval counts as idling, so the 3-second latency
            // is never consulted.
            carData.StartStopSystem = false;
            carData.StartStopSystemLatencyInSeconds = 3;
            carData.StoppedFuelConsumptionPerHour = 1.1;


            carData.AddData(0, 15.2);//car stopped
            carData.AddData(10, 8.6);
            carData.AddData(20, 8.2);
            // There is no point between 20 and 50, so 30 km/h interpolates to 8.2 + 10/30 × 1.0 ≈
            // 8.53.
            carData.AddData(50, 9.2);
            carData.AddData(60, 9.2);
            carData.AddData(70, 9.2);

            carData.AddData(80, 9.5);
            carData.AddData(90, 10.2);
            carData.AddData(110, 11.2);
            carData.AddData(120, 12.7);


            return carData;

        }

    }
}
