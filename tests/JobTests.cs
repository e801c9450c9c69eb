using System;
using System.IO;
using System.Linq;
using Mapbox.Unity.Map;
using Mapbox.Utils;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Live;

/// <summary>The jobs of the dashboard, through the scene as the example builds it and the user's commands.</summary>
public class JobTests
{
    /// <summary>
    /// The first vessel's latest latitude "42° 14' 24.5\" N" in decimal degrees, as the server
    /// converts it: 42 + 14/60 + 24.5/3600 ≈ 42.24014. Its longitude "9° 12' 36\" W" gives 9 + 0.2
    /// + 0.01 = 9.21, negative for west.
    /// </summary>
    static readonly Vector2d hesperides = new Vector2d(42 + 14 / 60.0 + 24.5 / 3600, -9.21);
    /// <summary>
    /// The second vessel's latest position: "43° 54' 18\" N" gives 43 + 0.9 + 0.005 = 43.905.
    /// </summary>
    static readonly Vector2d sarmiento = new Vector2d(43.905, -8.21);

    static AbstractMap Map => Get<AbstractMap>("Map");

    /// <summary>
    /// Reads one panel's texts in the order of the fields given. Each field f is looked up as path
    /// + "f/fData", except "Last", whose text sits at "Last/LastUDP".
    /// </summary>
    static string[] Texts(string path, params string[] fields) =>
        fields.Select(f => Get<Text>(path + (f == "Last" ? "Last/LastUDP" : f + "/" + f + "Data")).text).ToArray();

    [Fact]
    public void StartSelectsTheFirstVesselAndRequestsItsTrack()
    {
        Start(1);
        Assert.Equal("BIO HESPERIDES", Get<TMP_Text>("ShipName").text);
        Assert.Equal(new[] { true, false, false }, new[] { "SelHES", "SelSDG", "SelGDC" }.Select(n => Get<Image>(n).enabled));
        Assert.Equal(15, Application.targetFrameRate);
        Assert.False(Physics.autoSimulation);
        Assert.False(Get<Button>("ExitButton").enabled);
        Assert.True(SadoDashBoardController.autoCenter);
        Assert.Equal(4.5f, Map.Zoom);
        Assert.Equal(2, Get<GetDataController>("Map")._spawnedObjects.Count);
    }

    // ar-MA: a comma for the decimal point, and a minus sign of its own.
    [Theory]
    [InlineData("")]
    [InlineData("ar-MA")]
    public void EveryTwoSecondsTheReadingIsFetchedAndAddsATrackPoint(string culture)
    {
        // Running both cultures checks that reading the replies does not depend on the current
        // culture's number format.
        Start(4.5f, culture);
        Assert.Equal("42° 14' 24.5\" N", SadoDashBoardController.jsonData.sadodata.map.navigation.lat.value);
        var points = Get<GetMethod>("Canvas")._spawnedObjects;
        // Three points are expected after 4.5 seconds. The data file is not changed between
        // fetches, so every point lies on the same latest position.
        Assert.Equal(3, points.Count);
        Assert.All(points, p => Near(Map.GeoToWorldPosition(hesperides), p.transform.position));
    }

    [Theory]
    [InlineData("")]
    [InlineData("ar-MA")]
    public void TheLast24HoursArePlottedAndFollowTheZoom(string culture)
    {
        Start(1, culture);
        var points = Get<GetDataController>("Map")._spawnedObjects;
        Assert.All(points, p => Assert.Equal("Track", p.transform.parent.name));
        Dashboard.Command("set SliderZoom 9");
        // A frame is run after the zoom change so the checks see the points as placed at zoom 9.
        Engine.Frame();
        Assert.Equal(2, points.Count);
        // Placemarks come in file order, oldest first, so index 0 is the older of the two
        // readings.
        Near(Map.GeoToWorldPosition(new Vector2d(42.1, -9.4)), points[0].transform.position);
        Near(Map.GeoToWorldPosition(new Vector2d(42.2, -9.3)), points[1].transform.position);
        Assert.All(points, p => Assert.Equal(12 * Math.Sqrt(2), p.transform.localScale.x, 3));
    }

    [Fact]
    public void ClickingARingSelectsThatVessel()
    {
        Start(2.5f);
        // The current points are collected before switching, because afterwards every one of them
        // must be inactive.
        var old = GameObject.FindGameObjectsWithTag("Point");
        Dashboard.Command("click SelectionSDG");
        Engine.Run(2);
        Assert.Equal("BO SARMIENTO DE GAMBOA", Get<TMP_Text>("ShipName").text);
        Assert.Equal(new[] { false, true, false }, new[] { "SelHES", "SelSDG", "SelGDC" }.Select(n => Get<Image>(n).enabled));
        Assert.All(old, p => Assert.False(p.activeInHierarchy));
        Assert.Equal(3, GameObject.Find("Track").transform.childCount);
        Near(Map.GeoToWorldPosition(new Vector2d(43.7, -8.6)), Get<GetDataController>("Map")._spawnedObjects[0].transform.position);
        Assert.Equal("43° 54' 18\" N", Get<Text>("LatitudeData").text);
    }

