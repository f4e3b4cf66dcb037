/*
 * Builds the SUV preset: no start-stop, 3.3 litres per hour while idle, and an L/100 km table from
 * 0 to 130 km/h.
 */
namespace EcoDriving.Model.Cars
{
    public class CarDataSUV
    {

        public static CarData GetCarData()
        {
            CarData carData = new CarData();

            carData.StartStopSystem = false;
            carData.StartStopSystemLatencyInSeconds = 3;
            carData.StoppedFuelConsumptionPerHour = 3.3;


            carData.AddData(0, 16.0);//car stopped
            carData.AddData(10, 12.0);
            carData.AddData(20, 10.0);
            carData.AddData(60, 8);
            carData.AddData(70, 8.4);
            carData.AddData(80, 8.5);

            carData.AddData(90, 9.7);
            // 100 reads lower than 90, so 95 interpolates to 9.45 and the curve dips before rising
            // to 110.
            carData.AddData(100, 9.2);
            carData.AddData(110, 11.8);
            carData.AddData(120, 13.5);
            carData.AddData(130, 17);

            return carData;

        }

    }
}
