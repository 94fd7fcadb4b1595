/*
 * Hosts a map control, myMap, and exposes its settings as properties whose setters keep a copy in
 * a backing field and push the converted value to the map at once. App assigns them all once at
 * startup. Coordinates arrive as "latitude_longitude" strings parsed with en-US rules, and mode
 * names map onto the control's map mode objects. Zoom and start location push to the map only when
 * the value changes. Each pushpin assignment that holds a coordinate adds another pin.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Maps.MapControl;

namespace pluginBingMap
{
    public partial class MainPage : UserControl
    {
        #region Members

        /// <summary>
        /// Starts at 0, so a first ZoomLevel assignment of 0 fails the change check and the map
        /// keeps its own default zoom.
        /// </summary>
        private double zoomLevel = 0;
        private string credentialsProvider = null;

        /// <summary>
        /// These text fields start as null, so a first assignment of string.Empty still counts as a
        /// change in StartLocation.
        /// </summary>
        private string mode = null;
        private string startLocation = null;
        private string mainPushpin = null;

        private bool navigationVisibility;
        private bool copyrightVisibility;
        private bool logoVisibility;
        private bool scaleVisibility;

        private string culture = null;
        #endregion

        #region Methods

        public MainPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public string CredentialsProvider
        {
            get
            {
                return credentialsProvider;
            }

            set
            {
                credentialsProvider = value;
                // The key is wrapped in a client token credentials provider for the map control.
                myMap.CredentialsProvider = new Microsoft.Maps.MapControl.ClientTokenCredentialsProvider(credentialsProvider);
            }
        }

        public bool NavigationVisibility
        {
            get
            {
                return navigationVisibility;
            }

            set
            {
                navigationVisibility = value;
                // false maps to Collapsed, which also removes the element from layout, not just
                // hides it.
                myMap.NavigationVisibility = navigationVisibility ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool CopyrightVisibility
        {
            get
            {
                return copyrightVisibility;
            }

            set
            {
                copyrightVisibility = value;
                myMap.CopyrightVisibility = copyrightVisibility ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool LogoVisibility
        {
            get
            {
                return logoVisibility;
            }

            set
            {
                logoVisibility = value;
                myMap.LogoVisibility = logoVisibility ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool ScaleVisibility
        {
            get
            {
                return scaleVisibility;
            }

            set
            {
                scaleVisibility = value;
                myMap.ScaleVisibility = scaleVisibility ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public double ZoomLevel
        {
            get
            {
                return zoomLevel;
            }

            set
            {
                // Skipping equal values avoids resetting the map's zoom for a repeated assignment.
                if (this.zoomLevel != value)
                {
                    this.zoomLevel = value;
                    myMap.ZoomLevel = value;
                }
            }
        }

        public string StartLocation
        {
            get
            {
                return startLocation;
            }

            set
            {
                if (this.startLocation != value)
                {
                    this.startLocation = value;

                    // A value with no underscore, string.Empty included, leaves the map centre
                    // where it is.
                    if (this.startLocation.Contains("_"))
                    {
                        char separator = '_';
                        // Splits at the first underscore: "47.6_-122.3" has the separator at index
                        // 4, giving "47.6" and Substring(5, 11 - 4 - 1 = 6) = "-122.3".
                        string startLatitude = this.startLocation.Substring(0, this.startLocation.IndexOf(separator));
                        string startLongitude = this.startLocation.Substring(this.startLocation.IndexOf(separator) + 1, this.startLocation.Length - this.startLocation.IndexOf(separator) - 1);

                        // en-US parsing means '.' is the decimal point; text that is not a number
                        // throws FormatException.
                        double latitude = Convert.ToDouble(startLatitude, new System.Globalization.CultureInfo("en-US"));
                        double longitude = Convert.ToDouble(startLongitude, new System.Globalization.CultureInfo("en-US"));

                        myMap.Center = new Microsoft.Maps.MapControl.Location(latitude, longitude);
                    }
                }
            }
        }

        public string Mode
        {
            get
            {
                return mode;
            }

            set
            {
                this.mode = value;
                // Only these three exact, case-sensitive names change the map; any other value,
                // empty included, keeps the current mode.
                switch (mode)
                {
                    case "Aerial":
                        myMap.Mode = new AerialMode();
                        break;
                    case "Road":
                        myMap.Mode = new RoadMode();
                        break;
                    case "AerialWithRoad":
                        // AerialWithRoad is aerial imagery with the road labels drawn on top.
                        myMap.Mode = new AerialMode
                        {
                            Labels = true
                        };
                        break;
                    default:
                        break;
                }
            }
        }

        public string Culture
        {
            get
            {
                return culture;
            }

            set
            {
                this.culture = value;
                
                // Empty means use the current thread culture's name, such as "en-US".
                if (this.culture == string.Empty)
                {
                    myMap.Culture = System.Globalization.CultureInfo.CurrentCulture.ToString();
                }
                else
                {
                    myMap.Culture = this.culture;
                }
            }
        }

        public string MainPushpin
        {
            get
            {
                return mainPushpin;
            }

            set
            {
                this.mainPushpin = value;

                // string.Empty means no pin is wanted.
                if (mainPushpin != string.Empty)
                {
                    if (mainPushpin.Contains("_"))
                    {
                        char separator = '_';

                        // Same first-underscore split and en-US parsing as StartLocation.
                        string latitudeString = this.mainPushpin.Substring(0, this.mainPushpin.IndexOf(separator));
                        string longitudeString = this.mainPushpin.Substring(this.mainPushpin.IndexOf(separator) + 1, this.mainPushpin.Length - this.mainPushpin.IndexOf(separator) - 1);

                        double latitude = Convert.ToDouble(latitudeString, new System.Globalization.CultureInfo("en-US"));
                        double longitude = Convert.ToDouble(longitudeString, new System.Globalization.CultureInfo("en-US"));

                        Pushpin pushpin = new Pushpin();
                        pushpin.Location = new Microsoft.Maps.MapControl.Location(latitude, longitude);

                        // Earlier pins are not removed, so each assignment with a coordinate adds
                        // one more pin.
                        myMap.Children.Add(pushpin);
                    }
                }
            }
        }

        #endregion
    }
}
