// Stand-in for the phone's Silverlight (System.Windows): only the members that MobileGame and the
// example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Interop;
using Microsoft.Xna.Framework;

namespace System.Windows
{
    public class Application
    {
        private readonly List<object> applicationLifetimeObjects = new List<object>();
        private readonly SilverlightHost host = new SilverlightHost();

        public Application()
        {
            // One application runs at a time: the timers of an earlier one stop.
            Current = this;
            GameTimer.StopAll();
        }

        public static Application Current { get; private set; }

        public IList ApplicationLifetimeObjects
        {
            get { return applicationLifetimeObjects; }
        }

        public SilverlightHost Host
        {
            get { return host; }
        }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Builds component from the XAML resource that uri names ("/Assembly;component/Path.xaml").
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        // The names that LoadComponent found in this element's XAML.
        internal Dictionary<string, object> NameScope;

        public string Name { get; set; }

        public double ActualWidth { get; internal set; }

        public double ActualHeight { get; internal set; }

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object element;
            return NameScope != null && NameScope.TryGetValue(name, out element) ? element : null;
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, new RoutedEventArgs(this));
            }
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
        public RoutedEventArgs(object originalSource)
        {
            OriginalSource = originalSource;
        }

        public object OriginalSource { get; private set; }
    }

    public enum MessageBoxButton
    {
        OK
    }

    public enum MessageBoxResult
    {
        OK
    }

    public static class MessageBox
    {
        /// <summary>
        /// Writes "caption: text" to standard output and answers OK at once.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine(caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        private readonly Settings settings = new Settings();

        public Settings Settings
        {
            get { return settings; }
        }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

// These namespaces are named by a using directive only.
namespace System.Windows.Ink
{
    internal class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal class Storyboard
    {
    }
}
