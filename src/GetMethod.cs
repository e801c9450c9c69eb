/*
 * Polls the dashboard service every two seconds for the selected ship's live data. The parsed
 * reply goes into the static SadoDashBoardController.jsonData for the panels to read, and a marker
 * is dropped at the reported position. GetData starts a fresh GetSadoData_Coroutine on each tick,
 * which fetches through GetRequest into the response field, converts the degree-minute-second
 * latitude and longitude, and calls AddPointToTrack. Markers and their coordinates are appended in
 * step, and Update repositions and rescales every marker each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Mapbox.Unity.Map;
using Mapbox.Unity.Utilities;
using Mapbox.Utils;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Newtonsoft.Json;

public class GetMethod : MonoBehaviour
{
    [SerializeField]
    private float _spawnScale = 12f;
    private string response;
    private string json;

    [SerializeField]
    private GameObject pointPrefab;

    [SerializeField]
    AbstractMap _map;

    public Vector2d position;

    private List<float[]> posiciones;

    [Geocode]
    [SerializeField]
    string[] _locationStrings;


    [SerializeField]
    private List<Vector2d> locations;

    public List<GameObject> _spawnedObjects;

    // Start is called before the first frame update
    void Start()
    {
        // Falls back to a default ship so the request URL can be built even if no ship has been
        // set yet.
        if (SadoDashBoardController.ship == null)
            SadoDashBoardController.ship = new Ship("29HE");

        position = new Vector2d();
        StartCoroutine(GetData());

    }
    void Awake()
    {
        // Awake runs before Start, so both lists exist before the first request or Update.
        this.posiciones = new List<float[]>();
        locations = new List<Vector2d>();
    }

    void Update()
    {
        var count = _spawnedObjects.Count;

        for (int i = 0; i < count; i++)
        {

            var spawnedObject = _spawnedObjects[i];

            // AddPointToTrack appends to locations and _spawnedObjects together, so index i refers
            // to the same point in both.
            var location = locations[i];
            spawnedObject.transform.position = _map.GeoToWorldPosition(location);

            // Uses the same square-root zoom scaling as the KML track markers.
            float scale = _spawnScale * (_map.Zoom / _map.InitialZoom);
            float newScale = (float)Math.Sqrt(_spawnScale * scale);

            spawnedObject.transform.localScale = new Vector3(newScale, newScale, newScale);
        }
    }
    IEnumerator GetRequest(string uri)
    {

        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                this.response = webRequest.error;
            }
            else
            {
                // Show results as text
                this.response = System.Text.Encoding.UTF8.GetString(webRequest.downloadHandler.data);
            }
            webRequest.Dispose();
        }
    }
    IEnumerator GetSadoData_Coroutine()
    {
        this.json = null;
        var uri = "http://www.vessels.example/sdbs/getSadoDataDashBoard/" + SadoDashBoardController.ship.code;
        // Runs GetRequest to completion first. On failure, response holds the error text rather
        // than JSON.
        yield return this.GetRequest(uri);
        this.json = this.response;

        // Replaces the shared object that both panels read in their Update.
        SadoDashBoardController.jsonData = JsonConvert.DeserializeObject<JsonData>(this.json);

        // x holds latitude and y holds longitude, the order GeoToWorldPosition takes.
        this.position.x = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lat.value);
        this.position.y = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lon.value);

        AddPointToTrack(position);
    }

    IEnumerator GetData()
    {
        while (true)
        {

            // Starts a new fetch without waiting for the previous one, and every fetch shares the
            // response field.
            StartCoroutine(this.GetSadoData_Coroutine());

            yield return new WaitForSeconds(2);
        }


    }
    private static string FormatJson(string json)
    {
        return JsonUtility.ToJson(json);
    }
    private float ConvertFromSexToDec(string _string)
    {
        // Expects four space-separated parts: three numbers, each ending in one unit character,
        // then a hemisphere letter. For "42d 10m 30s S" it computes 42 + 10/60 + 30/3600 = 42.175,
        // negated to -42.175 for S or W. Parsing uses the current culture.
        var array = _string.Split(' ');
        array[0] = array[0].Substring(0, array[0].Length - 1);
        array[1] = array[1].Substring(0, array[1].Length - 1);
        array[2] = array[2].Substring(0, array[2].Length - 1);

        var res = Convert.ToSingle(array[0]) + Convert.ToSingle(array[1]) / 60 + Convert.ToSingle(array[2]) / 3600;

        if (array[3] == "S" || array[3] == "W")
        {
            res = res * -1;
        }
        return res;

    }

    private void AddPointToTrack(Vector2d _position)
    {
        var location = new Vector2d();

        location.x = _position.x;
        location.y = _position.y;

        // The marker starts at the zoom-free _spawnScale, and Update rescales it on the next
        // frame.
        var spawnedPoint = Instantiate(pointPrefab);
        spawnedPoint.transform.localPosition = _map.GeoToWorldPosition(location);
        spawnedPoint.transform.localScale = new Vector3(_spawnScale, _spawnScale, _spawnScale);

        spawnedPoint.transform.tag = "Point";
        // Requires an object tagged Track; the first match becomes the parent, and an empty result
        // makes trackList[0] throw.
        GameObject[] trackList = GameObject.FindGameObjectsWithTag("Track");
        spawnedPoint.transform.SetParent(trackList[0].transform);
        _spawnedObjects.Add(spawnedPoint);

        float[] point = new float[]{
                    Convert.ToSingle(location.x),
                    Convert.ToSingle( location.y)
        };

        posiciones.Add(point);

        locations.Add(location);
    }

    public void LimpiarTrack()
    {
        // Clear only drops references, so the marker objects stay in the scene.
        _spawnedObjects.Clear();
        posiciones.Clear();
        locations.Clear();
        _locationStrings = new string[posiciones.Count];
        posiciones = new List<float[]>();
        locations = new List<Vector2d>();

    }
}
