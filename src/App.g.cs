// What the platform's XAML compiler generates from App.xaml.
using System;
using System.Windows;

namespace CenturionTimer
{
    public partial class App : Application
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/CenturionTimer;component/App.xaml", UriKind.Relative));
        }
    }
}
