// The phone's part: creates App, goes to the manifest's start page, taps the buttons that standard
// input names, runs frames and shows the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;

namespace MobileGame.Example
{
    public static class Phone
    {
        // Frames run after a tap: enough for the blackjack engine to move a phase on each.
        private const int FramesPerTap = 3;

        public static void Main()
        {
            App app = Start();
            Show(app);
            string caption;
            while ((caption = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + caption);
                if (Tap(app, caption))
                {
                    Show(app);
                }
                else
                {
                    Console.WriteLine("There is no button \"" + caption + "\" on this page.");
                }
            }
        }

        /// <summary>
        /// Creates the app and navigates to the default task's page of its manifest.
        /// </summary>
        public static App Start()
        {
            XDocument manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
            string startPage = manifest.Descendants("DefaultTask").First().Attribute("NavigationPage").Value;
            App app = new App();
            app.RootFrame.Navigate(new Uri("/" + startPage, UriKind.Relative));
            return app;
        }

        public static PhoneApplicationPage Page(App app)
        {
            return ((PhoneApplicationFrame)app.RootVisual).Content;
        }

        /// <summary>
        /// Taps the shown button of that caption and runs a few frames; false when there is none.
        /// </summary>
        public static bool Tap(App app, string caption)
        {
            foreach (List<UIElement> line in Lines(Page(app)))
            {
                foreach (UIElement element in line)
                {
                    Button button = element as Button;
                    if (button != null && caption.Equals(button.Content))
                    {
                        button.Tap();
                        for (int i = 0; i < FramesPerTap; i++)
                        {
                            GameTimer.RunFrame();
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Prints the page's visible texts and buttons, a line for each panel, then what was drawn.
        /// </summary>
        public static void Show(App app)
        {
            Console.WriteLine("== " + Page(app).GetType().Name);
            foreach (List<UIElement> line in Lines(Page(app)))
            {
                string shown = string.Join(" ", line.Select(Caption).Where(text => text != null));
                if (shown.Length > 0)
                {
                    Console.WriteLine("   " + shown);
                }
            }
            foreach (string drawn in SharedGraphicsDeviceManager.Current.GraphicsDevice.Drawn)
            {
                Console.WriteLine("   drawn: " + drawn);
            }
        }

        private static List<List<UIElement>> Lines(PhoneApplicationPage page)
        {
            List<List<UIElement>> lines = new List<List<UIElement>>();
            lines.Add(new List<UIElement>());
            Collect(page.Content, lines);
            return lines;
        }

        private static void Collect(UIElement element, List<List<UIElement>> lines)
        {
            if (element.Visibility == Visibility.Collapsed)
            {
                return;
            }
            Panel panel = element as Panel;
            if (panel == null)
            {
                lines[lines.Count - 1].Add(element);
                return;
            }
            lines.Add(new List<UIElement>());
            foreach (UIElement child in panel.Children)
            {
                Collect(child, lines);
            }
            lines.Add(new List<UIElement>());
        }

        private static string Caption(UIElement element)
        {
            if (element is TextBlock)
            {
                return ((TextBlock)element).Text;
            }
            if (element is Button)
            {
                return "[" + ((Button)element).Content + "]";
            }
            return null;
        }
    }
}
