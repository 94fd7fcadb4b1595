// Stand-in for the Bing Maps Silverlight control, a renderer fed by a map server: only the members
// that src/ calls. It keeps what the plug-in sets, draws nothing, checks no credentials and calls no
// server. A new map is in road mode with its controls visible, at zoom level 1 over 0 / 0.
using System.Collections.Generic;
using System.Windows;

namespace Microsoft.Maps.MapControl
{
    public class Map : UIElement
    {
        public ClientTokenCredentialsProvider CredentialsProvider { get; set; }

        public Visibility NavigationVisibility { get; set; }

        public Visibility CopyrightVisibility { get; set; }

        public Visibility LogoVisibility { get; set; }

        public Visibility ScaleVisibility { get; set; }

        public double ZoomLevel { get; set; } = 1;

        public Location Center { get; set; } = new Location(0, 0);

        public MapMode Mode { get; set; } = new RoadMode();

        public string Culture { get; set; }

        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class ClientTokenCredentialsProvider
    {
        public ClientTokenCredentialsProvider(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public abstract class MapMode
    {
    }

    public class RoadMode : MapMode
    {
    }

    public class AerialMode : MapMode
    {
        public bool Labels { get; set; }
    }

    public class Pushpin : UIElement
    {
        public Location Location { get; set; }
    }
}
