// A stand-in for the Windows Phone platform: the few System.Windows members that the view models
// and 002_Utils call, without Silverlight's UI.
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class Application
    {
        public static Application Current { get; } = new Application();

        /// <summary>
        /// The phone theme's resources that the code reads: the dark theme.
        /// </summary>
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>
        {
            { "PhoneLightThemeVisibility", Visibility.Collapsed },
            { "PhoneDarkThemeVisibility", Visibility.Visible }
        };
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Raises Tick every Interval, one tick at a time, on a thread-pool thread instead of the UI
    /// thread.
    /// </summary>
    public class DispatcherTimer
    {
        private Timer timer;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            lock (this)
            {
                if (timer == null)
                    timer = new Timer(OnTick);
                timer.Change(Interval, Timeout.InfiniteTimeSpan);
            }
        }

        private void OnTick(object state)
        {
            if (Tick != null)
                Tick(this, EventArgs.Empty);
            lock (this)
                timer.Change(Interval, Timeout.InfiniteTimeSpan);
        }
    }
}
