using Ninject;
using EcoDriving.Ninject;

namespace EcoDriving.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        private static StandardKernel kernel;
        /// <summary>
        /// Each new locator replaces the static kernel, and singletons from the earlier kernel are
        /// not shared with it.
        /// </summary>
        public ViewModelLocator()
        {
            // Design tools get the design-time data source so pages render without GPS or sensors.
            if (GalaSoft.MvvmLight.ViewModelBase.IsInDesignModeStatic)
            {
                kernel = new StandardKernel(new DesignTimeModule());
            }
            else
            {
                kernel = new StandardKernel(new RunTimeModule());
            }
        }
        public MainViewModel Main
        {
            get
            {
                return kernel.Get<MainViewModel>();
            }
        }

        public SettingsViewModel Settings
        {
            get
            {
                return kernel.Get<SettingsViewModel>();
            }
        }

    }
}
