using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using RalvoRix.Data;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;

namespace RalvoRix
{
    public partial class App : Application {
        /// <summary> Provides easy access to the root frame of the Phone Application. </summary>
        /// <returns>The root visual of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public static string StrLastPage = "";
        public static List<string> GameActions;
        /// <summary>
        /// One shared helper is used for all XML reads and writes to isolated storage.
        /// </summary>
        public static IsolatedStorageHelper IsoHelper = new IsolatedStorageHelper();
        private static string[] _strArrOptions = null;
        /// <summary>
        /// Six option strings are cached after the first read. A stored array is accepted only if
        /// it has exactly 6 entries. Anything else, including a missing or unreadable file, which
        /// reads as an empty array, is replaced by the defaults, and the defaults are written back
        /// to storage.
        /// </summary>
        public static string[] StrArrOptions 
        {
            get 
            {
                // Returning the cached array skips the file read. Callers get the same array
                // instance each time.
                if (_strArrOptions != null)	//for efficieny we check if the values are already read
					return _strArrOptions;
                
                string[] temp = IsoHelper.ReadSettings(); //no values yet, try to read them
                if (temp != null && temp.Length == 6)
                {
                    _strArrOptions = temp;
                    return _strArrOptions;
                }

                if (_strArrOptions == null) //if not yet created, we do default
                {
                    _strArrOptions = new string[] {
                                                    "AddsToggleYes",        //index 0
					                                "SoundsToggleYes",      //index 1
					                                "SmallWheelToggleNo",   //index 2
					                                "CleanBordToggleYes",   //index 3
					                                "ShowHelpToggleYes",    //index 4
					                                "AnalyticsToggleYes"	//index 5
				                                    };
                    IsoHelper.WriteSettings(_strArrOptions);
                }
                return _strArrOptions;
            }
            // The check compares references. Changing the cached array in place and assigning it
            // back does not write it, so only a new array instance is saved.
            set { if (_strArrOptions != value) { _strArrOptions = value; IsoHelper.WriteSettings(_strArrOptions); } }
        }

        /// <summary> Constructor for the Application object. </summary>
        public App() {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            // Graphics profiling information while debugging.
            if (System.Diagnostics.Debugger.IsAttached) {
                // Hide the frame rate counters.
                Current.Host.Settings.EnableFrameRateCounter = false;
            }

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific intialization
            InitializePhoneApplication();

            // Add Own initialization
            // Dispatch XNA framework events every 50 ms
            ApplicationLifetimeObjects.Add(new Data.XNAAsyncDispatcher(TimeSpan.FromMilliseconds(50)));
        }

        #region Phone

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e) {
            // Launching and Activated both run the same restore and start steps, so a resumed app
            // initializes the same way as a fresh start.
            RestorePersistentData();
			DataRegistration.RegistrationStart();

        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e) {
			RestorePersistentData();
			DataRegistration.RegistrationStart();
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e) {
			// Deactivation can be followed by termination without a Closing event, so data is
			// saved here as well as in Application_Closing.
			BackupPersistentData();
			DataRegistration.RegistrationEnd();
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e) {
            BackupPersistentData();
            DataRegistration.RegistrationEnd();
        }

        void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e) {
            if (System.Diagnostics.Debugger.IsAttached) {
                // A navigation has failed; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {
            if (System.Diagnostics.Debugger.IsAttached) {
                // An unhandled exception has occurred; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication() {
            // This guard stops a second call from creating another frame and attaching the
            // handlers twice.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
           // RootVisual is set only after the first navigation, which keeps the splash screen
           // visible until a page can render.
           RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e) {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion

        #endregion //Phone additions

        #region app Variables and Methods
        //DataRegistration app: so i don't have to mess with static classes
        private static DataRegistration DataRegistration = new DataRegistration();
        /// <summary>
        /// Trial mode is on until something sets this to false.
        /// </summary>
        public static bool IsTrialMode = true;
        private void BackupPersistentData() {
            // Save flushes only IsolatedStorageSettings.ApplicationSettings. The player and
            // settings XML files are written separately by IsolatedStorageHelper.
            IsolatedStorageSettings isolatedStore = IsolatedStorageSettings.ApplicationSettings;
            isolatedStore.Save();
        }

        private void RestorePersistentData() {
            IsolatedStorageSettings isolatedStore = IsolatedStorageSettings.ApplicationSettings;
        }
        #endregion
    }
}