    [Theory]
    [InlineData("")]
    [InlineData("ar-MA")]
    public void TheShipModelStandsAtThePositionAndTurnsTowardsTheHeading(string culture)
    {
        Start(1, culture);
        // Only the selected vessel's model is found in the scene.
        Assert.Null(GameObject.Find("ShipSDG"));
        Assert.Null(GameObject.Find("ShipGDC"));
        var model = GameObject.Find("ShipHES").transform;
        Assert.Equal(hesperides.x, Map.CenterLatitudeLongitude.x, 4);
        Assert.Equal(hesperides.y, Map.CenterLatitudeLongitude.y, 4);
        Near(Map.GeoToWorldPosition(hesperides), model.position);
        // From 330° the heading of 135° is nearer on through north.
        model.rotation = Quaternion.Euler(new Vector3(90, 330, 0));
        // One frame must turn the model at least half a degree past 330° but not as far as 340°,
        // so the turn is gradual. The x angle of 90° must be kept.
        Engine.Frame();
        Assert.Equal(90, model.rotation.eulerAngles.x, 3);
        Assert.InRange(model.rotation.eulerAngles.y, 330.5f, 340);
    }

    [Fact]
    public void TheNavigationPanelShowsTheReading()
    {
        Start(1);
        Assert.Equal(new[] { "42° 14' 24.5\" N", "9° 12' 36\" W", "10.7", "135", "10.5", "137", "1350", "2026-12-18 06:00:00" },
            Texts("SadoDataNavigation/Panel/", "Latitude", "Longitude", "Speed", "Heading", "SOG", "COG", "Depth", "Last"));
    }

