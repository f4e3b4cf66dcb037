namespace EcoDriving.Model.Cars
{
    /// <summary>
    /// Hybrid curve; start-stop means idle fuel stops counting 3 s after the last movement.
    /// </summary>
    public class CarDataPrius
    {

        public static CarData GetCarData()
        {
            CarData carData = new CarData();

            carData.StartStopSystem = true;
            carData.StartStopSystemLatencyInSeconds = 3;
            // 15 * 0.21 = 3.15 L/h.
            carData.StoppedFuelConsumptionPerHour = 15 * 0.21;


            // Values are precomputed; the trailing comments show the expressions they came from.
            // Points are added in ascending speed, but lookup does not depend on insertion order.
            carData.AddData(0, 5.2233);//car stopped (130 / 121.8  * 4.878) * 0.291976;
            carData.AddData(10, 3.7695);//(130/134.8 * 3.253)*0.279076;
            carData.AddData(20, 4.2528); //(130/129.5 * 4.048) * 0.276876;
            carData.AddData(30, 5.7085); //(130 / 123.2 * 5.41) * 0.244576;
            carData.AddData(40, 5.4); // (130 / 131.2  * 5.207) * 0.293076;
            carData.AddData(50, 5.3691); //(130 / 122.1  * 5.033) * 0.289076;
            carData.AddData(60, 5.4279); // (130 / 128.4  * 5.362) * 0.298776;
            carData.AddData(70, 5.4281); // (130 / 127.8  * 5.412) * 0.287476;
            carData.AddData(80, 5.1632); //(130 / 122.5 * 4.919) * 0.296376;
            carData.AddData(90, 5.1667); //(130 / 123.6  * 4.919) * 0.304776;
            carData.AddData(100, 6.2009); //(130 / 124.2  * 5.952) * 0.245476;
            carData.AddData(110, 7.0939); // (130 / 126.1  * 7.045) * 0.238476;
   
            return carData;

        }

    }
}
