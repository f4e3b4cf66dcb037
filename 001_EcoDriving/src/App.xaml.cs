using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Threading;
using EcoDriving.ViewModel;
using EcoDriving.Model;
using Microsoft.Phone.Marketplace;

namespace EcoDriving
{
    public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Prevent the screen from turning off while under the debugger by disabling
                // the application's idle detection.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

        }

        /// <summary>
        /// Trial state decides whether Start opens the store or starts a session.
        /// </summary>
        static LicenseInformation licenseInfo = new LicenseInformation();
        private void CheckLicense()
        {
            Locator.Main.IsTrial = licenseInfo.IsTrial();
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // Settings are loaded before the license check, on every fresh launch.
            Locator.Settings.Load();
            CheckLicense();
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // When the instance was preserved, memory is intact; only after tombstoning must
            // settings and the session be rebuilt.
            if (!e.IsApplicationInstancePreserved)
            {
                Locator.Settings.Load();
                CheckLicense();


                // Only the runtime source has session data; the design-time one has nothing to
                // restore.
                IEcoData ecoData = Locator.Main.EcoData;

                if (ecoData is EcoDataRunTime)
                {
                    EcoDataRunTime ecoDataRuntime = ecoData as EcoDataRunTime;
                    // Start begins a new session, so it runs before the restored one is put back.
                    if ((bool)PhoneApplicationService.Current.State["IsRunning"])
                        ecoDataRuntime.Start();

                    //restore data
                    ecoDataRuntime.economySessionData = (EconomySessionData)PhoneApplicationService.Current.State["EconomySessionData"];
                }
            }
        }
        EcoDriving.ViewModel.ViewModelLocator Locator { get { return (ViewModel.ViewModelLocator)Application.Current.Resources["Locator"]; } }
        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            
            // Keys saved here must match those read in Application_Activated.
            IEcoData ecoData = Locator.Main.EcoData;

            if (ecoData is EcoDataRunTime)
            {
                //save data
                EcoDataRunTime ecoDataRuntime = ecoData as EcoDataRunTime;

                // The session object goes into State and must stay serializable as a data
                // contract.
                PhoneApplicationService.Current.State["EconomySessionData"] = ecoDataRuntime.economySessionData;
                PhoneApplicationService.Current.State["IsRunning"] = ecoDataRuntime.IsRunning;

            }

        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
