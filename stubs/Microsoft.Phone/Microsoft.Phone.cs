// Stands in for the Windows Phone platform: the page, the frame and the app's lifetime service.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        public object Content { get; set; }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Opens the page that the app's XAML at this address names in x:Class.
        public void Navigate(Uri source)
        {
            // Navigation here happens at once and creates the page before Navigate returns; the
            // platform's Navigate returns a bool and completes the navigation later.
            try
            {
                Assembly assembly = Application.Current.GetType().Assembly;
                string page = Xaml.Read(assembly, source.OriginalString.TrimStart('/')).Attribute(Xaml.X + "Class").Value;
                Content = Activator.CreateInstance(assembly.GetType(page, true));
            }
            catch (Exception e)
            {
                NavigationFailedEventArgs failed = new NavigationFailedEventArgs(e);
                if (NavigationFailed != null)
                    NavigationFailed(this, failed);
                if (!failed.Handled)
                    throw;
                return;
            }
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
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

        // The phone starts and ends the app with these.
        public void Launch()
        {
            // The platform raises Launching itself; this stub leaves it to the caller, and nothing
            // here raises Activated or Deactivated.
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        public void Close()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }
}
