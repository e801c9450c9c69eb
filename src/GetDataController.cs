/*
 * Downloads a ship's last-24-hour track as KML, turns each placemark point into a map marker and
 * keeps those markers pinned to the map. GetLast24hNavigation() starts
 * GetLastNavigation_Coroutine, which fetches through GetRequest into the shared response field,
 * parses the coordinates into posiciones and then calls Plot24Track. Plot24Track rebuilds
 * _locations and _spawnedObjects in parallel, and LateUpdate walks both every frame to reposition
 * and rescale the markers as the map zooms. LimpiarTrack resets these collections. The ship code
 * comes from the static SadoDashBoardController.ship.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mapbox.Unity.Map;
using Mapbox.Unity.Utilities;
using Mapbox.Utils;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;

public class GetDataController : MonoBehaviour
{
    [SerializeField]
    AbstractMap _map;

    private Ship _ship;

    [SerializeField]
    private float _spawnScale = 12f;

    [Geocode]
    [SerializeField]
    string[] _locationStrings;

    /// <summary>
    /// Kept index-aligned with _spawnedObjects, because LateUpdate reads _locations[i] for the i-th
    /// marker.
    /// </summary>
    public Vector2d[] _locations;

    public List<GameObject> _spawnedObjects;

    private Text testLast24hNavigation;

    private string xml;

    private string response;

    public float[][] last24hNavigation;

    public string ship;

    /// <summary>
    /// Holds one float array per KML point, in file order: longitude first, then latitude, then
    /// whatever values follow.
    /// </summary>
    private List<float[]> posiciones;

    [SerializeField]
    private GameObject pointPrefab;
    [SerializeField]
    public GameObject _shipPrefab;

    private Text posicionMarcadorZoom2;

    [SerializeField]
    private GameObject shipInstance;
    void Start()
    {


    }


    void Update()
    {

    }

    void LateUpdate()
    {
        var count = _spawnedObjects.Count;
        for (int i = 0; i < count; i++)
        {

            var spawnedObject = _spawnedObjects[i];
            var location = _locations[i];
            // The position is recomputed every frame so markers stay on their coordinates as the
            // map pans or zooms.
            spawnedObject.transform.position = _map.GeoToWorldPosition(location);
            // Markers grow with the square root of the zoom ratio. With _spawnScale 12, Zoom 8 and
            // InitialZoom 2, scale is 48, and sqrt(12 × 48) gives 24.
            float scale = _spawnScale * (_map.Zoom / _map.InitialZoom);
            float newScale = (float)Math.Sqrt(_spawnScale * scale);

            spawnedObject.transform.localScale = new Vector3(newScale, newScale, newScale);
        }
    }

    void Awake()
    {
        // posiciones is empty here, so both arrays start with length zero.
        this.posiciones = new List<float[]>();
        _locations = new Vector2d[posiciones.Count];
        _spawnedObjects = new List<GameObject>();
        _locationStrings = new string[posiciones.Count];
        _ship = SadoDashBoardController.ship;

    }

    private float[][] GetLast24hNavigation2(Ship ship)
    {
        if (ship.Equals("29AH"))
        {
            return last24hNavigation;
        }
        else if (ship.Equals("29HE"))
        {
            return last24hNavigation;
        }
        else if (ship.Equals("29GC"))
        {
            return last24hNavigation;
        }
        return last24hNavigation;
    }

    private IEnumerator GetLast24hNavigation(Ship ship)
    {

        string uri = "";
        if (ship.Equals("29AH"))
        {
            uri = "http://www.vessels.example/29AH/ssr/navigation/24h/kml";
        }
        else if (ship.Equals("29HE"))
        {
            uri = "http://www.vessels.example/29HE/ssr/navigation/24h/kml";

        }
        else if (ship.Equals("29GC"))
        {
            uri = "http://www.vessels.example/29GD/ssr/navigation/24h/kml";
        }
        using (UnityWebRequest www = UnityWebRequest.Get(uri))
        {
            www.SetRequestHeader("Content-Type", "application/xml"); //or whatever your header is
            www.SetRequestHeader("Access-Control-Allow-Origin", "*");

            yield return www.SendWebRequest();

            if (!www.isNetworkError)
            {
                byte[] results = www.downloadHandler.data;
            }
            www.Dispose();

        }
    }

    /// <summary>
    /// The result is left in the response field rather than returned. It holds the error text on a
    /// network or HTTP failure, otherwise the body decoded as UTF-8. Callers yield on this
    /// coroutine and then read response.
    /// </summary>
    IEnumerator GetRequest(string uri)
    {

        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            webRequest.SetRequestHeader("Content-Type", "application/xml"); //or whatever your header is
            webRequest.SetRequestHeader("Access-Control-Allow-Origin", "*");
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                response = webRequest.error;
            }
            else
            {
                response = System.Text.Encoding.UTF8.GetString(webRequest.downloadHandler.data);
            }
        }
    }

    IEnumerator GetLastNavigation_Coroutine(Action action)
    {
        xml = null;
        var uri = "http://www.vessels.example/" + SadoDashBoardController.ship.code + "/ssr/navigation/24h/kml";
        // Yielding the enumerator runs GetRequest to completion before the next line, so response
        // is filled by then.
        yield return GetRequest(uri);

        if (response != null)
        {
            xml = response;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);

            // This is an absolute XPath with no namespace prefix, so only Point nodes under
            // Document/Placemark at the root match.
            var points = xmlDocument.DocumentElement.SelectNodes("/Document/Placemark/Point");
            foreach (XmlNode item in points)
            {
                var coordinates = item["coordinates"].InnerText;
                // Line breaks become commas, so several tuples flatten into one array.
                // "-8.5,42.1,0" gives [-8.5, 42.1, 0], parsed in the invariant culture.
                var res = String.Join(",", Regex.Split(coordinates, @"(?:\r\n|\n|\r)"));

                // Convert.ToSingle throws on an empty or non-numeric piece, so a blank line or
                // trailing comma in coordinates stops the loop.
                float[] myFloatArray =
                  res.Split(',').Select(n => Convert.ToSingle(n, CultureInfo.InvariantCulture)).ToArray();

                posiciones.Add(myFloatArray);
            }
        }
        // The callback runs even when response is null, in which case Plot24Track draws whatever
        // posiciones already holds.
        action();
    }

    public IEnumerator GetLast24hNavigation()
    {

        // The inner coroutine runs on its own; the five-second wait here does not wait for it to
        // finish.
        StartCoroutine(GetLastNavigation_Coroutine(Plot24Track));

        yield return new WaitForSeconds(5);

    }

    private void Plot24Track()
    {
        // posiciones is not cleared here, so points kept from earlier fetches are plotted again
        // unless LimpiarTrack ran in between.
        _locations = new Vector2d[posiciones.Count];
        _spawnedObjects = new List<GameObject>();
        _locationStrings = new string[posiciones.Count];

        for (int i = 0; i < posiciones.Count; i++)
        {

            var location = new Vector2d();
            // KML orders longitude before latitude, so index 1 is latitude and index 0 is
            // longitude.
            var lat = posiciones[i][1];
            var lon = posiciones[i][0];

            location.Set(lat, lon);
            // The point round-trips through an invariant-culture "lat,lon" string. For example,
            // point [-8.5, 42.25] gives "42.25,-8.5", which StringToLatLon parses back into a
            // Vector2d.
            _locationStrings[i] = location[0].ToString(CultureInfo.InvariantCulture) + "," + location[1].ToString(CultureInfo.InvariantCulture);
            _locations[i] = Conversions.StringToLatLon(_locationStrings[i]);
            var spawnedPoint = Instantiate(pointPrefab);
            spawnedPoint.transform.localPosition = _map.GeoToWorldPosition(_locations[i]);
            spawnedPoint.transform.localScale = new Vector3(_spawnScale, _spawnScale, _spawnScale);

            // At least one object tagged Track must exist, and the first one found becomes the
            // parent. FindGameObjectsWithTag returns an empty array when none exists, so
            // trackList[0] would throw.
            spawnedPoint.transform.tag = "Point";
            GameObject[] trackList = GameObject.FindGameObjectsWithTag("Track");
            spawnedPoint.transform.SetParent(trackList[0].transform);
            _spawnedObjects.Add(spawnedPoint);
        }
    }

    public void LimpiarTrack()
    {
        // This drops references to the plotted markers and the parsed points, but the marker
        // objects themselves stay in the scene.
        _locations = new Vector2d[posiciones.Count];
        _spawnedObjects = new List<GameObject>();
        _locationStrings = new string[posiciones.Count];
        posiciones = new List<float[]>();

    }
    private float ConvertFromSexToDec(string _string)
    {
        // Expects a comma-separated string whose indices 1 to 3 hold degrees, minutes and seconds;
        // index 0 is ignored. For "_,42,10,30" it returns 42 + 10/60 + 30/3600 = 42.175. Parsing
        // uses the current culture.
        string[] parts = _string.Split(',');
        return Convert.ToSingle(parts[1]) + Convert.ToSingle(parts[2]) / 60 + Convert.ToSingle(parts[3]) / 3600;
    }


}
