// Stands for what a Silverlight build generates from App.xaml and MainPage.xaml: InitializeComponent
// and the elements that the XAML names.
using System.Windows.Controls;
using Microsoft.Maps.MapControl;

namespace pluginBingMap
{
    public partial class App
    {
        // App.xaml declares no resources.
        private void InitializeComponent()
        {
        }
    }

    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal Map myMap;

        private void InitializeComponent()
        {
            myMap = new Map();
            LayoutRoot = new Grid();
            LayoutRoot.Children.Add(myMap);
            Content = LayoutRoot;
        }
    }
}