    [Fact]
    public void TheMeteoPanelShowsTheReading()
    {
        // Standard error is captured during start, so an exception that is only logged still fails
        // the test. It is restored in finally so that later tests log normally.
        var log = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(log);
        try
        {
            Start(1);
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal(new[] { "15.1", "84", "1013", "12.0", "310", "17.0", "315", "240", "480", "2026-12-18 06:00:00" },
            Texts("SadoDataMeteo/", "AirTemperature", "AirHumidity", "AirPressure", "WindSpeed", "WindFromDirection",
                "WindSpeedGust", "WindFromDirectionGust", "SolarRadiation", "SolarRadiationPar", "Last"));
    }

    [Fact]
    public void TheTssPanelShowsTheReading()
    {
        Start(1);
        Assert.Equal(new[] { "35.66", "16.00", "0.55", "4.33", "26.59", "2026-12-18 06:00:00" },
            Texts("SadoDataTss/", "Salinity", "Temperature", "Fluor", "Conductivity", "SigmaT", "Last"));
    }

    [Fact]
    public void LayerSwitchesHideAndShowThePanels()
    {
        Start(1);
        foreach (var layer in new[] { "Navigation", "Meteo", "Tss" })
        {
            // Clicking On hides both the layer and that switch. Clicking Off finds the layer
            // again, so it was only hidden.
            Dashboard.Command($"click {layer}_Switch_On");
            Assert.Null(GameObject.Find(layer));
            Assert.Null(GameObject.Find(layer + "_Switch_On"));
            Dashboard.Command($"click {layer}_Switch_Off");
            Assert.NotNull(GameObject.Find(layer));
            Assert.Null(GameObject.Find(layer + "_Switch_Off"));
        }
    }

    [Fact]
    public void AutoCenterOffLeavesTheMapWhereItWas()
    {
        Start(1);
        Dashboard.Command("click AutoCenter_Switch_On");
        Assert.False(SadoDashBoardController.autoCenter);
        Assert.NotNull(GameObject.Find("AutoCenter_Switch_Off"));
        Dashboard.Command("click SelectionSDG");
        Engine.Run(1.5f);
        // With auto-centre off, the map keeps the first vessel's latitude while the new ship model
        // still moves to its own position.
        Assert.Equal(hesperides.x, Map.CenterLatitudeLongitude.x, 4);
        Near(Map.GeoToWorldPosition(sarmiento), GameObject.Find("ShipSDG").transform.position);
        Dashboard.Command("click AutoCenter_Switch_Off");
        // Switching auto-centre back on recenters the map on the selected vessel within one frame.
        Engine.Frame();
        Assert.True(SadoDashBoardController.autoCenter);
        Assert.Equal(sarmiento.x, Map.CenterLatitudeLongitude.x, 4);
    }

    [Fact]
    public void TheSatelliteSwitchChangesTheMapStyle()
    {
        Start(0.1f);
        Dashboard.Command("click Sat_Switch_Off");
        Assert.Equal("mapbox://styles/example-user/cl4mno5c9004z14s2pl1qhxr1", Map.ImageLayer.LayerSource);
        Assert.Null(GameObject.Find("Sat_Switch_Off"));
        Dashboard.Command("click Sat_Switch_On");
        Assert.Equal("mapbox://styles/example-user/cld2ziprh000a01rwf2hpcbw6", Map.ImageLayer.LayerSource);
        Assert.NotNull(GameObject.Find("Sat_Switch_Off"));
    }

    [Fact]
    public void ZoomSliderAndButtonsZoomTheMapWithinTheSliderBounds()
    {
        Start(0.1f);
        Dashboard.Command("set SliderZoom 8");
        // Each button click moves the zoom by 0.25: 8 becomes 8.25, then two clicks down give
        // 7.75.
        Dashboard.Command("click ZoomInButton");
        Assert.Equal(8.25f, Map.Zoom);
        Dashboard.Command("click ZoomOutButton");
        Dashboard.Command("click ZoomOutButton");
        Assert.Equal(7.75f, Map.Zoom);
        // At 20, a further ZoomIn must leave both the map and the controller's zoom value at 20.
        Dashboard.Command("set SliderZoom 20");
        Dashboard.Command("click ZoomInButton");
        Engine.Frame();
        Assert.Equal(20, Map.Zoom);
        Assert.Equal(20, SadoDashBoardController.zoomMapValue);
    }

    [Fact]
    public void TheWaveCircleShowsThePercentage()
    {
        Start(0.1f);
        // The label and the point's x position both follow the value 25.
        Dashboard.Command("set Wave 25");
        Engine.Frame();
        Assert.Equal("25%", Get<Text>("WavePercent").text);
        Near(new Vector3(25, 0, 0), GameObject.Find("WavePoint").transform.position);
    }

    [Fact]
    public void TheDropdownSampleShowsTheSelectionOrAnError()
    {
        Start(0.1f);
        Dashboard.Command("click SampleButton");
        Assert.Equal("Error: Please make a selection", Get<TMP_Text>("SampleText").text);
        // After entries 1 and 2 are chosen, the sample lists them as "1 - 2".
        Dashboard.Command("set DropdownWithoutPlaceholder 1");
        Dashboard.Command("set DropdownWithPlaceholder 2");
        Dashboard.Command("click SampleButton");
        Assert.Equal("Selected values:\n1 - 2", Get<TMP_Text>("SampleText").text);
    }

    [Fact]
    public void SouthLatitudesAndWestLongitudesAreNegative()
    {
        // The first vessel's file is edited in place. The server rereads it at each request, so no
        // restart is needed, and finally restores the saved text for other tests.
        var file = Path.Combine(Data, "29HE.json");
        var saved = File.ReadAllText(file);
        try
        {
            var readings = JArray.Parse(saved);
            // A copy of the latest reading with only its latitude made southern is appended, so it
            // becomes the latest. 36 + 30/60 = 36.5, negative for S.
            var south = readings.Last.DeepClone();
            south["navigation"]["lat"][0] = "36° 30' 0\" S";
            readings.Add(south);
            File.WriteAllText(file, readings.ToString());
            Start(1);
            Assert.Equal(-36.5, Map.CenterLatitudeLongitude.x, 4);
            Assert.Equal(-9.21, Map.CenterLatitudeLongitude.y, 4);
            Near(Map.GeoToWorldPosition(new Vector2d(-36.5, -9.21)), Get<GetMethod>("Canvas")._spawnedObjects[0].transform.position);
        }
        finally
        {
            File.WriteAllText(file, saved);
        }
    }

    [Fact]
    public void AVesselTheServerCannotGiveLeavesTheDashboardRunningWithoutNewPoints()
    {
        var file = Path.Combine(Data, "29GD.json");
        // With the file moved away, the server answers 404 for this vessel while the other vessels
        // still answer.
        File.Move(file, file + ".gone");
        try
        {
            Start(1);
            Dashboard.Command("click SelectionGDC");
            Engine.Run(2.5f);
            // There are no track points and no fresh reading: the name changes, but the latitude
            // text still shows the previous vessel's value.
            Assert.Equal(0, GameObject.Find("Track").transform.childCount);
            Assert.Equal("BO GARCIA DEL CID", Get<TMP_Text>("ShipName").text);
            Assert.Equal("42° 14' 24.5\" N", Get<Text>("LatitudeData").text);
        }
        finally
        {
            File.Move(file + ".gone", file);
        }
        // Once the server is stopped, no request is answered at all. RestartServer in finally
        // starts a new listener on the same port and points http_proxy at it again.
        StopServer();
        try
        {
            Dashboard.Command("click SelectionSDG");
            Engine.Run(2.5f);
            Assert.Equal(0, GameObject.Find("Track").transform.childCount);
            Assert.Equal("BO SARMIENTO DE GAMBOA", Get<TMP_Text>("ShipName").text);
        }
        finally
        {
            RestartServer();
        }
    }
}
