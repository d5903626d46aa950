// Stands in for the Windows Phone platform: the parts of Silverlight that the app uses.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            // The phone runs one app, so its clock starts with no timers.
            Current = this;
            Host = new SilverlightHost();
            ApplicationLifetimeObjects = new List<object>();
            DispatcherTimer.StopAll();
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // A file of the app's package; a missing one gives null, as on the phone.
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString.TrimStart('/'));
            return File.Exists(path) ? new StreamResourceInfo(File.OpenRead(path), null) : null;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.Load(component, resourceLocator);
        }

        internal bool RaiseUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception);
            if (UnhandledException != null)
                UnhandledException(this, e);
            return e.Handled;
        }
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
        internal Dictionary<string, object> names = new Dictionary<string, object>();

        public object FindName(string name)
        {
            object element;
            names.TryGetValue(name, out element);
            return element;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex)
        {
            ExceptionObject = ex;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    // There is no screen: the text goes to standard output.
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        /// <summary>
        /// Setting this has no effect in the stub, where the platform shows a frame-rate counter on
        /// screen.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType)
        {
            // The content type is dropped here, unlike the platform's class, which keeps it in
            // ContentType.
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
        public bool Handled { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new List<UIElement>();
        }

        public List<UIElement> Children { get; private set; }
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

    public class Button : FrameworkElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        // A finger on the button.
        public void OnClick()
        {
            // Public so a test or the example can press the button; on the platform OnClick is
            // protected.
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        private static TimeSpan now;
        private static List<DispatcherTimer> started = new List<DispatcherTimer>();
        private TimeSpan due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            // Due times count on a clock that moves only through Run, unlike the platform's timer,
            // which ticks in real time; starting an already started timer moves its due time on
            // from now.
            due = now + Interval;
            if (!started.Contains(this))
                started.Add(this);
        }

        internal static void StopAll()
        {
            started.Clear();
        }

        // Lets this much phone time pass at once, raising each started timer's Tick in time order
        // as it comes due. A Tick that throws goes to the app's UnhandledException and ends the
        // run unless handled.
        public static void Run(TimeSpan time)
        {
            TimeSpan end = now + time;
            while (true)
            {
                DispatcherTimer next = null;
                foreach (DispatcherTimer timer in started)
                {
                    if (timer.due <= end && (next == null || timer.due < next.due))
                        next = timer;
                }
                if (next == null)
                    break;
                now = next.due;
                next.due = now + next.Interval;
                try
                {
                    if (next.Tick != null)
                        next.Tick(next, EventArgs.Empty);
                }
                catch (Exception e)
                {
                    if (!Application.Current.RaiseUnhandledException(e))
                        return;
                }
            }
            now = end;
        }
    }
}
