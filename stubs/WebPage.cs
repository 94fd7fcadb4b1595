// Stand-in for the web page that embeds the plug-in: its one argument is the value of the page's
// initParams parameter. It loads the plug-in with it and prints what the map shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Maps.MapControl;
using pluginBingMap;

public static class WebPage
{
    public static int Main(string[] args)
    {
        App app = Load(args.Length > 0 ? args[0] : string.Empty);
        if (app.RootVisual == null)
        {
            Console.WriteLine("no map");
            app.Unload();
            return 1;
        }

        Map map = MapOf(app.RootVisual);
        Console.WriteLine("credentials token: " + map.CredentialsProvider.Token);
        Console.WriteLine("navigation: " + map.NavigationVisibility);
        Console.WriteLine("copyright: " + map.CopyrightVisibility);
        Console.WriteLine("logo: " + map.LogoVisibility);
        Console.WriteLine("scale: " + map.ScaleVisibility);
        Console.WriteLine(FormattableString.Invariant($"zoom level: {map.ZoomLevel}"));
        Console.WriteLine("centre: " + Show(map.Center));
        Console.WriteLine("mode: " + (map.Mode is AerialMode aerial ? (aerial.Labels ? "aerial with labels" : "aerial") : "road"));
        Console.WriteLine("culture: " + map.Culture);
        foreach (Pushpin pushpin in map.Children.OfType<Pushpin>())
        {
            Console.WriteLine("pushpin: " + Show(pushpin.Location));
        }

        app.Unload();
        return 0;
    }

    // Splits the initParams value into pairs at commas, and each pair at its first '='.
    public static App Load(string initParams)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        foreach (string pair in initParams.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] keyValue = pair.Split('=', 2);
            parameters[keyValue[0]] = keyValue.Length > 1 ? keyValue[1] : string.Empty;
        }

        App app = new App();
        app.Load(parameters);
        return app;
    }

    // Reads the map through the page, as a caller would.
    public static Map MapOf(UIElement rootVisual)
    {
        return ((Grid)((UserControl)rootVisual).Content).Children.OfType<Map>().Single();
    }

    private static string Show(Location location)
    {
        return FormattableString.Invariant($"{location.Latitude} / {location.Longitude}");
    }
}
