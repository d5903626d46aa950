// The phone's part: starts the app, shows its screen, presses Start and lets time pass.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using CenturionTimer;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // First argument: minutes of phone time to simulate, 101 by default; second: a speed
            // factor, so 2 makes each simulated second sleep 0.5 s of real time.
            int minutes = args.Length > 0 ? int.Parse(args[0]) : 101;
            double speed = args.Length > 1 ? double.Parse(args[1]) : 1;

            App app = new App();
            PhoneApplicationService.Current.Launch();
            XElement manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties/WMAppManifest.xml"));
            // The start page comes from the manifest's DefaultTask NavigationPage, given a leading
            // slash to form the relative address the frame expects.
            app.RootFrame.Navigate(new Uri("/" + manifest.Descendants("DefaultTask").First().Attribute("NavigationPage").Value, UriKind.Relative));
            PhoneApplicationPage page = (PhoneApplicationPage)app.RootFrame.Content;
            // Substring(3) drops the " | " that Screen puts before the first element, so a grid
            // showing 000:00 and a Start button prints 000:00 | [Start].
            Console.WriteLine(Screen(page.Content).Substring(3));

            ((Button)page.FindName("startButton")).OnClick();
            for (int second = 0; second < minutes * 60; second++)
            {
                // Moves phone time on by one second so any timer that comes due fires before the
                // screen is read.
                DispatcherTimer.Run(TimeSpan.FromSeconds(1));
                Console.WriteLine(Screen(page.Content).Substring(3));
                Thread.Sleep(TimeSpan.FromSeconds(1 / speed));
            }
            PhoneApplicationService.Current.Close();
        }

        // The visible text blocks and buttons, top to bottom, on one line.
        private static string Screen(UIElement element)
        {
            // A collapsed element hides its whole subtree.
            if (element.Visibility != Visibility.Visible)
                return "";
            if (element is TextBlock)
                return " | " + ((TextBlock)element).Text;
            if (element is Button)
                return " | [" + ((Button)element).Content + "]";
            string screen = "";
            foreach (UIElement child in ((Panel)element).Children)
                screen += Screen(child);
            return screen;
        }
    }
}
