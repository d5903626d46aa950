/*
 * Drives the app as the phone would: Launch builds a fresh App, raises Launching and opens
 * MainPage, whose named text blocks and button the tests read and press. Phone time passes only
 * through DispatcherTimer.Run on a static clock, so each test launches anew and the App
 * constructor clears timers started by earlier tests. The beep test also waits in real time while
 * OpenAL Soft writes the played sound to beeps.wav.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CenturionTimer;
using Microsoft.Phone.Shell;
using Xunit;

namespace CenturionTimer.Tests
{
    // One class: the phone's clock and Current are static.
    public class TimerTests
    {
        private App app;
        private FrameworkElement page;

        // As the phone starts the app: Launching, then the manifest's default page.
        private void Launch()
        {
            app = new App();
            PhoneApplicationService.Current.Launch();
            // A fixed address, where the example program reads the manifest's DefaultTask instead.
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            page = (FrameworkElement)app.RootFrame.Content;
        }

        private string Text(string name)
        {
            // A name the page doesn't hold gives null from FindName, so reading .Text throws.
            return ((TextBlock)page.FindName(name)).Text;
        }

        private static void Run(double seconds)
        {
            DispatcherTimer.Run(TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void LaunchShowsTheMainPage()
        {
            Launch();
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.Equal("CENTURION TIMER", Text("ApplicationTitle"));
            Assert.Equal("000:00", Text("countupTextBlock"));
            Assert.Equal("100 minutes remaining", Text("countdownTextBlock"));
            Button start = (Button)page.FindName("startButton");
            Assert.Equal("Start", start.Content);
            Assert.Equal(Visibility.Visible, start.Visibility);
            Assert.Equal(IdleDetectionMode.Disabled, PhoneApplicationService.Current.UserIdleDetectionMode);
        }

        [Fact]
        public void StartBeginsTheCount()
        {
            Launch();
            Button start = (Button)page.FindName("startButton");
            // Five seconds pass before Start to show no timer runs until the button is pressed.
            Run(5);
            Assert.Equal("000:00", Text("countupTextBlock"));
            start.OnClick();
            Assert.Equal(Visibility.Collapsed, start.Visibility);
            Run(1);
            Assert.Equal("000:01", Text("countupTextBlock"));
        }

        [Fact]
        public void CountAndCountdownLine()
        {
            Launch();
            ((Button)page.FindName("startButton")).OnClick();
            // 61 s after Start is 1 full minute and 1 second, so 001:01, and 100 − 1 = 99 minutes
            // remain.
            Run(61);
            Assert.Equal("001:01", Text("countupTextBlock"));
            Assert.Equal("99 minutes remaining", Text("countdownTextBlock"));
            Run(6000 - 61);
            Assert.Equal("100:00", Text("countupTextBlock"));
            Assert.Equal("Centurion Complete!", Text("countdownTextBlock"));
            // 180 s past the hundredth minute: 103:00 and 3 extra minutes.
            Run(180);
            Assert.Equal("103:00", Text("countupTextBlock"));
            Assert.Equal("3 extra minutes", Text("countdownTextBlock"));
        }

        // alsoft.conf has OpenAL Soft write what is played into beeps.wav: 8000 Hz, mono, int16.
        [Fact]
        public void ShortBeepsAtFiftySevenToFiftyNineThenALongOne()
        {
            Launch();
            ((Button)page.FindName("startButton")).OnClick();
            // Stops just short of second 55; the real-time sleep lets sound already played reach
            // beeps.wav before its length is marked.
            Run(54.9);
            Thread.Sleep(1000);
            string path = Path.Combine(AppContext.BaseDirectory, "beeps.wav");
            long mark = new FileInfo(path).Length;
            for (int second = 55; second <= 60; second++)
            {
                Run(1);
                // Each simulated second gets 500 ms of real time, so beeps a second apart in phone
                // time land about 500 ms apart in the file.
                Thread.Sleep(500);
            }
            Thread.Sleep(1000);
            byte[] data = File.ReadAllBytes(path);

            // What was played since the mark, 100 ms (1600 bytes) a character: x for sound.
            string sound = "";
            for (long block = mark; block + 1600 <= data.Length; block += 1600)
            {
                bool loud = false;
                for (long i = block; i < block + 1600; i += 2)
                    loud |= Math.Abs((int)BitConverter.ToInt16(data, (int)i)) >= 1000;
                sound += loud ? "x" : ".";
            }
            // Three short beeps a step (500 ms) apart, then a long one.
            Assert.Matches(@"^\.+x{1,2}\.{1,6}x{1,2}\.{1,6}x{1,2}\.{1,6}x{6,7}\.+$", sound);
        }

        [Fact]
        public void MissingSoundIsReportedAndThePageStillOpens()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources/beep_short.wav");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Moving the file aside makes that sound fail to load; the finally block puts it and
            // standard output back even when an assertion fails.
            File.Move(path, path + ".aside");
            try
            {
                Console.SetOut(output);
                Launch();
                Assert.Equal("000:00", Text("countupTextBlock"));
            }
            finally
            {
                Console.SetOut(console);
                File.Move(path + ".aside", path);
            }
            Assert.Contains("Couldn't load sound Resources/beep_short.wav", output.ToString());
        }
    }
}
