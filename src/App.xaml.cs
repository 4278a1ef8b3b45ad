using System;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace MobileGame
{
    public partial class App : Application
    {
        private bool phoneApplicationInitialized;

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }
        /// <summary>
        /// A static ContentManager which can be used throughout the application for
        /// loading content.
        /// </summary>
        public ContentManager Content
        {
            get;
            private set;
        }

        /// <summary>
        /// The timer controlling our application's frame rate.
        /// </summary>
        public GameTimer FrameworkDispatcherTimer
        {
            get;
            private set;
        }

        /// <summary>
        /// Our application's services.
        /// </summary>
        public AppServiceProvider Services
        {
            get;
            private set;
        }

        #region Phone application initialization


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

            // XNA initialization
            InitializeXnaApplication();

            // Show graphics profiling information while debugging.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                //
                // Display the current frame rate counters.
                //
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                //
                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                //
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;

            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        // Initialize the Phone Application
        private void InitializePhoneApplication()
        {
            // This guard makes a second call a no-op.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // The root visual is set on the first navigation, so the splash screen stays until a
            // page is ready.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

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

        /// <summary>
        /// Prepares XNA's runtime.
        /// </summary>
        private void InitializeXnaApplication()
        {
            // Our service provider.
            Services = new AppServiceProvider();

            // These services are part of the environment and may already exist.
            // It would be easy to just reset all the services, but this might
            // cause problems for any registered services that captured this
            // reference to the service provider.
            foreach (object service in ApplicationLifetimeObjects)
            {
                // Only the graphics device service is taken from the lifetime objects, so the
                // shared graphics device is available to the ContentManager.
                if (service is IGraphicsDeviceService)
                {
                    Services.AddService(typeof(IGraphicsDeviceService), service);
                }
            }


            

            // Our ContentManager to load content.
            Content = new ContentManager(Services, "Content");


            // FrameworkDispatcher.Update has to run every frame for the XNA services to work in a
            // Silverlight app.
            FrameworkDispatcherTimer = new GameTimer();
            FrameworkDispatcherTimer.FrameAction += FrameworkDispatcherFrameAction;
            FrameworkDispatcherTimer.Start();

        }

        // Although this is a simple call, it is compartmentalized in
        // case any additional work needs to be performed on each frame.
        private void FrameworkDispatcherFrameAction(object sender, EventArgs e)
        {
            FrameworkDispatcher.Update();
        }
    }
}
