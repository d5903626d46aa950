using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Audio;
// Add a reference to Microsoft.Xna.Framework

namespace CenturionTimer
{
    public partial class MainPage : PhoneApplicationPage
    {
        // We use SoundEffect here to access the FromStream method
        private SoundEffect shortBeep, longBeep;

        // This is the timer object that calls our Tick event.
        private System.Windows.Threading.DispatcherTimer oneSecondTimer;

        // This holds our elapsed time
        private TimeSpan counter;

        public MainPage()
        {
            // Must run before anything else here, because the tick handler writes to the text
            // blocks it creates.
            InitializeComponent();
            // Turn off user idle detection - that would be bad
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;

            // Load our two beeps
            LoadSound("Resources/beep_short.wav", out shortBeep);
            LoadSound("Resources/beep_long.wav", out longBeep);

            // Create a looping timer to call FrameworkDispatcher.Update, which keeps the 
            // sound mixer happy.
            System.Windows.Threading.DispatcherTimer dt = new System.Windows.Threading.DispatcherTimer();
            dt.Interval = TimeSpan.FromMilliseconds(50);
            // XNA sound playback needs FrameworkDispatcher.Update called regularly outside an XNA
            // game loop; any error is swallowed so one bad update cannot stop the timer.
            dt.Tick += delegate { try { Microsoft.Xna.Framework.FrameworkDispatcher.Update(); } catch { } };
            dt.Start();

            // Create the 1-second accurate timer
            oneSecondTimer = new System.Windows.Threading.DispatcherTimer();
            // A 100 ms step, not one second, so seconds and minutes are checked ten times a
            // second.
            oneSecondTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            oneSecondTimer.Tick += new EventHandler(oneSecondTimer_Tick);

            // Initialize our elapsed time counter
            counter = new TimeSpan();
        }

        // This event is raised every 100 milliseconds
        private void oneSecondTimer_Tick(object sender, EventArgs e)
        {
            // Each tick adds exactly 100 ms in whole TimeSpan ticks, so ten steps land exactly on
            // a whole second and Milliseconds returns to 0.
            counter = counter.Add( oneSecondTimer.Interval);
            
            // Whole minutes are padded to three digits and seconds to two; for example, 61.0 s
            // shows as "001:01" and 6000 s as "100:00".
            countupTextBlock.Text = ((int)counter.TotalMinutes).ToString().PadLeft(3,'0') + ':' + counter.Seconds.ToString().PadLeft(2, '0');
            // Only the tick landing on a whole second beeps, so each beep plays once rather than
            // ten times.
            if (counter.Milliseconds == 0)
            {
                // A short beep at seconds 57, 58 and 59, then a long beep as the next minute
                // starts.
                switch (counter.Seconds)
                {
                    case 0:
                        longBeep.Play();
                        break;
                    case 57:
                    case 58:
                    case 59:
                        shortBeep.Play();
                        break;
                }
            }
            // True for all ten ticks of each minute's first second; every one of them rewrites the
            // same text.
            if (counter.Seconds == 0)
            {
                // With 100 minutes as the target, 40 elapsed minutes shows "60 minutes remaining"
                // and 103 shows "3 extra minutes".
                if ((int)counter.TotalMinutes < 100)
                    countdownTextBlock.Text = (100 - (int)counter.TotalMinutes) + " minutes remaining";
                else if ((int)counter.TotalMinutes == 100)
                    countdownTextBlock.Text = "Centurion Complete!";
                else
                    countdownTextBlock.Text = ((int)counter.TotalMinutes - 100) + " extra minutes";
            }
        }

        private void LoadSound(string SoundFilePath, out SoundEffect Sound)
        {
            // An out parameter must be assigned on every path, so the sound stays null if loading
            // fails.
            Sound = null;
            try
            {
                Uri soundUri = new Uri(SoundFilePath, UriKind.Relative);
                System.Windows.Resources.StreamResourceInfo streamResourceInfo = Application.GetResourceStream(soundUri);
                using (System.IO.Stream stream = streamResourceInfo.Stream)
                    Sound = SoundEffect.FromStream(stream);
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("Couldn't load sound " + SoundFilePath);
            }
        }

        private void startButton_Click(object sender, RoutedEventArgs e)
        {
            // The button is hidden after the first press, so the timer is only started once.
            oneSecondTimer.Start();
            ((Button)sender).Visibility = Visibility.Collapsed;
        }

    }
}
