/*
 * Keeps map markers and the ship model pinned to their geographic positions while the map pans and
 * zooms. Start takes the location array and marker list from GetDataController on Map and the
 * _ships list from ShipController on GameController. If the array is non-empty, it parses each
 * inspector location string, creates a marker at that point and adds it to the shared list. Update
 * then repositions and rescales every marker from the matching index in _locations each frame. It
 * does the same for the ship model and refreshes it through SetShipIcon.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Mapbox.Unity.Map;
using Mapbox.Unity.Utilities;
using Mapbox.Utils;
using SimpleJSON;
using Random = System.Random;

public class SpawnOnMap : MonoBehaviour
{
    [SerializeField]
    float _spawnScale = 12f;

    [SerializeField]
    AbstractMap _map;

    [SerializeField]
    [Geocode]
    string[] _locationStrings;
    Vector2d[] _locations;
    Vector2d[] _shipPositions;

    [SerializeField]
    GameObject _markerPrefab;

    List<GameObject> _spawnedObjects;

    private Text posicionMarcadorZoom;

    private GetDataController _getDC;
    private ShipController _sC;

    private List<GameObject> _spawnedShips;

    void Start()
    {
        _getDC = GameObject.Find("Map").GetComponent<GetDataController>();
        // These are GetDataController's own array and list, so marker i in the list must
        // correspond to location i in the array for the loop in Update to place it correctly.
        _locations = _getDC._locations;
        _spawnedObjects = _getDC._spawnedObjects;
        _sC = GameObject.Find("GameController").GetComponent<ShipController>();
        _spawnedShips = _sC._ships;

        // Each string writes to _locations[i], so the array must be at least as long as
        // _locationStrings.
        if (_getDC._locations.Length != 0)
        {
            for (int i = 0; i < _locationStrings.Length; i++)
            {
                var _locationString = _locationStrings[i];
                _locations[i] = Conversions.StringToLatLon(_locationString);
                var _instance = Instantiate(_markerPrefab);
                _instance.transform.localPosition = _map.GeoToWorldPosition(_locations[i], true);
                _instance.transform.localScale = new Vector3(30, 30, 30);
                _spawnedObjects.Add(_instance);
            }
        }
    }

    private void Awake()
    {
    }

    void Update()
    {
        int count;

        count = _spawnedObjects.Count;
        for (int i = 0; i < count; i++)
        {
            var marker = _spawnedObjects[i];
            Vector2d _location = _locations[i];
            marker.transform.localPosition = _map.GeoToWorldPosition(_location, true);
            // From the first frame onward, this replaces the scale of 30 set at spawn time with
            // _spawnScale.
            marker.transform.localScale = new Vector3(_spawnScale, _spawnScale, _spawnScale);
        }

        count = _sC._ships.Count;
        for (int i = 0; i < count; i++)
        {
            var marker = _spawnedShips[0];
            marker.transform.localPosition = _map.GeoToWorldPosition(_sC._center, true);
            marker.transform.localScale = new Vector3(100, 100, 100);

            // The heading is parsed with the invariant culture; SetShipIcon clears and refills
            // _ships, so the list again holds one model after each call.
            _sC.SetShipIcon(SadoDashBoardController.ship, _sC._center, Convert.ToSingle(SadoDashBoardController.jsonData.sadodata.map.navigation.htd.value, CultureInfo.InvariantCulture));
        }
    }
}
