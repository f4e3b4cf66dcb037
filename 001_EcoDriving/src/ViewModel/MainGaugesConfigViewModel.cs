/*
 * Exposes Visibility values that let the main page show either metric or imperial gauges, each in
 * a light-theme and a dark-theme variant. The unit choice is read from the shared
 * EcoDrivingConfiguration and the theme from the phone's standard theme visibility resources. The
 * combined properties are Visible only when both the units and the theme match. Any change
 * reported by the configuration re-raises all six unit-dependent properties, so bound gauges
 * switch without the page being reloaded.
 */
using GalaSoft.MvvmLight;
using EcoDriving.Model;
using System.Windows;

namespace EcoDriving.ViewModel
{
    /// <summary>
    /// This viewmodel specifies configuration for main page's gauges. 
    /// It specifies whether metric or imperial units are displayed, for the light and the dark theme
    /// </summary>
    public class MainGaugesConfigViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared with the other view models; its Units value drives every unit-based property
        /// here.
        /// </summary>
        EcoDrivingConfiguration configuration;

        public MainGaugesConfigViewModel(EcoDrivingConfiguration configuration)
        {
            this.configuration = configuration;
            configuration.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(configuration_PropertyChanged);
        }

        /// <summary>
        /// This runs for every configuration property, not only Units. The two theme properties
        /// aren't re-raised because each get reads them fresh from the application resources.
        /// </summary>
        void configuration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("MetricVisible");
            RaisePropertyChanged("ImperialVisible");
            RaisePropertyChanged("MetricLightVisible");
            RaisePropertyChanged("ImperialLightVisible");
            RaisePropertyChanged("MetricDarkVisible");
            RaisePropertyChanged("ImperialDarkVisible");
        }

        public Visibility LightThemeVisible
        {
            get
            {
                // PhoneLightThemeVisibility is Visible under the light theme and Collapsed
                // otherwise; DarkThemeVisible below reads its dark counterpart.
                return (Visibility)Application.Current.Resources["PhoneLightThemeVisibility"];
            }
        }

        public Visibility DarkThemeVisible
        {
            get
            {
                return (Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"];
            }
        }

        public Visibility MetricVisible
        {
            get
            {
                if (configuration.Units == UnitType.Metric)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility ImperialVisible
        {
            get
            {
                if (configuration.Units == UnitType.Imperial)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility MetricLightVisible
        {
            get
            {
                // Example: metric units with the dark theme make MetricVisible Visible but
                // LightThemeVisible Collapsed, so this returns Collapsed and MetricDarkVisible
                // returns Visible instead.
                if ((MetricVisible == Visibility.Visible) && (LightThemeVisible == Visibility.Visible))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility ImperialLightVisible
        {
            get
            {
                if ((ImperialVisible == Visibility.Visible) && (LightThemeVisible == Visibility.Visible))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility MetricDarkVisible
        {
            get
            {
                if ((MetricVisible == Visibility.Visible) && (DarkThemeVisible == Visibility.Visible))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        public Visibility ImperialDarkVisible
        {
            get
            {
                if ((ImperialVisible == Visibility.Visible) && (DarkThemeVisible == Visibility.Visible))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }
    }
}
