/*
 * Code-behind for the main page. Start either opens the app's Marketplace page in trial mode or
 * starts the view model's session, and Stop ends it. With a debugger attached, Start also saves
 * each visible gauge as a JPEG in isolated storage. The app bar buttons navigate to the settings,
 * about and help pages.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using EcoDriving.ViewModel;
using Microsoft.Phone.Tasks;
using WPScadaControlsV2;

namespace EcoDriving
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With no content id set, Show opens this app's own Marketplace detail page.
        /// </summary>
        MarketplaceDetailTask marketPlaceDetailTask = new MarketplaceDetailTask();

        private void buttonStart_Click(object sender, RoutedEventArgs e)
        {
            
            var viewModel = (MainViewModel) this.DataContext;
            if (viewModel.IsTrial)
                marketPlaceDetailTask.Show();
            else
                viewModel.Start();

            // Gauge snapshots are taken on every Start under the debugger, whether or not the
            // session actually started.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                RenderToFile(gaugeAcceleration);
                RenderToFile(gaugeSpeedMetric);
                RenderToFile(gaugeSpeedImperial);
                RenderToFile(gaugeEcoMeterMetric);
                RenderToFile(gaugeEcoMeterImperial);
            }
        }

        private void RenderToFile(Scale radialScale)
        {
            if (radialScale.Visibility == System.Windows.Visibility.Collapsed)
                return;

            // The name is the control name plus "Light.jpg" under the light theme or ".jpg"
            // otherwise, e.g. gaugeAccelerationLight.jpg.
            var fileName = radialScale.Name + (((Visibility)Application.Current.Resources["PhoneLightThemeVisibility"] == Visibility.Visible) ? "Light.jpg" : ".jpg");

            var store = IsolatedStorageFile.GetUserStoreForApplication();
            if (store.FileExists(fileName))
                store.DeleteFile(fileName);

            var stream = store.CreateFile(fileName);

            // The constructor already draws the control. Under the light theme every pixel is then
            // overwritten with opaque white, packed as ARGB, and Render draws the gauge again on
            // top, so its transparent areas come out white in the JPEG.
            var bitmap = new WriteableBitmap(radialScale, null);
            if ((Visibility)Application.Current.Resources["PhoneLightThemeVisibility"] == Visibility.Visible)
            {
                for (int i = 0; i < bitmap.Pixels.Length; i++)
                {
                    var r = System.Windows.Media.Colors.White;
                    bitmap.Pixels[i] = r.A << 24 | r.R << 16 | r.G << 8 | r.B;
                }
            }
            bitmap.Render(radialScale, null);
            bitmap.Invalidate();
            // Saved at the bitmap's own size with orientation 0 and quality 85.
            bitmap.SaveJpeg(stream, bitmap.PixelWidth, bitmap.PixelHeight, 0, 85);
            stream.Close();
        }
        
        private void buttonStop_Click(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)this.DataContext).Stop();
        }

        private void ApplicationBarIconButtonSettings_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Settings.xaml", UriKind.Relative));
        }

        private void ApplicationBarMenuItemAbout_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }


        private void ApplicationBarIconButtonHelp_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Help.xaml", UriKind.Relative));
        }
    }
}
