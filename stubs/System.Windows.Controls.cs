// Stand-in for the phone's Silverlight controls (System.Windows.Controls): only the members that
// MobileGame's XAML and the example use.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        private readonly List<UIElement> children = new List<UIElement>();

        public List<UIElement> Children
        {
            get { return children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        /// <summary>
        /// A tap on the button, as the phone's touch screen delivers it.
        /// </summary>
        public void Tap()
        {
            if (Click != null)
            {
                Click(this, new RoutedEventArgs(this));
            }
        }
    }
}
