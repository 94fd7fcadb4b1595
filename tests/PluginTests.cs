/*
 * Drives the plug-in the way the page does: each test builds an initParams string, loads it
 * through WebPage.Load, then reads the map back through WebPage.MapOf or sets page properties
 * afterwards. A failed start is seen through standard error, where HtmlPage.Window.Eval writes the
 * script meant for the page. The static dispatcher, standard error and the current culture are
 * shared by all tests.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Maps.MapControl;
using pluginBingMap;
using Xunit;

// One class, so that the tests share the host's dispatcher and standard error one at a time.
public class PluginTests
{
    private static MainPage StartPage(string initParams)
    {
        // Fails the test unless the start produced a MainPage as the root visual.
        return Assert.IsType<MainPage>(WebPage.Load(initParams).RootVisual);
    }

    private static Map Start(string initParams)
    {
        return WebPage.MapOf(StartPage(initParams));
    }

    // Loads a plug-in whose start fails and returns the script that reached the page.
    private static string FailedStart(string initParams)
    {
        // Standard error is swapped for a writer before loading, so the Eval script lands in it.
        StringWriter page = new StringWriter();
        Console.SetError(page);
        // A failed start leaves no root visual.
        Assert.Null(WebPage.Load(initParams).RootVisual);
        return page.ToString();
    }

    [Fact]
    public void EveryParameterReachesTheMap()
    {
        // StartLocation and Pushpin give latitude and longitude split at '_', so 47.6_-122.3 is
        // expected as centre 47.6 / -122.3.
        Map map = Start("CredentialsProvider=abc123,NavigationVisibility=false,CopyrightVisibility=false,LogoVisibility=false,ScaleVisibility=false,"
            + "ZoomLevel=7,Mode=AerialWithRoad,StartLocation=47.6_-122.3,Culture=fr-FR,Pushpin=47.61_-122.33");

        Assert.Equal("abc123", map.CredentialsProvider.Token);
        Assert.All(new[] { map.NavigationVisibility, map.CopyrightVisibility, map.LogoVisibility, map.ScaleVisibility }, v => Assert.Equal(Visibility.Collapsed, v));
        Assert.Equal(7, map.ZoomLevel);
        Assert.Equal((47.6, -122.3), (map.Center.Latitude, map.Center.Longitude));
        Assert.True(Assert.IsType<AerialMode>(map.Mode).Labels);
        Assert.Equal("fr-FR", map.Culture);
        Pushpin pushpin = Assert.IsType<Pushpin>(Assert.Single(map.Children));
        Assert.Equal((47.61, -122.33), (pushpin.Location.Latitude, pushpin.Location.Longitude));
    }

    [Fact]
    public void CredentialsAloneLeaveTheMapItsOwnSettings()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The start runs under nl-NL so the map culture can be checked against it, and the old
        // culture is put back before any assertion can throw.
        CultureInfo.CurrentCulture = new CultureInfo("nl-NL");
        Map map = Start("CredentialsProvider=abc123");
        CultureInfo.CurrentCulture = culture;
        // A fresh map holds the control's own defaults, zoom 1 over 0 / 0.
        Map newMap = new Map();

        Assert.All(new[] { map.NavigationVisibility, map.CopyrightVisibility, map.LogoVisibility, map.ScaleVisibility }, v => Assert.Equal(Visibility.Visible, v));
        Assert.Equal(newMap.ZoomLevel, map.ZoomLevel);
        Assert.Equal((newMap.Center.Latitude, newMap.Center.Longitude), (map.Center.Latitude, map.Center.Longitude));
        Assert.IsType<RoadMode>(map.Mode);
        Assert.Equal("nl-NL", map.Culture);
        Assert.Empty(map.Children);
    }

    [Fact]
    public void WithoutCredentialsNoPageIsShownAndThePageIsTold()
    {
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application The given key 'CredentialsProvider' was not present", FailedStart("ZoomLevel=7"));
    }

    [Fact]
    public void ModeNamesChooseTheMapModeAndOtherNamesLeaveIt()
    {
        Assert.True(Assert.IsType<AerialMode>(Start("CredentialsProvider=k,Mode=AerialWithRoad").Mode).Labels);

        MainPage page = StartPage("CredentialsProvider=k,Mode=Aerial");
        // Setting Mode after start switches the map: here an aerial map without labels is
        // expected, and "Road" gives road mode.
        page.Mode = "Satellite";
        Assert.False(Assert.IsType<AerialMode>(WebPage.MapOf(page).Mode).Labels);
        page.Mode = "Road";
        Assert.IsType<RoadMode>(WebPage.MapOf(page).Mode);
    }

    [Fact]
    public void StartLocationWithoutUnderscoreLeavesTheCentreAndANonNumberReachesThePage()
    {
        MainPage page = StartPage("CredentialsProvider=k,StartLocation=10_20");
        // No underscore, so the centre keeps 10 / 20.
        page.StartLocation = "30.5";
        Location centre = WebPage.MapOf(page).Center;
        Assert.Equal((10, 20), (centre.Latitude, centre.Longitude));

        Assert.Contains("The input string 'abc' was not in a correct format.", FailedStart("CredentialsProvider=k,StartLocation=abc_1"));
    }

    [Fact]
    public void EachPushpinWithAnUnderscoreAddsOneMore()
    {
        MainPage page = StartPage("CredentialsProvider=k,Pushpin=1_2");
        // Only "3_4" adds a pushpin; "5" and the empty string add none, leaving latitudes 1 and 3.
        page.MainPushpin = "3_4";
        page.MainPushpin = "5";
        page.MainPushpin = string.Empty;

        Assert.Equal(new[] { 1.0, 3.0 }, WebPage.MapOf(page).Children.Cast<Pushpin>().Select(p => p.Location.Latitude));
    }

    [Fact]
    public void TheErrorScriptEscapesBackslashesQuotesAndLineBreaks()
    {
        // The value is a\"b; the script must show the quote as a single quote with the backslash
        // doubled, 'a\\'b', line breaks as \n, and end in ");.
        string script = FailedStart("CredentialsProvider=k,StartLocation=a\\\"b_1").TrimEnd();

        Assert.Contains("The input string 'a\\\\'b' was not", script);
        Assert.Contains("\\n   at ", script);
        Assert.DoesNotContain("\n", script);
        Assert.EndsWith("\");", script);
    }
}
