/*
 * Code-behind for the settings page that turns taps and clicks into calls on the SettingsViewModel
 * it takes as its DataContext. A row of the speed table is deleted through the tapped image's own
 * data item. New rows are parsed and checked here before the view model sees them. Binding
 * validation errors on two text boxes are copied into matching text blocks, and the three preset
 * buttons ask for confirmation before they replace the car data.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using EcoDriving.ViewModel;
using System.Globalization;

namespace EcoDriving
{
    public partial class Settings : PhoneApplicationPage
    {
        public Settings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tapped image's DataContext is the row it sits in, so the cast expects that row to be
        /// a FuelConsumptionAtSpeed; a sender that isn't an Image is ignored.
        /// </summary>
        private void ImageDelete_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            if (sender is Image)
            {
                Image image = (Image)sender;
                FuelConsumptionAtSpeed fuelConsumptionAtSpeed = (FuelConsumptionAtSpeed)image.DataContext;
                ((SettingsViewModel)DataContext).DeleteSpeed(fuelConsumptionAtSpeed);

            }
        }

        private void ImageAdd_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Parsed with the invariant culture so a point is always the decimal separator,
            // whatever the phone's region; "12.5" reads as twelve and a half, and so does "12,5",
            // as typed where the comma is the decimal separator.
            NumberStyles myStyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite | NumberStyles.AllowTrailingSign;
            double speed;
            // A negative speed is refused but zero passes. On either failure the method returns
            // before touching the view model, so nothing is added and the text boxes keep what was
            // typed.
            if (!Double.TryParse(textSpeed.Text.Replace(',', '.'), myStyle, CultureInfo.InvariantCulture, out speed) || speed < 0)
            {
                MessageBox.Show("Please enter a valid speed!");
                return;
            }

            double fuelConsumption;
            if (!Double.TryParse(textFuelConsumption.Text.Replace(',', '.'), myStyle, CultureInfo.InvariantCulture, out fuelConsumption) || fuelConsumption < 0)
            {
                MessageBox.Show("Please enter a valid fuel consumption!");
                return;
            }
            ((SettingsViewModel)DataContext).AddSpeed(speed, fuelConsumption);
            // The inputs are cleared only after a successful add; the values go in as typed, in
            // whichever units are currently selected.
            textSpeed.Text = "";
            textFuelConsumption.Text = "";
        }

        private void textBoxStartStopSystemLatency_BindingValidationError(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            // Added shows the error's content under the box; any other action, such as the error
            // being removed once the value is valid, clears the message.
            if (e.Action == ValidationErrorEventAction.Added)
                textBlockStartStopSystemLatencyErrors.Text = e.Error.ErrorContent.ToString();
            else
                textBlockStartStopSystemLatencyErrors.Text = "";
        }

        private void textBoxStoppedFuelConsumption_BindingValidationError(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
                textBlockStoppedFuelConsumptionErrors.Text = e.Error.ErrorContent.ToString();
            else
                textBlockStoppedFuelConsumptionErrors.Text = "";
        }

        private void buttonSmallCar_Click(object sender, RoutedEventArgs e)
        {
            // OK reloads the car data from a preset and rebuilds the speed table, and Cancel
            // leaves everything unchanged; the hybrid and SUV buttons below follow the same
            // pattern.
            if(MessageBox.Show("Are You sure?", "Question", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                ((SettingsViewModel)DataContext).LoadDefaultsSmallCar();
        }

        private void buttonHybrid_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are You sure?", "Question", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                ((SettingsViewModel)DataContext).LoadDefaultsHybrid();
        }

        private void buttonSUV_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Are You sure?", "Question", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                ((SettingsViewModel)DataContext).LoadDefaultsSUV();
        }
    }
}
