// Stand-in for Microsoft.Phone (the phone's frame, pages and application service): only the members
// that MobileGame and the example call.
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// The phone's 480 x 800 screen, which shows one page at a time.
    /// </summary>
    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly NavigationService navigationService;

        public PhoneApplicationFrame()
        {
            navigationService = new NavigationService(this);
            ActualWidth = 480;
            ActualHeight = 800;
        }

        /// <summary>
        /// The page shown.
        /// </summary>
        public PhoneApplicationPage Content { get; private set; }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Shows the page of the application's XAML resource that "/Path.xaml" names.
        /// </summary>
        public void Navigate(Uri source)
        {
            // The page is built synchronously here, before Navigate returns, from a manifest
            // resource of the Application.Current assembly and its x:Class. Silverlight's frame
            // navigates asynchronously and returns a bool.
            Assembly application = Application.Current.GetType().Assembly;
            Stream xaml = application.GetManifestResourceStream(source.OriginalString.TrimStart('/'));
            if (xaml == null)
            {
                NavigationFailedEventArgs failed = new NavigationFailedEventArgs(source,
                    new InvalidOperationException("No XAML was found at the location '" + source + "'."));
                if (NavigationFailed != null)
                {
                    NavigationFailed(this, failed);
                }
                if (!failed.Handled)
                {
                    throw failed.Exception;
                }
                return;
            }

            string pageClass;
            using (xaml)
            {
                pageClass = XDocument.Load(xaml).Root.Attribute(XamlLoader.X + "Class").Value;
            }
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(application.GetType(pageClass, true));
            page.NavigationService = navigationService;

            NavigationEventArgs e = new NavigationEventArgs(source);
            if (Content != null)
            {
                Content.OnNavigatedFrom(e);
            }
            Content = page;
            if (Navigated != null)
            {
                Navigated(this, e);
            }
            page.OnNavigatedTo(e);
            page.ActualWidth = ActualWidth;
            page.ActualHeight = ActualHeight;
            page.RaiseLoaded();
        }
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public UIElement Content { get; set; }

        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
