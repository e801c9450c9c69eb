/*
 * Places and orients a ship model on the map from the latest navigation reading in
 * SadoDashBoardController.jsonData. Start sets the thread culture's decimal separator to a dot,
 * finds and hides the three ship models, and applies the stored zoom. If data is already present,
 * it converts latitude and longitude from degrees-minutes-seconds to decimal degrees, can recentre
 * the map, and shows the selected ship's model. Update repeats this every frame and rescales the
 * model held in _ships by the zoom ratio. SetShipIcon shows only the model that matches the ship
 * code, moves it, and eases its rotation toward the heading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using Mapbox.Unity.Map;
using Mapbox.Unity.Utilities;
using Mapbox.Utils;
using SimpleJSON;
using Random = System.Random;

public class ShipController : MonoBehaviour
{
    [SerializeField]
    float _spawnScale = 30f;

    [SerializeField]
    AbstractMap _map;

    private Ship _ship;

    [SerializeField]
    public GameObject _shipPrefab;
    /// <summary>
    /// After SetShipIcon this list holds at most one model; SpawnOnMap keeps a reference to this
    /// same list and iterates it.
    /// </summary>
    public List<GameObject> _ships;

    private List<GameObject> _spawnedObjects;
    private List<GameObject> _spawnedShips;
    /// <summary>
    /// x is latitude and y is longitude, both in decimal degrees; SpawnOnMap reads this value as
    /// well.
    /// </summary>
    public Vector2d _center;

    private GameObject _shipHES;
    private GameObject _shipSDG;
    private GameObject _shipGDC;

    GameObject[] rootObject;

    void Start()
    {
        //Check decimal separator
        string CurrentCulture = Thread.CurrentThread.CurrentCulture.Name;
        GameObject[] ShipModels = GameObject.FindGameObjectsWithTag("Ships");

        // Only the decimal separator changes, so parses that rely on the current culture read
        // "12.5" as twelve and a half even in cultures that use a comma.
        var culture = new CultureInfo(CurrentCulture);
        if (culture.NumberFormat.NumberDecimalSeparator != ".")
        {
            culture.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = culture;
        }


        _center = new Vector2d();
        if (SadoDashBoardController.ship!=null)
        {
            _ship = SadoDashBoardController.ship;
        }        
        _map = GameObject.Find("Map").GetComponent<AbstractMap>();
        // The models are found under the first object tagged Ships; GetChildGameObject skips
        // inactive children, so the models must start active and are hidden right after.
        _shipHES = GetChildGameObject(ShipModels[0].transform.gameObject, "ShipHES");
        _shipSDG = GetChildGameObject(ShipModels[0].transform.gameObject, "ShipSDG");
        _shipGDC = GetChildGameObject(ShipModels[0].transform.gameObject, "ShipGDC");
        _shipHES.SetActive(false);
        _shipSDG.SetActive(false);
        _shipGDC.SetActive(false);
        
        _map.SetZoom(SadoDashBoardController.zoomMapValue);
        if (_shipHES != null && _shipSDG != null && _shipGDC != null)
        {
            if (SadoDashBoardController.ship != null && SadoDashBoardController.jsonData != null)
            {
                _center.x = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lat.value);
                _center.y = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lon.value);
                // With autoCenter off, the map is refreshed around _center but its centre is not
                // moved there.
                if (SadoDashBoardController.autoCenter==true)
                {
                    _map.SetCenterLatitudeLongitude(_center);
                }
                _map.UpdateMap(_center);
            }
            // A ship whose code is "All" gets no model placed.
            if (SadoDashBoardController.ship.code != "All" && SadoDashBoardController.jsonData != null)
            {
                SetShipIcon(SadoDashBoardController.ship, _center, Convert.ToSingle(SadoDashBoardController.jsonData.sadodata.map.navigation.htd.value, CultureInfo.InvariantCulture));
            }
        }
    }

    private void Awake()
    {
        // Awake runs before any Start, so the list is empty before SpawnOnMap takes its reference
        // and before SetShipIcon fills it.
        _ships.Clear();
    }

    void Update()
    {
        int count;
        float _heading;
        if (SadoDashBoardController.autoCenter==true)
        {
            if (SadoDashBoardController.ship != null && SadoDashBoardController.jsonData != null)
            {
                _center.x = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lat.value);
                _center.y = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lon.value);
                _map.SetCenterLatitudeLongitude(_center);
                _map.UpdateMap(_center);
            }
            if (SadoDashBoardController.ship.code != "All" && SadoDashBoardController.jsonData != null)
            {
                _heading = Convert.ToSingle(SadoDashBoardController.jsonData.sadodata.map.navigation.htd.value, CultureInfo.InvariantCulture);
                SetShipIcon(SadoDashBoardController.ship, _center, _heading);
            }
        } else if (SadoDashBoardController.jsonData != null) {
            // With autoCenter off, the model still follows each reading once the first has arrived.
            _heading = Convert.ToSingle(SadoDashBoardController.jsonData.sadodata.map.navigation.htd.value, CultureInfo.InvariantCulture);
            _center.x = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lat.value);
            _center.y = ConvertFromSexToDec(SadoDashBoardController.jsonData.sadodata.map.navigation.lon.value);
            SetShipIcon(SadoDashBoardController.ship, _center, _heading);
            _map.UpdateMap();
        }

        count = _ships.Count;
        for (int i = 0; i < count; i++)
        {
            // SetShipIcon leaves at most one entry, so index 0 is the model that is shown.
            var marker = _ships[0];
            marker.transform.position = _map.GeoToWorldPosition(_center);
            // Example: with _spawnScale 30, zoom 12 and initial zoom 10, baseScale is 36 and scale
            // is sqrt(30 × 36) ≈ 32.9; at the initial zoom the scale is sqrt(900) = 30, so size
            // grows with the square root of the zoom ratio.
            float baseScale = _spawnScale * (_map.Zoom / _map.InitialZoom);
            var scale = (float)Math.Sqrt(_spawnScale * baseScale);
            marker.transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public void SetShipIcon(Ship _ship, Vector2d _position , float _heading)
    {
        // Clearing first keeps only the current model in the list; a code that matches no branch
        // leaves the list empty and the models' active states unchanged.
        _ships.Clear();
        if (_ship.code == "29HE")
        {
            _shipHES.SetActive(true);
            _ships.Add(_shipHES);
            _shipSDG.SetActive(false);
            _shipGDC.SetActive(false);
            _shipHES.transform.position = _map.GeoToWorldPosition(_position);
            // The X angle is fixed at 90 degrees and the heading is used as the Y angle.
            Vector3 _finalRotEulerAngles = new Vector3(90, _heading, 0);
            // With t = deltaTime × 0.1, each frame covers only a small fraction of the turn (about
            // 0.0017 at 60 fps), so the model turns gradually toward the heading instead of
            // snapping to it.
            Quaternion _finalRotation = Quaternion.Slerp(_shipHES.transform.rotation, Quaternion.Euler(_finalRotEulerAngles), Time.deltaTime * 0.1f);
            _shipHES.transform.rotation = _finalRotation;

        }
        else if (_ship.code == "29AH")
            {
                _shipHES.SetActive(false);
                _shipSDG.SetActive(true);
                _ships.Add(_shipSDG);
                _shipGDC.SetActive(false);
                _shipSDG.transform.position = _map.GeoToWorldPosition(_position);
                Vector3 _finalRotEulerAngles = new Vector3(90, _heading, 0);
                Quaternion _finalRotation = Quaternion.Slerp(_shipSDG.transform.rotation, Quaternion.Euler(_finalRotEulerAngles), Time.deltaTime * 0.1f);
                _shipSDG.transform.rotation = _finalRotation;
            }
            else if (_ship.code == "29GD")
                {
                    _shipGDC.SetActive(true);
                    _ships.Add(_shipGDC);
                    _shipHES.SetActive(false);
                    _shipSDG.SetActive(false);
                    _shipGDC.transform.position = _map.GeoToWorldPosition(_position);
                    Vector3 _finalRotEulerAngles = new Vector3(90, _heading, 0);
                    Quaternion _finalRotation = Quaternion.Slerp(_shipGDC.transform.rotation, Quaternion.Euler(_finalRotEulerAngles), Time.deltaTime * 0.1f);
                    _shipGDC.transform.rotation = _finalRotation;
                }
    }

    /// <summary>
    /// Expects four space-separated tokens: three numbers that each end in one unit character, then
    /// a hemisphere letter. Example: 40° 25' 30" S gives 40 + 25/60 + 30/3600 = 40.425, which is
    /// negated to -40.425.
    /// </summary>
    private float ConvertFromSexToDec(string _string)
    {
        string[] _dec = _string.Split(' ');
        _dec[0] = _dec[0].Substring(0, _dec[0].Length - 1);
        _dec[1] = _dec[1].Substring(0, _dec[1].Length - 1);
        _dec[2] = _dec[2].Substring(0, _dec[2].Length - 1);
        // en-US is used so that a dot is read as the decimal point, whatever the thread culture
        // is.
        var _dec0 = Convert.ToSingle(_dec[0], new CultureInfo("en-US"));
        var _dec1 = (Convert.ToSingle(_dec[1], new CultureInfo("en-US"))) / 60;
        var _dec2 = (Convert.ToSingle(_dec[2], new CultureInfo("en-US"))) / 3600;
        var _decTotal = _dec0 + _dec1 + _dec2;
        // Only S and W make the value negative; any other fourth token leaves it positive.
        if (_dec[3] == "S" || _dec[3] == "W")
        {
            _decTotal = _decTotal * -1;
        }
        return _decTotal;
    }

    public GameObject GetChildGameObject(GameObject fromGameObject, string withName)
    {
        var ts = fromGameObject.GetComponentsInChildren<Transform>();
        Transform t = ts.FirstOrDefault(k => k.gameObject.name == withName);
        if (t == null)
        {
            return null;
        }
        return t.gameObject;
    }
}
