// What the platform's XAML compiler generates from MainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace CenturionTimer
{
    public partial class MainPage : PhoneApplicationPage
    {
        internal Grid LayoutRoot;
        internal StackPanel TitlePanel;
        internal TextBlock ApplicationTitle;
        internal Grid ContentPanel;
        internal TextBlock countupTextBlock;
        internal TextBlock countdownTextBlock;
        internal Button startButton;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/CenturionTimer;component/MainPage.xaml", UriKind.Relative));
            LayoutRoot = (Grid)FindName("LayoutRoot");
            TitlePanel = (StackPanel)FindName("TitlePanel");
            ApplicationTitle = (TextBlock)FindName("ApplicationTitle");
            ContentPanel = (Grid)FindName("ContentPanel");
            countupTextBlock = (TextBlock)FindName("countupTextBlock");
            countdownTextBlock = (TextBlock)FindName("countdownTextBlock");
            startButton = (Button)FindName("startButton");
        }
    }
}
