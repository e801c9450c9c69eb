/*
 * Handles choosing one of three ships from a ring of selection buttons. Awake caches the three
 * selection panels, the title, the track container and the data components on other objects, and
 * Start wires selectRing to ActiveShip. ActiveShip clears the previous track, sets the shared
 * SadoDashBoardController.ship from a fixed ship code and starts a coroutine that fetches the last
 * 24 hours of navigation. It also highlights the chosen selection image, turns off the other two
 * and writes the ship name into the title. Meanwhile DoDeleteAllPoints removes the old track
 * points over several frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class SelectShip : MonoBehaviour
{
    public Button selectRing;
    private GameObject _goHES;
    private GameObject _goSDG;
    private GameObject _goGDC;
    private GameObject _goALL;
    private GameObject _titulo;
    private Transform seleccionado;
    private string selectedShipName;
    private GetDataController _getDC;
    private SpawnOnMap _som;
    private GetMethod _getMet;
    /// <summary>
    /// Holds the enumerator from the most recent GetLast24hNavigation call started by ActiveShip.
    /// </summary>
    private IEnumerator coroutine;
    private GameObject _goTrack;

    private void Start()
    {
        selectRing.onClick.AddListener(ActiveShip);
    }
    /// <summary>
    /// The lookups run in Awake so they are ready before any Start, including the Start that wires
    /// ActiveShip; the first ship is the default selection.
    /// </summary>
    private void Awake()
    {
        _goHES = GameObject.Find("SelectionHES");
        _goSDG = GameObject.Find("SelectionSDG");
        _goGDC = GameObject.Find("SelectionGDC");
        _getDC = GameObject.Find("Map").GetComponent<GetDataController>();
        _som = GameObject.Find("Map").GetComponent<SpawnOnMap>();
        _getMet = GameObject.Find("Attribution/Canvas").GetComponent<GetMethod>();
        _goTrack = GameObject.Find("Track");
        _titulo = GameObject.Find("Titulo");
        selectedShipName = "SelectionHES";
    }

    public void ActiveShip()
    {
        // With nothing selected, the first ship is used, and neither track is cleared in this
        // case.
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            selectedShipName = "SelectionHES";
        } else {
            // The selected button's object name picks the case below; any other name matches no
            // case, so only the point deletion happens.
            selectedShipName = EventSystem.current.currentSelectedGameObject.name;
            _getDC.LimpiarTrack();
            _getMet.LimpiarTrack();
        }

        // StartCoroutine runs the coroutine synchronously up to its first yield, so the first pass
        // of point deletion happens before the new ship is set.
        StartCoroutine(DoDeleteAllPoints());

        switch (selectedShipName)
        {
            case "SelectionHES":
                // This shared static value is what ShipController and SpawnOnMap read every frame;
                // the Ship constructor turns the code into the display name.
                SadoDashBoardController.ship = new Ship("29HE");
                coroutine = _getDC.GetLast24hNavigation();
                StartCoroutine(coroutine);
                // The chosen highlight is searched for under this object, while the other two are
                // searched for under their cached panels.
                GetChildGameObject(this.transform.gameObject, "SelHES").GetComponent<Image>().enabled = true;
                GetChildGameObject(_goSDG, "SelSDG").GetComponent<Image>().enabled = false;
                GetChildGameObject(_goGDC, "SelGDC").GetComponent<Image>().enabled = false;
                // This runs after ship is assigned, so the title shows the newly chosen ship's
                // name.
                GetChildGameObject(_titulo, "ShipName").GetComponent<TMP_Text>().text = SadoDashBoardController.ship.name;
                break;
            case "SelectionSDG":
                SadoDashBoardController.ship = new Ship("29AH");
                coroutine = _getDC.GetLast24hNavigation();
                StartCoroutine(coroutine);
                GetChildGameObject(this.transform.gameObject, "SelSDG").GetComponent<Image>().enabled = true;
                GetChildGameObject(_goHES, "SelHES").GetComponent<Image>().enabled = false;
                GetChildGameObject(_goGDC, "SelGDC").GetComponent<Image>().enabled = false;
                GetChildGameObject(_titulo, "ShipName").GetComponent<TMP_Text>().text = SadoDashBoardController.ship.name;
                break;
            case "SelectionGDC":
                SadoDashBoardController.ship = new Ship("29GD");
                coroutine = _getDC.GetLast24hNavigation();
                StartCoroutine(coroutine);
                GetChildGameObject(this.transform.gameObject, "SelGDC").GetComponent<Image>().enabled = true;
                GetChildGameObject(_goHES, "SelHES").GetComponent<Image>().enabled = false;
                GetChildGameObject(_goSDG, "SelSDG").GetComponent<Image>().enabled = false;
                GetChildGameObject(_titulo, "ShipName").GetComponent<TMP_Text>().text = SadoDashBoardController.ship.name;
                break;
        }

        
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

    public IEnumerator DoDeleteAllPoints()
    {
        // Repeats until Track has no children; Destroy only removes objects at the end of the
        // frame, so the wait lets the count drop before it is checked again.
        while (_goTrack.transform.childCount > 0)
        {
            //DELETE MIDDLE POINTS FROM TRACK
            GameObject[] points = GameObject.FindGameObjectsWithTag("Point");
            foreach (GameObject o in points)
            {
                Destroy(o);
            }
            yield return new WaitForSeconds(.001f);
        }
    }
}
