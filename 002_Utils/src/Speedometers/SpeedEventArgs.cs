/*
 * Carries a speed and the timestamp of the position fix it came from, set once by the constructor.
 */
using System;

namespace Utils.Speedometers
{
    public class SpeedEventArgs : EventArgs
    {
        public double Speed;

        public DateTimeOffset Timestamp;

        public SpeedEventArgs(double Speed, DateTimeOffset Timestamp)
        {
            this.Speed = Speed;
            this.Timestamp = Timestamp;
        }
    }
}
