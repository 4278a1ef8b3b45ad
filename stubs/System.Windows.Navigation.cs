// Stand-in for the phone's Silverlight navigation (System.Windows.Navigation): only the members that
// MobileGame calls.
using System;
using Microsoft.Phone.Controls;

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        /// <summary>
        /// This returns nothing and navigates at once. Silverlight's NavigationService.Navigate
        /// returns a bool.
        /// </summary>
        public void Navigate(Uri source)
        {
            frame.Navigate(source);
        }
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; private set; }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }
}
